/*
 * Prepares the payment form. Every request writes the caller's address into the Malay label. The
 * first request also styles the pay and continue buttons and fills the state list from per-country
 * XML files that GetProvinces reads. Any exception during loading is appended to that same label,
 * and the page still renders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;
using System.Xml;

namespace CALRIBEX
{
    public partial class SoapPayment : System.Web.UI.Page
    {
        private const String paymentSuccessUrl = "http://www.google.com";
        private const String paymentFailedUrl = "http://www.microsoft.com";
        protected void Page_Load(object sender, System.EventArgs e)
        {
            
            try
            {
                // This runs before the IsPostBack check, so the address is refreshed on postbacks
                // too.
                this.Malay.Text = System.Web.HttpContext.Current.Request.UserHostAddress.ToString();
                if (!IsPostBack)
                {
                    btnPayNow.Style.Add("cursor", "pointer");
                    btnContinue1.Style.Add("cursor", "pointer");
                    btnContinue2.Style.Add("cursor", "pointer");

                    // Country headings and dashed separators get an empty Value, so only real
                    // states carry a code. The list shows USA states first, then Canada's.
                    cmbStates.Items.Add(new ListItem { Text = "USA", Value = "" });
                    cmbStates.Items.Add(new ListItem { Text = "------------", Value = "" });
                    foreach (var item in GetProvinces("US"))
                    {
                        cmbStates.Items.Add(new ListItem(item.Value, item.Key));
                    }
                    cmbStates.Items.Add(new ListItem { Text = "------------", Value = "" });
                    cmbStates.Items.Add(new ListItem { Text = "Canada", Value = "" });
                    cmbStates.Items.Add(new ListItem { Text = "------------", Value = "" });
                    foreach (var item in GetProvinces("CA"))
                    {
                        cmbStates.Items.Add(new ListItem(item.Value, item.Key));
                    }
                    
                }
            }
            catch (Exception ex)
            {
                // The message follows whatever the label already holds, separated by two spaces.
                Malay.Text = Malay.Text + "  " + ex.Message.ToString();
            }
        }

        /// <summary>
        /// Maps a country code such as "US" to ~/App_Data/States/US.xml. It reads each
        /// /States/state element's code and name attributes into a code-to-name dictionary. It
        /// returns null when that file does not exist.
        /// </summary>
        private static Dictionary<string, string> GetProvinces(string country_code)
        {
            var xml_file = HttpContext.Current.Server.MapPath(String.Format("~/App_Data/States/{0}.xml", country_code));
            if (!File.Exists(xml_file)) return null;
            var document = new XmlDocument();
            document.Load(xml_file);
            var nodes = document.SelectNodes("/States/state");
            var states = new Dictionary<string, string>();
            if (nodes != null)
                foreach (XmlNode node in nodes)
                {
                    // A state element without a code or name attribute throws
                    // NullReferenceException. A repeated code makes Dictionary.Add throw
                    // ArgumentException.
                    if (node.Attributes != null) //a check
                        states.Add(node.Attributes["code"].Value, node.Attributes["name"].Value);
                }
            return states;
        }
    }
}
