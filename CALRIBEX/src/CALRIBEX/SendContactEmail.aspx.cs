/*
 * Page whose load handler is empty, so requests run only the default page lifecycle.
 */
using System;
using System.Net.Mail;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CALRIBEX
{
    public partial class sendContactusemail : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
