/*
 * Handles a member's picnic RSVP page. On load it decrypts the encrypted query-string identifiers,
 * shows the welcome and paying-for household names and any RSVP already recorded, and puts the
 * reference number in session. The meal dropdown handlers keep the headcount labels and the
 * adult-based total up to date. Submitting either charges the card through the NVP endpoint held
 * in Logic.Paypal or, when the total is zero, skips the charge, while the not-attending button
 * records a zero reply instead. Every recording path needs Session["refNo"] from an earlier load,
 * records through connection.InsertNewRSVP, emails a receipt, writes an HTML summary file and
 * redirects to the result page.
 */
using System;
using System.Collections;
using System.Data;
using System.Net;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Logic;
using System.Net.Security;
using System.IO;
using System.Text;
using System.Globalization;
namespace CALRIBEX
{
    public partial class RSVPPicnic : System.Web.UI.Page
    {

        /// <summary>
        /// Error reporter tagged with the page name; its ErrorDetails string collects the decrypted
        /// request values so that later error emails in the same request carry them.
        /// </summary>
        public BL errormessage = new BL("RSVPPicnic.aspx");
        /// <summary>
        /// The amount value is the per-adult price; kids are never charged. total_adults is a
        /// per-instance field, so it starts at 0 on every request because ASP.NET builds a new page
        /// object for each postback.
        /// </summary>
        private int total_adults, amount = 10;
        /// <summary>
        /// On or after this date every adult costs 5 more. The string is parsed with
        /// Convert.ToDateTime, using the current culture, each time a total is computed.
        /// </summary>
        private string dueDate = "7/1/2017";
        /// <summary>
        /// There is no IsPostBack check, so this runs on every request, including each dropdown and
        /// button postback, and rewrites the labels and Session["refNo"] every time.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // One data-access object is reused for several lookups. Its MEMBER_ID, REFERANCENO and
            // INVITATION_TYPE properties are set just before each call that depends on them.
            connection c = new connection();
            try
            {
                Encryption enc = new Encryption();
                // Each required value is URL-decoded and then decrypted. A missing key makes
                // ToString throw, which sends the request to the NotAuthorized redirect at the
                // bottom.
                string req = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                string num = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                string num0 = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                string rsvpdetails = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);
                string num1 = "";
                // Keeps the not-attending button in step with the checkbox on every load, so the
                // button is only usable while the checkbox is ticked.
                btnNotAttending.Enabled = cbNoAttendie.Checked;
                
                // num1 is optional. If it is absent or cannot be decrypted, it becomes "0", and
                // the member lookup for it then finds no row.
                try
                {
                    num1 = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                }
                catch (Exception)
                {
                    num1 = "0";
                }

                // Appends the decoded request values with the date so that any error email sent
                // later in this request shows which identifiers were involved.
                errormessage.ErrorDetails += " \n Date Time" + DateTime.Now.ToLongDateString() + " " + req + " " + num + " " + num0 + " " + rsvpdetails + " " + num1;
                // num0 identifies the requesting household. The reference from rsvpdetails must
                // parse as an int here, and the payment and not-attending handlers later require
                // Session["refNo"] to be set.
                c.MEMBER_ID = Convert.ToInt32(num0);
                Session["refNo"] = Convert.ToInt32(rsvpdetails);

                DataTable dt = c.GetMemberinfoByID();
                if (dt.Rows.Count > 0)
                {
                    lblWelcomeMember.Text = "Welcome " + dt.Rows[0]["HouseHoldName"].ToString();
                }
                else
                {
                    lblWelcomeMember.Text = "";
                }

                // A second lookup by num1 fills the "paying for" label. With num1 = "0" the label
                // stays blank.
                c.MEMBER_ID = Convert.ToInt32(num1);
                DataTable dt1 = c.GetMemberinfoByID();
                if (dt1.Rows.Count > 0)
                {
                    string strPrevAmount = "";
                    // Reads the donation row for the num1 member. Errors while converting the
                    // amount are swallowed, so a non-numeric amount never stops the page from
                    // loading.
                    DataTable dtPreviosReceipt = c.GetDonationDetails();
                    if (dtPreviosReceipt.Rows.Count > 0)
                    {
                        try
                        {
                            if (Convert.ToDecimal(dtPreviosReceipt.Rows[0]["amount"].ToString()) > 0)
                                strPrevAmount = " [Already paid amount is " + dtPreviosReceipt.Rows[0]["amount"].ToString() + "]";
                        }
                        catch (Exception)
                        {
                        }
                    }
                    lblPayingFor.Text = "You are paying for :  " + dt1.Rows[0]["HouseHoldName"].ToString();

                }
                else
                {
                    lblPayingFor.Text = "";
                }

                //Donation amount

