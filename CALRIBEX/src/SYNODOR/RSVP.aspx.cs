/*
 * Collects an RSVP with attendee counts split by adult, kid, veg and non-veg, activity choices and
 * card fields, and stores it as a new RSVP record. Each handler reads and decrypts the encrypted
 * req, num, num0, rsvpdetails and optional num1 query values; num0 feeds MEMBER_ID and
 * REQUESTEDBY, and num1 feeds PAYMENTFOR and defaults to "0". The first load puts the numeric
 * rsvpdetails value into Session["refNo"]. The two submit handlers insert only while that entry
 * exists, then clear it, so a repeated submit is routed without a second insert. The dropdown
 * handlers keep the total labels in step with the counts, and the amount label they fill is the
 * value the submit handlers store.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

namespace SYNODOR
{
    public partial class RSVP : System.Web.UI.Page
    {
        protected Label lblHouseHoldName;
        protected Label lblPreviousPayment;
        protected Label lblPaidAmount;
        protected Button btnPayforOther;
        protected Label lblPayingFor;
        protected DropDownList ddlVegAdult;
        protected DropDownList ddlNonVegAdult;
        protected CheckBox cbNoAttendie;
        protected Button btnNotAttending;
        protected DropDownList ddlVegKid;
        protected DropDownList ddlNonVegKids;
        protected Label lblTotalVeg;
        protected Label lblTotalNonVeg;
        protected Label lblTotalMembers;
        protected Label lblTotalAmount;
        protected CheckBox cbDance;
        protected CheckBox cbJokes;
        protected CheckBox cbOther;
        protected TextBox txtOther;
        protected TextBox txtGroupDetails;
        protected TextBox txtCardNumber;
        protected TextBox txtNameOnCard;
        protected DropDownList ddlCardType;
        protected DropDownList ddlExpirtMonth;
        protected DropDownList ddlExpirtYear;
        protected TextBox txtCVVNumber;
        protected TextBox txtAddress;
        protected TextBox txtStreet;
        protected TextBox txtCity;
        protected DropDownList ddlState;
        protected TextBox txtPostalCode;
        protected TextBox txtPhoneNumber;
        protected Button btnSubmit;
        protected Label lblResult;
        protected Button btnRequestforPayment;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Created outside the try and reused: MEMBER_ID is reassigned between lookups, so each
            // GetMemberinfoByID call reads whichever id was set just before it.
            Logic.connection ConOBJ = new Logic.connection();
            try
            {
                if (!IsPostBack)
                {
                    Logic.Encryption EncryptOBJ = new Logic.Encryption();
                    // A missing parameter throws at ToString and a bad cipher text throws from
                    // Decrypt; either way the catch shows the message and the labels below stay
                    // unfilled.
                    string strReq = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                    string strNum = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                    string strNum0 = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                    string rsvpdetails = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);
                    string strNum1 = "";
                    try
                    {
                        // num1 is optional; a missing or undecryptable value falls back to "0".
                        strNum1 = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                    }
                    catch (Exception)
                    {
                        strNum1 = "0";
                    }
                    ConOBJ.MEMBER_ID = Convert.ToInt32(strNum0);
                    // A non-numeric rsvpdetails throws here before any lookup runs, leaving refNo
                    // unset so the submit handlers skip the insert.
                    Session["refNo"] = Convert.ToInt32(rsvpdetails);
                    System.Data.DataTable dt = ConOBJ.GetMemberinfoByID();
                   
                    if (dt.Rows.Count > 0)
                    {
                        lblHouseHoldName.Text = dt.Rows[0]["HouseHoldName"].ToString();
                    }
                    else
                    {
                        lblHouseHoldName.Text = "";
                    }
                    // Called while MEMBER_ID still holds the num0 value. Only the first row is
                    // shown: kids 2, adult 1 and amount 45 give "2 Kids and 1 Adults. Total paid
                    // amount is: $ 45".
                    System.Data.DataTable payment = ConOBJ.GetPaymentinfoByID(1);
                    if(payment.Rows.Count>0)
                    {
                        string previousPayment = payment.Rows[0]["kids"].ToString() + " Kids and " + payment.Rows[0]["adult"].ToString() + " Adults. Total paid amount is: $ " + payment.Rows[0]["amount"].ToString();
                        lblPaidAmount.Text = previousPayment;
                    }
                    else
                    {
                        lblPaidAmount.Text = "";
                    }

                    // Switches the shared object to the num1 member so the next lookup names the
                    // household being paid for.
                    ConOBJ.MEMBER_ID = Convert.ToInt32(strNum1);
                    DataTable dt1 = ConOBJ.GetMemberinfoByID();
                    if(dt1.Rows.Count>0)
                    {
                        lblPayingFor.Text = "You are paying for :" + dt1.Rows[0]["HouseHoldName"].ToString();
                    }
                    else
                    {
                        lblPayingFor.Text = "";
                    }
                    if(strNum1!="0")
                    {
                        btnPayforOther.Enabled = true;
                    }
                    else
                    {
                        btnPayforOther.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Each failure appends its message to lblResult instead of replacing earlier text.
                lblResult.Text = lblResult.Text + ex.Message.ToString();
            }
        }

        /// <summary>
        /// Sends the user back to search.aspx with the same encrypted values, except num1, which is
        /// reset to an encrypted "0". A failed num1 decrypt leaves strNum1 empty here, and the link
        /// does not use it.
        /// </summary>
        protected void btnPayforOther_Click(object sender, EventArgs e)
        {
            try
            {
                Logic.Encryption EncryptOBJ = new Logic.Encryption();
                string strReq = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                string strNum = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                string strNum0 = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                string rsvpdetails = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);
                string strNum1 = "";
                try
                {
                    strNum1 = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                }
                catch (Exception)
                {

                }
                string url = "http://events.example/search.aspx?req=" + HttpUtility.UrlEncode(EncryptOBJ.Encrypt(strReq, true)) + "&num=" + HttpUtility.UrlEncode(EncryptOBJ.Encrypt(strNum, true)) + "&num0=" + HttpUtility.UrlEncode(EncryptOBJ.Encrypt(strNum0, true)) + "&num1=" + HttpUtility.UrlEncode(EncryptOBJ.Encrypt("0", true)) + "&rsvpdetails=" + HttpUtility.UrlEncode(EncryptOBJ.Encrypt(rsvpdetails.ToString(), true));
                Response.Redirect(url);
            }
            catch (Exception ex)
            {
                lblResult.Text = lblResult.Text + ex.Message.ToString();
            }
        }
        /// <summary>
        /// Sums all four count dropdowns: 2 veg adults, 1 non-veg adult, 1 veg kid and 2 non-veg
        /// kids give 6. Each dropdown value must be numeric, or Convert.ToInt32 throws.
        /// </summary>
        private void UpdateTotalMember()
        {
            lblTotalMembers.Text = (Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlNonVegAdult.Text) + Convert.ToInt32(ddlVegKid.Text) + Convert.ToInt32(ddlNonVegKids.Text)).ToString();
        }
       
        /// <summary>
        /// Each of the four change handlers recomputes only the diet total its own dropdown belongs
        /// to, plus the amount and the member count.
        /// </summary>
        protected void ddlNonVegAdult_SelectedIndexChanged(object sender, EventArgs e)
        {
            int nonVeg = Convert.ToInt32(ddlNonVegAdult.Text) + Convert.ToInt32(ddlNonVegKids.Text);
            lblTotalNonVeg.Text = nonVeg.ToString();
            // Only adults count toward the amount, at 15 each: 2 veg adults and 1 non-veg adult
            // give 45, whatever the kid counts are.
            lblTotalAmount.Text = ((Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlNonVegAdult.Text)) * 15).ToString();
            UpdateTotalMember();
        }

        protected void ddlVegAdult_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Veg total counts adults and kids of the veg dropdowns: 2 and 1 give 3.
            int veg = Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlVegKid.Text);
            lblTotalVeg.Text = veg.ToString();
            lblTotalAmount.Text = ((Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlNonVegAdult.Text)) * 15).ToString();
            UpdateTotalMember();
        }

        protected void ddlNonVegKids_SelectedIndexChanged(object sender, EventArgs e)
        {
            int nonVeg = Convert.ToInt32(ddlNonVegAdult.Text) + Convert.ToInt32(ddlNonVegKids.Text);
            lblTotalNonVeg.Text = nonVeg.ToString();
            lblTotalAmount.Text = ((Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlNonVegAdult.Text)) * 15).ToString();
            UpdateTotalMember();
        }

        protected void ddlVegKid_SelectedIndexChanged(object sender, EventArgs e)
        {
            int veg = Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlVegKid.Text);
            lblTotalVeg.Text = veg.ToString();
            lblTotalAmount.Text = ((Convert.ToInt32(ddlVegAdult.Text) + Convert.ToInt32(ddlNonVegAdult.Text)) * 15).ToString();
            UpdateTotalMember();
        }

        protected void cbNoAttendie_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Records a not-attending response. It builds the same record as btnSave_Click from the
        /// current dropdowns and text boxes, uses a fixed card number, and redirects with
        /// payment=not. Without refNo it skips the insert and redirects with payment=not as well.
        /// </summary>
        protected void btnNotAttending_Click(object sender, EventArgs e)
        {
            try
            {
                if (Session["refNo"] != null)
                {
                    Logic.Encryption EncryptOBJ = new Logic.Encryption();
                    string strReq = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                    string strNum = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                    string strNum0 = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                    string rsvpdetails = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);
                    string strNum1 = "";
                    try
                    {
                        strNum1 = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                    }
                    catch (Exception)
                    {
                        strNum1 = "0";
                    }
                    Logic.connection ConOBJ = new Logic.connection();
                    ConOBJ.MEMBER_ID = Convert.ToInt32(strNum0);
                    ConOBJ.VEG_CHILD = Convert.ToInt32(ddlVegKid.Text);
                    ConOBJ.NONVEG_CHILD = Convert.ToInt32(ddlNonVegKids.Text);
                    ConOBJ.NONVEG_ADULT = Convert.ToInt32(ddlNonVegAdult.Text);
                    ConOBJ.VEG_ADULT = Convert.ToInt32(ddlVegAdult.Text);
                    // Reads the label instead of recomputing the amount. If no dropdown change has
                    // filled the label, its markup text is parsed, and text that is not a number
                    // throws into the catch.
                    ConOBJ.PAYMENTAMOUNT = Convert.ToDouble(lblTotalAmount.Text.ToString());
                    ConOBJ.PAYMENTFOR = Convert.ToInt32(strNum1);
                    ConOBJ.CARDNUMBER = "0000000000000000";
                    ConOBJ.REQUESTEDBY = Convert.ToInt32(strNum0);
                    // SELF is true when the num1 id differs from the num0 id: num1 0 with num0 17
                    // gives true, and equal ids give false.
                    if (ConOBJ.PAYMENTFOR != ConOBJ.REQUESTEDBY)
                        ConOBJ.SELF = true;
                    else
                        ConOBJ.SELF = false;
                    ConOBJ.JOKE = cbJokes.Checked;
                    ConOBJ.DANCE = cbDance.Checked;
                    ConOBJ.OTHER = txtOther.Text;
                    ConOBJ.GROUPDETAILS = txtGroupDetails.Text;
                    ConOBJ.NAMEONCARD = txtNameOnCard.Text;
                    // The reference number comes from the session set on first load, not from the
                    // rsvpdetails value decrypted above.
                    ConOBJ.REFERANCENO = Session["refNo"].ToString();
                    ConOBJ.InsertNewRSVP(1);
                    // Clearing refNo makes a repeated submit take the else branch instead of
                    // inserting a second record.
                    Session["refNo"] = null;
                    lblResult.Text = "Payment completed successfully";
                    // The query values are passed on still encrypted, and rsvpdetails is not
                    // included; a missing num1 concatenates as an empty string.
                    string url = "PaymentResult.aspx?req=" + Request.QueryString["req"].ToString() + "&num=" + Request.QueryString["num"].ToString() + "&num0=" + Request.QueryString["num0"].ToString() + "&num1=" + Request.QueryString["num1"] + "&payment=not";
                    Response.Redirect(url);
                }
                else
                {
                    string url = "PaymentResult.aspx?req=" + Request.QueryString["req"].ToString() + "&num=" + Request.QueryString["num"].ToString() + "&num0=" + Request.QueryString["num0"].ToString() + "&num1=" + Request.QueryString["num1"] + "&payment=not";
                    Response.Redirect(url);
                }
            }
            catch (Exception ex)
            {
                lblResult.Text = lblResult.Text + ex.Message.ToString();
            }
        }


        /// <summary>
        /// Stores the RSVP with the entered card number and name on card, then redirects to
        /// PaymentResult with payment=new. When refNo is already gone, for example after a first
        /// submit cleared it, the handler redirects with payment=paid and inserts nothing.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (Session["refNo"] != null)
                {
                    Logic.Encryption EncryptOBJ = new Logic.Encryption();
                    string strReq = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                    string strNum = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                    string strNum0 = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                    string rsvpdetails = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"].ToString()), true);
                    string strNum1 = "";
                    try
                    {
                        strNum1 = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                    }
                    catch (Exception)
                    {
                        strNum1 = "0";
                    }
                    Logic.connection ConOBJ = new Logic.connection();
                    ConOBJ.MEMBER_ID = Convert.ToInt32(strNum0);
                    ConOBJ.VEG_CHILD = Convert.ToInt32(ddlVegKid.Text);
                    ConOBJ.NONVEG_CHILD = Convert.ToInt32(ddlNonVegKids.Text);
                    ConOBJ.NONVEG_ADULT = Convert.ToInt32(ddlNonVegAdult.Text);
                    ConOBJ.VEG_ADULT = Convert.ToInt32(ddlVegAdult.Text);
                    ConOBJ.PAYMENTAMOUNT = Convert.ToDouble(lblTotalAmount.Text.ToString());
                    ConOBJ.PAYMENTFOR = Convert.ToInt32(strNum1);
                    // Unlike the not-attending path, the typed card number is stored here exactly
                    // as entered.
                    ConOBJ.CARDNUMBER = txtCardNumber.Text;
                    ConOBJ.REQUESTEDBY = Convert.ToInt32(strNum0);
                    if(ConOBJ.PAYMENTFOR!=ConOBJ.REQUESTEDBY)
                        ConOBJ.SELF = true;
                    else
                        ConOBJ.SELF = false;
                    ConOBJ.JOKE = cbJokes.Checked;
                    ConOBJ.DANCE = cbDance.Checked;
                    ConOBJ.OTHER = txtOther.Text;
                    ConOBJ.GROUPDETAILS = txtGroupDetails.Text;
                    ConOBJ.NAMEONCARD = txtNameOnCard.Text;
                    ConOBJ.REFERANCENO = Session["refNo"].ToString();
                    ConOBJ.InsertNewRSVP(1);
                    Session["refNo"] = null;
                    lblResult.Text = "Payment completed successfully";
                    // Only the payment value differs from the not-attending redirect, which
                    // selects the completed-payment message on PaymentResult.
                    string url = "PaymentResult.aspx?req=" + Request.QueryString["req"].ToString() + "&num=" + Request.QueryString["num"].ToString() + "&num0=" + Request.QueryString["num0"].ToString() + "&num1=" + Request.QueryString["num1"] + "&payment=new";
                    Response.Redirect(url);
                }
                else
                {
                    string url = "PaymentResult.aspx?req=" + Request.QueryString["req"].ToString() + "&num=" + Request.QueryString["num"].ToString() + "&num0=" + Request.QueryString["num0"].ToString() + "&num1=" + Request.QueryString["num1"] + "&payment=paid";
                    Response.Redirect(url);
                }
            }
            catch (Exception ex)
            {
                lblResult.Text = lblResult.Text + ex.Message.ToString();
            }
        }

        protected void btnRequestforPayment_Click(object sender, EventArgs e)
        {

        }
    }
}
