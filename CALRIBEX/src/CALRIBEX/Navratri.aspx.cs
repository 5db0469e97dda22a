/*
 * Handles a member's RSVP and payment for an event on a single page. Page_Load decrypts the
 * requester, the paid-for member and the reference number from the query string, shows who is
 * paying and any earlier RSVP, and stores the reference in session. Dropdown, checkbox and radio
 * postbacks recompute the headcount and the amount due: each adult costs a base fee plus a
 * surcharge from dueDate on, and an optional donation is added. btnSave_Click charges a card
 * through the Paypal class's NVP endpoint when the total is above zero, stores the RSVP through a
 * connection object, emails a receipt, writes an HTML receipt file and redirects to a result page.
 * btnNotAttending_Click takes the same store, receipt and redirect path with zero counts and no
 * charge. Both save paths need Session["refNo"], which Page_Load sets on every request before they
 * run.
 */
using System;
using System.Web;
using System.Data;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Logic;
using System.Net;
using System.IO;
using System.Text;
using System.Globalization;

namespace CALRIBEX
{
    public partial class Navratri : System.Web.UI.Page
    {
        /// <summary>
        /// Error reporter tagged with the page name. Each handler appends the time and the
        /// decrypted query values to its ErrorDetails, so later error emails carry the request
        /// context.
        /// </summary>
        public BL errormessage = new BL("Navratri.aspx");
        /// <summary>
        /// Base fee per adult. Kids add nothing to the amount in UpdateTotalAmount.
        /// </summary>
        private int amount = 5;
        /// <summary>
        /// Cut-off date, parsed with Convert.ToDateTime under the server's current culture. From
        /// this day on, UpdateTotalAmount adds 5 per adult on top of the base fee.
        /// </summary>
        private string dueDate = "3/15/2017";
        /// <summary>
        /// Adult count used by the last UpdateTotalAmount call. It is reset on each call and forced
        /// to 0 when the no-attendance box is ticked.
        /// </summary>
        private int total_adults = 0;

        /// <summary>
        /// Runs on every request, postbacks included, before any button or change handler. This
        /// refreshes the welcome text, the payer labels and Session["refNo"] ahead of the handlers
        /// that read them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // One connection object serves all the lookups. Its MEMBER_ID, INVITATION_TYPE and
            // REFERANCENO properties are the inputs to each query, so each must be set before the
            // call that uses it.
            connection connectobj = new connection();
            try
            {
                Encryption objencryption = new Encryption();

                // Each required parameter is URL-decoded and then decrypted. A missing parameter
                // makes ToString throw on null, and the outer catch turns that into a redirect to
                // the not-authorized page.
                string req = objencryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                string num = objencryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                string num0 = objencryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                string rsvpdetails = objencryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);

                string num1 = "";

                // Keeps the not-attending button in step with its checkbox on each request.
                // Handlers that run later, such as EnableDisable, can still change it for the
                // response.
                btnNotAttending.Enabled = cbNoAttendie.Checked;

                // num1, the member being paid for, is optional. When it is absent, or decrypting
                // it throws, it becomes "0".
                try
                {
                    num1 = objencryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                }
                catch (Exception)
                {
                    num1 = "0";
                }
                errormessage.ErrorDetails = errormessage.ErrorDetails + " \n Date Time" + DateTime.Now.ToLongDateString() + " " + req + " " + num + " " + num0 + " " + rsvpdetails + " " + num1;

                // num0 is the requesting member, and the welcome line uses that member's household
                // name.
                connectobj.MEMBER_ID = Convert.ToInt32(num0);
                // Converted to int first, so a reference that is not numeric throws here and the
                // page redirects before the session value is set.
                Session["refNo"] = Convert.ToInt32(rsvpdetails);

                DataTable dtsendmemberinfo = connectobj.GetMemberinfoByID();
                if (dtsendmemberinfo.Rows.Count > 0)
                {
                    lblWelcomeMember.Text = "Welcome " + dtsendmemberinfo.Rows[0]["HouseHoldName"].ToString();
                }
                else
                {
                    lblWelcomeMember.Text = "";
                }

