/*
 * Writes the client's remote address from Request.UserHostAddress into the response on every load,
 * ahead of the page's rendered markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;
namespace SYNODOR
{
    public partial class ReceiptFormat : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
     
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Write(HttpContext.Current.Request.UserHostAddress.ToString());
        }
    }
}
