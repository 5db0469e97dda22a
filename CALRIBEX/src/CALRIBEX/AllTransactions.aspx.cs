/*
 * Shows a welcome line and every transaction for one member, whose id arrives encrypted in the
 * "num" query string value. Page_Load decrypts that value, sets MEMBER_ID on a single
 * Logic.connection and runs both lookups on that same object. Any failure along the way is
 * reported by email, and the user is sent to NotAuthorized.aspx with result=error.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CALRIBEX
{
    public partial class AllTransactions : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            try
            {
                Logic.connection con = new Logic.connection();
                Logic.Encryption enc = new Logic.Encryption();

                //Getting Member id arg from query string. Decrypting with the Decrypt
                // Also scaping sparated char with the act of Url decoding
                string decryptedmemberId = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);

                // A missing "num" value already throws on ToString above, and a decrypted value
                // that is not a number throws here; both end in the catch below.
                con.MEMBER_ID = Convert.ToInt32(decryptedmemberId);
                //memberinfo
                DataTable memberinfo = con.GetMemberinfoByID();
                if (memberinfo.Rows.Count > 0)
                {
                    // The stored household name is HTML-encoded so it is shown as text and not
                    // read as markup.
                    lblWelcomeMember.Text = "Welcome " + HttpUtility.HtmlEncode(memberinfo.Rows[0]["HouseHoldName"].ToString());
                }
                else
                {
                    lblWelcomeMember.Text = "";
                }

                DataTable dt = con.GetAllTransactionsByMember_Id();
                gvResult.DataSource = dt;
                gvResult.DataBind();




            }
            catch (Exception ex)
            {
                new Logic.BL("AllTransactions.aspx").SendEmailErrorMessage("AllTransactions.aspx_Page_Load", ex);
                // Passing false lets the handler finish normally instead of ending the response at
                // once.
                Response.Redirect("~/NotAuthorized.aspx?result=error", false);
            }
        }
    }
}
