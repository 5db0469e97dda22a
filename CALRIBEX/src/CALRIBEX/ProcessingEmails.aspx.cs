/*
 * Confirms a member's email address from an encrypted link. Page_Load decrypts req, num, num0,
 * rsvpdetails, folder and, if present, num1, then greets the num0 member and calls
 * UpdateEmailProcessing with REFERANCENO set from rsvpdetails. The folder value chooses the flag
 * pair: "inbox" in any case gives (true, false), and anything else gives (false, true) plus a
 * request to save the sender's address. rsvpdetails is also stored as an int in Session["refNo"].
 * Any failure is reported with the ErrorDetails gathered so far and redirects to
 * NotAuthorized.aspx with result=error.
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
    public partial class ProcessingEmails : System.Web.UI.Page
    {
        public BL errormessage = new BL("ProcessingEmails.aspx");
        protected void Page_Load(object sender, EventArgs e)
        {
            connection verifyemails = new connection();
            try
            {
                Encryption encryption = new Encryption();
                string req = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                string refid = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                string num0 = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                string referanceno = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);
                string num1 = "";
                // Unlike num1, folder has no fallback, so a link without it fails into the catch.
                string folder = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["folder"].ToString()), true);
                try
                {
                    num1 = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                }
                catch (Exception)
                {
                    num1 = "0";
                }
                errormessage.ErrorDetails = errormessage.ErrorDetails + " \n Date Time" + DateTime.Now.ToLongDateString().ToString() + " " + req + " " + refid + " " + num0 + " " + referanceno + " " + num1;

                verifyemails.MEMBER_ID = Convert.ToInt32(num0);
                // Convert.ToInt32 throws on non-numeric text, so the UpdateEmailProcessing call
                // below is skipped for such a link.
                Session["refNo"] = Convert.ToInt32(referanceno);
                DataTable dtuserinfo = verifyemails.GetMemberinfoByID();
                if (dtuserinfo.Rows.Count > 0)
                {
                    lblWelcomeMember.Text = "Welcome " + dtuserinfo.Rows[0]["HouseHoldName"].ToString();
                }
                else
                {
                    lblWelcomeMember.Text = "";
                }
                verifyemails.REFERANCENO = referanceno;
                // ToLower makes "Inbox" and "INBOX" match too.
                if (folder.ToLower() == "inbox")
                {
                    verifyemails.UpdateEmailProcessing(true, false);
                }
                else
                {
                    verifyemails.UpdateEmailProcessing(false, true);
                }
                lblStatusUpdate.Text = "Thank you for confirming your emails address. Your email address has been added and confirmed with our database. Lakeside Society will Contact/Communicate via this email address. </br>" + ((folder.ToLower() == "inbox") ? "" : "Please save our email id in to your contact list and allow our email to deliver in to your inbox.");
            }
            catch (Exception ex)
            {
                errormessage.SendEmailErrorMessage("ProcessingEmails.aspx_Page_Load " + errormessage.ErrorDetails.ToString() + " strdebug:" , ex);
                // endResponse false lets the page lifecycle finish, and num0 is passed on still in
                // its encrypted form.
                Response.Redirect("~/NotAuthorized.aspx?result=error&num0=" + Request.QueryString["num0"], false);
            }
        }
    }
}
