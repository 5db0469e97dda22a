/*
 * Runs a picnic RSVP and payment page: each request decrypts its query-string values, looks up the
 * requesting household and the household being paid for, and fills the welcome, paying-for and
 * earlier-reply labels. Dropdown, checkbox and radio events recompute the head counts and the
 * amount due through UpdateTotalMember and UpdateTotalAmount. Submitting charges a card through
 * the payment gateway's name-value API when the total is positive, or records the reply directly
 * when it is zero. The not-attending button records a zero-count reply instead. Both paths write a
 * receipt file and redirect to the result page, and Session["refNo"] carries the RSVP reference
 * from Page_Load to these handlers.
 */
using System;
using System.Globalization;
using System.Text;
using System.Data;
using System.Web;
using System.Web.UI;
using Logic;
using System.Linq;

namespace CALRIBEX
{
    public class RSVPPicnic1 : System.Web.UI.Page
    {
        /// <summary>
        /// Hides Page.Master with a version typed as the RSVP master page, so Page_Load can set its
        /// UpdateLink property without a cast at each use.
        /// </summary>
        new public SYNODOR.rsvpmaster Master => (SYNODOR.rsvpmaster)base.Master;
        /// <summary>
        /// Set by UpdateTotalAmount to the adult count that is charged: veg plus non-veg adults, or
        /// 0 when cbNoAttendie is checked. Kids are never counted in the fee.
        /// </summary>
        private int total_adults;

        protected System.Web.UI.WebControls.Label lblWelcomeMember;
        protected System.Web.UI.WebControls.Label lblDonationAmount;
        protected System.Web.UI.WebControls.Button btnPayforOther;
        protected System.Web.UI.WebControls.Label lblAdditionalPayment;
        protected System.Web.UI.WebControls.Label lblPayingFor;
        protected System.Web.UI.WebControls.DropDownList ddlVegAdult;
        protected System.Web.UI.WebControls.DropDownList ddlNonVegAdult;
        protected System.Web.UI.WebControls.CheckBox cbNoAttendie;
        protected System.Web.UI.WebControls.DropDownList ddlVegKid;
        protected System.Web.UI.WebControls.DropDownList ddlNonVegKids;
        protected System.Web.UI.WebControls.Label lblTotalVeg;
        protected System.Web.UI.WebControls.Label lblTotalNonVeg;
        protected System.Web.UI.WebControls.Label lblTotalMembers;
        protected System.Web.UI.WebControls.CheckBox cbDonate;
        protected System.Web.UI.WebControls.RadioButton rb50;
        protected System.Web.UI.WebControls.RadioButton rb100;
        protected System.Web.UI.WebControls.RadioButton rbother;
        protected System.Web.UI.WebControls.TextBox txtOtherAmount;
        protected System.Web.UI.WebControls.Label lblTotalAmount;
        protected System.Web.UI.WebControls.TextBox txtNewEmail;
        protected System.Web.UI.WebControls.TextBox txtcomments;
        protected System.Web.UI.WebControls.Button btnNotAttending;
        protected System.Web.UI.WebControls.TextBox txtCardNumber;
        protected System.Web.UI.WebControls.TextBox txtCVVNumber;
        protected System.Web.UI.WebControls.TextBox txtNameOnCard;
        protected System.Web.UI.WebControls.DropDownList ddlCardType;
        protected System.Web.UI.WebControls.DropDownList ddlExpirtMonth;
        protected System.Web.UI.WebControls.DropDownList ddlExpirtYear;
        protected System.Web.UI.WebControls.TextBox txtStreet;
        protected System.Web.UI.WebControls.TextBox txtAppartment;
        protected System.Web.UI.WebControls.TextBox txtCity;
        protected System.Web.UI.WebControls.DropDownList ddlState;
        protected System.Web.UI.WebControls.TextBox txtPostalCode;
        protected System.Web.UI.WebControls.TextBox txtPhoneNumber;
        protected System.Web.UI.WebControls.Button btnSubmit;
        protected System.Web.UI.WebControls.Label lblResult;

        /// <summary>
        /// Each handler appends the decrypted query values to ErrorDetails, so later
        /// SendEmailErrorMessage calls carry the request context.
        /// </summary>
        public BL errormessage = new BL("RSVPPicnic.aspx");
        /// <summary>
        /// Per-adult fee used by UpdateTotalAmount. A new page object is built on each request, so
        /// this starts at 20 every time, and Page_Load sets it to 0 for households outside MA
        /// before any control event handler runs.
        /// </summary>
        private int amount = 20;
        /// <summary>
        /// Parsed with Convert.ToDateTime, which uses the server's current culture. From the day
        /// after this date, UpdateTotalAmount adds 5 per adult.
        /// </summary>
        private string dueDate = "6/28/2025";

        /// <summary>
        /// Runs on first load and on every postback, so all handlers can rely on Session["refNo"],
        /// the fee and the labels being set here first. Any failure, such as a missing query value,
        /// a value that fails to decrypt or convert, or an empty result table, lands in the catch
        /// at the end, which emails the error and redirects to NotAuthorized.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Breadcrumb trail of the steps reached, so the error email shows how far loading got
            // before an exception.
            string strdebug = "";
            connection con = new connection();
            try
            {

                strdebug += "start try ";
                Encryption enc = new Encryption();
                strdebug += " emailid";
                // Request.QueryString[...] returns null for a missing key, so the ToString call
                // throws and the request is sent to the outer catch and redirect. The values req,
                // num, num0 and rsvpdetails are therefore required.
                string req = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                strdebug += " num";
                string num = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                strdebug += " num0";
                string memberid = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                strdebug += " rsvpid";
                string refno = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);
                string num1 = "";
                // Ties the not-attending button to the checkbox state on every request, so it is
                // only clickable while cbNoAttendie is checked.
                btnNotAttending.Enabled = cbNoAttendie.Checked;
                // num1 is optional. When it is missing or fails to decrypt, it falls back to "0"
                // and the paying-for lookup below runs with member id 0.
                try
                {
                    num1 = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                }
                catch (Exception)
                {
                    strdebug += " set default num1 to 0 ";
                    num1 = "0";
                }


