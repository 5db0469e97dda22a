/*
 * Master page that shows the first name from the first row of the session's logged-in user table,
 * or sends visitors with no such session entry to the login page; logout clears that entry.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
namespace SYNODOR
{
    public partial class Page : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["UserLoggedIn"] != null)
            {
                DataTable user = (DataTable)Session["UserLoggedIn"];
                lblUser.Text = user.Rows[0]["fname"].ToString();
            }
            else
                Response.Redirect("~\\Login.aspx");
           
        }

        protected void lbtnLogout_Click(object sender, EventArgs e)
        {
            Session["UserLoggedIn"] = null;
        }
    }
}
