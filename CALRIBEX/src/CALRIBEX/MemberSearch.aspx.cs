/*
 * Looks up a member by the encrypted "mnum" query string value and shows name, email, address and
 * phone, or a prompt to send a request when the lookup does not return exactly one row. The
 * request form posts to btnRequest_Click, which saves the typed details through
 * InsertMemberRequest. If that call returns false, the details are joined into an error email and
 * an alert is shown; if it succeeds, the user is redirected to RequestResponse.aspx. A missing or
 * undecryptable "mnum" becomes id 0 in both handlers instead of an error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CALRIBEX
{
    public partial class MemberSearch : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Logic.connection con = new Logic.connection();
            try
            {
          

                //Getting Member Id arg from query string. Decrypting with the Decrypt
                // Also scaping sparated char with the act of Url decoding
                Logic.Encryption enc = new Logic.Encryption();
                string decryptedmemberId;
            
                // Any failure here, including a missing "mnum" whose null value throws on
                // ToString, becomes "0", so the search still runs with MEMBER_ID 0.
                try
                {
                    decryptedmemberId = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["mnum"].ToString()), true);
                }
                catch(Exception ex)
                {
                    decryptedmemberId = "0";
                }
            
            
                // A decrypted value that is not a number still throws here and reaches the outer
                // catch.
                con.MEMBER_ID = Convert.ToInt32(decryptedmemberId);

                DataTable dtMember = con.SearchMemberByNumber();

                PopulateData(dtMember);
            }
            catch (Exception ex)
            {
                // The exception message is shown to the user in place of the member details.
                lblInformation.Text = ex.Message;
            }
        }

        /// <summary>
        /// Exactly one row fills the labels; zero or several rows show the request prompt instead.
        /// </summary>
        private void PopulateData(DataTable dtDetails)
        {
            if (dtDetails.Rows.Count == 1)
            {
                lblInformation.Text = "Name: " + HttpUtility.HtmlEncode(dtDetails.Rows[0]["fname"].ToString());
                lblIemail.Text = "Email: " + HttpUtility.HtmlEncode(dtDetails.Rows[0]["email"].ToString()) ;
                lblIAddress.Text = "Address: " + HttpUtility.HtmlEncode(dtDetails.Rows[0]["address1"].ToString() + " " + dtDetails.Rows[0]["address2"].ToString() + " " + dtDetails.Rows[0]["state"].ToString() + " " +dtDetails.Rows[0]["zip"].ToString());
                lblPhoneNumber.Text = "Phone Number: " + HttpUtility.HtmlEncode(dtDetails.Rows[0]["phonenum"].ToString());
            }
            else
            {
                // This branch clears the email and address labels but leaves lblPhoneNumber as it
                // was.
                lblInformation.Text = "Your detail is not available. You can request to add your number by sending detail message along with your full name, address and email id.";
                lblIemail.Text = "";
                lblIAddress.Text = "";
            }
        }

        protected void btnRequest_Click(object sender, EventArgs e)
        {
            try
            {
                Logic.connection con = new Logic.connection();
                Logic.Encryption enc = new Logic.Encryption();
                string decryptedmemberId;

                // Same fallback as in Page_Load: any decrypt or missing-value failure makes the id
                // "0".
                try
                {
                    decryptedmemberId = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["mnum"].ToString()), true);
                }
                catch (Exception ex)
                {
                    decryptedmemberId = "0";
                }

                con.MEMBER_ID = Convert.ToInt32(decryptedmemberId);
                con.NAME = txtFullName.Text;
                con.EMAIL = txtEmail.Text;

                // The last argument puts the id in front of the typed request, e.g. id 42 with
                // "Add me" gives "request by id 42,Add me".
                Boolean isMemberRequested = con.InsertMemberRequest(txtPhoneNumber.Text, txtStreet.Text,txtCity.Text, txtPostalCode.Text, ddlState.SelectedValue.ToString(), txtAppartment.Text, "request by id "+ con.MEMBER_ID + ","+ txtRequest.Text);

                if (!isMemberRequested)
                {

                    // The empty first entry adds nothing to the join, and each other entry starts
                    // with spaces and a newline, so each field lands on its own line, e.g.
                    // "Name:Ann".
                    List<string> str = new List<string>();

                    str.Add("");
                    str.Add("   \nName:" + txtFullName.Text);
                    str.Add("   \nemail:" + txtEmail.Text);
                    str.Add("   \nphone Number:" + txtPhoneNumber.Text);
                    str.Add("   \nStreet:" + txtStreet.Text);
                    str.Add("   \nCity:" + txtCity.Text);
                    str.Add("   \nZip:" + txtPostalCode.Text);
                    str.Add("   \nstate:" + ddlState.SelectedValue.ToString());
                    str.Add("   \nAppartment:" + txtAppartment.Text);
                    str.Add("   \nRequest" + txtRequest.Text);

                    // Report Error Message
                    Logic.BL bl = new Logic.BL("MemberSearch.aspx");
                    // The failure is signalled by the false return and not by an exception, so an
                    // empty Exception is passed and the details travel in the message text.
                    bl.SendEmailErrorMessage("MemberSearch request Fail:\n" + string.Join("", str), new Exception());

                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Error while processing your request. Please try again.')", true);

                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Your request saved successfully. You can close this window.')", true);
                    // Passing false lets the page finish instead of ending the response at once,
                    // and the browser then follows the redirect.
                    Response.Redirect("~/RequestResponse.aspx?result=true", false);
                }
            }
            catch (Exception ex)
            {
                Exception innerException = ex.InnerException;
                // An exception anywhere above gives the same alert as a false insert, but no error
                // email is sent.
                ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Error while processing your request. Please try again.')", true);
            }

        }
    }
}
