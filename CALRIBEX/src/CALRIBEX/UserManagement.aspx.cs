/*
 * Lists members by active flag and switches checked ones between active and inactive.
 * btnSearch_Click loads the email list, keeps rows whose is_valid matches the Active radio button
 * and binds them to the checkbox list. btnActive_Click and btnInactive_Click then walk that list's
 * checked items and call UpdateMemberActiveStatus for each.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CALRIBEX
{
    public partial class UserManagement : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The checkbox list is not re-bound afterwards, so updated members stay shown until the
        /// next search. The success text is set even when no item is checked.
        /// </summary>
        protected void btnInactive_Click(object sender, EventArgs e)
        {
            string memberid = "";

            Logic.connection con = new Logic.connection();

            for (int i = 0; i < cbListMembers.Items.Count; i++)
            {
                if (cbListMembers.Items[i].Selected)
                {
                    memberid = cbListMembers.Items[i].Value;
                    // Convert.ToInt32 throws FormatException on a non-numeric value, leaving the
                    // updates already made in place.
                    con.UpdateMemberActiveStatus(Convert.ToInt32(memberid), false);
                }
            }
            lblResults.Text = "Member inactive status update successfully.";
            lblResults.ForeColor = System.Drawing.Color.Green;
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Success", "alert('Member inactive status update successfully.');", true);
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            Logic.connection con = new Logic.connection();
            DataTable dt = con.GetEmailList();

            bool isActive = rbActive.Checked;

            // bool.ToString gives "True" or "False", which DataTable.Select reads as boolean
            // literals, for example "is_valid =True".
            DataRow[] rows = dt.Select("is_valid =" + isActive.ToString());
            // CopyToDataTable throws on an empty row array, so Clone supplies an empty table with
            // the same columns instead.
            cbListMembers.DataSource = rows.Length > 0 ? rows.CopyToDataTable() : dt.Clone();
            cbListMembers.DataTextField = "email_display";
            cbListMembers.DataValueField = "memberid";

            cbListMembers.DataBind();
        }

       
        protected void btnActive_Click(object sender, EventArgs e)
        {
            string memberid = "";

            Logic.connection con = new Logic.connection();

            for (int i = 0; i < cbListMembers.Items.Count; i++)
            {
                if (cbListMembers.Items[i].Selected)
                {
                    memberid = cbListMembers.Items[i].Value;
                    con.UpdateMemberActiveStatus(Convert.ToInt32(memberid), true);
                }
            }
            lblResults.Text = "Member active status update successfully.";
            lblResults.ForeColor = System.Drawing.Color.Green;
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Success", "alert('Member active status update successfully.');", true);
        }
    }
}
