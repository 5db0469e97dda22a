/*
 * Serves a member's Diwali RSVP page: it decrypts member and reference identifiers from the query
 * string, shows who is paying and what is already on file, takes meal counts, an optional donation
 * and card details, then either charges the card through a PayPal NVP DoDirectPayment call or
 * records a zero-amount or not-attending reply. Page_Load runs on every request before the control
 * handlers, so it sets the per-adult rate and Session["refNo"] that the handlers depend on.
 * UpdateTotalAmount is where the charge is computed; the meal, attendance and donation handlers
 * call it, and btnSave_Click recalculates through it again before charging. Each completed path
 * stores the RSVP through the connection class, emails a receipt, writes an HTML summary file and
 * redirects to the result page, carrying the original query values along.
 */
using System;
using System.Configuration;
using System.Web.UI;
using System.IO;
using Logic;
using System.Net;
using System.Net.Mail;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Data;
using System.Globalization;
using System.Linq;
namespace CALRIBEX
{
    public partial class RSVPDiwali : System.Web.UI.Page
    {
        /// <summary>
        /// Collects context for error emails; the handlers append the decrypted query values to
        /// ErrorDetails before the risky work, so any later SendEmailErrorMessage call carries
        /// them.
        /// </summary>
        public BL errormessage = new BL("RSVPDiwali.aspx");
        /// <summary>
        /// Per-adult charge in dollars. Page_Load drops it to 0 for members outside MA; ASP.NET
        /// builds a new page object for each request and runs Page_Load before the control
        /// handlers, so the rate is set before UpdateTotalAmount reads it.
        /// </summary>
        int amount = 25;   
        /// <summary>
        /// Parsed by Convert.ToDateTime with the server's current culture each time the total is
        /// computed; once today's date is later than it, UpdateTotalAmount adds 5 per adult.
        /// </summary>
        string dueDate = "09/18/2025";
        /// <summary>
        /// Adult count from the last UpdateTotalAmount call, forced to 0 while the not-attending
        /// box is checked.
        /// </summary>
        private int total_adults;
        /// <summary>
        /// Typed access to the master page so Page_Load can set its UpdateLink; the cast throws
        /// InvalidCastException if the page is hosted by any other master type.
        /// </summary>
        public SYNODOR.rsvpmaster Master
        {
            get { return (SYNODOR.rsvpmaster)base.Master; }
        }

        /// <summary>
        /// Runs on the first load and on every postback. It reads the logged-in member (num0), the
        /// paid-for member (num1) and the reference number, fills the welcome, paying-for and
        /// on-file labels, and stores the reference number in session for the click handlers. A
        /// missing or bad parameter anywhere here ends in the catch at the bottom.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string log = "";
            connection myconn = new connection();
            //return the member ID for whome the donation is for

            try
            {
                log += "start try ";
                Encryption enc = new Encryption();
                log += " emailid";
                // Each identifier arrives URL-encoded and encrypted; a missing key makes ToString
                // throw on null, which lands in the outer catch and sends the user to the
                // not-authorized page.
                string req = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);

                log += " num";
                string num = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);