                errormessage.ErrorDetails = errormessage.ErrorDetails + " \n Date Time" + DateTime.Now.ToLongDateString() + " " +
                    req + " " + num + " " +
                   memberid + " " + refno + " " + num1;

                strdebug += " converting member id num0";
                // Convert.ToInt32 throws on non-numeric text, so a malformed decrypted id ends in
                // the NotAuthorized redirect.
                con.MEMBER_ID = Convert.ToInt32(memberid);
                // Stores the decrypted rsvpdetails value as an int. btnSave_Click and
                // btnNotAttending_Click check this session entry before recording anything, and
                // clear it after a successful insert.
                Session["refNo"] = Convert.ToInt32(refno);


                DataTable dtMember = con.GetMemberinfoByID();
                if (dtMember.Rows.Count > 0)
                {
                    lblWelcomeMember.Text = "Welcome " + dtMember.Rows[0]["HouseHoldName"].ToString();

                    // Any state other than exactly "MA" zeroes the per-adult fee for the rest of
                    // this request. Only donations can then make the total positive.
                    if (dtMember.Rows[0]["state"].ToString() != "MA")
                    {
                        amount = 0;
                    }
                }
                else
                {
                    lblWelcomeMember.Text = "";
                }

                strdebug += " converting num1 ";
                // Re-points the shared connection at the num1 household. The GetDonationDetails
                // call below still has MEMBER_ID set to num1, so the "already paid" note is for
                // the household being paid for.
                con.MEMBER_ID = Convert.ToInt32(num1);
                DataTable dtRefNoMember = con.GetMemberinfoByID();

                strdebug += " Setting member info ";
                if (dtRefNoMember.Rows.Count > 0)
                {
                    con.INVITATION_TYPE = (int)Invitation_Type.Picnic;
                    DataTable dtAmount = con.GetDonationDetails();
                    string strPaid = "";
                    if (dtAmount.Rows.Count > 0)
                    {
                        try
                        {
                            // A non-numeric amount throws and is swallowed by the empty catch,
                            // leaving strPaid empty. Only a positive amount adds the "already
                            // paid" suffix.
                            if (Convert.ToDecimal(dtAmount.Rows[0]["amount"].ToString()) > 0)
                            {
                                strPaid = " [Already paid amount is " + dtAmount.Rows[0]["amount"].ToString() + "]";
                            }
                        }
                        catch (Exception)
                        { }
                    }

                    lblPayingFor.Text = "You are paying for :  " + dtRefNoMember.Rows[0]["HouseHoldName"].ToString() + strPaid;
                }
                else
                {
                    lblPayingFor.Text = "";

                }

                strdebug += " setting refrence no with rsvp id";
                con.REFERANCENO = refno;
                con.GetTransactionDetails();
                // MEMBER_ID is switched back to the requesting member, and the master page's
                // update link is then taken from that member's link rows.
                con.MEMBER_ID = Convert.ToInt32(memberid);
                DataSet objds = con.GetLinkinfoByMemberID();
                // DataTable.Select with a filter such as "rsvp_type=N" returns the rows for the
                // picnic invitation type. Only the first match is used, and a fixed portal address
                // is used when there are none.
                DataRow[] drlink = objds.Tables[0].Select("rsvp_type=" + (int)Invitation_Type.Picnic);
                if (drlink.Count() > 0)
                {
                    Master.UpdateLink = drlink[0]["link"].ToString();
                }
                else
                {
                    Master.UpdateLink = "http://community-portal.example/";
                }
                // Loads the requesting member's own donation row for the summary label. The label
                // stays hidden unless a row exists.
                con.MEMBER_ID = Convert.ToInt32(memberid);
                con.INVITATION_TYPE = (int)Invitation_Type.Picnic;
                DataTable dtDetails = con.GetDonationDetails();
                lblDonationAmount.Visible = false;


                strdebug += " Setting transaction details";
                if (dtDetails.Rows.Count > 0)
                {
                    string SummaryMessage;
                    SummaryMessage = "Your RSVP amount is " + "$" + dtDetails.Rows[0]["amount"].ToString();
                    // Expects at least one RSVP row whenever a donation row exists. If there is
                    // none, Rows[0] throws and the page redirects through the outer catch.
                    DataTable dtRes = con.GetRSVPDetails().Tables[0];
                    SummaryMessage = SummaryMessage + ", You have replied for " + dtRes.Rows[0]["Kids"].ToString() + " Kids and " + dtRes.Rows[0]["Adults"].ToString() + " Adults.";
                    SummaryMessage = SummaryMessage + ", Your donation amount is " + "$" + dtDetails.Rows[0]["donation"].ToString() + ".";
                    lblDonationAmount.Text = SummaryMessage;
                    lblDonationAmount.Visible = true;
                }
                else
                {

                    lblDonationAmount.Text = "User is not registered yet. Please contact Administrator";
                }

                con.MEMBER_ID = Convert.ToInt32(num1);

