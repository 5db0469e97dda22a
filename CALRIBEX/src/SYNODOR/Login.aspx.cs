/*
 * Signs a member in by looking up the trimmed name, decrypting the stored password from the upid
 * column and comparing it with the trimmed typed password. On a match the member table goes into
 * session and the browser is redirected to one of two notification pages by role. Otherwise, or on
 * any exception, a client alert is shown.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SYNODOR
{
    public partial class Login : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected TextBox txtMember;
        protected TextBox txtPassword;
        protected Button btnLogin;
        protected Button btnEmail;
        protected HyperLink HyperLink1;

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Only the first returned row is checked, so if the lookup yields several rows the rest
        /// are ignored.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                Logic.connection ConOBJ = new Logic.connection();
                System.Data.DataTable dt = ConOBJ.GetMemberInfoToResetPassword(txtMember.Text.Trim().ToString(), "");
                if (dt.Rows.Count > 0)
                {
                    Logic.Encryption EncryptOBJ = new Logic.Encryption();
                    if (txtPassword.Text.Trim().ToString() == EncryptOBJ.Decrypt(dt.Rows[0]["upid"].ToString(),true))
                    {
                        // The whole table, not just the row, is kept under UserLoggedIn, and it is
                        // stored before the redirect ends the request.
                        Session["UserLoggedIn"] = dt;
                        // A roleid of 1 selects Notification.aspx and any other number selects
                        // NotificationUser.aspx; a non-numeric roleid falls to the catch and shows
                        // the generic alert.
                        if(Convert.ToInt32(dt.Rows[0]["roleid"].ToString()) == 1)
                        {
                            Response.Redirect(@"~\Notification.aspx");
                        }
                        else
                        {
                            Response.Redirect(@"~\NotificationUser.aspx");
                        }
                        
                    }
                    else
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(),
                        "alertMessage", "alert('Enter valid username and password.')", true);
                    }
                }
                else
                {
                    // Both boxes are cleared only when the name is unknown, not when the password
                    // is wrong.
                    txtMember.Text = "";
                    txtPassword.Text = "";
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(),
                       "alertMessage", "alert('The user name you entered does not exist, You may have to correct information or contact administrator.')", true);
                }
            }
            catch (Exception ex)
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(),
                      "alertMessage", "alert('Enter valid username and password.')", true);
            }
        }

        /// <summary>
        /// Only clears the two input boxes; nothing is looked up or sent.
        /// </summary>
        protected void btnEmail_Click(object sender, EventArgs e)
        {
            txtMember.Text = "";
            txtPassword.Text = "";
        }
    }
}
