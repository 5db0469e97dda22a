/*
 * Code-behind whose Page_Load is empty, so the page does no server work.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace CALRIBEX
{
    public partial class DemoContactUs : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
