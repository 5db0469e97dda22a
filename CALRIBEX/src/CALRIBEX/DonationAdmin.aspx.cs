/*
 * Shows the donation for an invitation and either charges a card through the PayPal NVP
 * DoDirectPayment call or records a zero donation. Page_Load and each invitation handler decrypt
 * the same query values (req, num, num0, num1, rsvpdetails) with Encryption.Decrypt and append
 * them to errormessage.ErrorDetails, so every failure report carries them. Page_Load stores
 * rsvpdetails as an int in Session["refNo"], fills the labels and address fields, and redirects
 * once the transaction is marked Success. btnSave_Click and btnZeroDonation_Click need
 * Session["refNo"], store the donation, clear it, and redirect to PaymentResult.aspx.
 * EnableDisable switches between the card form and comment-only mode.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Net;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using Logic;

namespace CALRIBEX
{
    public partial class DonationAdmin : System.Web.UI.Page
    {
        /// <summary>
        /// Created with each page instance and shared by every handler in the request; each handler
        /// appends its decrypted values to ErrorDetails before anything that can fail is reported.
        /// </summary>
        public BL errormessage = new BL("DonationAdmin.aspx");
        protected void Page_Load(object sender, EventArgs e)
        {
            // One connection object serves every lookup in Page_Load; the property set just before
            // each call (MEMBER_ID, REFERANCENO, INVITATION_TYPE) is what changes between the
            // calls.
            connection checkdonation = new connection();
            try
            {
                Encryption encryption = new Encryption();


                // A missing req, num, num0 or rsvpdetails key makes ToString throw, and the outer
                // catch turns that into a redirect to NotAuthorized.aspx.
                String req = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                String refid = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                String num0 = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                String referanceno = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);

                string num1 = "";
                // The handlers read this value on later postbacks; Convert.ToInt32 throws on
                // non-numeric text, sending the request to the outer catch before any label is
                // filled.
                Session["refNo"] = Convert.ToInt32(referanceno);
                lblResult.Text = "";
                // num1 is optional: an absent key or a failed decrypt leaves it "0" and adds the
                // exception message to lblResult, while the other handlers fall back to "0"
                // silently.
                try
                {
                    num1 = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                }
                catch (Exception ex)
                {
                    num1 = "0";
                    lblResult.Text = lblResult.Text + ex.Message.ToString();
                }
                // Adds the date and the decrypted values so a later failure report in this request
                // shows which link was used.
                errormessage.ErrorDetails = errormessage.ErrorDetails + " \n Date Time" + DateTime.Now.ToLongDateString().ToString() + " " + req + " " + refid + " " + num0 + " " + referanceno + " " + num1;

                // num0 selects the member who is greeted here and whose address fills the form
                // below.
                checkdonation.MEMBER_ID = Convert.ToInt32(num0);
                DataTable dtuserinfo1 = checkdonation.GetMemberinfoByID();
                if (dtuserinfo1.Rows.Count > 0)
                {
                    lblWelcomeMember.Text = "Welcome " + dtuserinfo1.Rows[0]["HouseHoldName"].ToString();
                }
                else
                {
                    lblWelcomeMember.Text = "";
                }
                // With the "0" fallback this lookup runs with MEMBER_ID 0, and an empty result
                // only leaves lblPayingFor blank.
                checkdonation.MEMBER_ID = Convert.ToInt32(num1);
                DataTable dtpayingfor = checkdonation.GetMemberinfoByID();
                if (dtpayingfor.Rows.Count > 0)
                {
                    lblPayingFor.Text = "You are paying for :" + dtpayingfor.Rows[0]["HouseHoldName"].ToString();
                }
                else
                {
                    lblPayingFor.Text = "";
                }

                checkdonation.REFERANCENO = referanceno;
                // REFERANCENO comes from the decrypted rsvpdetails; only the first returned row's
                // tx_status is checked, and the match with "Success" is exact and case-sensitive.
                DataTable dttransaction = checkdonation.GetTransactionDetails();
                if (dttransaction.Rows.Count > 0)
                {
                    if (dttransaction.Rows[0]["tx_status"].ToString() == "Success")
                    {
                        EnableDisable(false);
                        btnZeroDonation.Enabled = false;
                        txtcomments.Enabled = false;
                        string page = "PaymentResult.aspx?payment=paid";
                        // endResponse false lets the page lifecycle go on, so the rest of
                        // Page_Load and any postback handler still run after this point.
                        Response.Redirect(page, false);
                    }
                }
                if (!IsPostBack && dtuserinfo1.Rows.Count > 0) // the member's address fills the form once; a postback keeps what was entered
                {
                    txtStreet.Text = dtuserinfo1.Rows[0]["address1"].ToString();
                    txtAppartment.Text = dtuserinfo1.Rows[0]["aptno"].ToString();
                    txtCity.Text = dtuserinfo1.Rows[0]["address2"].ToString();
                    if (dtuserinfo1.Rows[0]["state"] != null)
                    {
                        // If the list items are already loaded and none matches, setting
                        // SelectedValue throws ArgumentOutOfRangeException, which lands in the
                        // outer catch.
                        ddlState.SelectedValue = dtuserinfo1.Rows[0]["state"].ToString();
                    }
                    txtPostalCode.Text = dtuserinfo1.Rows[0]["zip"].ToString();
                }

                // The same type value 2 is passed to SendEmailReceipt in both donation paths.
                checkdonation.INVITATION_TYPE = 2;
                DataTable dtAmount = checkdonation.GetDonationDetails();
                // Only the first row's amount is shown, as stored; with no row, a contact message
                // is shown and CheckBox1 is ticked, and setting Checked in code does not raise
                // CheckBox1_CheckedChanged.
                if (dtAmount.Rows.Count > 0)
                {
                    string Amount = "Your total donation amount is : $ " + dtAmount.Rows[0]["amount"].ToString();
                    lblDonationAmount.Text = Amount;
                }
                else
                {
                    lblDonationAmount.Text = "User is not registered yet. Please contact Administrator";
                    CheckBox1.Checked = true;
                }

            }
            catch (Exception ex)
            {
                // The one-argument Redirect ends the response at once, and num0 is passed on still
                // in its encrypted query form.
                errormessage.SendEmailErrorMessage("DonationAdmin.aspx_Page_Load " + errormessage.ErrorDetails.ToString(), ex);
                Response.Redirect("~/NotAuthorized.aspx?result=done&num0=" + Request.QueryString["num0"]);
            }

        }


        /// <summary>
        /// Charges the card for the chosen amount and, when ACK is Success or SuccessWithWarning,
        /// stores the donation with the returned transaction ID, clears Session["refNo"], sends the
        /// receipt and redirects with payment=new. A failed ACK stores nothing and shows the first
        /// error from the reply.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (Response.RedirectLocation != null) return; // a paid invitation: Page_Load has sent it to its result
            try
            {
                if (Session["refNo"] != null)
                {
                    Encryption encryption = new Encryption();

                    string req = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                    string refid = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                    string num0 = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                    string referanceno = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);

                    string num1 = "";
                    try
                    {
                        num1 = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                    }
                    catch (Exception)
                    {
                        num1 = "0";
                    }

                    errormessage.ErrorDetails = errormessage.ErrorDetails + " \n Date Time" + DateTime.Now.ToLongDateString().ToString() + " " + req + " " + refid + " " + num0 + " " + referanceno + " " + num1;

                    // The radio buttons are tested in order and the last checked one wins; with
                    // none checked the amount stays 0.
                    double PAYMENTAMOUNT = 0;

                    if (rb50.Checked == true)
                    {
                        PAYMENTAMOUNT = 50;
                    }
                    if (rb100.Checked == true)
                    {
                        PAYMENTAMOUNT = 100;
                    }

                    if (rbother.Checked == true)
                    {
                        // Parsed under the server culture; empty or non-numeric text throws into
                        // the outer catch before any request is built.
                        PAYMENTAMOUNT = Convert.ToDouble(txtOtherAmount.Text);
                    }

                    // MEMBER_ID is first num1, to read the paid-for member's email, and then num0
                    // for everything that follows.
                    connection connection = new connection();
                    connection.MEMBER_ID = Convert.ToInt32(num1);
                    DataTable dtpayingfor = connection.GetMemberinfoByID();
                    // An unknown num1, including the "0" fallback, gives an empty email here.
                    string paymentforemail = dtpayingfor.Rows.Count > 0 ? dtpayingfor.Rows[0]["email"].ToString() : "";
                    connection.MEMBER_ID = Convert.ToInt32(num0);
                    connection.PAYMENTAMOUNT = PAYMENTAMOUNT;
                    connection.PAYMENTFOR = Convert.ToInt32(num1);
                    connection.CARDNUMBER = txtCardNumber.Text;
                    connection.REQUESTEDBY = Convert.ToInt32(num0);
                    connection.NEWEMAIL = txtNewEmail.Text.Trim();
                    // Both values are ints from the decrypted query: num0 12 with num1 12 gives
                    // SELF true, and num0 12 with num1 0 gives false.
                    if (connection.PAYMENTFOR != connection.REQUESTEDBY)
                    {
                        connection.SELF = false;
                    }
                    else
                    {
                        connection.SELF = true;
                    }
                    connection.NAMEONCARD = txtNameOnCard.Text;
                    // Reads the session int rather than the raw text, so an rsvpdetails of "0042"
                    // is stored as 42 and sent as "42".
                    connection.REFERANCENO = Session["refNo"].ToString();
                    connection.USERCOMMENT = txtcomments.Text.ToString();
                    // Looked up with MEMBER_ID num0, so this is the requester's row, and its email
                    // is changed in memory before the receipt.
                    DataTable dtpersondetails = connection.GetMemberinfoByID();

                    BL email = new BL("");
                    // cc gathers the card and address fields for SendEmailReceipt; of these, only
                    // CardNumber goes into the request body.
                    CCInformation cc = new CCInformation();

                    cc.CardNumber = connection.CARDNUMBER;
                    cc.Name = connection.NAMEONCARD;
                    cc.Address = txtStreet.Text.Trim() + " " + txtAppartment.Text.ToString();
                    cc.Street = txtStreet.Text.Trim();
                    cc.City = txtCity.Text.Trim();
                    cc.state = ddlState.Text.ToString();
                    cc.zipcode = txtPostalCode.Text.ToString();
                    cc.phonenumber = txtPhoneNumber.Text.ToString();


                    // These ServicePointManager settings apply to the whole process: outgoing TLS
                    // is limited to 1.2, POSTs send an Expect: 100-continue header, and the
                    // per-host connection limit is raised.
                    ServicePointManager.Expect100Continue = true;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    ServicePointManager.DefaultConnectionLimit = 9999;
                    // ACCT, CVV2, the names, street, city and zip are URL-encoded, while
                    // CREDITCARDTYPE, EXPDATE, STATE and AMT are added as they are. EXPDATE joins
                    // month and year, so "07" and "2027" give "072027". FIRSTNAME and LASTNAME
                    // both carry the whole name on the card. AMT uses double.ToString under the
                    // current culture, so 50 gives "50".
                    var strPost = Logic.Paypal.strCredentials + "&METHOD=DoDirectPayment"
               + "&CREDITCARDTYPE=" + ddlCardType.Text + "&ACCT=" + HttpUtility.UrlEncode(cc.CardNumber)
               + "&EXPDATE=" + ddlExpirtMonth.SelectedValue.ToString() + ddlExpirtYear.Text + "&CVV2=" + HttpUtility.UrlEncode(txtCVVNumber.Text.Trim()) + "&AMT=" + connection.PAYMENTAMOUNT.ToString()
               + "&FIRSTNAME=" + HttpUtility.UrlEncode(txtNameOnCard.Text) + "&LASTNAME=" + HttpUtility.UrlEncode(txtNameOnCard.Text)
               + "&IPADDRESS=255.55.167.002&STREET=" + HttpUtility.UrlEncode(txtStreet.Text + " " + txtAppartment.Text)
               + "&CITY=" + HttpUtility.UrlEncode(txtCity.Text) + "&STATE=" + ddlState.SelectedValue.ToString() + "&COUNTRY=USA"
               + "&ZIP=" + HttpUtility.UrlEncode(txtPostalCode.Text) + "&COUNTRYCODE=US&PAYMENTACTION=Sale"
               + "&VERSION=" + Logic.Paypal.strAPIVersion;

                    // Network, parsing and storage failures from here on are caught by the inner
                    // catch, which reports them and shows a generic alert.
                    try
                    {
                        var objRequest = (HttpWebRequest)WebRequest.Create(Logic.Paypal.strNVPSandboxServer);
                        objRequest.Method = "POST";

                        // The writer is closed before GetResponse so the whole body has been
                        // written to the request stream.
                        var myWriter = new StreamWriter(objRequest.GetRequestStream());
                        myWriter.Write(strPost);
                        myWriter.Close();
                        var objResponse = (HttpWebResponse)objRequest.GetResponse();
                        using (var sr = new StreamReader(objRequest.GetResponse().GetResponseStream()))
                        {
                            var result = sr.ReadToEnd();
                            sr.Close();
                            // The reply is split on '&' and then '=', and both parts are
                            // URL-decoded, so "ACK=Success&AMT=50.00" gives ACK Success and AMT
                            // 50.00. A repeated key makes Hashtable.Add throw, and a pair with no
                            // '=' fails at keyValue[1].
                            var response = result.Split('&');
                            var dictionary = new Hashtable();
                            foreach (var x in response)
                            {
                                var keyValue = x.Split('=');
                                dictionary.Add(Server.UrlDecode(keyValue[0]), Server.UrlDecode(keyValue[1]));

                            }
                            // The Hashtable indexer returns null for an absent key, so a reply
                            // without ACK throws here into the inner catch.
                            var check = dictionary["ACK"].ToString();
                            if (check.Equals("Success") || check.Equals("SuccessWithWarning"))
                            {
                                // The amount, currency and transaction ID shown come from the
                                // reply, not from the submitted amount.
                                var Amt = dictionary["AMT"].ToString();
                                var isoCurrency = dictionary["CURRENCYCODE"].ToString();
                                var trnId = dictionary["TRANSACTIONID"].ToString();

                                var str = "Thank you, your order for: $" + Amt + " " + isoCurrency + " has been processed.";


                                // The transaction ID is set just before InsertNewDonation so the
                                // stored donation carries it, and the donation is stored before
                                // the receipt is built.
                                connection.TRANSACTIONID = trnId;
                                connection.InsertNewDonation();
                                lblResult.Text = Amt + "    ----  " + isoCurrency + " --- " + trnId + " ---- " + str;
                                // Cleared once the donation is stored; Page_Load sets it again on
                                // the next request to this page.
                                Session["refNo"] = null;

                                lblResult.Text = "Payment completed successfully";
                                // When paying for another member, that member's email is joined
                                // with a comma, so requester R and paid-for P give "R,P" and one
                                // receipt call covers both.
                                if (!connection.SELF)
                                {
                                    dtpersondetails.Rows[0]["email"] = dtpersondetails.Rows[0]["email"].ToString() + "," + paymentforemail;
                                }
                                // Uses the requester's row, so with no row for num0, Rows[0]
                                // throws into the inner catch after the donation has been stored.
                                email.SendEmailReceipt(trnId, 2, dtpersondetails.Rows[0], PAYMENTAMOUNT, cc, trnId);
                                // Forwards the query values still encrypted. rsvpdetails is left
                                // out, and num1 is appended without ToString, so an absent key
                                // gives an empty value.
                                string page = "PaymentResult.aspx?req=" + Request.QueryString["req"].ToString() + "&num=" + Request.QueryString["num"].ToString() + "&num0=" + Request.QueryString["num0"].ToString() + "&num1=" + Request.QueryString["num1"] + "&payment=new";
                                Response.Redirect(page, false);
                            }
                            else
                            {
                                // Only the first error in the reply (index 0) is reported and
                                // turned into the alert text. The donation is not stored, and
                                // Session["refNo"] is kept.
                                var strErrMsg = "Error: " + dictionary["L_LONGMESSAGE0"].ToString();
                                var strErrCode = "Error code: " + dictionary["L_ERRORCODE0"].ToString();
                                email.SendEmailErrorMessage(strErrMsg + " - " + strErrCode, new Exception());
                                errormessage.SendEmailErrorMessage("DonationAdmin.aspx.btnSave_Click_Processing_Payment " + errormessage.ErrorDetails.ToString(), new Exception());
                                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('" + Logic.Paypal.GetErrorMessageDeails(dictionary["L_ERRORCODE0"].ToString()) + "');", true);
                            }
                        }


                    }
                    catch (Exception ex)
                    {
                        // Reached after the request is built, for example on a network error, an
                        // odd reply or a failure while storing or sending the receipt.
                        errormessage.SendEmailErrorMessage("DonationAdmin.aspx.btnSave_Click " + errormessage.ErrorDetails.ToString(), ex);
                        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Error in processing payment Contact administrator');", true);
                    }



                }
                else
                {
                    // Reached only when Session["refNo"] is null; nothing is charged or stored.
                    errormessage.SendEmailErrorMessage("DonationAdmin.aspx.btnSave_Click_Else 308 " + errormessage.ErrorDetails.ToString(), new Exception());
                    ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Referance number is not available Please try again');", true);
                }
            }
            catch (Exception ex)
            {
                // Catches failures before the request is built, such as a bad amount, a missing
                // query key, or num0 or num1 that is not numeric.
                errormessage.SendEmailErrorMessage("DonationAdmin.aspx.btnSave_Click " + errormessage.ErrorDetails.ToString(), ex);
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Error in processing payment Contact administrator');", true);
            }
        }

        /// <summary>
        /// Decrypts the same query values as the other handlers and appends them to ErrorDetails.
        /// Only the num1 read is guarded, so a missing req, num, num0 or rsvpdetails key throws out
        /// of the handler.
        /// </summary>
        protected void btnRequestforPayment_Click(object sender, EventArgs e)
        {
            Encryption encryption = new Encryption();

            string req = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
            string refid = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
            string num0 = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
            string referanceno = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);

            string num1 = "";
            try
            {
                num1 = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
            }
            catch (Exception)
            {
                num1 = "0";
            }

            errormessage.ErrorDetails = errormessage.ErrorDetails + " \n Date Time" + DateTime.Now.ToLongDateString().ToString() + " " + req + " " + refid + " " + num0 + " " + referanceno + " " + num1;

        }

        protected void rbother_CheckedChanged(object sender, EventArgs e)
        {
            // btnSave_Click reads txtOtherAmount only while rbother is checked, so the box is
            // enabled in step with it.
            txtOtherAmount.Enabled = rbother.Checked;
        }

        /// <summary>
        /// Stores a donation of 0 without contacting the payment service, with a card number of
        /// sixteen zeros and no transaction ID. It then sends a receipt with empty transaction IDs
        /// and redirects with payment=zero, using the same query decoding and Session["refNo"]
        /// check as btnSave_Click.
        /// </summary>
        protected void btnZeroDonation_Click(object sender, EventArgs e)
        {
            if (Response.RedirectLocation != null) return; // a paid invitation: Page_Load has sent it to its result
            try
            {
                if (Session["refNo"] != null)
                {
                    Encryption encryption = new Encryption();

                    string req = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                    string refid = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                    string num0 = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                    string referanceno = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);

                    string num1 = "";
                    try
                    {
                        num1 = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                    }
                    catch (Exception)
                    {
                        num1 = "0";
                    }

                    errormessage.ErrorDetails = errormessage.ErrorDetails + " \n Date Time" + DateTime.Now.ToLongDateString().ToString() + " " + req + " " + refid + " " + num0 + " " + referanceno + " " + num1;

                    double PAYMENTAMOUNT = 0;
                    connection connection = new connection();
                    connection.MEMBER_ID = Convert.ToInt32(num1);
                    DataTable dtpayingfor = connection.GetMemberinfoByID();
                    string paymentforemail = dtpayingfor.Rows.Count > 0 ? dtpayingfor.Rows[0]["email"].ToString() : "";
                    // MEMBER_ID switches from num1 to num0 before the second lookup, so dtuserinfo
                    // is the requester's row.
                    connection.MEMBER_ID = Convert.ToInt32(num0);
                    connection.PAYMENTAMOUNT = PAYMENTAMOUNT;
                    connection.PAYMENTFOR = Convert.ToInt32(num1);
                    connection.CARDNUMBER = "0000000000000000";
                    connection.REQUESTEDBY = Convert.ToInt32(num0);
                    connection.NEWEMAIL = txtNewEmail.Text.Trim();
                    DataTable dtuserinfo = connection.GetMemberinfoByID();
                    // NAMEONCARD takes the paid-for member's household name when paying for
                    // another member (empty when num1 matched no one) and the requester's own
                    // otherwise. The self branch reads Rows[0] directly, so an unknown requester
                    // throws into the catch before anything is stored.
                    if (connection.PAYMENTFOR != connection.REQUESTEDBY)
                    {
                        connection.SELF = false;
                        connection.NAMEONCARD = dtpayingfor.Rows.Count > 0 ? dtpayingfor.Rows[0]["HouseHoldName"].ToString() : "";
                    }
                    else
                    {
                        connection.SELF = true;
                        connection.NAMEONCARD = dtuserinfo.Rows[0]["HouseHoldName"].ToString();
                    }
                    connection.REFERANCENO = Session["refNo"].ToString();
                    connection.USERCOMMENT = txtcomments.Text.ToString();

                    // Stored before the receipt is built, so a failure in the receipt step leaves
                    // this donation stored and shows the error alert.
                    connection.InsertNewDonation();
                    Session["refNo"] = null;

                    lblResult.Text = "Thank you for youre responce";


                    BL email = new BL("");
                    CCInformation cc = new CCInformation();

                    cc.CardNumber = "0000000000000000";
                    cc.Name = connection.NAMEONCARD;
                    cc.Address = txtStreet.Text.Trim() + " " + txtAppartment.Text.ToString();
                    cc.Street = txtStreet.Text.Trim();
                    cc.City = txtCity.Text.Trim();
                    cc.state = ddlState.Text.ToString();
                    cc.zipcode = txtPostalCode.Text.ToString();
                    cc.phonenumber = txtPhoneNumber.Text.ToString();
                    // Same comma join of both emails as in btnSave_Click, so one receipt reaches
                    // both members.
                    if (!connection.SELF)
                    {
                        dtuserinfo.Rows[0]["email"] = dtuserinfo.Rows[0]["email"].ToString() + "," + paymentforemail;
                    }
                    email.SendEmailReceipt("", 2, dtuserinfo.Rows[0], PAYMENTAMOUNT, cc, "");

                    string page = "PaymentResult.aspx?req=" + Request.QueryString["req"].ToString() + "&num=" + Request.QueryString["num"].ToString() + "&num0=" + Request.QueryString["num0"].ToString() + "&num1=" + Request.QueryString["num1"] + "&payment=zero";
                    Response.Redirect(page, false);
                }
                else
                {
                    errormessage.SendEmailErrorMessage("DonationAdmin.aspx.btnZeroDonation_Click " + errormessage.ErrorDetails.ToString(), new Exception());
                    ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Referance number is not availabe please try again.');", true);
                }
            }
            catch (Exception ex)
            {
                // Unlike btnSave_Click, this also shows the exception message in lblResult next to
                // the alert.
                lblResult.Text = lblResult.Text + ex.Message.ToString();
                errormessage.SendEmailErrorMessage("DonationAdmin.aspx.btnZeroDonation_Click " + errormessage.ErrorDetails.ToString(), ex);
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Error in processing transaction Contact administrator');", true);
            }
        }

        /// <summary>
        /// true enables every amount, card and address control and btnSubmit, and disables
        /// btnZeroDonation and txtcomments; false does the opposite. Called with
        /// !CheckBox1.Checked, so ticking the box gives the comment-only zero-donation mode.
        /// </summary>
        private void EnableDisable(bool value)
        {
            rb50.Enabled = value;
            rb100.Enabled = value;
            rbother.Enabled = value;
            txtOtherAmount.Enabled = value;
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
            btnZeroDonation.Enabled = !value;
            txtcomments.Enabled = !value;
        }
        protected void CheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisable(!CheckBox1.Checked);
            // Comments are cleared on every switch, so text typed in either mode is dropped.
            txtcomments.Text = "";
        }
        /// <summary>
        /// Re-encrypts the decrypted values with Encryption.Encrypt, URL-encodes each one, and
        /// redirects to an absolute search.aspx address. num1 is always sent as an encrypted "0",
        /// and rsvpdetails is passed on.
        /// </summary>
        protected void btnPayforOther_Click(object sender, EventArgs e)
        {
            try
            {
                Encryption encryption = new Encryption();

                string req = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                string refid = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                string num0 = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                string referanceno = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);
                string num1 = "";
                try
                {
                    num1 = encryption.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                }
                catch (Exception)
                {
                    num1 = "0";
                }

                errormessage.ErrorDetails = errormessage.ErrorDetails + " \n Date Time" + DateTime.Now.ToLongDateString().ToString() + " " + req + " " + refid + " " + num0 + " " + referanceno + " " + num1;

                string redirectpage = "http://community-portal.example/search.aspx?req=" + HttpUtility.UrlEncode(encryption.Encrypt(req, true)) + "&num=" + HttpUtility.UrlEncode(encryption.Encrypt(refid, true)) + "&num0=" + HttpUtility.UrlEncode(encryption.Encrypt(num0, true)) + "&num1=" + HttpUtility.UrlEncode(encryption.Encrypt("0", true)) + "&rsvpdetails=" + HttpUtility.UrlEncode(encryption.Encrypt(referanceno.ToString(), true));
                Response.Redirect(redirectpage, false);
            }
            catch (Exception ex)
            {
                // Any failure in decoding, encrypting or redirecting is reported and shown as a
                // search error alert.
                errormessage.SendEmailErrorMessage("DonationAdmin.aspx.btnPayforOther_Click " + errormessage.ErrorDetails.ToString(), ex);
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Error in searching user');", true);
            }
        }
    }
}
