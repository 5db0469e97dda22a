/*
 * Page class declaring a form and a hyperlink control; its load handler does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SYNODOR
{
    public partial class Default1 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected HyperLink HyperLink1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
