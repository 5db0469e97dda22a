/*
 * Page whose load encrypts the fixed words "inbox" and "junk" and shows both results in a label,
 * separated by two dashes; its click handler does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SYNODOR
{
    public partial class WebForm4 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Logic.Encryption encrytionMethods = new Logic.Encryption();
            Label1.Text = encrytionMethods.Encrypt("inbox", true).ToString() + "--" + encrytionMethods.Encrypt("junk", true).ToString();

        }
        protected void Unnamed1_Click(object sender, EventArgs e)
        {
           
        }

    }
}