                // Switches the lookup to the paid-for member. The paying-for label is filled only
                // when that member has a row.
                connectobj.MEMBER_ID = Convert.ToInt32(num1);
                DataTable dtmemberinfo = connectobj.GetMemberinfoByID();
                if (dtmemberinfo.Rows.Count > 0)
                {
                    // Invitation type 4 is the same value the save paths pass to InsertNewRSVP, so
                    // this lookup finds what this page records.
                    connectobj.INVITATION_TYPE = 4;
                    DataTable dt = connectobj.GetDonationDetails();
                    string strpreviousdonation = "";
                    if (dt.Rows.Count > 0)
                    {
                        // A non-numeric amount makes Convert.ToDecimal throw and is swallowed,
                        // which leaves the earlier-payment note empty. An amount of 0 also adds no
                        // note.
                        try
                        {
                            if (Convert.ToDecimal(dt.Rows[0]["amount"].ToString()) > 0)
                            {
                                strpreviousdonation = " [Already paid amount is " + dt.Rows[0]["amount"].ToString() + "]";
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    lblPayingFor.Text = "You are paying for :  " + dtmemberinfo.Rows[0]["HouseHoldName"].ToString() + strpreviousdonation;
                }
                else
                {
                    lblPayingFor.Text = "";
                }

                // GetTransactionDetails is keyed by the decrypted reference number set just before
                // it.
                connectobj.REFERANCENO = rsvpdetails;
                connectobj.GetTransactionDetails();

                // Looks up the requester's own RSVP payment under the same invitation type.
                connectobj.MEMBER_ID = Convert.ToInt32(num0);
                connectobj.INVITATION_TYPE = 4;
                DataTable dtrsvp = connectobj.GetDonationDetails();
                // Hidden unless an RSVP is found. The else branch sets text but leaves the label
                // hidden.
                lblDonationAmount.Visible = false;

                if (dtrsvp.Rows.Count > 0)
                {
                    string str = "Your RSVP amount is :  $" + dtrsvp.Rows[0]["amount"].ToString();

                    //fill existing rsvp information
                    DataTable rsvpdt = connectobj.GetRSVPDetails().Tables[0];
                    // Reads the first row of the RSVP table without a row check. An empty table
                    // throws, and the outer catch sends the visitor to the not-authorized page.
                    str = str + ", You have replied for " + rsvpdt.Rows[0]["Kids"].ToString() + " Kids and " + rsvpdt.Rows[0]["Adults"].ToString() + " Adults.";
                    lblDonationAmount.Text = str;
                    lblDonationAmount.Visible = true;
                }
                else
                {
                    lblDonationAmount.Text = "User is not registered yet. Please contact Administrator";
                }

                connectobj.MEMBER_ID = Convert.ToInt32(num1);

                // Only the first load clears the donation box, so on postbacks the user's choice
                // from view state is kept.
                if (!IsPostBack)
                {
                    cbDonate.Checked = false;
                }
            }
            catch (Exception ex)
            {
                // Emails the collected context, then redirects with the still-encrypted num0.
                // Passing false does not end the request, so the rest of the page lifecycle still
                // runs.
                errormessage.SendEmailErrorMessage("RSVP Diwali.aspx_Page_Load " + errormessage.ErrorDetails.ToString(), ex);
                Response.Redirect("~/NotAuthorized.aspx?result=error&num0=" + Request.QueryString["num0"], false);
            }
        }

        /// <summary>
        /// Sends the user to the search page to pick another member to pay for. The request,
        /// requester and reference values are carried over, but num1 is reset to an encrypted "0".
        /// </summary>
        protected void btnPayforOther_Click(object sender, EventArgs e)
        {
            try
            {
                Encryption objencryption = new Encryption();

                string req = objencryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                string num = objencryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                string num0 = objencryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                string rsvpdetails = objencryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);


                string num1 = "";

                // A missing or failing num1 is ignored here, since the outgoing link does not use
                // it.
                try
                {
                    num1 = objencryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                }
                catch (Exception)
                {
                }
                // Each value is encrypted again and URL-encoded so it survives as a query value,
                // matching the UrlDecode-then-Decrypt order this page applies on arrival.
                string url = "http://community-events.example/search.aspx?req=" + HttpUtility.UrlEncode(objencryption.Encrypt(req, true))
                    + "&num=" + HttpUtility.UrlEncode(objencryption.Encrypt(num, true))
                    + "&num0=" + HttpUtility.UrlEncode(objencryption.Encrypt(num0, true))
                    + "&num1=" + HttpUtility.UrlEncode(objencryption.Encrypt("0", true))
                    + "&rsvpdetails=" + HttpUtility.UrlEncode(objencryption.Encrypt(rsvpdetails.ToString(), true));

                Response.Redirect(url, false);
            }
            catch (Exception ex)
            {
                // On failure the user stays on the page with an alert, and the error is emailed.
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Erro while processing your request please try again');", true);
                errormessage.SendEmailErrorMessage("RSVP Diwali.aspxbtnPayforOther_Click " + errormessage.ErrorDetails.ToString(), ex);
            }
        }

        /// <summary>
        /// Shows adults plus kids from the two veg dropdowns; for example, 2 adults and 1 kid give
        /// 3. DisplayPaymentSummary later prints this label as the total headcount.
        /// </summary>
        private void UpdateTotalMember()
        {
            lblTotalMembers.Text = (Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlVegKid.Text)).ToString();
            int noadult = Convert.ToInt32(ddlVegAdult.Text);

            int nokids = Convert.ToInt32(ddlVegKid.Text);
        }

        /// <summary>
        /// Recomputes the amount due from the form and writes it to lblTotalAmount, which
        /// btnSave_Click later reads as the charge amount. For example, before dueDate 3 adults
        /// give 3 * 5 = 15, and on or after it 15 + 3 * 5 = 30. With the 50 donation option chosen,
        /// the label then reads 80.00.
        /// </summary>
        private void UpdateTotalAmount()
        {
            total_adults = Convert.ToInt32(ddlVegAdult.Text);

            // Ticking no attendance zeroes the adults, so only a donation can remain in the total.
            if (cbNoAttendie.Checked)
            {
                total_adults = 0;
            }

            // Compares against the server's local date. Because of >=, the surcharge already
            // applies on dueDate itself.
            decimal adultamount = total_adults * amount + ((DateTime.Now.Date >= Convert.ToDateTime(dueDate)) ? total_adults * 5 : 0);

            // The donation choice is read only when the donate box is ticked. The radio buttons
            // are tested in the order 50, 100, other, so the first checked one wins.
            if (cbDonate.Checked)
            {
                if (rb50.Checked == true)
                {
                    adultamount = adultamount + 50;
                }
                else if (rb100.Checked == true)
                {
                    adultamount = adultamount + 100;
                }
                else if (rbother.Checked == true)
                {
                    // Math.Max clamps negative entries to 0, so -20 adds nothing. Non-numeric text
                    // makes Convert.ToDecimal throw, and that also adds nothing.
                    try
                    {
                        adultamount = adultamount + Math.Max(0m, Convert.ToDecimal(txtOtherAmount.Text));
                    }
                    catch (Exception ex)
                    {
                        adultamount = adultamount + 0;
                    }
                }
            }

            // Formatted with the invariant culture, so the label always has a dot and two
            // decimals, e.g. 80.00.
            lblTotalAmount.Text = adultamount.ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// All four count dropdowns share the same recompute. The non-veg ones change neither
        /// label, because both methods read only the veg dropdowns.
        /// </summary>
        protected void ddlNonVegAdult_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTotalMember();
            UpdateTotalAmount();
        }

