/*
 * Shows the signed-in member's profile and lets them set a new password. Page_Load fills the name,
 * address and user name labels from the DataTable in Session["UserLoggedIn"] on every request,
 * postbacks included. The two link buttons enable or disable both password boxes and both buttons
 * together. btnUpdate_Click encrypts the new password and passes it to UpdateMemberPassword for
 * the session member, then reports the result in an alert.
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
    public partial class Profiel : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["UserLoggedIn"] != null)
            {
                DataTable dtuserInfo = (DataTable)Session["UserLoggedIn"];
                // Builds the household name from three columns, so fname "A", fname2 "B" and lname
                // "C" give "A and B C".
                lblHouseHoldName.Text = dtuserInfo.Rows[0]["fname"].ToString() + " and " + dtuserInfo.Rows[0]["fname2"].ToString() + " " + dtuserInfo.Rows[0]["lname"].ToString();
                lblAddress.Text = dtuserInfo.Rows[0]["address1"].ToString() + " </BR> " + dtuserInfo.Rows[0]["address2"].ToString() + "\n" + dtuserInfo.Rows[0]["state"].ToString() + " - " + dtuserInfo.Rows[0]["zip"].ToString();

                lblUserName.Text = dtuserInfo.Rows[0]["username"].ToString();
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Clears both boxes but leaves them enabled; lbtnCancel_Click is what disables them.
            txtNewPassword.Text = "";
            txtConfirm.Text = "";
        }
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            // Stays 0 without a session, and 0 skips the update with no message.
            int member_id = 0;
            if (Session["UserLoggedIn"] != null)
            {
                DataTable dtuserInfo = (DataTable)Session["UserLoggedIn"];
                member_id = Convert.ToInt32(dtuserInfo.Rows[0]["id"].ToString());
            }
            if (member_id != 0)
            {
                Logic.connection connection = new connection();
                Logic.Encryption encryption = new Encryption();
                connection.MEMBER_ID = member_id;
                // The password is passed in the form returned by Encryption.Encrypt;
                // UpdateMemberPassword's boolean picks the success or retry alert.
                bool result = connection.UpdateMemberPassword(encryption.Encrypt(txtNewPassword.Text.ToString(), true));
                if (result)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Your password has been updated successfully.')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Error in updating password, Try again later.')", true);
                }
            }
        }

        protected void lbtnChangePassword_Click(object sender, EventArgs e)
        {
            txtNewPassword.Enabled = true;
            txtConfirm.Enabled = true;
            btnUpdate.Enabled = true;
            btnCancel.Enabled = true;
        }

        protected void lbtnCancel_Click(object sender, EventArgs e)
        {
            txtNewPassword.Enabled = false;
            txtConfirm.Enabled = false;
            btnUpdate.Enabled = false;
            btnCancel.Enabled = false;
        }
    }
}
