/*
 * Shows one member's household name, address, user name, comments and active flag, and lets the
 * user save new comments and a new active flag. The member id comes from the encrypted "num" query
 * string value, decrypted on first load and again on each update click. Comments are saved with
 * "-rtn-" put in front of them, and loading removes every "-rtn-" before showing the text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CALRIBEX
{
    public partial class ManageUserProfile : System.Web.UI.Page
    {
        /// <summary>
        /// Both fields are created anew with each page instance, so each request gets its own;
        /// btnUpdate_Click makes its own connection instead of using this one.
        /// </summary>
        Logic.connection con = new Logic.connection();
        Logic.Encryption enc = new Logic.Encryption();
        protected void Page_Load(object sender, EventArgs e)
        {
            if(!IsPostBack)
            {
                string decryptedmemberId = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                con.MEMBER_ID = Convert.ToInt32(decryptedmemberId);
                DataTable memberinfo = con.GetMemberinfoByID();
                if (memberinfo.Rows.Count > 0)
                {
                    lblHouseHoldName.Text = "Welcome " + HttpUtility.HtmlEncode(memberinfo.Rows[0]["HouseHoldName"].ToString());
                    // "</BR>" is inserted as raw markup between the encoded parts, which puts the
                    // second address line on its own line; the "\n" before the state shows as
                    // plain whitespace in HTML.
                    lblAddress.Text = HttpUtility.HtmlEncode(memberinfo.Rows[0]["address1"].ToString()) + " " + "</BR> " + HttpUtility.HtmlEncode(memberinfo.Rows[0]["address2"].ToString()) + "\n" + HttpUtility.HtmlEncode(memberinfo.Rows[0]["state"].ToString()) + " - " + HttpUtility.HtmlEncode(memberinfo.Rows[0]["zip"].ToString());
                    lblUserName.Text = HttpUtility.HtmlEncode(memberinfo.Rows[0]["username"].ToString());
                    // Each "-rtn-" is removed, so a stored "-rtn-Called back" appears as "Called
                    // back".
                    txtComments.Text = memberinfo.Rows[0]["comments"].ToString().Replace("-rtn-", "");
                    cbIsActive.Checked = Convert.ToBoolean(memberinfo.Rows[0]["is_valid"]);
                }
                else
                {
                    lblHouseHoldName.Text = "";
                    lblAddress.Text = "";
                    lblUserName.Text = "";
                    cbIsActive.Checked = false;
                }
            }

        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            int memberId = 0;
            // The id is decrypted from the query string again because a postback does not run the
            // load branch above; nothing here catches a missing or undecryptable value.
            memberId = Convert.ToInt32(enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true));

            // An id of 0 skips the update without showing any alert.
            if(memberId != 0)
            {
                Logic.connection con = new Logic.connection();

                con.MEMBER_ID = memberId;

                // The text is saved with the marker in front, e.g. "Called back" is stored as
                // "-rtn-Called back"; the boolean result decides which alert is shown.
                if (con.UpdateMemberComments("-rtn-" + txtComments.Text.ToString(), cbIsActive.Checked))
                {
                    // Both branches register under the same "alertMessage" key, and true makes
                    // ASP.NET wrap the script in script tags.
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Your comments has been updated successfully.')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Error in updating comments, Try again later.')", true);
                }
            }

        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Only the text box is cleared; the check box and the stored comments stay as they
            // were.
            txtComments.Text = "";
        }
    }
}
