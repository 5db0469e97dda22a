/*
 * For the member in Session["UserLoggedIn"], reads the link rows from GetLinkinfoByMemberID and,
 * for each row, makes hlRSVPDiwali (rsvp_type "1") or hlDonation (rsvp_type "2") visible with that
 * row's link. An empty result hides both links and sets lblTask to the no-pending-task text.
 * Without a session value the page keeps its markup defaults.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using Logic;

namespace CALRIBEX
{
    public partial class NotoficationUser : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Logic.connection connection = new connection();
            if (Session["UserLoggedIn"] != null)
            {
                DataTable dt = (DataTable)Session["UserLoggedIn"];
                // There is no catch here, so an empty session table or a non-numeric id throws out
                // of Page_Load.
                connection.MEMBER_ID = Convert.ToInt32(dt.Rows[0]["id"].ToString());
                DataTable dtlink = connection.GetLinkinfoByMemberID().Tables[0];
                if (dtlink.Rows.Count > 0)
                {
                    foreach (DataRow row in dtlink.Rows)
                    {
                        if (row["rsvp_type"].ToString() == "1")
                        {
                            hlRSVPDiwali.Visible = true;
                            hlRSVPDiwali.NavigateUrl = row["link"].ToString();
                        }
                        if (row["rsvp_type"].ToString() == "2")
                        {
                            hlDonation.Visible = true;
                            hlDonation.NavigateUrl = row["link"].ToString();
                        }
                    }
                }
                else
                {
                    hlRSVPDiwali.Visible = false;
                    hlDonation.Visible = false;
                    lblTask.Text = "You have no pending task remaining.";
                }
            }
        }
    }
}
