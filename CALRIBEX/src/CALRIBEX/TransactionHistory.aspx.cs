/*
 * Looks up members by name and lists them in a grid with two links per row, each carrying the
 * member's encrypted id. btnSearch_Click fills a Logic.connection with the trimmed name and calls
 * SearchMemberForTransactionHistory. It then sets a result-count message, appends the link columns
 * and binds the table.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CALRIBEX
{
    public partial class TransactionHistory : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt;
                Logic.connection con = new Logic.connection();
                // Trimming means " smith " and "smith" search alike. The phone is sent empty and
                // the event id is fixed at 1.
                con.NAME = txtMember.Text.Trim();
                con.PHONENUM = "";
                con.EVENTID = 1;

                dt = con.SearchMemberForTransactionHistory();
                Logic.Encryption encr = new Logic.Encryption();

                if (dt.Rows.Count == 0)
                    lblSearchResult.Text = "Your name is not in the list, Please contact Alex Morgan or Sam Rivers.";
                else
                    lblSearchResult.Text = "Your search result return " + dt.Rows.Count.ToString() + " results";

                if (dt.Rows.Count > 0)
                {
                    // The link columns are added only when rows exist, but the grid binds either
                    // way.
                    dt.Columns.Add("link_transactions");

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // The id is encrypted, then URL-encoded so characters with special meaning
                        // in URLs survive as the num parameter.
                        dt.Rows[i]["link_transactions"] = "http://community.example/AllTransactions.aspx?num=" +  (HttpUtility.UrlEncode(encr.Encrypt((dt.Rows[i]["id"].ToString()), true)));
                    }

                    dt.Columns.Add("link_profile");

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        dt.Rows[i]["link_profile"] = "http://community.example/ManageUserProfile.aspx?num=" + (HttpUtility.UrlEncode(encr.Encrypt((dt.Rows[i]["id"].ToString()), true)));
                    }
                }

                gvResult.DataSource = dt;
                gvResult.DataBind();

            }
            catch (Exception ex)
            {
                // Any exception from the search, encryption or binding replaces the label text
                // with its message.
                lblSearchResult.Text = ex.Message;
            }
        }
    }
}
