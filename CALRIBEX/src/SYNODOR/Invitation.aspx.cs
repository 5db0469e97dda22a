/*
 * Lets an operator pick member email addresses and mail invitations to them. Page_Load fills the
 * checkbox list once, from rows flagged valid, and view state keeps those items on later
 * postbacks. Each button loads a member table and walks the list items. For each chosen item it
 * sets the mailer's recipient and passes the mailer the member rows whose email matches the item's
 * value, with a type taken from the invitation dropdown. Any exception stops the loop and shows an
 * error alert; mails already sent stay sent.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Drawing;

namespace SYNODOR
{
    public partial class Invitation : System.Web.UI.Page
    {
        protected DropDownList ddlInvitationType;
        protected CheckBoxList cbListMembers;
        protected Button btnSendInvitaion;
        protected Button btnSendAll;
        protected Button btnSendEmail;
        protected Label lblResults;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Logic.connection ConOBJ = new Logic.connection();
                DataTable dt = ConOBJ.GetEmailList();
                DataRow[] valid = dt.Select("is_valid = true");
                // CopyToDataTable throws on an empty row set, so when no row is valid an empty
                // clone with the same columns is bound instead, which keeps the email_display and
                // email fields resolvable and leaves the list empty.
                cbListMembers.DataSource = valid.Length > 0 ? valid.CopyToDataTable() : dt.Clone();
                cbListMembers.DataTextField = "email_display";
                cbListMembers.DataValueField = "email";
                cbListMembers.DataBind();
            }

        }

        protected void btnSendInvitaion_Click(object sender, EventArgs e)
        {
            try
            {
                Logic.connection ConOBJ = new Logic.connection();
                DataTable dt = ConOBJ.GetAllMember();
                Logic.BL MailOBJ = new Logic.BL("");
                int InvitationType = 0;
                // A non-numeric dropdown value throws here, and the catch turns it into the error
                // alert before any mail goes out.
                InvitationType = Convert.ToInt32(ddlInvitationType.SelectedValue.ToString());                
                for (int i = 0; i < cbListMembers.Items.Count; i++)
                {
                    if (cbListMembers.Items[i].Selected == true)
                    {
                        MailOBJ.RECIPIRNT = cbListMembers.Items[i].Text;
                        // The item text goes into the link unencoded. The matching rows come from
                        // a filter expression in which each apostrophe is doubled so it stays
                        // inside the quoted literal: a value a'b@x becomes email='a''b@x'.
                        // Filtering the already loaded table avoids a database call per recipient.
                        MailOBJ.SendEmailInvitation("http://events.example/default.aspx?req=" + cbListMembers.Items[i].Text + ",num=0", dt.Select("email='" + cbListMembers.Items[i].Value.Replace("'", "''") + "'"), InvitationType);
                    }
                }
                // The same message is shown whether one item or every item was chosen.
                lblResults.Text = "Invitaion sent to all recipient";
                lblResults.ForeColor = System.Drawing.Color.Green;
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Success", "alert('Email sent successfully.');", true);
            }
            catch (Exception ex)
            {
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Error in sending email.');", true);
            }
        }

        protected void btnSendAll_Click(object sender, EventArgs e)
        {
            try
            {
                Logic.connection ConOBJ = new Logic.connection();
                DataTable dt = ConOBJ.GetAllMember();
                Logic.BL MailOBJ = new Logic.BL("");
                int InvitationType = 0;
                InvitationType = Convert.ToInt32(ddlInvitationType.SelectedValue.ToString());
                // Unlike the other two buttons, this loop ignores the check marks and mails every
                // item in the list.
                for (int i = 0; i < cbListMembers.Items.Count; i++)
                {
                    MailOBJ.RECIPIRNT = cbListMembers.Items[i].Text;
                    MailOBJ.SendEmailInvitation("http://events.example/default.aspx?req=" + cbListMembers.Items[i].Text + ",num=0", dt.Select("email='" + cbListMembers.Items[i].Value.Replace("'", "''") + "'"), InvitationType);
                }
                lblResults.Text = "Invitaion sent to all recipient";
                lblResults.ForeColor = System.Drawing.Color.Green;
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Success", "alert('Email sent successfully.');", true);
            }
            catch (Exception ex)
            {
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Error in sending email.');", true);
            }
        }

        protected void btnSendEmail_Click(object sender, EventArgs e)
        {
            try 
            {
                Logic.connection ConOBJ = new Logic.connection();
                // The event id is the dropdown value less 100: a value of 103 gives event 3, while
                // the full value 103 is still passed as the type further down. It is set on the
                // same object before GetAllMemberWithEventLink is called.
                ConOBJ.EVENTID = (Convert.ToInt32(ddlInvitationType.SelectedValue.ToString())-100);
                DataTable dt = ConOBJ.GetAllMemberWithEventLink();

                Logic.BL MailOBJ = new Logic.BL("");
                for (int i = 0; i < cbListMembers.Items.Count; i++)
                {
                    if (cbListMembers.Items[i].Selected == true)
                    {
                        MailOBJ.RECIPIRNT = cbListMembers.Items[i].Text;
                        MailOBJ.SendEmailInviteFromWebPage("", dt.Select("email='" + cbListMembers.Items[i].Value.Replace("'", "''") + "'"), Convert.ToInt32(ddlInvitationType.SelectedValue.ToString()));
                    }
                }
                lblResults.Text = "Invitaion sent to all recipient";
                lblResults.ForeColor = System.Drawing.Color.Green;
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Success", "alert('Email sent successfully.');", true);
            }
            catch (Exception ex)
            {
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Error in sending email.');", true);

            }
        }
    }
}
