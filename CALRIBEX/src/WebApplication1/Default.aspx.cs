/*
 * Prepares a payment form. On first load it gives the pay and continue buttons a pointer cursor
 * and fills cmbStates in this order: a "USA" header, the US entries, a "Canada" header and the
 * Canadian entries, with dash rows between them. GetProvinces reads ~/App_Data/States/{code}.xml
 * and returns pairs of code and name.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.IO;

namespace WebApplication1
{
    public partial class Default : System.Web.UI.Page
    {
        private const string paymentSuccessUrl = "http://www.google.com";
        private const string paymentFailedUrl = "http://www.microsoft.com";

        protected void Page_Load(object sender, EventArgs e)
        {
            // The client's address is written on every request, postbacks included, because it
            // sits outside the IsPostBack check.
            Malay.Text = System.Web.HttpContext.Current.Request.UserHostAddress.ToString();
            if (!IsPostBack)
            {
                btnPayNow.Style.Add("cursor", "pointer");
                btnContinue1.Style.Add("cursor", "pointer");
                btnContinue2.Style.Add("cursor", "pointer");
                // Header and separator rows have an empty Value, so choosing one posts an empty
                // string.
                cmbStates.Items.Add(new ListItem { Text = "USA", Value = "" });
                cmbStates.Items.Add(new ListItem { Text = "------------", Value = "" });
                foreach (KeyValuePair<string, string> province in GetProvinces("US"))
                {
                    // The name is the shown text and the code is the posted value, e.g. code "TX"
                    // with name "Texas" shows "Texas" and posts "TX".
                    cmbStates.Items.Add(new ListItem(province.Value, province.Key));
                }
                cmbStates.Items.Add(new ListItem { Text = "------------", Value = "" });
                cmbStates.Items.Add(new ListItem { Text = "Canada", Value = "" });
                cmbStates.Items.Add(new ListItem { Text = "------------", Value = "" });
                foreach (KeyValuePair<string, string> province in GetProvinces("CA"))
                {
                    cmbStates.Items.Add(new ListItem(province.Value, province.Key));
                }
            }
        }
        /// <summary>
        /// Reads one country's XML file into a dictionary of attribute code to attribute name.
        /// </summary>
        private static Dictionary<string, string> GetProvinces(string country_code)
        {

            string path = HttpContext.Current.Server.MapPath(string.Format("~/App_Data/States/{0}.xml", country_code));
            // A missing file gives an empty dictionary, so that country's section shows only its
            // header and separator rows.
            if (!File.Exists(path))
            {
                return new Dictionary<string, string>();
            }
            var xml = new XmlDocument();
            xml.Load(path);
            // Only state elements directly under a root States element are picked up;
            // XmlDocument.Load throws on malformed XML, and nothing here catches it.
            XmlNodeList xnList = xml.SelectNodes("/States/state");
            var dict = new Dictionary<string, string>();
            if (xnList != null)
            {
                foreach (XmlNode state in xnList)
                {
                    if (state.Attributes != null)
                    {
                        // Dictionary.Add throws on a code that appears twice, and a state with no
                        // code or name attribute throws when Value is read on the null attribute.
                        dict.Add(state.Attributes["code"].Value, state.Attributes["name"].Value);
                    }
                }
            }
 
            return dict;
        }
    }
}