                log += " num0";
                string num0 = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);

                log += " rsvpid";
                string refno = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);
                string num1 = "";

                //Disable No attending  if not attending checkbox is not checked
                this.btnNotAttending.Enabled =cbNoAttendie.Checked;
                // num1 is optional: any failure to read or decrypt it falls back to "0" rather
                // than aborting the page.
                try
                {
                    num1 = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                }
                catch (Exception ex)
                {
                    log += " set default num1 to 0 ";
                    num1 = "0";
                }

                // Appends a timestamp and the decrypted values so any error email from this
                // request identifies the member and reference involved.
                errormessage.ErrorDetails = errormessage.ErrorDetails + " \n Date Time" + System.DateTime.Now.ToLongDateString() + " " + req + " " + num + " " + num0 + " " + refno + " " + num1;

                log += " converting member id num0";
                // Convert.ToInt32 throws on a non-numeric value, which ends in the error redirect
                // before anything is shown.
                myconn.MEMBER_ID = Convert.ToInt32(num0);
                // Stored for the click handlers, which refuse to save when it is missing; a
                // non-numeric reference number fails here.
                Session["refNo"] = Convert.ToInt32(refno);

                DataTable dt = myconn.GetMemberinfoByID();


                if (dt.Rows.Count > 0)
                {
                    this.lblWelcomeMember.Text = "Welcome " + dt.Rows[0]["HouseHoldName"].ToString();
                    //Only members in MA state pay the per adult amount,
                    //all other members pay nothing for attending
                    if (dt.Rows[0]["state"].ToString() != "MA")
                    {
                        // e.g. a member whose state is anything other than MA pays 0 per adult, so
                        // three adults add nothing and only a donation can make the total
                        // non-zero.
                        this.amount = 0;
                    }
                }
                else
                {
                    // With no member row the rate keeps its default of 25.
                    this.lblWelcomeMember.Text = "";
                }
                log += " converting num1 ";
                // From here myconn points at the paid-for member, so the donation lookup below
                // reports what was already paid for num1, not for the logged-in member.
                myconn.MEMBER_ID = Convert.ToInt32(num1);
                log += " Setting member info ";
                DataTable memberInfo = myconn.GetMemberinfoByID();

                if (memberInfo.Rows.Count > 0)
                {
                    myconn.INVITATION_TYPE = 21; //Diwali
                    // INVITATION_TYPE 21 together with MEMBER_ID selects the Diwali donation
                    // record.
                    DataTable existingAmount = myconn.GetDonationDetails();
                    
                    String oldmsg = "";
                    if (existingAmount.Rows.Count > 0)
                    {
                        try
                        {
                            // A non-numeric or empty amount throws inside Convert.ToDecimal and is
                            // swallowed, leaving the note off; only a positive amount adds it,
                            // e.g. 50 gives " [Already paid amount is 50]".
                            if (Convert.ToDecimal(existingAmount.Rows[0]["amount"].ToString()) > 0)
                            {
                                 oldmsg = " [Already paid amount is " + existingAmount.Rows[0]["amount"].ToString() + "]";
                            }
                        }
                        catch(Exception ex)
                        {

                        }
                    }
                    this.lblPayingFor.Text="You are paying for :  " + memberInfo.Rows[0]["HouseHoldName"].ToString() + oldmsg;


                }
                else
                {
                    this.lblPayingFor.Text = "";
                }
                log += " setting refrence no with rsvp id";
                // The reference number is placed on myconn before the transaction and RSVP lookups
                // that follow.
                myconn.REFERANCENO = refno;

                
                //Now check how many people are coming for whom the amount is being paid 
                //Probably rsvp entered by someone but donation rsvp to be pooled by other person 
                myconn.GetTransactionDetails();
                myconn.MEMBER_ID = Convert.ToInt32(num0);
                // Select filters the link rows in memory with a DataTable expression; the first
                // Diwali row becomes the master page's update link, otherwise a fixed portal
                // address is used.
                DataRow[] drs = myconn.GetLinkinfoByMemberID().Tables[0].Select("rsvp_type=21");
                
                if (drs.Count() > 0)
                {
                    Master.UpdateLink = drs[0]["link"].ToString();

                }
                else
                {
                    Master.UpdateLink = "http://events-portal.example/";
                }

                //Now based on number of people set the displaya

                myconn.MEMBER_ID = Convert.ToInt32(num0);
                myconn.INVITATION_TYPE = 21; //Diwali
                // Switches back to the logged-in member so the amount, donation and head counts
                // shown come from the num0 record.
                DataTable dt1 = myconn.GetDonationDetails();



                this.lblDonationAmount.Visible = false;//disabled inital display as now we have donation 
                log += " Setting transaction details";
                // With a record on file the message is built from it and from GetRSVPDetails; e.g.
                // amount 75, 2 kids, 3 adults and donation 50 give "Your RSVP amount is $75, You
                // have replied for 2 Kids and 3 Adults., Your donation amount is $50.". An empty
                // RSVP table throws and ends in the error redirect.
                if (dt1.Rows.Count > 0)
                {
                    //no need to pass name here as there is donation only 
                    string msg = "Your RSVP amount is $" + dt1.Rows[0]["amount"].ToString();

                    //Added new for pay for other code 
                    DataTable dtinfo = myconn.GetRSVPDetails().Tables[0];
                    msg = msg + ", You have replied for " + dtinfo.Rows[0]["Kids"].ToString() +" Kids and " + dtinfo.Rows[0]["Adults"].ToString() + " Adults.";
                    msg = msg + ", Your donation amount is $" + dt1.Rows[0]["donation"].ToString() + ".";
                    this.lblDonationAmount.Text = msg ;

                    this.lblDonationAmount.Visible = true;

                }
                else
                {
                    this.lblDonationAmount.Text = "User is not registered yet. Please contact Administrator";
                }

                myconn.MEMBER_ID = Convert.ToInt32(num1);

                if (!IsPostBack)
                {
                    //Donation is unchecked when the page is first loaded
                    cbDonate.Checked = false;
                }
            }
            catch (Exception ex)
            {
                // Any failure above emails the details and redirects with the raw num0 value;
                // passing false lets the request finish without aborting the thread, so control
                // handlers later in the same request still run.
                errormessage.SendEmailErrorMessage("RSVP Diwali.aspx_Page_Load " + errormessage.ErrorDetails, ex);
                Response.Redirect("~/NotAuthorized.aspx?result=error&num0=" + Request.QueryString["num0"], false);
            }
        }


        //---------------------------
        protected void btnPayforOther_Click(object sender, EventArgs e)
        {
            // Sends the user to the member search page with the same identifiers and num1 reset to
            // "0", so a new paid-for member can be chosen; any failure shows an alert and emails
            // the error instead of redirecting.
            try
            {
                Encryption enc = new Encryption();
                string req = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                string num = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                string num0 = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                string refno = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);
                try{
                    enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                }
                catch(Exception ex){}

                // Each value is encrypted and then URL-encoded, the reverse of the
                // UrlDecode-then-Decrypt reading used by the handlers in this page.
                string link = "http://events-portal.example/search.aspx?req=" 
                    + System.Web.HttpUtility.UrlEncode(enc.Encrypt(req, true)) + "&num="
                    + System.Web.HttpUtility.UrlEncode(enc.Encrypt(num, true)) + "&num0="
                    + System.Web.HttpUtility.UrlEncode(enc.Encrypt(num0, true)) + "&num1=" 
                    + System.Web.HttpUtility.UrlEncode(enc.Encrypt("0", true)) + "&rsvpdetails="
                    + System.Web.HttpUtility.UrlEncode(enc.Encrypt(refno.ToString(), true));
                Response.Redirect(link, false);
            }
            catch (Exception ex)
            {
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Erro while processing your request please try again');", true);
                errormessage.SendEmailErrorMessage("RSVP Diwali.aspxbtnPayforOther_Click " + errormessage.ErrorDetails, ex);
            }
        }

        //---------------------------
        private void UpdateTotalMember() 
        {
            // Sums the four meal dropdowns into the head count, then splits it by meal type; e.g.
            // veg adults 2, non-veg adults 1, veg kids 1, non-veg kids 0 give total 4, non-veg 1
            // and veg 3. Text that is not a number throws here and is not caught in this method.
            this.lblTotalMembers.Text = (Convert.ToInt32(this.ddlVegAdult.Text) + Convert.ToInt32(this.ddlNonVegAdult.Text) + Convert.ToInt32(this.ddlVegKid.Text) + Convert.ToInt32(this.ddlNonVegKids.Text)).ToString();
                        

                int total =Convert.ToInt32(this.ddlNonVegAdult.Text) + Convert.ToInt32(this.ddlNonVegKids.Text);
                this.lblTotalNonVeg.Text = total.ToString();


                total = Convert.ToInt32(this.ddlVegAdult.Text) + Convert.ToInt32(this.ddlVegKid.Text);
                this.lblTotalVeg.Text = total.ToString();
              
        }

        /// <summary>
        /// Recomputes the amount due from the current controls and the payment already on file, and
        /// writes it to lblTotalAmount. Adults are charged the per-adult rate plus a late fee, the
        /// earlier payment is subtracted and the result clamped at zero, and the chosen donation is
        /// then added on top.
        /// </summary>
        private void UpdateTotalAmount() 
        {
            Encryption enc = new Encryption();
            // The earlier payment is looked up for the logged-in num0 member, so a repeat visit is
            // charged only the difference.
            string num0 = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);

            //Check if already donated earlier
            connection conn = new connection();
            conn.MEMBER_ID = Convert.ToInt32(num0);
            conn.INVITATION_TYPE=21;

            DataTable existingAmount = conn.GetDonationDetails();

            decimal paidamount = 0;
            if (existingAmount.Rows.Count > 0)
            {
                // Only the first donation row counts; an empty or non-numeric amount makes
                // Convert.ToDecimal throw out of this method.
                paidamount = Convert.ToDecimal(existingAmount.Rows[0]["amount"].ToString());
            }

            decimal total_amount = 0;

            total_adults = Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlNonVegAdult.Text);
            if (cbNoAttendie.Checked)
            {
                // Not attending charges no adults; any earlier payment is still subtracted and the
                // result clamped, so only a donation can make the total non-zero.
                total_adults = 0;
            }
            else
            {
                // e.g. 3 adults at 25 give 75; once past the due date this becomes 75 + 3 × 5 =
                // 90.
                total_amount = (total_adults * this.amount) ;
                //if the date goes over due date charge $5 more 
                total_amount = total_amount + ((System.DateTime.Now.Date > Convert.ToDateTime(dueDate)) ? (total_adults * 5) : 0);

            }
            // e.g. 90 minus an earlier 25 leaves 65; an earlier 100 would give -10, which the next
            // line clamps to 0.
            total_amount = total_amount - paidamount; // what was paid before is not charged again
            total_amount = total_amount >=0 ? total_amount : 0;

            // The donation is added after the clamp, so an earlier overpayment never absorbs it;
            // e.g. 65 plus the 50 option gives 115.
            if (cbDonate.Checked)
            {
                if (rb50.Checked)
                {
                    total_amount = total_amount + 50;
                }
                else if (rb100.Checked)
                {
                    total_amount = total_amount + 100;
                }
                else if (rbother.Checked)
                {
                    try
                    {
                        // A negative other amount counts as 0 through Math.Max; text that is not a
                        // number throws, and the catch leaves the total unchanged.
                        total_amount = total_amount + Math.Max(0m, Convert.ToDecimal(txtOtherAmount.Text));
                    }
                    catch (Exception ex)
                    {
                        total_amount = total_amount ;
                    }
                }
            }

            // Formatted with the invariant culture, e.g. 115 becomes "115.00"; btnSave_Click reads
            // this label back as the amount to charge.
            lblTotalAmount.Text = total_amount.ToString("0.00",CultureInfo.InvariantCulture);




        }
        /// <summary>
        /// Each meal dropdown change refreshes the head counts first and then the amount, which
        /// depends only on the two adult dropdowns.
        /// </summary>
        protected void ddlNonVegAdult_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTotalMember();
            UpdateTotalAmount();

        }

        /// <summary>
        /// Same refresh as the other meal dropdowns.
        /// </summary>
        protected void ddlVegAdult_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTotalMember();
            UpdateTotalAmount();
        }
        /// <summary>
        /// Same refresh as the other meal dropdowns.
        /// </summary>
        protected void ddlVegKid_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTotalMember();
            UpdateTotalAmount();
        }

        /// <summary>
        /// Same refresh as the other meal dropdowns.
        /// </summary>
        protected void ddlNonVegKids_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTotalMember();
            UpdateTotalAmount();

        }
        /// <summary>
        /// Ticking not-attending disables the meal and activity controls (and the payment controls
        /// unless donating) through EnableDisable, then recalculates so the adult charge drops out.
        /// </summary>
        protected void cbNoAttendie_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisable(!cbNoAttendie.Checked);

            //calculte amount 
            UpdateTotalAmount();
        }

        /// <summary>
        /// Records a not-attending reply: zero meal counts, no charge, an optional donation amount
        /// and the comment, then emails a receipt, writes the summary file and redirects to the
        /// result page with payment=zero.
        /// </summary>
        protected void btnNotAttending_Click(object sender, EventArgs e)
        {
            try
            {
                // Page_Load sets refNo earlier in the same request, so it is null here when
                // Page_Load failed before storing it.
                if (Session["refNo"] != null)
                {
                    Encryption enc = new Encryption();
                    string req = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                    string num = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                    string num0 = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                    string refno = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);
                    string num1 = "";
                    try
                    {
                        num1 = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                    }
                    catch (Exception ex)
                    {
                        num1 = "0";
                    }

                    errormessage.ErrorDetails = errormessage.ErrorDetails + " \n Date Time" + System.DateTime.Now.ToLongDateString() + " " + req + " " + num + " " + num0 + " " + refno + " " + num1;

                    // This path never charges: the payment stays 0 and the card number is a string
                    // of zeros.
                    double paymentamount = 0;
                    connection c = new connection();
                    // The paid-for member's row supplies the household name used when paying for
                    // someone else.
                    c.MEMBER_ID = Convert.ToInt32(num1);
                    DataTable dtm = c.GetMemberinfoByID();
                    string v_email = dtm.Rows.Count > 0 ? dtm.Rows[0]["email"].ToString() : "";




                    // we only have member login id who is making the payment & 
                    c.MEMBER_ID = Convert.ToInt32(num0);
                    c.PAYMENTAMOUNT = paymentamount;
                    c.PAYMENTFOR = Convert.ToInt32(num1);
                    c.CARDNUMBER = "0000000000000000";
                    // REQUESTEDBY is the logged-in member and PAYMENTFOR the paid-for one;
                    // comparing them below sets the SELF flag.
                    c.REQUESTEDBY = Convert.ToInt32(num0);

                    c.NEWEMAIL = txtNewEmail.Text;
                    c.USERCOMMENT = "return" + txtcomments.Text;

                    // All four meal counts are forced to 0 whatever the dropdowns show, since no
                    // one is coming.
                    c.VEG_ADULT = 0;
                    c.VEG_CHILD = 0;
                    c.NONVEG_ADULT = 0;
                    c.NONVEG_CHILD = 0;
                    c.JOKE = false;
                    c.DANCE =  false;
                    c.OTHER = "";
                    c.GROUPDETAILS = "";

                    
                    // MEMBER_ID is still num0, so dtSelf is the requester's own row; its address
                    // fills the receipt, and an empty result throws into the catch that appends
                    // the message to lblResult.
                    DataTable dtSelf = c.GetMemberinfoByID();

                    // e.g. num0 12 and num1 34 give SELF false, both 12 give SELF true; a num1
                    // that defaulted to 0 also counts as paying for another member.
                    if (c.PAYMENTFOR != c.REQUESTEDBY)
                    {
                        c.SELF = false;
                        c.NAMEONCARD = dtm.Rows.Count > 0 ? dtm.Rows[0]["HouseHoldName"].ToString() : "";
                        c.PAYMENTBYID = c.REQUESTEDBY;
                    }
                    else
                    {
                        c.SELF = true;
                        c.NAMEONCARD = dtSelf.Rows[0]["HouseHoldName"].ToString();
                        c.PAYMENTBYID = c.MEMBER_ID;
                    }
                    c.NAMEONCARD = "NA";

                    c.REFERANCENO = Session["refNo"].ToString();
                    c.TRANSACTIONID = "xxx"; //Transaction Pending
                    c.USERCOMMENT = "return" + txtcomments.Text;

                    c.NEWEMAIL = txtNewEmail.Text;


                    // A chosen donation amount is recorded on the RSVP; an unparsable other amount
                    // is stored as 0.
                    if (cbDonate.Checked)
                    {


                        if (rb50.Checked)
                        {
                            c.DONATIONAMOUNT = 50;
                        }
                        else if (rb100.Checked)
                        {
                            c.DONATIONAMOUNT = 100;
                        }
                        else if (rbother.Checked)
                        {
                            try
                            {
                                c.DONATIONAMOUNT = Convert.ToDecimal(txtOtherAmount.Text);
                            }
                            catch (Exception ex)
                            {
                                c.DONATIONAMOUNT = 0;
                            }
                        }

                    }


                    // Event type 21 marks the record as Diwali, as in the lookups in Page_Load;
                    // the radio-button answers are stored only after the RSVP insert succeeds.
                    c.InsertNewRSVP(21);  //21 is Diwali 
                    c.InsertQans(2, RadioButton1.Checked, RadioButton2.Checked, RadioButton3.Checked);

                    // Cleared once the reply is stored; Page_Load sets it again on the next
                    // request to this page.
                    Session["refNo"] = null;
                    lblResult.Text = "Thank you for youre responce";


                    BL objBL = new BL("");

                    // The receipt reuses the card-information object to carry the requester's
                    // address, a zero card number and the phone number typed on the page.
                    CCInformation objCard = new CCInformation();
                    objCard.CardNumber = "0000000000000000";
                    objCard.Name = c.NAMEONCARD;
                    objCard.Address = dtSelf.Rows[0]["address1"].ToString() + " " + dtSelf.Rows[0]["aptno"].ToString();
                    objCard.Street = dtSelf.Rows[0]["address1"].ToString() + " " + dtSelf.Rows[0]["aptno"].ToString();
                    objCard.City = dtSelf.Rows[0]["address2"].ToString();
                    objCard.state = dtSelf.Rows[0]["state"].ToString();
                    objCard.zipcode = dtSelf.Rows[0]["zip"].ToString();
                    objCard.phonenumber = txtPhoneNumber.Text.ToString();

                    if (c.SELF == false)
                    {
                        dtSelf.Rows[0]["email"] = dtSelf.Rows[0]["email"];
                    }


                    // Receipt type 2 with amount 0; the same data feeds the summary file, where
                    // the NotAttending label selects the "we will miss you" wording.
                    objBL.SendEmailReceipt("", 2, dtSelf.Rows[0], paymentamount, objCard, "");
                    DisplayPaymentSummary("NotAttending", 2, dtSelf.Rows[0], paymentamount, objCard, "", c.REFERANCENO);
                    // Redirects with the query values as read from Request.QueryString,
                    // payment=zero and the plain reference number; Session rsvpdetails gets the
                    // same number.
                    string link = "http://events-portal.example/PaymentResult.aspx?req=" + Request.QueryString["req"].ToString()
                                   + "&num=" + Request.QueryString["num"].ToString() + "&num0=" + Request.QueryString["num0"].ToString() + "&num1=" + Request.QueryString["num1"] + "&payment=zero" + "&rsvpdetails=" + c.REFERANCENO.ToString();
                    Session["rsvpdetails"] = c.REFERANCENO.ToString();
                    Response.Redirect(link, false);
                }
                else
                {
                    // No reference number in session: the user sees an alert, an error email is
                    // sent and the page stays put.
                    ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Referance number is not availabe please try again');", true);
                    errormessage.SendEmailErrorMessage("Donation.aspx_btnZeroDonation_Click " + errormessage.ErrorDetails, new Exception());
                }
            }
            catch (Exception ex)
            {
                // Any other failure shows the exception message appended to the result label, with
                // no email and no redirect.
                lblResult.Text += ex.Message.ToString();
            }



        }

        /// <summary>
        /// Saves an attending RSVP: it recomputes the total, fills the record and card details, and
        /// either charges the card through the gateway or, for a zero total, stores the RSVP
        /// directly; each outcome ends in a receipt, a summary file and a redirect.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Disabled while the save runs and re-enabled at the end; since every redirect passes
            // false, that last line still runs after a redirect.
            btnSubmit.Enabled = false;
            try
            {
                if (Session["refNo"] != null)
                {
                    Encryption enc = new Encryption();
                    string req = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                    string num = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                    string num0 = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                    string refno = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);
                    string num1 = "";
                    try
                    {
                        num1 = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                    }
                    catch (Exception ex)
                    {
                        num1 = "0";
                    }

                    errormessage.ErrorDetails = errormessage.ErrorDetails + " \n Date Time" + System.DateTime.Now.ToLongDateString() + " " + req + " " + num + " " + num0 + " " + refno + " " + num1;



                    // Recomputes the total from the current controls so the charge reflects the
                    // latest selections; the label text is then parsed back as the payment amount.
                    UpdateTotalAmount();

                   double totalAmount = 0;
                    totalAmount = Convert.ToDouble(lblTotalAmount.Text);

                    double paymentamount = 0;
                    
                    paymentamount = Convert.ToDouble(lblTotalAmount.Text);

                    connection c = new connection();

                    //Extract email 
                    c.MEMBER_ID = Convert.ToInt32(num1);
                    DataTable dtMemberInfo = c.GetMemberinfoByID();
                    if (dtMemberInfo.Rows.Count > 0)
                        dtMemberInfo.Rows[0]["email"].ToString();

                    // we only have member login id who is making the payment & 
                    c.MEMBER_ID = Convert.ToInt32(num0);
                    c.PAYMENTAMOUNT = paymentamount;
                    c.PAYMENTFOR = Convert.ToInt32(num1);
                    // The card number goes onto the record and the receipt object as typed; the
                    // zero-amount branch replaces it with zeros.
                    c.CARDNUMBER = txtCardNumber.Text;
                    c.REQUESTEDBY = Convert.ToInt32(num0);
                    c.NEWEMAIL = "";
                    c.USERCOMMENT = "return" + txtcomments.Text;


                    // Each SelectedValue is converted to int; a non-numeric value throws into the
                    // outer catch and its error redirect.
                    c.VEG_ADULT = Convert.ToInt32(ddlVegAdult.SelectedValue);
                    c.VEG_CHILD = Convert.ToInt32(ddlVegKid.SelectedValue);
                    c.NONVEG_ADULT = Convert.ToInt32(ddlNonVegAdult.SelectedValue);
                    c.NONVEG_CHILD = Convert.ToInt32(ddlNonVegKids.SelectedValue);
                    c.JOKE = false;
                    c.DANCE = false;
                    c.OTHER = "";
                    c.GROUPDETAILS = "";




                    // Same SELF decision as the not-attending path: paying for a different member
                    // records the requester as the payer.
                    if (c.PAYMENTFOR != c.REQUESTEDBY)
                    {
                        c.SELF = false;
                        c.PAYMENTBYID = c.REQUESTEDBY;
                    }
                    else
                    {
                        c.SELF = true;
                        c.PAYMENTBYID = c.MEMBER_ID;
                    }
                    c.NAMEONCARD = txtNameOnCard.Text;

                    c.REFERANCENO = Session["refNo"].ToString();



                    // MEMBER_ID is num0 here, so the receipt and summary are addressed to the
                    // logged-in member.
                    DataTable dt = c.GetMemberinfoByID();

                    BL objBL = new BL("");

                    CCInformation objCard = new CCInformation();
                    objCard.CardNumber = c.CARDNUMBER;
                    objCard.Name = txtNameOnCard.Text;
                    objCard.Address = txtStreet.Text.Trim() + " " + txtAppartment.Text.ToString();
                    objCard.Street = txtStreet.Text.Trim();
                    objCard.City = txtCity.Text.Trim();
                    objCard.state = ddlState.Text.ToString();
                    objCard.zipcode = txtPostalCode.Text.ToString();
                    objCard.phonenumber = txtPhoneNumber.Text.ToString();

                     try
                    {
                       // Checks that the reference number is an int before any charge; a failure
                       // is rethrown into the outer catch, which redirects with payment=error, and
                       // no card is charged.
                       int RefNo= Convert.ToInt32(c.REFERANCENO);
                    }
                     catch (Exception ex)
                     {
                         throw ex;
                     }

                    //*****************************************************
                    // Call the PayPal PayFlow and pass all the variables needed
                    //*****************************************************

                    ServicePointManager.Expect100Continue = true;
                    // These ServicePointManager settings apply to the whole process, not just this
                    // request: TLS 1.2 is used for the outgoing HTTPS call and the connection
                    // limit is raised.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    ServicePointManager.DefaultConnectionLimit = 9999;

                    //Build the data string for the credit card transaction for the PayPal NVP

                    string strData = Paypal.strCredentials + "&METHOD=DoDirectPayment&CREDITCARDTYPE=" + ddlCardType.Text +
                                    "&ACCT=" + HttpUtility.UrlEncode(objCard.CardNumber) + "" +
                                    "&EXPDATE=" + ddlExpirtMonth.SelectedValue.ToString() + ddlExpirtYear.Text +
                                    "&CVV2=" + HttpUtility.UrlEncode(txtCVVNumber.Text.Trim()) +
                                    "&AMT=" + c.PAYMENTAMOUNT.ToString() +
                                    "&FIRSTNAME=" + HttpUtility.UrlEncode(txtNameOnCard.Text) + "&LASTNAME=" + HttpUtility.UrlEncode(txtNameOnCard.Text) +
                                    "&IPADDRESS=255.55.167.002" +
                                    "&STREET=" + HttpUtility.UrlEncode(txtStreet.Text + " " + txtAppartment.Text) +
                                    "&CITY=" + HttpUtility.UrlEncode(txtCity.Text) + "&STATE=" + ddlState.SelectedValue.ToString() +
                                    "&COUNTRY=USA&ZIP=" + HttpUtility.UrlEncode(txtPostalCode.Text) + "&COUNTRYCODE=US" +
                    "&PAYMENTACTION=Sale&VERSION=" + Paypal.strAPIVersion;
                    // The request body is a name-value string of credentials and DoDirectPayment
                    // fields joined with &; typed values are URL-encoded, EXPDATE is the month
                    // value followed directly by the year text, and the full name on card is sent
                    // as both first and last name. Failures anywhere inside reach the catch below.
                    try
                    {

                        // Only a positive total goes to the gateway; a total of 0, e.g. a non-MA
                        // member with no donation, is saved directly in the else branch.
                        if (c.PAYMENTAMOUNT > 0)
                        {

                            //Use the actual HttpWebRequest Object the make the call so we can get ALL the error related information
                            HttpWebRequest PayPalRequest = (HttpWebRequest)WebRequest.Create(Paypal.strNVPSandboxServer);
                            // The body is written and the writer closed before the response is
                            // requested, so the POST body is complete when it is sent.
                            PayPalRequest.Method = "POST";
                            StreamWriter RequestWriter = new StreamWriter(PayPalRequest.GetRequestStream());
                            RequestWriter.Write(strData);
                            RequestWriter.Close();

                            HttpWebResponse PayPalResponse = (HttpWebResponse)PayPalRequest.GetResponse();
                            //Open a stream to the response from PayPal
                            StreamReader ResponseReader = new StreamReader(PayPalRequest.GetResponse().GetResponseStream());
                            //Store the response
                            string response = ResponseReader.ReadToEnd();
                            //Close the response stream
                            ResponseReader.Close();

                            //Parse the response string to get the keys
                            string[] aryResponse = response.Split('&');

                            //A hash table to store returned values
                            Hashtable htResponse = new Hashtable();
                            // Each pair is split at '=' and URL-decoded into the table; e.g.
                            // "ACK=Success&AMT=115%2e00" gives ACK → Success and AMT → 115.00. A
                            // value containing another '=' keeps only the part before it, and a
                            // pair with no '=' or a repeated key throws into the catch below.
                            foreach (String Response in aryResponse)
                            {
                                //split the two parts
                                String[] aryReTemp = Response.Split('=');

                                //add it to the hash
                                htResponse.Add(Server.UrlDecode(aryReTemp[0]), Server.UrlDecode(aryReTemp[1]));
                            }

                            //check the AcknowledgeCode
                            string strAcknowledge = htResponse["ACK"].ToString();

                            // Both Success and SuccessWithWarning count as charged; any other ACK
                            // takes the error branch.
                            if (strAcknowledge == "Success" || strAcknowledge == "SuccessWithWarning")
                            {
                                //Call was a success
                                string strAmount = htResponse["AMT"].ToString();
                                string strCurrencyCode = htResponse["CURRENCYCODE"].ToString();
                                string strTransactionID = htResponse["TRANSACTIONID"].ToString();
                                string strResult = "Thank you, your order for: $" + strAmount + " " +
                                                   strCurrencyCode + " has been processed.";

                                // The gateway's transaction ID is stored on the RSVP so the charge
                                // can be matched to the record.
                                c.TRANSACTIONID = strTransactionID;  // sending transactio id for future check & own reference 
                                c.NEWEMAIL = txtNewEmail.Text;



                                //donation code here
                                if (cbDonate.Checked)
                                {
                                    if (rb50.Checked)
                                    {
                                        c.DONATIONAMOUNT = 50;
                                    }
                                    else if (rb100.Checked)
                                    {
                                        c.DONATIONAMOUNT = 100;
                                    }
                                    else if (rbother.Checked)
                                    {
                                        try
                                        {
                                            c.DONATIONAMOUNT = Convert.ToDecimal(txtOtherAmount.Text);
                                        }
                                        catch (Exception ex)
                                        {
                                            c.DONATIONAMOUNT = 0;
                                        }
                                    }

                                }

                                // Runs only after the card was charged; a failure is rewrapped
                                // with the transaction ID, so the error email from the catch below
                                // names a charge that has no stored RSVP.
                                try
                                {
                                    c.InsertNewRSVP(21); //21 is for Diwali

                                    c.InsertQans(2, RadioButton1.Checked, RadioButton2.Checked, RadioButton3.Checked);
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("RSVP not recorded for transaction " + strTransactionID, ex);
                                }

                                lblResult.Text = strAmount + "    ----  " + strCurrencyCode + " --- " + strTransactionID + " ---- " + strResult;
                                // Cleared after the charge and the inserts succeed; Page_Load sets
                                // it again on the next request.
                                Session["refNo"] = null;
                                lblResult.Text = "Payment completed successfully";

                                // Receipt type 3 carries the transaction ID, and the summary file
                                // is written under the reference number.
                                objBL.SendEmailReceipt(strTransactionID, 3, dt.Rows[0], paymentamount, objCard, strTransactionID);
                                DisplayPaymentSummary(strTransactionID, 3, dt.Rows[0], paymentamount, objCard, strTransactionID, c.REFERANCENO);
                                string link = "http://events-portal.example/PaymentResult.aspx?req=" + Request.QueryString["req"].ToString()
                                    + "&num=" + Request.QueryString["num"].ToString() 
                                    + "&num0=" + Request.QueryString["num0"].ToString() 
                                    + "&num1=" + Request.QueryString["num1"] 
                                    + "&payment=new" + "&rsvpdetails=" + c.REFERANCENO.ToString();
                                Session["rsvpdetails"] = c.REFERANCENO.ToString();
                                lblResult.Text = link;
                                // Sends the success link through the error-mail channel with an
                                // empty exception before redirecting.
                                errormessage.SendEmailErrorMessage("RSVP Diwali.aspx_btn_save_click_processing_Transaction_link " + link, new Exception());
                                Response.Redirect(link, false);



                            }
                            else
                            {

                                // On a decline the first long message and error code are emailed
                                // and shown, and the alert text comes from
                                // Paypal.GetErrorMessageDeails for the trimmed code; nothing is
                                // stored and refNo stays set.
                                string strError = "Error: " + htResponse["L_LONGMESSAGE0"].ToString();
                                string strErrorCode = "Error code: " + htResponse["L_ERRORCODE0"].ToString();
                                objBL.SendEmailErrorMessage(strError + " - " + strErrorCode, new Exception());
                                errormessage.SendEmailErrorMessage("RSVP Diwali.aspx_btn_save_click_processing_Transaction " + errormessage.ErrorDetails, new Exception());
                                lblResult.Text = strError + "    ----  " + strErrorCode;
                                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('" + Paypal.GetErrorMessageDeails(htResponse["L_ERRORCODE0"].ToString().Trim()) + "');", true);
                            }
                        }
                        else
                        {
                            // Zero-amount save: no gateway call, the card number is replaced with
                            // zeros and the transaction ID left empty before the RSVP is stored.
                            c.CARDNUMBER = "0000000000000000";
                            objCard.CardNumber = c.CARDNUMBER;
                            c.TRANSACTIONID = "";
                            c.NEWEMAIL = txtNewEmail.Text;

                            try
                            {
                                c.InsertNewRSVP(21); //21 is for Diwali
                            }
                            catch (Exception ex)
                            {
                                throw;
                            }
                            // Billing fields read NA on the receipt because no card was used.
                            objCard.Address = "NA";
                            objCard.Street = "NA";
                            objCard.City = "NA";
                            objCard.state = "NA";
                            objCard.zipcode = "NA";
                            objCard.phonenumber = "NA";

                            // ZeroAmount is passed as both the link and the transaction ID, so the
                            // summary shows it in the transaction line.
                            objBL.SendEmailReceipt("ZeroAmount", 3, dt.Rows[0], paymentamount, objCard, "ZeroAmount");
                            DisplayPaymentSummary("ZeroAmount", 3, dt.Rows[0], paymentamount, objCard, "ZeroAmount",c.REFERANCENO);
                            string link = "http://events-portal.example/PaymentResult.aspx?req=" + Request.QueryString["req"].ToString()
                                    + "&num=" + Request.QueryString["num"].ToString() 
                                    + "&num0=" + Request.QueryString["num0"].ToString() 
                                    + "&num1=" + Request.QueryString["num1"] 
                                    + "&payment=new" 
                                    + "&rsvpdetails=" + c.REFERANCENO.ToString();
                            lblResult.Text = link;
                            Session["rsvpdetails"] = c.REFERANCENO.ToString();
                            errormessage.SendEmailErrorMessage("RSVP Diwali.aspx_btn_save_click_processing_Transaction_link " + link, new Exception());
                            Response.Redirect(link, false);
                        }

                    }
                    catch (Exception ex)
                    {
                        // Reached for gateway errors, response parse failures and failed inserts
                        // after a charge; the page stays in place with an alert.
                        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Error in processing transaction contact administrator');", true);
                        errormessage.SendEmailErrorMessage("RSVP Diwali.aspx_btn_save_click " + errormessage.ErrorDetails, ex);
                    }

                }
                else
                {
                    ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Referance number is not availabe please try again');", true);
                    errormessage.SendEmailErrorMessage("RSVP Diwali.aspx_btn_save_click_Referance number is not available" + errormessage.ErrorDetails, new Exception());
                }
            }
            catch (Exception ex)
            {
                // Errors outside the transaction block, such as bad query values or a non-numeric
                // reference, send the user to the result page with payment=error over HTTPS;
                // Convert.ToString turns a null refNo into an empty string for Session
                // rsvpdetails.
                errormessage.SendEmailErrorMessage("RSVP Diwali.aspx_btn_save_click_sometimes_after_payment " + errormessage.ErrorDetails, ex);
                string link = "https://events-portal.example/PaymentResult.aspx?req=" + Request.QueryString["req"].ToString()
                            + "&num=" + Request.QueryString["num"].ToString() 
                            + "&num0=" + Request.QueryString["num0"].ToString() 
                            + "&num1=" + Request.QueryString["num1"] 
                            + "&payment=error";
                Session["rsvpdetails"] = Convert.ToString(Session["refNo"]);
                errormessage.SendEmailErrorMessage("RSVP Diwali.aspx_btn_save_click_sometimes_after_payment " + link, ex);
                Response.Redirect(link, false);
            }

            btnSubmit.Enabled = true;



        }




        #region Utility Functions

        /// <summary>
        /// Builds an HTML summary of the reply (household, paying-for line, meal counts, donation,
        /// date, amount, comments and masked card and billing details) and saves it as a text file
        /// named after the reference number.
        /// </summary>
        private void DisplayPaymentSummary(string Link, int PaymentFor, DataRow dr, double amount, CCInformation cardinfo, string transactionid,string refno)
        {

            this.Visible = true;

            // The donation is read again from the controls as in UpdateTotalAmount, but without
            // Math.Max; e.g. other amount "20" is formatted by {0:N} as 20.00 under an en-US
            // culture, and text that is not a number shows 0.
            double donationamount = 0;
            if (cbDonate.Checked)
            {
                if (rb50.Checked)
                {
                    donationamount = 50;
                }
                else if (rb100.Checked)
                {
                    donationamount = 100;
                }
                else if (rbother.Checked)
                {
                    try
                    {
                        donationamount = Convert.ToDouble(txtOtherAmount.Text);
                    }
                    catch (Exception ex)
                    {
                        donationamount = 0;
                    }
                }

            }


            // Only Link equal to NotAttending changes the wording; the amount column and the total
            // row both show the amount argument, the head count comes from lblTotalMembers, and
            // the card shows only its last four digits, or the whole value when shorter than four.
            StringBuilder paymentsummary = new StringBuilder();
            paymentsummary.Append("<table>"
                + "<tr>"
                                + "<td>"
        + "<h2>" + dr["HouseHoldName"].ToString() + ",</h2>"
        + "</td>"
                + "</tr>"
                + "<tr>"
                + "<td>"
        + "<h2>" + lblPayingFor.Text + ",</h2>"
        + "</td>"
                + "</tr>"
        + (Link == "NotAttending" ? "<tr><td>Thank you for your response, we will miss you.</br></td></tr><tr><td>" : "<tr><td>Thank you for your payment to Riverside Community Society.</br></td></tr><tr><td>")
        + "Transaction ID - " + transactionid.ToString()
        + "</br></td></tr>"
        + "<tr>"
             + "<td>"
        + "<table>"
            + "<tr>"
                + "<td style='background-color: #C0C0C0; font-size: 20px; width:200px'>Event</td>"
                + "<td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:center'>Vegetarian Adults</td>"
                + "<td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:right'>Vegetarian Kids</td>"
                + "<td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:center'>Non-Vegetarian Adults</td>"
                + "<td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:right'>Non-Vegetarian Kids</td> "
                + "<td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:center'>Donation Amount</td> " 
                + "<td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:center'>Payment Date</td>"
                + "<td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:right'>Amount</td>"
            + "</tr>"
            + "<tr>"
             + "<td>"
             +"Diwali 2025"
             + "</td>"
                + "<td  style='text-align:center'>"
                + ddlVegAdult.SelectedValue.ToString()
                + "</td>"
                + "<td  style='text-align:center'>" + ddlVegKid.SelectedValue.ToString() + "</td>"
                + "<td  style='text-align:center'>" + ddlNonVegAdult.SelectedValue.ToString() + "</td>"
                + "<td  style='text-align:center'>" + ddlNonVegKids.SelectedValue.ToString() + "</td>"
                + "<td  style='text-align:center'>$ " + string.Format("{0:N}", donationamount) + "</td>"
                + "<td  style='text-align:center'>" + DateTime.Now.Date.ToShortDateString() + "</td>"
                + "<td style='text-align:right'>$ " + string.Format("{0:N}", amount) + "</td>"
            + "</tr>"

            + "<tr><td style='background-color: #C0C0C0;text-align:right;font-size: 20px'>Total</td>"
            + "<td colspan='4' style='background-color: #C0C0C0;text-align:right;font-size: 20px'> " + this.lblTotalMembers.Text.ToString() + "</td>"
            + "<td colspan='2' style='background-color: #C0C0C0;text-align:right;font-size: 20px' ></td>"
            + "<td style='background-color: #C0C0C0;text-align:right;font-size: 20px'>$ " + string.Format("{0:N}", amount) + "</td>"
             + "</tr>"
        + "</table>" 
             + "</td>"
                + "</tr>"
                + "<tr>"
                + "<td>"
                + "</td>"
                + "</tr>"
                + "<tr>"
                + "<td></td>"
                + "</tr>"
                + "<tr>"
                + "<td>Member Comments:" + txtcomments.Text.Trim() + "</td>" + "</tr>"

        + "<tr><td><b>" + "Credit Card and Billing address details : " + "</b></td></tr>"
        + "<tr><td>"
        + "<table>"
        + "<tr><td>Card Holder Name :</td><td>" + cardinfo.Name.ToString() + "</td></tr>"
        + "<tr><td>Card Number :</td><td>XXXX-XXXX-XXXX-" + (cardinfo.CardNumber.Length >= 4 ? cardinfo.CardNumber.Substring(cardinfo.CardNumber.Length - 4) : cardinfo.CardNumber) + "</td></tr>"
        + "<tr><td>Billing Address :</td><td>" + cardinfo.Address + "</td></tr>"
        + "<tr><td></td><td>" + cardinfo.City + "</td></tr>"
        + "<tr><td></td><td>" + cardinfo.state + " - " + cardinfo.zipcode + "</td></tr>"
        + "</table>"
        + "</td></tr>"

        + "</table>");

            // File.WriteAllText replaces any existing summary for the same reference number.
            File.WriteAllText(Server.MapPath("~/Receipt/" + refno + ".txt"), paymentsummary.ToString());

        }

        /// <summary>
        /// Enables or disables the meal and activity controls together, and the payment controls
        /// too when no donation is chosen.
        /// </summary>
        private void EnableDisable(bool value)
        {
            ddlNonVegAdult.Enabled = value;
            ddlNonVegKids.Enabled = value;
            ddlVegAdult.Enabled = value;
            ddlVegKid.Enabled = value;
            cbDance.Enabled = value;
            cbJokes.Enabled = value;
            cbOther.Enabled = value;
            txtOther.Enabled = value;
            txtGroupDetails.Enabled = value;
                
            //If Donation checkbox is not checked then 
            if (!cbDonate.Checked)
            {
                // Without a donation the payment fields follow attendance and the not-attending
                // button is the opposite: e.g. value false (not attending) disables the card
                // fields and Submit and enables not-attending.
                txtCardNumber.Enabled = value;
                txtNameOnCard.Enabled = value;
                ddlCardType.Enabled = value; ;
                ddlExpirtMonth.Enabled = value;
                ddlExpirtYear.Enabled = value; ;
                txtCVVNumber.Enabled = value; ;
                txtAppartment.Enabled = value; ;
                txtStreet.Enabled = value; ;
                txtCity.Enabled = value; ;
                ddlState.Enabled = value; ;
                txtPostalCode.Enabled = value; ;
                txtPhoneNumber.Enabled = value; ;
                btnSubmit.Enabled = value;
                btnNotAttending.Enabled = !value;
            }
            else {
                //incase of donation we needed the card information to charge 
                txtCardNumber.Enabled = true;
                // With a donation the card fields and Submit stay enabled and not-attending is
                // disabled, whatever value is.
                txtNameOnCard.Enabled = true;
                ddlCardType.Enabled = true; ;
                ddlExpirtMonth.Enabled = true;
                ddlExpirtYear.Enabled = true; ;
                txtCVVNumber.Enabled = true; ;
                txtAppartment.Enabled = true; ;
                txtStreet.Enabled = true; ;
                txtCity.Enabled = true; ;
                ddlState.Enabled = true; ;
                txtPostalCode.Enabled = true; ;
                txtPhoneNumber.Enabled = true; ;
                btnSubmit.Enabled = true;
                btnNotAttending.Enabled = false;

            

            }
        }

        /// <summary>
        /// Toggles the donation options, recalculates, and keeps not-attending available only while
        /// no donation is chosen.
        /// </summary>
        protected void cbDonate_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisabledDonation(cbDonate.Checked);

            try
            {
                 UpdateTotalAmount();

                // Not-attending can be clicked only without a donation.
                if (this.cbDonate.Checked)
                {
                    btnNotAttending.Enabled = false;
                }
                else
                {
                    btnNotAttending.Enabled = true;
                }

                //Added donation option changed 
                if (this.rbother.Checked)
                {
                    txtOtherAmount.Enabled = true;
                }
                else
                {
                    txtOtherAmount.Enabled = false;
                }

            }
            catch (Exception ex)
            {
                // If the recalculation throws, the other amount is reset to 0.00; the total is not
                // recomputed here.
                txtOtherAmount.Text="0.00";
            }

        }

        /// <summary>
        /// Enables or disables the donation choices; turning them on also turns on every payment
        /// field.
        /// </summary>
        private void EnableDisabledDonation(bool value)
        {
            rb50.Enabled = value;
            rb100.Enabled = value;
            rbother.Enabled = value;
            txtOtherAmount.Enabled = value;

            if (value)
            {
                
                // Turning donation on enables every payment field and Submit and disables
                // not-attending.
                btnNotAttending.Enabled = false;
                txtCardNumber.Enabled = value;
                txtNameOnCard.Enabled = value;
                ddlCardType.Enabled = value;
                ddlExpirtMonth.Enabled = value;
                ddlExpirtYear.Enabled = value;
                txtCVVNumber.Enabled = value;
                txtAppartment.Enabled = value;
                txtStreet.Enabled = value;
                txtCity.Enabled = value;
                ddlState.Enabled = value; ;
                txtPostalCode.Enabled = value; ;
                txtPhoneNumber.Enabled = value; ;
                btnSubmit.Enabled = value;
            }
            else
            {
                // Turning it off hands control back to EnableDisable according to the attendance
                // box, so the payment fields follow attendance again.
                if (cbNoAttendie.Checked)
                {
                    EnableDisable(false);
                }
                else
                {
                    EnableDisable(true);
                }

            }

            // Recalculates so the donation is added to or removed from the total.
            UpdateTotalAmount();
        }

        /// <summary>
        /// Enables the amount box only while the other option is selected, then recalculates.
        /// </summary>
        protected void rbother_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbother.Checked)
            {
                txtOtherAmount.Enabled = true;
            }
            else
            {
                txtOtherAmount.Enabled = false;
            }

            UpdateTotalAmount();
            // Any donation choice disables not-attending.
            btnNotAttending.Enabled = false;
        }

        /// <summary>
        /// Typing an amount selects the other option before recalculating, so the typed value is
        /// the one counted.
        /// </summary>
        protected void txtOtherAmount_TextChanged(object sender, EventArgs e)
        {
            rbother.Checked = true;
            btnNotAttending.Enabled = false;
   
            UpdateTotalAmount();
        }
        /// <summary>
        /// Enables the free-text box only while Other is checked, and the group details box when
        /// any of dance, jokes or other is checked; e.g. only dance checked enables group details
        /// but leaves the other text box disabled.
        /// </summary>
        protected void cbOther_CheckedChanged(object sender, EventArgs e)
        {
          
                if (cbOther.Checked)
                {
                    txtOther.Enabled = true;
                }
                else
                {
                    txtOther.Enabled = false;
                }

                if ((this.cbDance.Checked) || (this.cbJokes.Checked) || (this.cbOther.Checked))
                {
                    this.txtGroupDetails.Enabled = true;
                }
                else
                {
                    this.txtGroupDetails.Enabled = false;
                }
         
        }
        #endregion


    }
}