                c.REFERANCENO = rsvpdetails;
                c.GetTransactionDetails();

                // Switches the lookup back to the requester, restricted to the picnic invitation
                // type, to show what this household has already replied.
                c.MEMBER_ID = Convert.ToInt32(num0);
                c.INVITATION_TYPE = (int)Invitation_Type.Picnic;
                DataTable dtAmount = c.GetDonationDetails();
                lblDonationAmount.Visible = false;
                if (dtAmount.Rows.Count > 0)
                {
                    string dAmount = "Your RSVP amount is :  $" + dtAmount.Rows[0]["amount"].ToString();

                    // Assumes an RSVP row exists whenever a donation row does. If the table is
                    // empty, Rows[0] throws and the catch below redirects to NotAuthorized.
                    DataTable dtRSVP = c.GetRSVPDetails().Tables[0];
                    // Example: with Kids 2 and Adults 3 stored, the label reads "..., You have
                    // replied for 2 Kids and 3 Adults."
                    dAmount += ", You have replied for " + dtRSVP.Rows[0]["Kids"].ToString() + " Kids and " + dtRSVP.Rows[0]["Adults"].ToString() + " Adults.";

                    lblDonationAmount.Text = dAmount;
                    lblDonationAmount.Visible = true;
                }
                else
                {
                    // The label is left hidden on this path because Visible was set false above,
                    // so this text is not displayed.
                    lblDonationAmount.Text = "User is not registered yet. Please contact Administrator";
                }