                // Clears the donation checkbox only on the first load, so the user's choice
                // survives the postbacks that recompute totals.
                if (!IsPostBack)
                {

                    cbDonate.Checked = false;
                }
            }
            catch (Exception ex)
            {
                errormessage.SendEmailErrorMessage("RSVP Picnic.aspx_Page_Load " + errormessage.ErrorDetails.ToString() + " strdebug:" + strdebug, ex);
                // The raw, still encrypted num0 value is passed on unchanged. Passing false to
                // Redirect ends the response without throwing ThreadAbortException.
                Response.Redirect("~/NotAuthorized.aspx?result=error&num0=" + Request.QueryString["num0"], false);
            }
        }
        /// <summary>
        /// Sends the user to the portal search page to pick another household to pay for. Each
        /// value is decrypted and encrypted again for the new link, and num1 is reset to an
        /// encrypted "0" so no payee carries over.
        /// </summary>
        protected void btnPayforOther_Click(object sender, EventArgs e)
        {
            try
            {
                Encryption enc = new Encryption();
                string req = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                string num = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                string memberid = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                string invitationid = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);
                string num1 = "";
                // A missing num1 is ignored here, because the link always sends "0" for it.
                try
                {
                    num1 = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                }
                catch (Exception)
                {
                }
                string link = "http://community-portal.example/search.aspx?req=" + HttpUtility.UrlEncode(enc.Encrypt(req, true)) +
                                                                "&num=" + HttpUtility.UrlEncode(enc.Encrypt(num, true)) +
                                                                "&num0=" + HttpUtility.UrlEncode(enc.Encrypt(memberid, true)) +
                                                                "&num1=" + HttpUtility.UrlEncode(enc.Encrypt("0", true)) +
                                                                "&rsvpdetails=" + HttpUtility.UrlEncode(enc.Encrypt(invitationid.ToString(), true));

                Response.Redirect(link, false);
            }
            catch (Exception ex)
            {

                ScriptManager.RegisterStartupScript(Page, Page.GetType(), "Error", "alert('Error while processing your request please try again');", true);
                errormessage.SendEmailErrorMessage("RSVP Picnic.aspxbtnPayforOther_Click " + errormessage.ErrorDetails.ToString(), ex);



            }

        }
        /// <summary>
        /// Shows three totals from the four meal dropdowns. Example: veg adults 2, non-veg adults
        /// 1, veg kids 1, non-veg kids 0 give 4 members, 1 non-veg and 3 veg. Each dropdown's Text
        /// must parse as an integer, or Convert.ToInt32 throws.
        /// </summary>
        private void UpdateTotalMember()
        {

            lblTotalMembers.Text = (Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlNonVegAdult.Text) + Convert.ToInt32(ddlVegKid.Text) + Convert.ToInt32(ddlNonVegKids.Text)).ToString();
            int inttotal = Convert.ToInt32(ddlNonVegAdult.Text) + Convert.ToInt32(ddlNonVegKids.Text);
            lblTotalNonVeg.Text = inttotal.ToString();
            inttotal = Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlVegKid.Text);
            lblTotalVeg.Text = inttotal.ToString();

        }
        /// <summary>
        /// Computes the amount due and writes it to lblTotalAmount, which btnSave_Click later
        /// parses as the charge. It reads the requesting member's prepaid amount again on every
        /// call, so each recalculation costs a database round trip.
        /// </summary>
        private void UpdateTotalAmount()
        {
            connection con = new connection();
            // The "0" default is always overwritten. A missing num0 throws in the line below
            // instead.
            string strmemberid = "0";
            strmemberid = new Encryption().Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);

            con.MEMBER_ID = Convert.ToInt32(strmemberid);
            con.INVITATION_TYPE = (int)Invitation_Type.Picnic;

            DataTable dtAmount = con.GetDonationDetails();

            decimal total_prepaid = 0;
            if (dtAmount.Rows.Count > 0)
            {
                // Only the first donation row counts as prepaid. With no row, prepaid stays 0.
                total_prepaid = Convert.ToDecimal(dtAmount.Rows[0]["amount"].ToString());
            }
            total_adults = Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlNonVegAdult.Text);
            if (cbNoAttendie.Checked)
            {
                total_adults = 0;
            }
            // Example with the fee at 20: 2 veg adults and 1 non-veg adult make 3 adults, giving
            // 60, or 75 after dueDate, minus a prepaid 40, which leaves 35 before dueDate or 35 +
            // 15 = 50 after it.
            decimal finalamount = (total_adults * amount) + (DateTime.Now.Date > Convert.ToDateTime(dueDate) ? total_adults * 5 : 0) - total_prepaid;
            // Clamps to zero before donations are added, so overpayment doesn't reduce a donation.
            // Example: 1 adult at 20 with 40 prepaid gives -20, which becomes 0, and a 100
            // donation then makes the total 100.
            finalamount = finalamount >= 0 ? finalamount : 0;
            if (cbDonate.Checked)
            {
                if (rb50.Checked)
                {
                    finalamount += 50;
                }
                else if (rb100.Checked)
                { finalamount += 100; }
                else if (rbother.Checked)
                { try { finalamount += Math.Max(0m, Convert.ToDecimal(txtOtherAmount.Text)); } catch (Exception) { finalamount += 0; } }

            }

            // Written with the invariant culture and always two decimals, for example "85.00".
            // btnSave_Click converts this label back to a number to get the charge.
            lblTotalAmount.Text = finalamount.ToString("0.00", CultureInfo.InvariantCulture);

        }

        /// <summary>
        /// Each of the four meal dropdowns updates the head counts first, then the amount, which
        /// depends on the adult counts.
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
        /// Checking "not attending" disables the meal dropdowns through EnableDisable and drops the
        /// adult fee to zero in the recomputed total.
        /// </summary>
        protected void cbNoAttendie_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisable(!cbNoAttendie.Checked);
            UpdateTotalAmount();
        }
        /// <summary>
        /// Records a reply with all head counts at zero and no charge, using a placeholder card
        /// number and fixed markers instead of card data. It then sends the receipt, writes the
        /// receipt file and redirects to the result page with payment=zero. Without
        /// Session["refNo"], nothing is written and an alert is shown.
        /// </summary>
        protected void btnNotAttending_Click(object sender, EventArgs e)
        {
            try
            {
                if (Session["refNo"] != null)
                {
                    Encryption enc = new Encryption();
                    string req = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                    string num = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                    string memberid = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                    string invitationid = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);
                    string num1 = "";

                    try
                    {
                        num1 = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                    }
                    catch (Exception)
                    {
                        num1 = "0";
                    }

                    errormessage.ErrorDetails = errormessage.ErrorDetails + " \n Date Time" + DateTime.Now.ToLongDateString() + " " +
                     req + " " + num + " " +
                     memberid + " " + invitationid + " " + num1;

                    // This local amount, always 0, is passed to the receipt and the summary. It
                    // hides the per-adult fee field of the same name.
                    double amount = 0;

                    connection con = new connection();

                    con.MEMBER_ID = Convert.ToInt32(num1);
                    DataTable dtMember2 = con.GetMemberinfoByID();
                    string emailid = dtMember2.Rows.Count > 0 ? dtMember2.Rows[0]["email"].ToString() : "";

                    // The request is recorded under the requesting member (num0) and paid for
                    // num1. When the two ids differ, SELF is false and the requester is recorded
                    // as the payer.
                    con.MEMBER_ID = Convert.ToInt32(memberid);
                    con.PAYMENTAMOUNT = amount;
                    con.PAYMENTFOR = Convert.ToInt32(num1);
                    con.CARDNUMBER = "0000000000000000";
                    con.REQUESTEDBY = Convert.ToInt32(memberid);
                    con.NEWEMAIL = txtNewEmail.Text;
                    con.USERCOMMENT = "return" + txtcomments.Text;
                    con.VEG_ADULT = 0;
                    con.VEG_CHILD = 0;
                    con.NONVEG_ADULT = 0;
                    con.NONVEG_CHILD = 0;
                    con.JOKE = false;
                    con.DANCE = false;
                    con.OTHER = "";
                    con.GROUPDETAILS = "";
                    // MEMBER_ID is num0 at this point, so dtMember holds the requesting household.
                    // Its address fields feed the receipt below, and Rows[0] requires that row to
                    // exist.
                    DataTable dtMember = con.GetMemberinfoByID();
                    if (con.PAYMENTFOR != con.REQUESTEDBY)
                    {
                        con.SELF = false;
                        con.NAMEONCARD = dtMember2.Rows.Count > 0 ? dtMember2.Rows[0]["HouseHoldName"].ToString() : "";
                        con.PAYMENTBYID = con.REQUESTEDBY;
                    }
                    else
                    {
                        con.SELF = true;
                        con.NAMEONCARD = dtMember.Rows[0]["HouseHoldName"].ToString();
                        con.PAYMENTBYID = con.MEMBER_ID;
                    }

                    con.NAMEONCARD = "NA";
                    con.REFERANCENO = Session["refNo"].ToString();
                    con.TRANSACTIONID = "xxx";
                    con.USERCOMMENT = "return" + txtcomments.Text;
                    con.NEWEMAIL = txtNewEmail.Text;

                    // A donation chosen on the form is still recorded with the not-attending
                    // reply, using the same rules as UpdateTotalAmount: 50, 100, or a non-negative
                    // typed amount.
                    if (cbDonate.Checked)
                    {
                        if (rb50.Checked)
                        { con.DONATIONAMOUNT = 50; }
                        else if (rb100.Checked)
                        { con.DONATIONAMOUNT = 100; }
                        else if (rbother.Checked)
                        { try { con.DONATIONAMOUNT = Math.Max(0m, Convert.ToDecimal(txtOtherAmount.Text)); } catch (Exception) { con.DONATIONAMOUNT = 0; } }

                    }
                    con.InsertNewRSVP((int)Invitation_Type.Picnic);
                    // Clearing the reference after recording means another submit in this session
                    // fails the Session["refNo"] check until Page_Load sets it again.
                    Session["refNo"] = null;
                    lblResult.Text = "Thank you for youre responce";
                    BL objBL = new BL("");

                    CCInformation objCCinfo = new CCInformation();
                    objCCinfo.CardNumber = "0000000000000000";
                    objCCinfo.Name = con.NAMEONCARD;
                    objCCinfo.Address = dtMember.Rows[0]["address1"].ToString() + " " + dtMember.Rows[0]["aptno"].ToString();
                    objCCinfo.Street = dtMember.Rows[0]["address1"].ToString() + " " + dtMember.Rows[0]["aptno"].ToString();
                    objCCinfo.City = dtMember.Rows[0]["address2"].ToString();
                    objCCinfo.state = dtMember.Rows[0]["state"].ToString();
                    objCCinfo.zipcode = dtMember.Rows[0]["zip"].ToString();
                    objCCinfo.phonenumber = txtPhoneNumber.Text.ToString();
                    if (!con.SELF) { dtMember.Rows[0]["email"] = dtMember.Rows[0]["email"]; }
                    // Receipt type 2 is used for the not-attending path, and btnSave_Click passes
                    // 3.
                    objBL.SendEmailReceipt("", 2, dtMember.Rows[0], amount, objCCinfo, "");
                    DisplayPaymentSummary("NotAttending", 2, dtMember.Rows[0], amount, objCCinfo, "", con.REFERANCENO);
                    // The query values are copied from the current request as they arrived, which
                    // are still encoded and encrypted. Only rsvpdetails is replaced with the plain
                    // reference number.
                    string link = "http://community-portal.example/PaymentResult.aspx?req=" + Request.QueryString["req"].ToString() +
                                "&num=" + Request.QueryString["num"].ToString() + "&num0=" + Request.QueryString["num0"].ToString() + "&num1=" + Request.QueryString["num1"] + "&payment=zero" +
                                "&rsvpdetails=" + con.REFERANCENO.ToString();
                    Session["rsvpdetails"] = con.REFERANCENO.ToString();
                    Response.Redirect(link, false);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(Page, Page.GetType(), "Error", "alert('Referance number is not availabe please try again');", true);
                    errormessage.SendEmailErrorMessage("Donation.aspx_btnZeroDonation_Click " + errormessage.ErrorDetails.ToString(), new Exception());
                }
            }
            catch (Exception ex)
            {
                // Errors here are only appended to the result label. Nothing is emailed or
                // redirected.
                lblResult.Text += ex.Message.ToString();
            }
        }
        /// <summary>
        /// Charges the card, or skips the charge for a zero total, records the RSVP with the meal
        /// counts and any donation, writes the receipt, and redirects. The submit button is
        /// disabled while this runs and re-enabled at the end. Because every redirect passes false,
        /// that last line also runs after a redirect.
        /// </summary>
        protected void btnSave_Click(System.Object sender, System.EventArgs e)
        {
            btnSubmit.Enabled = false;
            try
            {
                if (Session["refNo"] != null)
                {
                    Encryption enc = new Encryption();
                    string req = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                    string num = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                    string memberid = enc.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                    string invitationid = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);
                    string num1 = "";
                    try
                    {
                        num1 = enc.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                    }
                    catch (Exception)
                    {
                        num1 = "0";
                    }
                    errormessage.ErrorDetails = errormessage.ErrorDetails + " \n Date Time" + DateTime.Now.ToLongDateString() + " " +
                         req + " " + num + " " + memberid + " " + invitationid + " " + num1;

                    double amount = 0;
                    // Recomputes the total from the current form state instead of trusting the
                    // label posted back, then parses it. Fees, late fees, prepayment and donation
                    // are all folded into this single charge.
                    UpdateTotalAmount();
                    amount = System.Convert.ToDouble(lblTotalAmount.Text);

                    connection con = new connection();

                    // The payee lookup (num1) comes first. MEMBER_ID is then switched to the
                    // requester for the fields recorded with the RSVP.
                    con.MEMBER_ID = Convert.ToInt32(num1);
                    DataTable dtMember2 = con.GetMemberinfoByID();
                    string emailid = "";
                    if (dtMember2.Rows.Count > 0) { emailid = dtMember2.Rows[0]["email"].ToString(); }

                    con.MEMBER_ID = Convert.ToInt32(memberid);
                    con.PAYMENTAMOUNT = amount;
                    con.PAYMENTFOR = Convert.ToInt32(num1);
                    con.CARDNUMBER = txtCardNumber.Text;
                    con.REQUESTEDBY = Convert.ToInt32(memberid);
                    con.NEWEMAIL = "";
                    con.USERCOMMENT = "return" + txtcomments.Text;

                    // SelectedValue must be numeric. The dropdowns are passed as they are even
                    // when cbNoAttendie is checked, which only zeroes the adult fee.
                    con.VEG_ADULT = Convert.ToInt32(ddlVegAdult.SelectedValue);
                    con.VEG_CHILD = Convert.ToInt32(ddlVegKid.SelectedValue);
                    con.NONVEG_ADULT = Convert.ToInt32(ddlNonVegAdult.SelectedValue);
                    con.NONVEG_CHILD = Convert.ToInt32(ddlNonVegKids.SelectedValue);
                    con.JOKE = false;
                    con.DANCE = false;
                    con.OTHER = "";
                    con.GROUPDETAILS = "";
                    if (con.PAYMENTFOR != con.REQUESTEDBY)
                    {
                        con.SELF = false;
                        con.PAYMENTBYID = con.REQUESTEDBY;
                    }
                    else
                    {
                        con.SELF = true;
                        con.PAYMENTBYID = con.MEMBER_ID;
                    }

                    con.NAMEONCARD = txtNameOnCard.Text;
                    con.REFERANCENO = Session["refNo"].ToString();
                    // MEMBER_ID is the requester here, so the receipt and summary use the
                    // requesting household's row. Rows[0] throws if that row is missing.
                    DataTable dtMember = con.GetMemberinfoByID();
                    BL objBL = new BL("");


                    CCInformation objCCinfo = new CCInformation();
                    objCCinfo.CardNumber = con.CARDNUMBER;
                    objCCinfo.Name = con.NAMEONCARD;
                    objCCinfo.Address = txtStreet.Text.Trim() + " " + txtAppartment.Text.ToString();
                    objCCinfo.Street = txtStreet.Text.Trim();
                    objCCinfo.City = txtCity.Text.Trim();
                    objCCinfo.state = ddlState.Text.ToString();
                    objCCinfo.zipcode = txtPostalCode.Text.ToString();
                    objCCinfo.phonenumber = txtPhoneNumber.Text.ToString();

                    // Checks that the reference number is numeric before contacting the gateway. A
                    // failure skips the payment and goes to the outer catch, which redirects with
                    // payment=error.
                    try
                    {
                        int result = Convert.ToInt32(con.REFERANCENO);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    // These ServicePointManager settings are process-wide. They force TLS 1.2 for
                    // the gateway call and raise the per-host connection cap.
                    System.Net.ServicePointManager.Expect100Continue = true;
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                    System.Net.ServicePointManager.DefaultConnectionLimit = 9999;
                    // Name-value request body: credentials, then fields joined with '&'. Free-text
                    // fields are URL-encoded. The expiry is month followed by year, and AMT is the
                    // double converted with ToString.
                    string str = Paypal.strCredentials +
                                    "&METHOD=DoDirectPayment" +
                                    "&CREDITCARDTYPE=" + ddlCardType.Text +
                                    "&ACCT=" + HttpUtility.UrlEncode(objCCinfo.CardNumber) +
                                    "&EXPDATE=" + ddlExpirtMonth.SelectedValue.ToString() + ddlExpirtYear.Text.ToString() +
                                    "&CVV2=" + HttpUtility.UrlEncode(txtCVVNumber.Text.Trim()) +
                                    "&AMT=" + con.PAYMENTAMOUNT.ToString() +
                                    "&FIRSTNAME=" + HttpUtility.UrlEncode(txtNameOnCard.Text.ToString()) +
                                    "&LASTNAME=" + HttpUtility.UrlEncode(txtNameOnCard.Text.ToString()) +
                                    "&IPADDRESS=255.55.167.002" +
                                    "&STREET=" + HttpUtility.UrlEncode(txtStreet.Text.ToString() + " " + txtAppartment.Text.ToString()) +
                                    "&CITY=" + HttpUtility.UrlEncode(txtCity.Text.ToString()) +
                                    "&STATE=" + ddlState.SelectedValue.ToString() +
                                    "&COUNTRY=" + "USA" +
                                    "&ZIP=" + HttpUtility.UrlEncode(txtPostalCode.Text.ToString()) +
                                    "&COUNTRYCODE=US" +
                                    "&PAYMENTACTION=Sale" +
                                    "&VERSION=" + Paypal.strAPIVersion;
                    try
                    {
                        // The gateway is called only for a positive total. A zero total is
                        // recorded in the else branch without any card processing.
                        if (con.PAYMENTAMOUNT > 0)
                        {
                            System.Net.HttpWebRequest objRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(Paypal.strNVPSandboxServer);
                            objRequest.Method = "POST";
                            System.IO.StreamWriter myWriter = new System.IO.StreamWriter(objRequest.GetRequestStream());
                            myWriter.Write(str);
                            myWriter.Close();
                            System.Net.HttpWebResponse objResponse = (System.Net.HttpWebResponse)objRequest.GetResponse();
                            System.IO.StreamReader sr = new System.IO.StreamReader(objRequest.GetResponse().GetResponseStream());
                            string result = sr.ReadToEnd();
                            sr.Close();
                            // The response is parsed as key=value pairs split on '&' and
                            // URL-decoded. A pair without '=' throws an index error, and a
                            // repeated key makes Hashtable.Add throw. Either goes to the catch
                            // that alerts the user.
                            string[] arr = result.Split('&');
                            System.Collections.Hashtable hashtableobj = new System.Collections.Hashtable();
                            foreach (var value in arr)
                            {
                                string[] keyValue = value.Split('=');
                                hashtableobj.Add(Server.UrlDecode(keyValue[0]), Server.UrlDecode(keyValue[1]));
                            }
                            string ACK = hashtableobj["ACK"].ToString();
                            // Both "Success" and "SuccessWithWarning" count as paid. The amount,
                            // currency and transaction id then come from the response fields.
                            if (ACK == "Success" || ACK == "SuccessWithWarning")
                            {
                                string amt = hashtableobj["AMT"].ToString();
                                string Currency = hashtableobj["CURRENCYCODE"].ToString();
                                string paymentid = hashtableobj["TRANSACTIONID"].ToString();
                                string msg = "Thank you, your order for: " + "$" + amt + " " + Currency + " has been processed.";
                                con.TRANSACTIONID = paymentid;
                                con.NEWEMAIL = txtNewEmail.Text;
                                // The donation is set only after the charge succeeds, just before
                                // the insert. It was already included in the charged total by
                                // UpdateTotalAmount.
                                if (cbDonate.Checked)
                                {
                                    if (rb50.Checked)
                                    { con.DONATIONAMOUNT = 50; }
                                    else if (rb100.Checked)
                                    { con.DONATIONAMOUNT = 100; }
                                    else if (rbother.Checked)
                                    { try { con.DONATIONAMOUNT = Math.Max(0m, Convert.ToDecimal(txtOtherAmount.Text)); } catch (Exception) { con.DONATIONAMOUNT = 0; } }

                                }
                                try
                                {
                                    con.InsertNewRSVP((int)Invitation_Type.Picnic);
                                }
                                catch (Exception ex) { throw new Exception("RSVP not recorded for transaction " + paymentid, ex); }
                                lblResult.Text = amt + "    ----  " + Currency + " --- " + paymentid + " ---- " + msg;
                                Session["refNo"] = null;
                                lblResult.Text = "Payment completed successfully";
                                objBL.SendEmailReceipt(paymentid, 3, dtMember.Rows[0], amount, objCCinfo, paymentid);
                                DisplayPaymentSummary(paymentid, 3, dtMember.Rows[0], amount, objCCinfo, paymentid, con.REFERANCENO);
                                string link = "http://community-portal.example/PaymentResult.aspx?req=" + Request.QueryString["req"].ToString() +
                                              "&num=" + Request.QueryString["num"].ToString() + "&num0=" + Request.QueryString["num0"].ToString() + "&num1=" + Request.QueryString["num1"] +
                                              "&payment=new" + "&rsvpdetails=" + con.REFERANCENO.ToString();
                                Session["rsvpdetails"] = con.REFERANCENO.ToString();
                                lblResult.Text = link;
                                // Reports the redirect link through the error-mail channel before
                                // leaving, as a record of each completed transaction.
                                errormessage.SendEmailErrorMessage("RSVP Picnic.aspx_btn_save_click_processing_Transaction_link " + link, new Exception());
                                Response.Redirect(link, false);
                            }
                            else
                            {
                                // On a gateway failure, nothing is recorded and Session["refNo"]
                                // is kept, so the user can correct the card details and submit
                                // again. The alert text is looked up from the first error code.
                                string ErrorMsg = "Error: " + hashtableobj["L_LONGMESSAGE0"].ToString();
                                string ErrorCode = "Error code: " + hashtableobj["L_ERRORCODE0"].ToString();
                                objBL.SendEmailErrorMessage(ErrorMsg + " - " + ErrorCode, new Exception());
                                errormessage.SendEmailErrorMessage("RSVP Picnic.aspx_btn_save_click_processing_Transaction " + errormessage.ErrorDetails.ToString(), new Exception());
                                lblResult.Text = ErrorMsg + "    ----  " + ErrorCode;
                                ScriptManager.RegisterStartupScript(Page, Page.GetType(), "Error", "alert('" + Paypal.GetErrorMessageDeails(hashtableobj["L_ERRORCODE0"].ToString().Trim()) + "');", true);
                            }
                        }
                        else

                        {
                            // Zero-total path: records the RSVP with a placeholder card number and
                            // an empty transaction id. It then marks the billing fields "NA" for
                            // the receipt and summary.
                            con.CARDNUMBER = "0000000000000000";
                            objCCinfo.CardNumber = con.CARDNUMBER;
                            con.TRANSACTIONID = "";
                            con.NEWEMAIL = txtNewEmail.Text;
                            try
                            {
                                con.InsertNewRSVP((int)Invitation_Type.Picnic);
                            }
                            catch (Exception)
                            { throw; }
                            objCCinfo.Address = "NA";
                            objCCinfo.Street = "NA";
                            objCCinfo.City = "NA";
                            objCCinfo.state = "NA";
                            objCCinfo.zipcode = "NA";
                            objCCinfo.phonenumber = "NA";
                            objBL.SendEmailReceipt("ZeroAmount", 3, dtMember.Rows[0], amount, objCCinfo, "ZeroAmount");
                            DisplayPaymentSummary("ZeroAmount", 3, dtMember.Rows[0], amount, objCCinfo, "ZeroAmount", con.REFERANCENO);
                            string link = "http://community-portal.example/PaymentResult.aspx?req=" + Request.QueryString["req"].ToString() +
                                                          "&num=" + Request.QueryString["num"].ToString() + "&num0=" + Request.QueryString["num0"].ToString() + "&num1=" + Request.QueryString["num1"] +
                             "&payment=new" + "&rsvpdetails=" + con.REFERANCENO.ToString();
                            lblResult.Text = link;
                            Session["rsvpdetails"] = con.REFERANCENO.ToString();
                            errormessage.SendEmailErrorMessage("RSVP Picnic.aspx_btn_save_click_processing_Transaction_link " + link, new Exception());
                            Response.Redirect(link, false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures during the gateway exchange or the recording show an alert and
                        // stay on the page. They don't redirect.
                        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "Error", "alert('Error in processing transaction contact administrator');", true);
                        errormessage.SendEmailErrorMessage("RSVP Picnic.aspx_btn_save_click " + errormessage.ErrorDetails.ToString(), ex);
                    }
                }
                else
                {
                    ScriptManager.RegisterStartupScript(Page, Page.GetType(), "Error", "alert('Referance number is not availabe please try again');", true);
                    errormessage.SendEmailErrorMessage("RSVP Picnic.aspx_btn_save_click_Referance number is not available" + errormessage.ErrorDetails.ToString(), new Exception());
                }
            }

            catch (Exception ex)
            {

                // The outer catch handles failures outside the inner try, such as query
                // decryption, number parsing, the reference check and lookups. It copies the
                // session reference to Session["rsvpdetails"] and redirects with payment=error,
                // with no rsvpdetails in the link.
                errormessage.SendEmailErrorMessage("RSVP Picnic.aspx_btn_save_click_sometimes_after_payment " + errormessage.ErrorDetails.ToString(), ex);
                string Link = "https://community-portal.example/PaymentResult.aspx?req=" + Request.QueryString["req"].ToString() +
                                                         "&num=" + Request.QueryString["num"].ToString() + "&num0=" + Request.QueryString["num0"].ToString() + "&num1=" + Request.QueryString["num1"] +
                                                          "&payment=error";
                Session["rsvpdetails"] = Convert.ToString(Session["refNo"]);
                errormessage.SendEmailErrorMessage("RSVP Picnic.aspx_btn_save_click_sometimes_after_payment " + Link, ex);
                Response.Redirect(Link, false);
            }
            btnSubmit.Enabled = true;
        }
        /// <summary>
        /// Builds an HTML receipt from the current form state and the given values and writes it to
        /// ~/Receipt/{refno}.txt, replacing any earlier file for that reference. Link is only
        /// compared with "NotAttending" to choose the thank-you line. The donation is derived again
        /// from the controls with the same rules as UpdateTotalAmount.
        /// </summary>
        private void DisplayPaymentSummary(string Link, int PaymentFor, System.Data.DataRow dr, double amount, CCInformation cardinfo, string transactionid, string refno)
        {
            this.Visible = true;
            double donationamount = 0;
            if (cbDonate.Checked)
            {
                if (rb50.Checked)
                { donationamount = 50; }
                else if (rb100.Checked)
                { donationamount = 100; }
                else if (rbother.Checked)
                { try { donationamount = Math.Max(0d, Convert.ToDouble(txtOtherAmount.Text)); } catch (Exception) { donationamount = 0; } }
            }
            string cardDigits = cardinfo.CardNumber;
            StringBuilder body = new StringBuilder();
            // lblPayingFor is empty when no payee was found, which leaves an empty heading row.
            body.Append("<table>" +
                        "<tr><td><h2>" + dr["HouseHoldName"].ToString() + ",</h2></td></tr>" +
                        "<tr><td><h2>" + lblPayingFor.Text.ToString() +
                        ",</h2></td></tr>");
            if (Link == "NotAttending")
            { body.Append("<tr><td>Thank you for your response, we will miss you.</br></td></tr>" + "<tr><td>"); }
            else
            {
                body.Append("<tr><td>Thank you for your payment to Riverside Community Group.</br></td></tr>" + "<tr><td>");
            }
            // "{0:N}" formats with the server's culture and two decimals, so 50 appears as
            // "50.00". The same amount is shown in the row and in the total.
            body.Append("Transaction ID - " + transactionid.ToString() +
                       "</br></td></tr>" +
                       "<tr><td><table>" +
                       "<tr><td style='background-color: #C0C0C0; font-size: 20px; width:200px'>Event</td>" +
                       "<td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:center'>Vegetarian Adults</td>" +
                       "<td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:right'>Vegetarian Kids</td>" +
                       "<td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:center'>Non-Vegetarian Adults</td>" +
                       "        <td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:right'>Non-Vegetarian Kids</td> " +
                       "        <td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:center'>Donation Amount</td> " +
                       "        <td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:center'>Payment Date</td>" +
                       "        <td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:right'>Amount</td>" +
                       "    </tr>" +
                       "    <tr><td>Picnic 2025</td>" +
                       "        <td  style='text-align:center'>" + ddlVegAdult.SelectedValue.ToString() + "</td>" +
                       "        <td  style='text-align:center'>" + ddlVegKid.SelectedValue.ToString() + "</td>" +
                       "        <td  style='text-align:center'>" + ddlNonVegAdult.SelectedValue.ToString() + "</td>" +
                       "        <td  style='text-align:center'>" + ddlNonVegKids.SelectedValue.ToString() + "</td>" +
                       "        <td  style='text-align:center'>$ " + string.Format("{0:N}", donationamount) + "</td>" +
                       "        <td  style='text-align:center'>" + DateTime.Now.Date.ToShortDateString() + "</td>" +
                       "        <td style='text-align:right'>$ " + string.Format("{0:N}", amount) + "</td>" +
                       "    </tr>" +
                       "        <tr><td style='background-color: #C0C0C0;text-align:right;font-size: 20px'>Total</td>" +
                       "            <td colspan='4' style='background-color: #C0C0C0;text-align:right;font-size: 20px'> " + lblTotalMembers.Text.ToString() + "</td>" +
                       "            <td colspan='2' style='background-color: #C0C0C0;text-align:right;font-size: 20px' ></td>" +
                       "        <td style='background-color: #C0C0C0;text-align:right;font-size: 20px'>$ " + string.Format("{0:N}", amount) + "</td>" +
                       "    </tr></table></td></tr>" +
                       "<tr>" +
                       "    <td></td></tr>" +
                       "<tr><td></td></tr>" +
                       "<tr><td>Member Comments:" + txtcomments.Text.Trim() + "</td></tr>");
            //Payment Information
            body.Append("<tr><td><b>Credit Card and Billing address details : </b></td></tr>" +
                        "<tr><td><table>" +
                        "<tr><td>" + "Card Holder Name :" + "</td><td>" + cardinfo.Name.ToString() + "</td></tr>" +
                        "<tr><td>" + "Card Number :" + "</td><td>" + "XXXX-XXXX-XXXX-" + (cardDigits.Length >= 4 ? cardDigits.Substring(cardDigits.Length - 4) : cardDigits) + "</td></tr>" +
                        "<tr><td>" + "Billing Address :" + "</td><td>" + cardinfo.Address + "</td></tr>" +
                        "<tr><td>" + "</td><td>" + cardinfo.City + "</td></tr>" +
                        "<tr><td>" + "</td><td>" + cardinfo.state + " - " + cardinfo.zipcode + "</td></tr>" +
                        "</table></td></tr>" +
                        "</table>");
            // MapPath resolves to the Receipt folder under the site root, and File.WriteAllText
            // creates or overwrites the file. refno comes from the session reference, so it is
            // numeric after the check in btnSave_Click.
            System.IO.File.WriteAllText(Server.MapPath("~/Receipt/" + refno + ".txt"), body.ToString());
        }
        /// <summary>
        /// Turns the meal dropdowns on or off according to value. While a donation is selected, the
        /// payment fields and submit stay enabled whatever value is, so a not-attending household
        /// can still pay a donation, and the not-attending button is disabled.
        /// </summary>
        private void EnableDisable(bool value)
        {
            ddlNonVegAdult.Enabled = value;
            ddlNonVegKids.Enabled = value;
            ddlVegAdult.Enabled = value;
            ddlVegKid.Enabled = value;
            // Without a donation, the payment fields follow value and the not-attending button
            // takes the opposite state. Example: value false, from checking not attending,
            // disables card entry and submit and enables not attending.
            if (cbDonate.Checked == false)
            {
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
            else
            {
                txtCardNumber.Enabled = true;
                txtNameOnCard.Enabled = true;
                ddlCardType.Enabled = true;
                ddlExpirtMonth.Enabled = true;
                ddlExpirtYear.Enabled = true;
                txtCVVNumber.Enabled = true;
                txtAppartment.Enabled = true;
                txtStreet.Enabled = true;
                txtCity.Enabled = true;
                ddlState.Enabled = true;
                txtPostalCode.Enabled = true;
                txtPhoneNumber.Enabled = true;
                btnSubmit.Enabled = true;
                btnNotAttending.Enabled = false;
            }
        }

        /// <summary>
        /// Toggles the donation choices, then recomputes the total. Donating disables the
        /// not-attending button, and the other-amount box is enabled only when rbother is selected.
        /// </summary>
        protected void cbDonate_CheckedChanged(object sender, EventArgs e)
        {
            // EnableDisabledDonation already recomputes the total, so the call below runs the
            // recalculation a second time with the same inputs.
            EnableDisabledDonation(cbDonate.Checked);
            try
            {
                UpdateTotalAmount();
                if (cbDonate.Checked)
                {
                    btnNotAttending.Enabled = false;
                }
                else
                {
                    btnNotAttending.Enabled = true;
                }
                if (rbother.Checked)
                {
                    txtOtherAmount.Enabled = true;
                }
                else
                {
                    txtOtherAmount.Enabled = false;
                }

            }
            catch (Exception)
            {
                // Any exception from the recalculation resets the other-amount box to "0.00"
                // instead of showing an error.
                txtOtherAmount.Text = "0.00";
            }
        }

        /// <summary>
        /// Enabling the donation also turns on every payment field and submit, so a donation can be
        /// paid even when no fee is due. Disabling hands control back to EnableDisable according to
        /// cbNoAttendie, so the meal and payment fields return to the attendance state.
        /// </summary>
        private void EnableDisabledDonation(Boolean value)
        {
            rb50.Enabled = value;
            rb100.Enabled = value;
            rbother.Enabled = value;
            txtOtherAmount.Enabled = value;
            if (value)
            {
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
                ddlState.Enabled = value;
                txtPostalCode.Enabled = value;
                txtPhoneNumber.Enabled = value;
                btnSubmit.Enabled = value;
            }
            else
            {
                // With a donation removed and not attending checked, everything but the
                // not-attending button is turned off again.
                if (cbNoAttendie.Checked)
                {
                    EnableDisable(false);
                }
                else
                {
                    EnableDisable(true);
                }
            }
            UpdateTotalAmount();
        }

        /// <summary>
        /// Enables the typed-amount box only for the "other" choice and recomputes, since switching
        /// between the 50, 100 and typed options changes the total.
        /// </summary>
        protected void rbother_CheckedChanged(object sender, EventArgs e)
        {
            if (rbother.Checked)
            {
                txtOtherAmount.Enabled = true;
            }
            else
            {
                txtOtherAmount.Enabled = false;
            }
            UpdateTotalAmount();
            btnNotAttending.Enabled = false;
        }

        /// <summary>
        /// Typing an amount selects rbother so the typed value is counted. The value is still
        /// ignored by UpdateTotalAmount unless cbDonate is checked. Example: typing 25 while
        /// donating makes the total the fee plus 25.00.
        /// </summary>
        protected void txtOtherAmount_TextChanged(object sender, EventArgs e)
        {
            rbother.Checked = true;
            btnNotAttending.Enabled = false;
            UpdateTotalAmount();
        }
    }
}