        protected void ddlVegAdult_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTotalMember();
            UpdateTotalAmount();
        }

        protected void ddlVegKid_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTotalMember();
            UpdateTotalAmount();
        }

        protected void ddlNonVegKids_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTotalMember();
            UpdateTotalAmount();
        }

        /// <summary>
        /// When donating, the payment fields stay enabled whatever the attendance box says.
        /// Otherwise they are enabled only while the attendance box is clear, and EnableDisable
        /// gives the not-attending button the opposite state.
        /// </summary>
        protected void cbNoAttendie_CheckedChanged(object sender, EventArgs e)
        {
            if (cbDonate.Checked == true)
            {
                EnableDisable(cbDonate.Checked);
            }
            else
            {
                EnableDisable(!cbNoAttendie.Checked);
            }
            // Recomputes so the adult fees leave the total as soon as no attendance is ticked.
            UpdateTotalAmount();
        }

        /// <summary>
        /// Records a non-attendance RSVP with zero counts and a zero payment, with no card charge.
        /// It then emails a receipt, writes the receipt file and redirects with payment=zero.
        /// </summary>
        protected void btnNotAttending_Click(object sender, EventArgs e)
        {
            try
            {
                // Page_Load assigns Session["refNo"] before this handler runs, so null here means
                // Page_Load did not reach that assignment in this request.
                if (Session["refNo"] != null)
                {
                    Encryption objencryption = new Encryption();

                    string req = objencryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                    string num = objencryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                    string num0 = objencryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                    string rsvpdetails = objencryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);

                    string num1 = "";

                    try
                    {
                        num1 = objencryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                    }
                    catch (Exception)
                    {
                        num1 = "0";
                    }

                    errormessage.ErrorDetails = errormessage.ErrorDetails + " \n Date Time" + DateTime.Now.ToLongDateString() + " " + req + " " + num + " " + num0 + " " + rsvpdetails + " " + num1;

                    // Stays 0 on this path. It is both the stored payment amount and the amount on
                    // the receipt.
                    double totalamount = 0;

                    connection connectobj = new connection();
                    // The paid-for member's row supplies the household name used when paying for
                    // someone else.
                    connectobj.MEMBER_ID = Convert.ToInt32(num1);
                    DataTable dtreceipt = connectobj.GetMemberinfoByID();

                    string To = dtreceipt.Rows.Count > 0 ? dtreceipt.Rows[0]["email"].ToString() : "";

                    // From here on, MEMBER_ID is the requester, and dtSender below is read for
                    // that member.
                    connectobj.MEMBER_ID = Convert.ToInt32(num0);
                    connectobj.PAYMENTAMOUNT = totalamount;

                    connectobj.PAYMENTFOR = Convert.ToInt32(num1);
                    // No card is involved on this path, so a fixed string of zeros is stored as
                    // the card number and masked on the receipt.
                    connectobj.CARDNUMBER = "0000000000000000";
                    connectobj.REQUESTEDBY = Convert.ToInt32(num0);

                    connectobj.NEWEMAIL = txtNewEmail.Text;
                    connectobj.USERCOMMENT = "return" + txtcomments.Text;
                    // All meal counts are zero because nobody attends.
                    connectobj.VEG_ADULT = 0;
                    connectobj.VEG_CHILD = 0;
                    connectobj.NONVEG_ADULT = 0;
                    connectobj.NONVEG_CHILD = 0;
                    connectobj.JOKE = false;
                    connectobj.DANCE = false;
                    connectobj.OTHER = "";
                    connectobj.GROUPDETAILS = "";

                    // Read after MEMBER_ID was switched to num0, so this is the requester's own
                    // record. Its first row is used below without a row check, so a missing member
                    // throws into the catch that writes to lblResult.
                    DataTable dtSender = connectobj.GetMemberinfoByID();

                    // The requester is recorded as payer whenever the paid-for id differs from it.
                    // That includes num1 of 0, unless num0 is also 0.
                    if (connectobj.PAYMENTFOR != connectobj.REQUESTEDBY)
                    {
                        connectobj.SELF = false;
                        connectobj.NAMEONCARD = dtreceipt.Rows.Count > 0 ? dtreceipt.Rows[0]["HouseHoldName"].ToString() : "";
                        connectobj.PAYMENTBYID = connectobj.REQUESTEDBY;
                    }
                    else
                    {
                        connectobj.SELF = true;
                        connectobj.NAMEONCARD = dtSender.Rows[0]["HouseHoldName"].ToString();
                        connectobj.PAYMENTBYID = connectobj.MEMBER_ID;
                    }

                    // Whichever branch ran, the name on card is "NA" from here, and the receipt
                    // below uses this value.
                    connectobj.NAMEONCARD = "NA";
                    // The reference number comes from the session value Page_Load set from the
                    // decrypted rsvpdetails.
                    connectobj.REFERANCENO = Session["refNo"].ToString();
                    connectobj.TRANSACTIONID = "xxx";
                    connectobj.USERCOMMENT = "return" + txtcomments.Text;
                    connectobj.NEWEMAIL = txtNewEmail.Text;

                    // Same donation choice as UpdateTotalAmount, so a donation can be recorded
                    // even though no payment is taken. When the donate box is clear,
                    // DONATIONAMOUNT is not assigned here.
                    if (cbDonate.Checked == true)
                    {
                        if (rb50.Checked == true)
                        {
                            connectobj.DONATIONAMOUNT = 50;
                        }
                        else if (rb100.Checked == true)
                        {
                            connectobj.DONATIONAMOUNT = 100;
                        }
                        else if (rbother.Checked == true)
                        {
                            try
                            {
                                connectobj.DONATIONAMOUNT = Math.Max(0m, Convert.ToDecimal(txtOtherAmount.Text));
                            }
                            catch (Exception ex)
                            {
                                connectobj.DONATIONAMOUNT = 0;
                            }
                        }
                    }
                    // 4 is the invitation type that Page_Load also uses for its donation lookups.
                    connectobj.InsertNewRSVP(4);

                    // Cleared once the RSVP is stored. Page_Load sets it again from the query
                    // string on the next request.
                    Session["refNo"] = null;
                    lblResult.Text = "Thank you for youre responce";
                    BL objbl = new BL("");
                    CCInformation cardinfo = new CCInformation();
                    cardinfo.CardNumber = "0000000000000000";
                    cardinfo.Name = connectobj.NAMEONCARD;
                    // Billing fields come from the requester's stored address, not from the card
                    // form fields.
                    cardinfo.Address = dtSender.Rows[0]["address1"].ToString() + " " + dtSender.Rows[0]["aptno"].ToString();
                    cardinfo.Street = dtSender.Rows[0]["address1"].ToString() + " " + dtSender.Rows[0]["aptno"].ToString();
                    cardinfo.City = dtSender.Rows[0]["address2"].ToString();
                    cardinfo.state = dtSender.Rows[0]["state"].ToString();
                    cardinfo.zipcode = dtSender.Rows[0]["zip"].ToString();
                    cardinfo.phonenumber = txtPhoneNumber.Text.ToString();
                    if (connectobj.SELF == false)
                    {
                        dtSender.Rows[0]["email"] = dtSender.Rows[0]["email"];
                    }
                    // The two handlers pass receipt type 2 for non-attendance and type 3 for the
                    // paid or zero-amount save.
                    objbl.SendEmailReceipt("", 2, dtSender.Rows[0], totalamount, cardinfo, "");
                    // The "NotAttending" first argument selects the we-will-miss-you wording in
                    // the receipt file. The file is named after the reference number.
                    DisplayPaymentSummary("NotAttending", 2, dtSender.Rows[0], totalamount, cardinfo, "", connectobj.REFERANCENO);
                    // Passes the query values on still encrypted, exactly as received. Redirect
                    // with false lets the request finish normally instead of ending it.
                    string link = "http://community-events.example/PaymentResult.aspx?req=" + Request.QueryString["req"].ToString() + "&num=" + Request.QueryString["num"].ToString() + "&num0=" + Request.QueryString["num0"].ToString() + "&num1=" + Request.QueryString["num1"] + "&payment=zero";
                    Session["rsvpdetails"] = connectobj.REFERANCENO.ToString();
                    Response.Redirect(link, false);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Referance number is not availabe please try again');", true);
                    errormessage.SendEmailErrorMessage("Donation.aspx_btnZeroDonation_Click " + errormessage.ErrorDetails.ToString(), new Exception());
                }
            }
            catch (Exception ex)
            {
                // Errors from the lookups, the insert, the email or the file write end here. They
                // are only shown in lblResult; nothing is emailed and there is no redirect.
                lblResult.Text = lblResult.Text + ex.Message.ToString();
            }
        }

        /// <summary>
        /// Takes the RSVP counts, donation and card details from the form and charges the card when
        /// the recomputed total is above zero. It then stores the RSVP, sends a receipt, writes the
        /// receipt file and redirects with payment=new. A gateway decline keeps the user on the
        /// page.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Disabled while the handler runs and enabled again at its end. Every redirect here
            // passes false, so control still reaches that last line.
            btnSubmit.Enabled = false;
            try
            {
                if (Session["refNo"] != null)
                {
                    Encryption objencryption = new Encryption();

                    string req = objencryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                    string num = objencryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                    string num0 = objencryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                    string rsvpdetails = objencryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);

                    string num1 = "";

                    try
                    {
                        num1 = objencryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                    }
                    catch (Exception ex)
                    {
                        num1 = "0";
                    }

                    errormessage.ErrorDetails = errormessage.ErrorDetails + " \n Date Time" + DateTime.Now.ToLongDateString() + " " + req + " " + num + " " + num0 + " " + rsvpdetails + " " + num1;

                    double totalamount = 0;

                    // The total is recomputed from the current form instead of taken from the
                    // label's earlier value, then read back from the label it was written to.
                    UpdateTotalAmount();
                    totalamount = Convert.ToDouble(lblTotalAmount.Text);
                    connection connectobj = new connection();
                    // The paid-for member's row is read first, for its email.
                    connectobj.MEMBER_ID = Convert.ToInt32(num1);
                    DataTable dtreceipt = connectobj.GetMemberinfoByID();
                    string To = "";
                    if (dtreceipt.Rows.Count > 0)
                    {
                        To = dtreceipt.Rows[0]["email"].ToString();
                    }

                    // MEMBER_ID then becomes the requester, both for the payment fields and for
                    // dtSender below.
                    connectobj.MEMBER_ID = Convert.ToInt32(num0);
                    connectobj.PAYMENTAMOUNT = totalamount;

                    connectobj.PAYMENTFOR = Convert.ToInt32(num1);
                    connectobj.CARDNUMBER = txtCardNumber.Text;
                    connectobj.REQUESTEDBY = Convert.ToInt32(num0);

                    connectobj.NEWEMAIL = "";
                    connectobj.USERCOMMENT = "return" + txtcomments.Text;
                    // Only the veg dropdowns are stored; the non-veg counts are set to 0 here.
                    connectobj.VEG_ADULT = Convert.ToInt32(ddlVegAdult.SelectedValue);
                    connectobj.VEG_CHILD = Convert.ToInt32(ddlVegKid.SelectedValue);
                    connectobj.NONVEG_ADULT = 0;
                    connectobj.NONVEG_CHILD = 0;
                    connectobj.JOKE = false;
                    connectobj.DANCE = false;
                    connectobj.OTHER = "";

                    connectobj.GROUPDETAILS = "";
                    // Same payer rule as the non-attendance path: the requester pays when the
                    // paid-for id differs; otherwise the member pays for self.
                    if (connectobj.PAYMENTFOR != connectobj.REQUESTEDBY)
                    {
                        connectobj.SELF = false;
                        connectobj.PAYMENTBYID = connectobj.REQUESTEDBY;
                    }
                    else
                    {
                        connectobj.SELF = true;
                        connectobj.PAYMENTBYID = connectobj.MEMBER_ID;
                    }

                    connectobj.NAMEONCARD = txtNameOnCard.Text;
                    connectobj.REFERANCENO = Session["refNo"].ToString();

                    // The requester's row. Its first row is used for the receipt without a row
                    // check.
                    DataTable dtSender = connectobj.GetMemberinfoByID();

                    BL objbl = new BL("");
                    CCInformation cardinfo = new CCInformation();
                    cardinfo.CardNumber = connectobj.CARDNUMBER;
                    cardinfo.Name = connectobj.NAMEONCARD;
                    cardinfo.Address = txtStreet.Text.Trim() + " " + txtAppartment.Text.ToString();
                    cardinfo.Street = txtStreet.Text.Trim();
                    cardinfo.City = txtCity.Text.Trim();
                    cardinfo.state = ddlState.Text.ToString();
                    cardinfo.zipcode = txtPostalCode.Text.ToString();
                    cardinfo.phonenumber = txtPhoneNumber.Text.ToString();

                    // Throws before any charge when the session reference is not an integer. The
                    // outer catch then redirects with payment=error.
                    try
                    {
                        Convert.ToInt32(connectobj.REFERANCENO);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                    // ServicePointManager settings are static, so they apply to every outgoing
                    // request in the application, not only this one. TLS 1.2 is forced for the
                    // gateway connection.
                    ServicePointManager.Expect100Continue = true;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    ServicePointManager.DefaultConnectionLimit = 9999;
                    // Builds the name-value request for a direct card sale, with credentials and
                    // API version taken from the Paypal class. The full name is sent as both first
                    // and last name, and the expiry is month and year joined with no separator.
                    string strPost = Paypal.strCredentials + "&METHOD=DoDirectPayment&CREDITCARDTYPE=" + ddlCardType.Text
                           + "&ACCT=" + HttpUtility.UrlEncode(cardinfo.CardNumber)
                           + "&EXPDATE=" + ddlExpirtMonth.SelectedValue.ToString() + ddlExpirtYear.Text
                           + "&CVV2=" + HttpUtility.UrlEncode(txtCVVNumber.Text.Trim())
                           + "&AMT=" + connectobj.PAYMENTAMOUNT.ToString()
                           + "&FIRSTNAME=" + HttpUtility.UrlEncode(txtNameOnCard.Text)
                           + "&LASTNAME=" + HttpUtility.UrlEncode(txtNameOnCard.Text)
                           + "&IPADDRESS=255.55.167.002"
                           + "&STREET=" + HttpUtility.UrlEncode(txtStreet.Text + " " + txtAppartment.Text)
                           + "&CITY=" + HttpUtility.UrlEncode(txtCity.Text)
                           + "&STATE=" + ddlState.SelectedValue.ToString()
                           + "&COUNTRY=USA"
                           + "&ZIP=" + HttpUtility.UrlEncode(txtPostalCode.Text)
                           + "&COUNTRYCODE=US"
                           + "&PAYMENTACTION=Sale"
                           + "&VERSION=" + Paypal.strAPIVersion;
                    try
                    {
                        // Only a positive total goes to the gateway. A total of 0, for example 0
                        // adults and 2 kids with no donation, takes the zero-amount branch below.
                        if (connectobj.PAYMENTAMOUNT > 0)
                        {
                            // Posts to the Paypal.strNVPSandboxServer address. The writer is
                            // closed before the response is requested, so the request body is
                            // complete.
                            HttpWebRequest objRequest = (HttpWebRequest)WebRequest.Create(Paypal.strNVPSandboxServer);
                            objRequest.Method = "POST";
                            StreamWriter myWriter = new StreamWriter(objRequest.GetRequestStream());
                            myWriter.Write(strPost);
                            myWriter.Close();

                            HttpWebResponse objResponse = (HttpWebResponse)objRequest.GetResponse();
                            StreamReader sr = new StreamReader(objRequest.GetResponse().GetResponseStream());
                            string result = sr.ReadToEnd();
                            sr.Close();

                            // The reply is a list of key=value pairs joined by ampersands, each
                            // URL-decoded into a table; for example, ACK=Success&AMT=30.00 gives
                            // ACK and AMT entries. Hashtable.Add throws on a repeated key.
                            string[] outputArray = result.Split('&');
                            Hashtable outputTable = new Hashtable();
                            foreach (string keyVal in outputArray)
                            {
                                string[] keyValArr = keyVal.Split('=');
                                outputTable.Add(Server.UrlDecode(keyValArr[0]), Server.UrlDecode(keyValArr[1]));
                            }

                            //check the response for errors
                            string ack = outputTable["ACK"].ToString();
                            //If Transaction succeeded
                            if (ack == "Success" || ack == "SuccessWithWarning")
                            {
                                //Parse and display results
                                string amt = outputTable["AMT"].ToString();
                                // Reached only on Success or SuccessWithWarning. The amount,
                                // currency and transaction ID are read from the reply, and a
                                // missing key makes ToString throw into the catch below.
                                string currencyCode = outputTable["CURRENCYCODE"].ToString();
                                string transactionID = outputTable["TRANSACTIONID"].ToString();
                                string msg = "Thank you, your order for: $" + amt + " " + currencyCode + " has been processed.";
                                // The gateway's transaction ID is stored with the RSVP.
                                connectobj.TRANSACTIONID = transactionID;
                                connectobj.NEWEMAIL = txtNewEmail.Text;
                                // The donation is set only after a successful charge, using the
                                // same choice order as UpdateTotalAmount.
                                if (cbDonate.Checked == true)
                                {
                                    if (rb50.Checked == true)
                                    {
                                        connectobj.DONATIONAMOUNT = 50;
                                    }
                                    else if (rb100.Checked == true)
                                    {
                                        connectobj.DONATIONAMOUNT = 100;
                                    }
                                    else if (rbother.Checked == true)
                                    {
                                        try
                                        {
                                            connectobj.DONATIONAMOUNT = Math.Max(0m, Convert.ToDecimal(txtOtherAmount.Text));
                                        }
                                        catch (Exception ex)
                                        {
                                            connectobj.DONATIONAMOUNT = 0;
                                        }
                                    }
                                }

                                // The card has already been charged at this point, so a failed
                                // insert is rethrown with the transaction ID in its message. The
                                // catch below emails it, so the charge can be matched to the RSVP
                                // that was not stored.
                                try
                                {
                                    connectobj.InsertNewRSVP(4);
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("RSVP not recorded for transaction " + transactionID, ex);
                                }
                                // lblResult is assigned three times, and the link written last is
                                // what the label holds.
                                lblResult.Text = amt + "    ----  " + currencyCode + " --- " + transactionID + " ---- " + msg;
                                Session["refNo"] = null;
                                lblResult.Text = "Payment completed successfully";
                                objbl.SendEmailReceipt(transactionID, 3, dtSender.Rows[0], totalamount, cardinfo, transactionID);
                                DisplayPaymentSummary(transactionID, 3, dtSender.Rows[0], totalamount, cardinfo, transactionID, connectobj.REFERANCENO);
                                string link = "http://community-events.example/PaymentResult.aspx?req=" + Request.QueryString["req"].ToString() + "&num=" + Request.QueryString["num"].ToString() + "&num0=" + Request.QueryString["num0"].ToString() + "&num1=" + Request.QueryString["num1"] + "&payment=new";
                                Session["rsvpdetails"] = connectobj.REFERANCENO.ToString();
                                lblResult.Text = link;
                                // The link is sent through the error reporter with an empty
                                // exception, which emails a record of each completed payment.
                                errormessage.SendEmailErrorMessage("RSVP Diwali.aspx_btn_save_click_processing_Transaction_link " + link, new Exception());
                                Response.Redirect(link, false);

                            }
                            //Otherwise, Transaction Failed
                            else
                            {
                                // Only the first error's message and code are read from the reply.
                                string strErrMsg = "Error: " + outputTable["L_LONGMESSAGE0"].ToString();
                                string strErrCode = "Error code: " + outputTable["L_ERRORCODE0"].ToString();
                                objbl.SendEmailErrorMessage(strErrMsg + " - " + strErrCode, new Exception());
                                errormessage.SendEmailErrorMessage("RSVP Diwali.aspx_btn_save_click_processing_Transaction " + errormessage.ErrorDetails.ToString(), new Exception());
                                lblResult.Text = strErrMsg + "    ----  " + strErrCode;

                                // Paypal.GetErrorMessageDeails turns the error code into the alert
                                // text. There is no redirect, so the user can correct the card and
                                // submit again.
                                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('" + Paypal.GetErrorMessageDeails(outputTable["L_ERRORCODE0"].ToString().Trim()) + "');", true);
                            }
                        }
                        else
                        {
                            // Zero-amount path: there is no gateway call, and a zero card number
                            // and an empty transaction ID are stored with the RSVP.
                            connectobj.CARDNUMBER = "0000000000000000";
                            cardinfo.CardNumber = connectobj.CARDNUMBER;
                            connectobj.TRANSACTIONID = "";
                            connectobj.NEWEMAIL = txtNewEmail.Text;
                            try
                            {
                                connectobj.InsertNewRSVP(4);
                            }
                            catch (Exception ex)
                            {
                                throw;
                            }
                            // The address fields become "NA" only after the insert, so they affect
                            // the receipt and the receipt file but not the stored RSVP.
                            cardinfo.Address = "NA";
                            cardinfo.Street = "NA";
                            cardinfo.City = "NA";
                            cardinfo.state = "NA";
                            cardinfo.zipcode = "NA";
                            cardinfo.phonenumber = "NA";
                            // "ZeroAmount" fills both transaction ID places in the email and in
                            // the receipt file.
                            objbl.SendEmailReceipt("ZeroAmount", 3, dtSender.Rows[0], totalamount, cardinfo, "ZeroAmount");
                            DisplayPaymentSummary("ZeroAmount", 3, dtSender.Rows[0], totalamount, cardinfo, "ZeroAmount", connectobj.REFERANCENO);
                            string link = "http://community-events.example/PaymentResult.aspx?req=" + Request.QueryString["req"].ToString() + "&num=" + Request.QueryString["num"].ToString() + "&num0=" + Request.QueryString["num0"].ToString() + "&num1=" + Request.QueryString["num1"] + "&payment=new";

                            lblResult.Text = link;
                            Session["rsvpdetails"] = connectobj.REFERANCENO.ToString();
                            errormessage.SendEmailErrorMessage("RSVP Diwali.aspx_btn_save_click_processing_Transaction_link " + link, new Exception());
                            Response.Redirect(link, false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Catches gateway, parsing and insert failures. The user gets an alert and
                        // stays on the page.
                        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Error in processing transaction contact administrator');", true);
                        errormessage.SendEmailErrorMessage("RSVP Diwali.aspx_btn_save_click " + errormessage.ErrorDetails.ToString(), ex);
                    }
                }
                else
                {
                    // Reached only when Page_Load did not store the reference in this request.
                    ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Referance number is not availabe please try again');", true);
                    errormessage.SendEmailErrorMessage("RSVP Diwali.aspx_btn_save_click_Referance number is not available" + errormessage.ErrorDetails.ToString(), new Exception());
                }
            }
            catch (Exception ex)
            {
                // Errors outside the inner try, such as a bad reference or a failed conversion,
                // are emailed twice: once with the context and once with the link. The user is
                // then sent to the result page with payment=error.
                errormessage.SendEmailErrorMessage("RSVP Diwali.aspx_btn_save_click_sometimes_after_payment " + errormessage.ErrorDetails.ToString(), ex);
                string link = "https://community-events.example/PaymentResult.aspx?req=" + Request.QueryString["req"].ToString() + "&num=" + Request.QueryString["num"].ToString() + "&num0=" + Request.QueryString["num0"].ToString() + "&num1=" + Request.QueryString["num1"] + "&payment=error";
                errormessage.SendEmailErrorMessage("RSVP Diwali.aspx_btn_save_click_sometimes_after_payment " + link, ex);
                Response.Redirect(link, false);
            }
            // Also runs after a redirect, since none of the redirects end the request.
            btnSubmit.Enabled = true;

        }
        /// <summary>
        /// Builds an HTML receipt from the form controls and the given row, and writes it to
        /// Receipt/&lt;refno&gt;.txt under the site root. Link only chooses the thank-you wording
        /// ("NotAttending" or the payment wording), and amount fills both the row and total amount
        /// cells.
        /// </summary>
        private void DisplayPaymentSummary(string Link, int PaymentFor, DataRow dr, double amount, CCInformation cardinfo, string transactionid, string refno)
        {
            this.Visible = true;
            string donationamount = "";

            // The donation text follows the same rules as UpdateTotalAmount. It stays empty when
            // the box is clear or the other amount is not a number, and a negative entry shows as
            // 0.
            if (cbDonate.Checked == true)
            {
                if (rb50.Checked == true)
                {
                    donationamount = "50";
                }
                else if (rb100.Checked == true)
                {
                    donationamount = "100";
                }
                else if (rbother.Checked == true)
                {
                    try
                    {
                        donationamount = Math.Max(0m, Convert.ToDecimal(txtOtherAmount.Text)).ToString();
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("<table>");
            sb.Append("<tr><td><h2>" + dr["HouseHoldName"].ToString() + ",</h2></td></tr>");
            sb.Append("<tr><td><h2>" + lblPayingFor.Text + ",</h2></td></tr>");
            sb.Append((Link == "NotAttending") ? "<tr><td>Thank you for your response, we will miss you.</br></td></tr>" : "<tr><td>Thank you for your payment to Riverside Community Association.</br></td></tr>");
            sb.Append("<tr><td>");
            sb.Append("Transaction ID - " + transactionid.ToString());
            sb.Append("</br></td></tr>");
            sb.Append("<tr><td>"); //member payment details
            sb.Append("<table>");
            sb.Append("<tr><td style='background-color: #C0C0C0; font-size: 20px; width:200px'>Event</td>" + "<td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:center'>"
                                  + "Adults</td>" + "<td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:right'>Kids</td>" +
                                  "<td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:center'>Donation Amount</td>" +
                                  "<td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:center'>Payment Date</td>" +
                                  "<td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:right'>Amount</td>" + "    </tr>");
            // The data row takes its counts from the veg dropdowns. Its amount uses string.Format
            // with {0:N} under the current culture, so 1234.5 shows as 1,234.50 under en-US.
            sb.Append("    <tr>");

            //get rsvp requested informations
            sb.Append("<td>RSVP for Navratri 2017</td>" +
                      "        <td  style='text-align:center'>" + ddlVegAdult.SelectedValue.ToString() + "</td>" + "        <td  style='text-align:center'>" +
                      ddlVegKid.SelectedValue.ToString() + "</td>" + "        <td  style='text-align:center'>" + donationamount.ToString() +
                      "</td>" + "        <td  style='text-align:center'>" + DateTime.Now.Date.ToShortDateString() + "</td>" +
                      "        <td style='text-align:right'>$ " + string.Format("{0:N}", amount) + "</td>");
            sb.Append("    </tr>");
            // The total row shows the headcount from lblTotalMembers. That label is refreshed only
            // when a count dropdown changes.
            sb.Append("        <tr>" +
                "<td style='background-color: #C0C0C0;text-align:right;font-size: 20px'>Total</td>" +
                "            <td colspan='4' style='background-color: #C0C0C0;text-align:right;font-size: 20px'> " + lblTotalMembers.Text.ToString() + "</td>" +
                "        <td style='background-color: #C0C0C0;text-align:right;font-size: 20px'>$ " + string.Format("{0:N}", amount) + "</td>" +
                "    </tr>"); //Total
            sb.Append("</table>"); //member details
            sb.Append("</td></tr>");
            sb.Append("<tr>    <td>" + "</td></tr>"); //blank
            sb.Append("<tr><td></td></tr>"); //receipt information
            sb.Append("<tr><td>Member Comments:" + txtcomments.Text.Trim() + "</td></tr>");
            sb.Append("<tr><td>" + "<b>Credit Card and Billing address details : </b>" + "</td></tr>");
            //cardinforOrAddress
            sb.Append("<tr><td>");
            //cardinformation
            sb.Append("<table>");
            sb.Append("<tr><td>" + "Card Holder Name :" + "</td><td>" + cardinfo.Name.ToString() + "</td></tr>");
            // Shows only the last four characters. Math.Max keeps the start at 0 for shorter
            // values, so a 3-character entry is shown whole.
            sb.Append("<tr><td>" + "Card Number :" + "</td><td>" + "XXXX-XXXX-XXXX-" + cardinfo.CardNumber.Substring(Math.Max(0, cardinfo.CardNumber.Length - 4)) + "</td></tr>");
            sb.Append("<tr><td>" + "Billing Address :" + "</td><td>" + cardinfo.Address + "</td></tr>");
            sb.Append("<tr><td>" + "</td><td>" + cardinfo.City + "</td></tr>");
            sb.Append("<tr><td>" + "</td><td>" + cardinfo.state + " - " + cardinfo.zipcode + "</td></tr></table>");
            sb.Append("</td></tr>");
            sb.Append("</table>"); //end table

            // File.WriteAllText replaces any earlier file for the same reference, and
            // Server.MapPath resolves the path under the application root.
            File.WriteAllText(Server.MapPath("~/Receipt/" + refno + ".txt"), sb.ToString());
        }

        /// <summary>
        /// Switches the count, card and address fields and the submit button together. The
        /// not-attending button always gets the opposite state.
        /// </summary>
        private void EnableDisable(bool value)
        {
            ddlVegAdult.Enabled = value;
            ddlVegKid.Enabled = value;
            txtCardNumber.Enabled = value;
            txtNameOnCard.Enabled = value;
            ddlCardType.Enabled = value;
            ddlExpirtMonth.Enabled = value;
            ddlExpirtYear.Enabled = value;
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

        /// <summary>
        /// Turns the donation choices and the payment fields on or off with the donate box, then
        /// recomputes the total. If the recompute throws, the other-amount text is reset to 0.00.
        /// </summary>
        protected void cbDonate_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisabledDonation(cbDonate.Checked);
            EnableDisable(cbDonate.Checked);
            try
            {
                UpdateTotalAmount();
            }
            catch (Exception ex)
            {
                txtOtherAmount.Text = "0.00";
            }
        }

        /// <summary>
        /// Switches only the donation radio buttons and the other-amount box.
        /// </summary>
        private void EnableDisabledDonation(bool value)
        {
            rb50.Enabled = value;
            rb100.Enabled = value;
            rbother.Enabled = value;
            txtOtherAmount.Enabled = value;
        }

        /// <summary>
        /// Recomputes when the other option is chosen, so the typed amount is included.
        /// </summary>
        protected void rbother_CheckedChanged(object sender, EventArgs e)
        {
            UpdateTotalAmount();
        }

        /// <summary>
        /// Recomputes as the typed amount changes. Text that does not convert counts as 0 in
        /// UpdateTotalAmount.
        /// </summary>
        protected void txtOtherAmount_TextChanged(object sender, EventArgs e)
        {
            UpdateTotalAmount();
        }

    }
}