                c.MEMBER_ID = Convert.ToInt32(num1);
            }
            catch (Exception ex)
            {
                // Any failure while loading sends the error email and redirects. The num0 passed
                // along is the raw, still-encrypted query value. Passing false to Redirect means
                // the rest of the page lifecycle still runs.
                errormessage.SendEmailErrorMessage("RSVP Picnic.aspx_Page_Load " + errormessage.ErrorDetails.ToString(), ex);
                Response.Redirect("~/NotAuthorized.aspx?result=error&num0=" + Request.QueryString["num0"], false);
            }
        }
        /// <summary>
        /// Sends the user to the search page so they can pick another household to pay for. The
        /// identifiers are carried forward and re-encrypted, and num1 is reset to "0".
        /// </summary>
        protected void btnPayforOther_Click(object sender, EventArgs e)
        {
            try
            {

                Encryption enc = new Encryption();
                string req = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                string num = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                string num0 = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                string rsvpdetails = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);
                string num1;
                try
                {
                    num1 = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                }
                catch (Exception)
                {

                }
                // Each value is encrypted and then URL-encoded, the reverse of the
                // decode-then-decrypt order used when reading them, so the target page can read
                // them back the same way.
                string link = "http://community-site.example/search.aspx?req=" + HttpUtility.UrlEncode(enc.Encrypt(req, true)) + "&num=" + HttpUtility.UrlEncode(enc.Encrypt(num, true)) + "&num0=" + HttpUtility.UrlEncode(enc.Encrypt(num0, true)) + "&num1=" + HttpUtility.UrlEncode(enc.Encrypt("0", true)) + "&rsvpdetails=" + HttpUtility.UrlEncode(enc.Encrypt(rsvpdetails.ToString(), true));

                Response.Redirect(link, false);


            }
            catch (Exception ex)
            {
                // On failure the user gets a browser alert and the error is emailed; no redirect
                // happens.
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Erro while processing your request please try again');", true);
                errormessage.SendEmailErrorMessage("RSVP Picnic.aspxbtnPayforOther_Click " + errormessage.ErrorDetails.ToString(), ex);
            }
        }
        /// <summary>
        /// Total = adults × amount, plus 5 per adult once dueDate has passed. Example: 2 veg adults
        /// + 1 non-veg adult = 3 adults, giving 30 before the due date and 45 on or after it. Kid
        /// counts do not affect the total.
        /// </summary>
        private double CalculateTotalAmount()
        {
            int adults = Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlNonVegAdult.Text);
            return adults * amount + (DateTime.Now.Date >= Convert.ToDateTime(dueDate) ? adults * 5 : 0);
        }
        /// <summary>
        /// Refreshes the total-headcount label (all four dropdowns) and the non-veg label. The veg
        /// label is only refreshed by the veg dropdown handlers.
        /// </summary>
        private void UpdateTotalMember()
        {
            lblTotalMembers.Text = (Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlNonVegAdult.Text) + Convert.ToInt32(ddlVegKid.Text) + Convert.ToInt32(ddlNonVegKids.Text)).ToString();
            int nonVeg = Convert.ToInt32(ddlNonVegAdult.Text) + Convert.ToInt32(ddlNonVegKids.Text);
            lblTotalNonVeg.Text = nonVeg.ToString();

        }
        
        /// <summary>
        /// Each of the four dropdown handlers repeats the pricing in CalculateTotalAmount inline
        /// and formats it with "0.00" in the invariant culture, so 45 becomes "45.00" whatever the
        /// server culture.
        /// </summary>
        protected void ddlNonVegAdult_SelectedIndexChanged(object sender, EventArgs e)
        {
            int nonVeg = Convert.ToInt32(ddlNonVegAdult.Text) + Convert.ToInt32(ddlNonVegKids.Text);
            lblTotalNonVeg.Text = nonVeg.ToString();
            total_adults = Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlNonVegAdult.Text);
            lblTotalAmount.Text = ((Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlNonVegAdult.Text)) * amount + (DateTime.Now.Date >= Convert.ToDateTime(dueDate) ? total_adults * 5 : 0)).ToString("0.00", CultureInfo.InvariantCulture); 
            UpdateTotalMember();
        }
        /// <summary>
        /// Same as the non-veg handler, except that it refreshes the veg label, which
        /// UpdateTotalMember does not touch.
        /// </summary>
        protected void ddlVegAdult_SelectedIndexChanged(object sender, EventArgs e)
        {
            int veg = Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlVegKid.Text);
            lblTotalVeg.Text = veg.ToString();
            total_adults = Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlNonVegAdult.Text);
            lblTotalAmount.Text = ((Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlNonVegAdult.Text)) * amount + (DateTime.Now.Date >= Convert.ToDateTime(dueDate) ? total_adults * 5 : 0)).ToString("0.00", CultureInfo.InvariantCulture); 
            UpdateTotalMember();
        }
        protected void ddlNonVegKids_SelectedIndexChanged(object sender, EventArgs e)
        {
            int nonVeg = Convert.ToInt32(ddlNonVegAdult.Text) + Convert.ToInt32(ddlNonVegKids.Text);
            lblTotalNonVeg.Text = nonVeg.ToString();
            total_adults = Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlNonVegAdult.Text);
            lblTotalAmount.Text = ((Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlNonVegAdult.Text)) * amount + (DateTime.Now.Date >= Convert.ToDateTime(dueDate) ? total_adults * 5 : 0)).ToString("0.00", CultureInfo.InvariantCulture); 
            UpdateTotalMember();
        }
        protected void ddlVegKid_SelectedIndexChanged(object sender, EventArgs e)
        {
            int veg = Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlVegKid.Text);
            lblTotalVeg.Text = veg.ToString();
            total_adults = Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlNonVegAdult.Text);
            lblTotalAmount.Text = ((Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlNonVegAdult.Text)) * amount + (DateTime.Now.Date >= Convert.ToDateTime(dueDate) ? total_adults * 5 : 0)).ToString("0.00", CultureInfo.InvariantCulture); 
            UpdateTotalMember();
        }

        /// <summary>
        /// Ticking the checkbox disables every meal, card and address input along with Submit, and
        /// enables the not-attending button. Unticking does the reverse.
        /// </summary>
        protected void cbNoAttendie_CheckedChanged(object sender, EventArgs e)
        {
            
            EnableDisable(!(cbNoAttendie.Checked));
        }

        /// <summary>
        /// Records a "not attending" reply as a zero-amount RSVP with all meal counts at zero,
        /// emails a receipt and writes a summary. It needs the reference left in session by
        /// Page_Load.
        /// </summary>
        protected void btnNotAttending_Click(object sender, EventArgs e)
        {
            try
            {

                // A missing refNo means it was already used and cleared after an earlier
                // recording, or the session was lost. The user is alerted and nothing is recorded.
                if (Session["refNo"] != null)
                {
                    Encryption enc = new Encryption();
                    string req = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                    string num = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                    string num0 = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                    string rsvpdetails = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true); ;
                    string num1 = "";

                    try
                    {
                        num1 = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                    }
                    catch (Exception)
                    {
                        num1 = "0";
                    }

                    errormessage.ErrorDetails += " \n Date Time" + DateTime.Now.ToLongDateString() + " " + req + " " + num + " " + num0 + " " + rsvpdetails + " " + num1;

                    double amount = 0;
                    connection c = new connection();
                    // Checkout the information from the member table
                    c.MEMBER_ID = Convert.ToInt32(num1);
                    DataTable memberdt = c.GetMemberinfoByID();
                    string toemail = memberdt.Rows.Count > 0 ? memberdt.Rows[0]["email"].ToString() : "";
                    // From here MEMBER_ID is the requester (num0), so the requestdt lookup below
                    // returns the requester's own row.
                    c.MEMBER_ID = Convert.ToInt32(num0);
                    c.PAYMENTAMOUNT = amount;
                    c.PAYMENTFOR = Convert.ToInt32(num1);
                    c.CARDNUMBER = "0000000000000000";

                    c.REQUESTEDBY = Convert.ToInt32(num0);
                    c.NEWEMAIL = "";
                    c.USERCOMMENT = "";

                    c.VEG_ADULT = 0;
                    c.VEG_CHILD = 0;
                    c.NONVEG_ADULT = 0;
                    c.NONVEG_CHILD = 0;
                    c.JOKE = false;
                    c.DANCE = false;
                    c.OTHER = "";
                    c.GROUPDETAILS = "";

                    // Later lines read requestdt.Rows[0] without a count check. If the requester
                    // has no member row, they throw, and the catch at the end shows the exception
                    // message in lblResult.
                    DataTable requestdt = c.GetMemberinfoByID();

                    // Example: num0 = 12 and num1 = 0 (num1 absent) gives PAYMENTFOR 0 ≠
                    // REQUESTEDBY 12, so SELF is false and PAYMENTBYID is 12.
                    if (c.PAYMENTFOR != c.REQUESTEDBY)
                    {
                        // no for self
                        c.SELF = false;

                        // Name on card is the person who is making the donation
                        c.NAMEONCARD = memberdt.Rows.Count > 0 ? memberdt.Rows[0]["HouseHoldName"].ToString() : "";

                        // Make sure the response sent to the member who is making the donation
                        c.PAYMENTBYID = c.REQUESTEDBY;

                    }
                    else
                    {
                        // yes for self
                        c.SELF = true;

                        // Name on card is the personal name
                        c.NAMEONCARD = requestdt.Rows[0]["HouseHoldName"].ToString();

                        // Reponse is sent to the personal address
                        c.PAYMENTBYID = c.MEMBER_ID;
                    }

                    // Whatever name either branch chose, the stored name on card and the one shown
                    // in the receipt and summary become "NA".
                    c.NAMEONCARD = "NA";
                    c.REFERANCENO = Session["refNo"].ToString();
                    c.TRANSACTIONID = "xxx";
                    // Clears the session reference right after the insert, so another click in the
                    // same session finds no refNo and does not insert a second reply.
                    c.InsertNewRSVP(3);
                    Session["refNo"] = null;

                    lblResult.Text = "Thank you for youre responce";

                    BL bl = new BL("");

                    CCInformation ccinfo = new CCInformation();
                    ccinfo.CardNumber = "0000000000000000";
                    ccinfo.Name = c.NAMEONCARD;
                    // Billing details come from the requester's member record, but the phone
                    // number comes from the page's text box.
                    ccinfo.Address = requestdt.Rows[0]["address1"].ToString() + " " + requestdt.Rows[0]["aptno"].ToString();
                    ccinfo.Street = requestdt.Rows[0]["address1"].ToString() + " " + requestdt.Rows[0]["aptno"].ToString();
                    ccinfo.City = requestdt.Rows[0]["address2"].ToString();
                    ccinfo.state = requestdt.Rows[0]["state"].ToString();
                    ccinfo.zipcode = requestdt.Rows[0]["zip"].ToString();
                    ccinfo.phonenumber = txtPhoneNumber.Text.ToString();
                    if (c.SELF == false)
                    {
                        requestdt.Rows[0]["email"] = requestdt.Rows[0]["email"];
                    }
                    // The receipt is sent with an empty transaction id and an amount of 0.
                    bl.SendEmailReceipt("", 2, requestdt.Rows[0], amount, ccinfo, "");

                    // Passing "NotAttending" as the link argument selects the "we will miss you"
                    // wording in the summary.
                    DisplayPaymentSummary("NotAttending", 2, requestdt.Rows[0], amount, ccinfo, "", c.REFERANCENO);
                    // The req, num, num0 and num1 values are forwarded still encrypted from the
                    // incoming query, while rsvpdetails carries the plain reference; payment=zero
                    // marks this path.
                    string link = "http://community-site.example/PaymentResult.aspx?req=" + Request.QueryString["req"].ToString() + "&num=" + Request.QueryString["num"].ToString() + "&num0=" + Request.QueryString["num0"].ToString() + "&num1=" + Request.QueryString["num1"] + "&payment=zero&rsvpdetails=" + c.REFERANCENO.ToString();
                    Response.Redirect(link, false);

                }
                else
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Referance number is not availabe please try again');", true);
                    errormessage.SendEmailErrorMessage("Donation.aspx_btnZeroDonation_Click " + errormessage.ErrorDetails.ToString(), new Exception());
                }

            }
            catch (Exception ex)
            {
                // Any failure here only appends the exception message to lblResult; no email or
                // redirect follows.
                lblResult.Text += ex.Message.ToString();
            }

        }
        /// <summary>
        /// Submit handler. It computes the total, then either charges the card or, for a zero
        /// total, records the RSVP without a charge. Both routes email a receipt, write a summary
        /// and redirect to the result page.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Submit is disabled while this runs and re-enabled on the last line. Redirect(...,
            // false) does not stop the method, so that last line also runs after a redirect.
            btnSubmit.Enabled = false;
            try
            {


                if (Session["refNo"] != null)
                {
                    Encryption enc = new Encryption();
                    string req = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                    string num = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                    string num0 = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                    string rsvpdetails = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true); ;
                    string num1 = "";

                    try
                    {
                        num1 = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                    }
                    catch (Exception)
                    {
                        num1 = "0";
                    }

                    errormessage.ErrorDetails += " \n Date Time" + DateTime.Now.ToLongDateString() + " " + req + " " + num + " " + num0 + " " + rsvpdetails + " " + num1;

                    double amount = 0;
                    // The charge is recalculated on the server from the dropdowns rather than read
                    // from lblTotalAmount, and the label is then updated to match.
                    amount = CalculateTotalAmount();
                    lblTotalAmount.Text = amount.ToString("0.00", CultureInfo.InvariantCulture);
                    connection c = new connection();
                    // Checkout the information from the member table
                    c.MEMBER_ID = Convert.ToInt32(num1);
                    DataTable memberdt = c.GetMemberinfoByID();
                    string toemail = "";
                    if (memberdt.Rows.Count > 0)
                    {
                        toemail = memberdt.Rows[0]["email"].ToString();
                    }
                    // MEMBER_ID is the requester from here on. That is why requestdt, looked up
                    // after the branch, holds the requester's own row for the receipt.
                    c.MEMBER_ID = Convert.ToInt32(num0);
                    c.PAYMENTAMOUNT = amount;
                    c.PAYMENTFOR = Convert.ToInt32(num1);
                    c.CARDNUMBER = txtCardNumber.Text;

                    c.REQUESTEDBY = Convert.ToInt32(num0);
                    c.NEWEMAIL = "";
                    c.USERCOMMENT = "";

                    // Stored meal counts come from SelectedValue, which must parse as integers.
                    // Otherwise the exception reaches the outer catch and the error redirect.
                    c.VEG_ADULT = Convert.ToInt32(ddlVegAdult.SelectedValue);
                    c.VEG_CHILD = Convert.ToInt32(ddlVegKid.SelectedValue);
                    c.NONVEG_ADULT = Convert.ToInt32(ddlNonVegAdult.SelectedValue);
                    c.NONVEG_CHILD = Convert.ToInt32(ddlNonVegKids.SelectedValue);
                    c.JOKE = false;
                    c.DANCE = false;
                    c.OTHER = "";
                    c.GROUPDETAILS = "";

                    if (c.PAYMENTFOR != c.REQUESTEDBY)
                    {
                        // no for self
                        c.SELF = false;


                        // Make sure the response sent to the member who is making the donation
                        c.PAYMENTBYID = c.REQUESTEDBY;

                    }
                    else
                    {
                        // yes for self
                        c.SELF = true;

                        // Reponse is sent to the personal address
                        c.PAYMENTBYID = c.MEMBER_ID;

                    }

                    c.NAMEONCARD = txtNameOnCard.Text;
                    // Session["refNo"] is the reference saved by Page_Load and ties this payment
                    // to the RSVP record.
                    c.REFERANCENO = Session["refNo"].ToString();
                    DataTable requestdt = c.GetMemberinfoByID();

                    BL bl = new BL("");

                    CCInformation ccinfo = new CCInformation();
                    ccinfo.CardNumber = c.CARDNUMBER;
                    ccinfo.Name = c.NAMEONCARD;
                    ccinfo.Address = txtStreet.Text.Trim() + " " + txtAppartment.Text.ToString();
                    ccinfo.Street = txtStreet.Text.Trim();
                    ccinfo.City = txtCity.Text.Trim();
                    ccinfo.state = ddlState.Text.ToString();
                    ccinfo.zipcode = txtPostalCode.Text.ToString();
                    ccinfo.phonenumber = txtPhoneNumber.Text.ToString();

                    // Checks that the reference parses as an int before any charge is attempted. A
                    // failure propagates to the outermost catch, which redirects with
                    // payment=error.
                    int refNo;
                    try
                    {
                        refNo = Convert.ToInt32(c.REFERANCENO);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                    // ServicePointManager settings are process-wide, so forcing TLS 1.2 and
                    // raising the connection limit here also affects other outgoing requests made
                    // later by the application.
                    ServicePointManager.Expect100Continue = true;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    ServicePointManager.DefaultConnectionLimit = 9999;
                    // Builds the name-value request body. EXPDATE joins the month value and the
                    // year text, so month "06" and year "2019" give "062019". FIRSTNAME and
                    // LASTNAME both get the whole card name. AMT uses the double's default
                    // ToString, so 45 is sent as "45".
                    string nvpstr = Logic.Paypal.strCredentials + "&METHOD=DoDirectPayment&CREDITCARDTYPE=" + ddlCardType.Text + "&ACCT=" + HttpUtility.UrlEncode(ccinfo.CardNumber) + "&EXPDATE=" + ddlExpirtMonth.SelectedValue.ToString() + ddlExpirtYear.Text+ "&CVV2=" + HttpUtility.UrlEncode(txtCVVNumber.Text.Trim()) + "&AMT=" + c.PAYMENTAMOUNT.ToString() + "&FIRSTNAME=" + HttpUtility.UrlEncode(txtNameOnCard.Text) + "&LASTNAME=" + HttpUtility.UrlEncode(txtNameOnCard.Text) + "&IPADDRESS=255.55.167.002&STREET=" + HttpUtility.UrlEncode(txtStreet.Text + " " + txtAppartment.Text) + "&CITY=" + HttpUtility.UrlEncode(txtCity.Text) + "&STATE=" + ddlState.SelectedValue.ToString() + "&COUNTRY=USA&ZIP=" + HttpUtility.UrlEncode(txtPostalCode.Text) + "&COUNTRYCODE=US&PAYMENTACTION=Sale&VERSION=" + Logic.Paypal.strAPIVersion ;
                    try
                    {

                        // Only a positive total calls the gateway. A total of 0, for example with
                        // no adults selected, takes the zero-amount branch below.
                        if (c.PAYMENTAMOUNT > 0)
                        {
                            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Logic.Paypal.strNVPSandboxServer);


                            request.Method = "POST";

                            StreamWriter swRequest = new StreamWriter(request.GetRequestStream());
                            swRequest.Write(nvpstr);
                            swRequest.Close();

                            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                            StreamReader sr = new System.IO.StreamReader(request.GetResponse().GetResponseStream());
                            string strResponse = sr.ReadToEnd();
                            sr.Close();

                            // The reply is split into '&'-separated key=value pairs, and each key
                            // and value is URL-decoded. A pair without '=' or a repeated key
                            // throws, and the inner catch below reports it.
                            string[] arr = strResponse.Split('&');
                            Hashtable ht = new Hashtable();
                            foreach (string str in arr)
                            {
                                string[] item = str.Split('=');
                                ht.Add(Server.UrlDecode(item[0]), Server.UrlDecode(item[1]));
                            }

                            string strAck = ht["ACK"].ToString();
                            // Both Success and SuccessWithWarning count as paid. Anything else is
                            // handled as a decline using the first error code and message in the
                            // reply.
                            if (strAck == "Success" || strAck == "SuccessWithWarning")
                            {
                                string strAmount = ht["AMT"].ToString();
                                string strCurrencyCode = ht["CURRENCYCODE"].ToString();
                                string strTransactionId = ht["TRANSACTIONID"].ToString();

                                string msg = "Thank you, your order for: $" + strAmount + " " + strCurrencyCode + " has been processed.";
                                c.TRANSACTIONID = strTransactionId;
                                // If recording fails after the card was charged, the exception is
                                // wrapped with the gateway transaction id so that the error email
                                // shows which charge has no RSVP row.
                                try
                                {
                                    c.InsertNewRSVP(3);
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("RSVP not recorded for transaction " + strTransactionId, ex);
                                }

                                lblResult.Text = strAmount + "    ----  " + strCurrencyCode + " --- " + strTransactionId + " ---- " + msg;
                                // Clearing the reference only after a successful insert means a
                                // failed insert leaves it in session for another attempt.
                                Session["refNo"] = null;

                                lblResult.Text = "Payment completed successfully";

                                bl.SendEmailReceipt(strTransactionId, 3, requestdt.Rows[0], amount, ccinfo, strTransactionId);

                                DisplayPaymentSummary(strTransactionId, 3, requestdt.Rows[0], amount, ccinfo, strTransactionId, c.REFERANCENO);
                                string link = "http://community-site.example/PaymentResult.aspx?req=" + Request.QueryString["req"].ToString() + "&num=" + Request.QueryString["num"].ToString() + "&num0=" + Request.QueryString["num0"].ToString() + "&num1=" + Request.QueryString["num1"] + "&payment=new&rsvpdetails=" + c.REFERANCENO.ToString();
                                lblResult.Text = link;
                                // The result link is also emailed through the error reporter,
                                // giving a record of each completed payment.
                                errormessage.SendEmailErrorMessage("RSVP Picnic.aspx_btn_save_click_processing_Transaction_link " + link, new Exception());
                                Response.Redirect(link, false);
                            }
                            else
                            {
                                string ErrorMsg = "Error: " + ht["L_LONGMESSAGE0"].ToString();
                                string ErrorCode = "Error code: " + ht["L_ERRORCODE0"].ToString();
                                bl.SendEmailErrorMessage(ErrorMsg + " - " + ErrorCode, new Exception());
                                errormessage.SendEmailErrorMessage("RSVP Picnic.aspx_btn_save_click_processing_Transaction " + errormessage.ErrorDetails.ToString(), new Exception());
                                lblResult.Text = ErrorMsg + "    ----  " + ErrorCode;
                                // The alert text comes from Logic.Paypal.GetErrorMessageDeails for
                                // the trimmed error code. No RSVP is recorded and Session["refNo"]
                                // stays set, so the user can resubmit.
                                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('" + Logic.Paypal.GetErrorMessageDeails(ht["L_ERRORCODE0"].ToString().Trim()) + "');", true);
                            }
                        }
                        else
                        {
                            // A zero total stores the fixed card number and an empty transaction
                            // id, so the entered card is not kept.
                            c.CARDNUMBER = "0000000000000000";
                            ccinfo.CardNumber = c.CARDNUMBER;

                            c.TRANSACTIONID = "";
                            try
                            {
                                c.InsertNewRSVP(3);
                            }
                            catch (Exception)
                            {
                                throw;
                            }


                            // The billing fields are set to "NA" after the insert, so they only
                            // affect the receipt email and the summary file.
                            ccinfo.Address = "NA";
                            ccinfo.Street = "NA";
                            ccinfo.City = "NA";
                            ccinfo.state = "NA";
                            ccinfo.zipcode = "NA";
                            ccinfo.phonenumber = "NA";


                            bl.SendEmailReceipt("ZeroAmount", 3, requestdt.Rows[0], amount, ccinfo, "ZeroAmount");

                            DisplayPaymentSummary("ZeroAmount", 3, requestdt.Rows[0], amount, ccinfo, "ZeroAmount", c.REFERANCENO);
                            string link = "http://community-site.example/PaymentResult.aspx?req=" + Request.QueryString["req"].ToString() + "&num=" + Request.QueryString["num"].ToString() + "&num0=" + Request.QueryString["num0"].ToString() + "&num1=" + Request.QueryString["num1"] + "&payment=new&rsvpdetails=" + c.REFERANCENO.ToString();
                            lblResult.Text = link;
                            errormessage.SendEmailErrorMessage("RSVP Picnic.aspx_btn_save_click_processing_Transaction_link " + link, new Exception());
                            Response.Redirect(link, false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Catches gateway, parsing and recording failures from the inner block. It
                        // alerts and emails but does not redirect, so the page renders again with
                        // Submit re-enabled.
                        System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Error in processing transaction contact administrator');", true);
                        errormessage.SendEmailErrorMessage("RSVP Picnic.aspx_btn_save_click " + errormessage.ErrorDetails.ToString(), ex);
                    }


                }
                else
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Referance number is not availabe please try again');", true);
                    errormessage.SendEmailErrorMessage("RSVP Picnic.aspx_btn_save_click_Referance number is not available" + errormessage.ErrorDetails.ToString(), new Exception());
                }
            }
            catch (Exception ex)
            {
                // Reached by failures before the gateway block, such as decryption, conversion or
                // lookups. It redirects with payment=error and without rsvpdetails.
                errormessage.SendEmailErrorMessage("RSVP Picnic.aspx_btn_save_click_sometimes_after_payment " + errormessage.ErrorDetails.ToString(), ex);

                string link = "https://community-site.example/PaymentResult.aspx?req=" + Request.QueryString["req"].ToString() + "&num=" + Request.QueryString["num"].ToString() + "&num0=" + Request.QueryString["num0"].ToString() + "&num1=" + Request.QueryString["num1"] + "&payment=error";
                errormessage.SendEmailErrorMessage("RSVP Picnic.aspx_btn_save_click_sometimes_after_payment " + link, ex);
                Response.Redirect(link, false);
            }
            btnSubmit.Enabled = true;
        }

        /// <summary>
        /// Renders an HTML receipt and writes it to ~/Receipt/&lt;refno&gt;.txt, replacing any file
        /// already there for that reference. Meal counts are read from the dropdowns at call time
        /// and the headcount from lblTotalMembers, not from the stored record.
        /// </summary>
        private void DisplayPaymentSummary(string Link, int PaymentFor, DataRow dr, double amount, CCInformation cardinfo, string transactionid, string refno)
        {
            Visible = true;
            StringBuilder strDetails = new StringBuilder();
            // The Link value only picks the greeting: "NotAttending" gives the "we will miss you"
            // row, any other value the payment thank-you row. The amount uses {0:N}, so 45 appears
            // as "45.00" in cultures that use '.' as the decimal separator.
            strDetails.Append(@"<table><tr><td><h2>" + dr["HouseHoldName"].ToString() + ",</h2></td></tr><tr><td><h2>" + lblPayingFor.Text + ",</h2></td></tr>" +
                (Link == "NotAttending" ? @"<tr>" +
                      "<td>Thank you for your response, we will miss you.</br></td>" +
                  "</tr>" +
                  "<tr><td>" : @"<tr>" +
                      "<td>Thank you for your payment to Harbor Valley Community Society.</br></td>" +
                  "</tr>" +
                  "<tr><td>") +
                  "Transaction ID - " + transactionid.ToString() +
                  "</br></td></tr>" +
                  "<tr><td><table>" +
                  "<tr><td style='background-color: #C0C0C0; font-size: 20px; width:200px'>Event</td>" +
                  "<td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:center'>Vegetarian Adults</td>" +
                  "<td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:right'>Vegetarian Kids</td>" +
                  "<td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:center'>Non-Vegetarian Adults</td>" +
                  "        <td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:right'>Non-Vegetarian Kids</td>" +
                  "         <td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:center'>Payment Date</td>" +
                  "        <td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:right'>Amount</td>" +
                  "    </tr>" +
                  "    <tr><td>RSVP Picnic</td>" +
                  "        <td  style='text-align:center'>" + ddlVegAdult.SelectedValue.ToString() +
                  "</td>        <td  style='text-align:center'>" + ddlVegKid.SelectedValue.ToString() +
                  "</td>        <td  style='text-align:center'>" + ddlNonVegAdult.SelectedValue.ToString() +
                  "</td>        <td  style='text-align:center'>" + ddlNonVegKids.SelectedValue.ToString() +
                  "</td>        <td  style='text-align:center'>" + DateTime.Now.Date.ToShortDateString() +
                  "</td>        <td style='text-align:right'>$ " + string.Format("{0:N}", amount) +
                  "</td>    </tr>" +
                  "        <tr><td style='background-color: #C0C0C0;text-align:right;font-size: 20px'>Total</td>" +
                  "            <td colspan='4' style='background-color: #C0C0C0;text-align:right;font-size: 20px'> " + lblTotalMembers.Text.ToString() +
                  "</td>" +
                  "            <td style='background-color: #C0C0C0;text-align:right;font-size: 20px'></td>" +
                  "        <td style='background-color: #C0C0C0;text-align:right;font-size: 20px'>$ " + string.Format("{0:N}", amount) +
                  "</td>    </tr></table></td></tr>" +
                  "<tr>    <td></td></tr>" +
                  "<tr><td></td></tr>" +
                  "<tr><td><b>Credit Card and Billing address details : </b></td></tr>" +
                  "<tr><td><table>" +
                  "<tr><td>Card Holder Name :</td><td>" + cardinfo.Name.ToString() +
                  "</td></tr><tr><td>Card Number :</td><td>XXXX-XXXX-XXXX-" + (cardinfo.CardNumber.Length >= 4 ? cardinfo.CardNumber.Substring(cardinfo.CardNumber.Length - 4) : cardinfo.CardNumber) +
                  "</td></tr><tr><td>Billing Address :</td><td>" + cardinfo.Address +
                  "</td></tr><tr><td></td><td>" + cardinfo.City +
                  "</td></tr><tr><td></td><td>" + cardinfo.state + " - " + cardinfo.zipcode +
                  "</td></tr></table></td></tr></table>");
            // Server.MapPath resolves the Receipt folder under the application root. A write
            // failure propagates to the caller's catch.
            File.WriteAllText(Server.MapPath("~/Receipt/" + refno + ".txt"), strDetails.ToString());

        }
        /// <summary>
        /// The parameter enables the meal, card, address and submit controls, and the not-attending
        /// button always gets the opposite state, so only one of the two ways of replying is usable
        /// at a time.
        /// </summary>
        private void EnableDisable(bool value)
        {
            ddlNonVegAdult.Enabled = value;
            ddlNonVegKids.Enabled = value;
            ddlVegAdult.Enabled = value;
            ddlVegKid.Enabled = value;

            txtCardNumber.Enabled = value;
            txtNameOnCard.Enabled = value;
            ddlCardType.Enabled = value;
            ddlExpirtMonth.Enabled = value;
            ddlExpirtYear.Enabled= value;
            txtCVVNumber.Enabled = value;

            txtAppartment.Enabled = value;
            txtStreet.Enabled = value;
            txtCity.Enabled = value;
            ddlState.Enabled = value;
            txtPostalCode.Enabled = value;
            txtPhoneNumber.Enabled = value;
            btnSubmit.Enabled = value;
            btnNotAttending.Enabled = !value;
            

        }
    }
}
