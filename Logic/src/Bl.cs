/*
 * Composes HTML mail for event invitations, payment receipts, payment details, error reports and
 * password resets, and sends it over SMTP. The methods that send each create their own SmtpClient
 * from AppSettings.smtp on port 25 without SSL. They send the member-facing message first and then
 * a high-priority copy to a fixed backup mailbox, routing both through WithBase64Body. The
 * invitation methods read member data from the first row of a DataRow array and use the connection
 * class for link records. Instance state is errorDetails, stamped at construction, and pass, the
 * SMTP password from settings. The catch blocks rethrow to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Net;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Web.UI;
using MySqlConnector;
using Logic;


namespace Logic
{
    /// <summary>
    /// Each public method creates its own SmtpClient and MailMessage objects, so one instance can
    /// be reused for several sends. Only RecipientList, errorDetails and pass live on the instance,
    /// and the last two are set when it is constructed.
    /// </summary>
    public class BL
    {
        /// <summary>
        /// Sends the body as Base64, whose lines stay short: the HTML bodies here are single lines of thousands of
        /// characters, which Mono's SmtpClient would send as they are (7bit, for an ASCII body) and mail servers
        /// refuse (RFC 5321's 1000). Mono picks Base64 for a UTF-8 body (it has no BodyTransferEncoding).
        /// </summary>
        static MailMessage WithBase64Body(MailMessage mail)
        {
            mail.Body = mail.Body ?? ""; // as .NET reads an unset body; Mono's encoder throws on null
            mail.BodyEncoding = Encoding.UTF8;
            // Returns the same MailMessage it was given, changed in place, so callers can wrap it
            // directly inside smtpClient.Send(...).
            return mail;
        }

        #region Property
        /// <summary>
        /// Reads and writes RecipientList directly, with no checks. The field starts as an empty
        /// string, so the getter returns null only after null has been assigned.
        /// </summary>
        public string RECIPIRNT
        {
            get { return RecipientList; }
            set { RecipientList = value; }
        }
        /// <summary>
        /// Backs errorDetails, which SendEmailErrorMessage appends to the body of the error mail.
        /// The constructor writes it through this setter.
        /// </summary>
        public string ErrorDetails
        {
            get { return errorDetails; }
            set
            {
                errorDetails = value;
            }
        }
        #endregion
        #region Variables
        // To store recipient list
        private string RecipientList = "";
        private string errorDetails = "";
        /// <summary>
        /// Read from AppSettings.password once, when the instance is created, and used as the SMTP
        /// credential password by every method that sends. A setting changed later is seen only by
        /// new instances. A missing key leaves the field null, because the settings lookup returns
        /// null for an absent name.
        /// </summary>
        private string pass = AppSettings.password;

        #endregion
        #region Constructor

        /// <summary>
        /// The optional text s is added to a timestamp in ErrorDetails, so an instance created for
        /// error reporting carries that context into SendEmailErrorMessage. Passing null for s
        /// throws a NullReferenceException at s.ToString().
        /// </summary>
        public BL(string s = "")
        {
            // Starts from the empty field, so the result begins with a space. For s = "Checkout"
            // it is " " + the long date + " Checkout". With the default s it ends in a trailing
            // space. The long date follows the current culture.
            ErrorDetails = ErrorDetails + " " + DateTime.Now.ToLongDateString() + " " + s.ToString();
        }

        #endregion
        #region Method
        /// <summary>
        /// Creates a link record for the member in dr[0] and builds the invitation URL that fits
        /// invitaionType. It then builds every body template with that URL, fills in a MailMessage
        /// and its backup copy, and stores the built URL against the link key with UpdateLink. No
        /// SmtpClient is used here, so the lasting result is the stored link. dr needs at least one
        /// row with id, fname, fname2 and lname, plus roleid and refno when a URL is built and
        /// email for type 6. A missing column makes the DataRow indexer throw.
        /// </summary>
        public void SendEmailInvitation(string Link, DataRow[] dr, int invitaionType)
        {
            Encryption enObj = new Encryption();
            // The link record starts out with the caller's Link. MEMBER_ID comes from the id
            // column through Convert.ToInt32, which throws FormatException for an empty or
            // non-numeric value.
            connection c = new connection();
            c.MEMBER_ID = Convert.ToInt32(dr[0]["id"].ToString());
            c.LINK = Link;
            c.INVITATION_TYPE = invitaionType;
            int key;
            string reversekey = "";
            // Calls InsertNewLink again whenever encrypting the returned key yields the literal
            // string "GetNew", so the key used in the URLs is one whose encrypted form is usable.
            // Each pass inserts another record, and the loop has no retry limit.
            do
            {
                key = c.InsertNewLink();
            }
            while (enObj.Encrypt(key.ToString(), true) == "GetNew");

            try
            {
                // Types 1, 12, 14, 16 and 19 get an RSVP URL. A roleid of 1 picks the admin
                // variant of the page, and any other roleid picks the member page. Each type group
                // is tested by its own if rather than else-if, but the groups share no values, so
                // at most one branch rewrites Link. A type in no group keeps the caller's Link.
                if (invitaionType == 1 || invitaionType == 12 || invitaionType == 14 || invitaionType == 16 || invitaionType == 19)
                {
                    // The query carries the encrypted member id three times (req, num0, num1), the
                    // encrypted refno as num and the encrypted link key as rsvpdetails. Each
                    // encrypted value is URL-encoded so that characters reserved in query strings
                    // pass through intact.
                    Link = "https://jalnonia.com/" + (Convert.ToInt32(dr[0]["roleid"].ToString()) == 1 ? "rsvpadmin.aspx" : "rsvpdiwali.aspx") + "?req=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["id"].ToString(), true)) + "&num=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["refno"].ToString(), true)) + "&num0=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["id"].ToString(), true)) + "&num1=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["id"].ToString(), true)) + "&rsvpdetails=" + HttpUtility.UrlEncode(enObj.Encrypt(key.ToString(), true));
                }
                // Type 2 alone builds a donation URL, again choosing the admin page when roleid is
                // 1. Its query layout matches the RSVP one.
                if (invitaionType == 2)
                {
                    //donation
                    Link = "https://jalnonia.com/" + (Convert.ToInt32(dr[0]["roleid"].ToString()) == 1 ? "DonationAdmin.aspx" : "Donation.aspx") + "?req=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["id"].ToString(), true)) + "&num=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["refno"].ToString(), true)) + "&num0=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["id"].ToString(), true)) + "&num1=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["id"].ToString(), true)) + "&rsvpdetails=" + HttpUtility.UrlEncode(enObj.Encrypt(key.ToString(), true));
                }
                // Types 3, 5, 13, 18, 20 and 33 get the picnic RSVP URL. Both sides of the roleid
                // test name the same page, but roleid must still parse as an integer, or
                // Convert.ToInt32 throws.
                if (invitaionType == 3 || invitaionType == 5 || invitaionType == 33 || invitaionType == 13 || invitaionType == 18 || invitaionType == 20)
                {
                    Link = "https://jalnonia.com/" + (Convert.ToInt32(dr[0]["roleid"].ToString()) == 1 ? "rsvppicnic.aspx" : "rsvppicnic.aspx") + "?req=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["id"].ToString(), true)) + "&num=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["refno"].ToString(), true)) + "&num0=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["id"].ToString(), true)) + "&num1=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["id"].ToString(), true)) + "&rsvpdetails=" + HttpUtility.UrlEncode(enObj.Encrypt(key.ToString(), true));
                }
                // Types 4, 17, 42 and 43 get the Garba-night URL. As with the picnic, both roleid
                // outcomes give the same page.
                if (invitaionType == 4 || invitaionType == 42 || invitaionType == 43 || invitaionType == 17)
                {
                    //Navratri Garba nights
                    Link = "https://jalnonia.com/" + (Convert.ToInt32(dr[0]["roleid"].ToString()) == 1 ? "navratri.aspx" : "navratri.aspx") + "?req=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["id"].ToString(), true)) + "&num=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["refno"].ToString(), true)) + "&num0=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["id"].ToString(), true)) + "&num1=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["id"].ToString(), true)) + "&rsvpdetails=" + HttpUtility.UrlEncode(enObj.Encrypt(key.ToString(), true));
                }
                // Type 6 is the address check. It builds two URLs that differ only in the
                // encrypted folder value: "inbox" for Link and "junk" for reversekey, so the two
                // links in the verification text can be told apart by that value. reversekey stays
                // empty for every other type.
                if (invitaionType == 6) //Email    
                {
                    Link = "https://jalnonia.com/" + (Convert.ToInt32(dr[0]["roleid"].ToString()) == 1 ? "processingemails.aspx" : "processingemails.aspx") + "?req=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["id"].ToString(), true)) + "&num=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["refno"].ToString(), true)) + "&num0=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["id"].ToString(), true)) + "&num1=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["id"].ToString(), true)) + "&rsvpdetails=" + HttpUtility.UrlEncode(enObj.Encrypt(key.ToString(), true)) + "&folder=" + HttpUtility.UrlEncode(enObj.Encrypt("inbox", true));
                    reversekey = "https://jalnonia.com/" + (Convert.ToInt32(dr[0]["roleid"].ToString()) == 1 ? "processingemails.aspx" : "processingemails.aspx") + "?req=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["id"].ToString(), true)) + "&num=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["refno"].ToString(), true)) + "&num0=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["id"].ToString(), true)) + "&num1=" + HttpUtility.UrlEncode(enObj.Encrypt(dr[0]["id"].ToString(), true)) + "&rsvpdetails=" + HttpUtility.UrlEncode(enObj.Encrypt(key.ToString(), true)) + "&folder=" + HttpUtility.UrlEncode(enObj.Encrypt("junk", true));
                }

                // All four bodies (body, body1, fest and body2) are built on every call, whatever
                // the type, and only the one picked further down is used. Each embeds Link as it
                // stands after the branches above, so a type that matched no branch embeds the
                // caller's original Link.
                StringBuilder body = new StringBuilder();
                body.Append("<table><tr><td>");
                body.Append("<p align='left' style='color: rgb(34, 34, 34); font-family:'Trebuchet MS' 'trebuchet ms, sans-serif; font-style: normal; font-variant: normal; font-weight: normal;letter-spacing: normal; line-height: normal; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><span style='font-family: Georgia, serif; color: red;'>You and your family are<span class='Apple-converted-space'>&nbsp;</span><span class='il'>invited</span><span class='Apple-converted-space'>&nbsp;</span>to join us in celebration of Diwali. We will have our traditional Diwali fun and games.&nbsp;We will also have Garba, Raas and other dances for the entertainment.&nbsp;Please RSVP</span></span><u><span style='font-size: 11pt; color: red;'><span class='Apple-converted-space'>&nbsp;</span></span><span style='font-size: 11pt; color: blue;'>by October 1<sup>th</sup></span></u></br><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><b><i><span style='font-size: 13pt; font-family: 'Times New Roman', serif; color: blue;'>THERE WILL BE AARTI IN THE BEGINNING, SO PLEASE BE ON TIME. </span></i></B></p></br><span style='font-size: 11pt; color: rgb(34, 34, 34);'><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'>PLEASE NOTE : Musicial chair will be played before aarti.</br><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-size: 12.8px; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; background-color: rgb(255, 255, 255);'></br><b><i><u><span style='font-family: 'Book Antiqua', serif; color: blue;'><span style='text-decoration: none;'><font size='4'></br><a href='"
                     + Link + "' style='color: rgb(17, 85, 204);' target='_blank'> Click Here for RSVP&nbsp;</a></font></span></span></u></i></b></p><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><b><span style='font-size: 11pt; font-family: 'Book Antiqua', serif; color: red;'><span class='Apple-converted-space'>&nbsp;</span><span class='Apple-converted-space'>&nbsp;</span></span><span style='font-size: 11pt; font-family: 'Book Antiqua', serif; color: blue;'></span></b></p><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><b><u><span style='font-size: 11pt; font-family: 'Book Antiqua', serif; color: red;'><span style='text-decoration: none;'></span></span></u></b></p><table width='50%'><tr><td><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><u><span style='font-family: 'Century Gothic', sans-serif; color: red;'>Location:</span></u></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Bookman Old Style', serif; color: fuchsia;'>Billerica<span class='Apple-converted-space'>&nbsp;</span>Elks Lodge</span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Bookman Old Style', serif; color: fuchsia;'>14 Webb Brook Road</span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Bookman Old Style', serif; color: fuchsia;'>Billerica, MA 01821</span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Bookman Old Style', serif; color: rgb(192, 0, 0);'>Date:</span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Book Antiqua', serif; color: purple;'>Saturday, October 29<sup>th</sup></span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Book Antiqua', serif; color: purple;'>Time:</span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Book Antiqua', serif; color: purple;'>4:00<span class='Apple-converted-space'>&nbsp;</span><span style='font-variant: small-caps;'>p.m. – 12 A.m.</span></span></b></p></td></tr></Table>" +
                    "<p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<wbr />&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<span class='Apple-converted-space'>&nbsp;</span><b></b></p><h3 style='color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><span style='font-family: 'Book Antiqua', serif;'>Sponsored by Your Organization</span></h3><h3 style='color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><span style='font-family: 'Book Antiqua', serif;'>Riverside Community Society</span></h3><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'></p><h2 style='color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><span style='font-size: 12pt; color: red;'>&nbsp;</span></h2><h2 style='color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><span style='font-size: 16pt; color: green;'>Bringing Families together for fun is our mission</span></h2><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><b><span style='font-family: 'Book Antiqua', serif; color: maroon;'>Contacts :</span></b></br><span style='font-family: 'Book Antiqua', serif; color: maroon;'>&nbsp;<span class='Apple-converted-space'>&nbsp;</span></span><span style='font-family: 'Book Antiqua', serif; color: rgb(153, 51, 0);'>Kiran:<span class='Apple-converted-space'>&nbsp;</span><a href='tel:555-010-0101' style='color: rgb(17, 85, 204);' target='_blank' value='+15550100101'>(555)-010-0101</a><span class='Apple-converted-space'>&nbsp;</span>Suresh:<span class='Apple-converted-space'>&nbsp;</span><a href='tel:(555)-010-0102' style='color: rgb(17, 85, 204);' target='_blank' value='+15550100102'>(555)-010-0102</a><span class='Apple-converted-space'>&nbsp;</span>&nbsp;&nbsp;&nbsp;Vinod:<span class='Apple-converted-space'>&nbsp;</span><a href='tel:(555-010-0103' style='color: rgb(17, 85, 204);' target='_blank' value='+15550100103'>(555)-010-0103</a></span></p>"
                   );
                body.Append("</td></tr></Table>");

                // The donation letter opens with today's short date in the current culture and
                // greets fname, fname2 and lname as read from the row. A DBNull value renders as
                // an empty string, so a missing second name gives "Dear A and  B".
                StringBuilder body1 = new StringBuilder();
                body1.Append(DateTime.Now.ToShortDateString() + "<p></br></br>Dear " + dr[0]["fname"].ToString() + " and " + dr[0]["fname2"].ToString() + " " + dr[0]["lname"].ToString() + ",  </p><p></br></br>[Introduction of our Goal]</br></br></p><p>[Make a specific request of the recipient – how do you want them to react. Make sure to indicate if you are looking for time, items or money and how much.] </p></br><a href='" + Link + "' style='color: rgb(17, 85, 204);' target='_blank'> Click Here for Donation&nbsp;</a><p></br></br>[Include details on how they should take action.  Do you want them to donate online or by check?  Provide them with the information they need to follow through with the action. You may wish to also indicate if the donation would qualify for a tax donation.]</p><p></br></br>[End by thanking the individual for their help in reaching the goals.  Go ahead and thank them in advance for their donation.]</br></br>Regards,");

                // The picnic invitation, laid out like body but with its own text. It is the body
                // used for types 3 and 13.
                StringBuilder fest = new StringBuilder();
                fest.Append("<table><tr><td>");
                fest.Append("<p align='left' style='color: rgb(34, 34, 34); font-family:'Trebuchet MS' 'trebuchet ms, sans-serif; font-style: normal; font-variant: normal; font-weight: normal;letter-spacing: normal; line-height: normal; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><span style='font-family: Georgia, serif; color: red;'>You and your family are<span class='Apple-converted-space'>&nbsp;</span><span class='il'>invited</span><span class='Apple-converted-space'>&nbsp;</span>to join us in celebration of Picnic-2016.&nbsp;&nbsp;Please RSVP</span></span><u><span style='font-size: 11pt; color: red;'><span class='Apple-converted-space'>&nbsp;</span></span><span style='font-size: 11pt; color: blue;'>by July 1<sup>th</sup></span></u></br><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><b><i><span style='font-size: 13pt; font-family: 'Times New Roman', serif; color: blue;'></span></i></B></p></br><span style='font-size: 11pt; color: rgb(34, 34, 34);'><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'></br><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-size: 12.8px; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; background-color: rgb(255, 255, 255);'></br><b><i><u><span style='font-family: 'Book Antiqua', serif; color: blue;'><span style='text-decoration: none;'><font size='4'></br><a href='"
                    + Link + "' style='color: rgb(17, 85, 204);' target='_blank'> Click Here for RSVP&nbsp;</a></font></span></span></u></i></b></p><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><b><span style='font-size: 11pt; font-family: 'Book Antiqua', serif; color: red;'><span class='Apple-converted-space'>&nbsp;</span><span class='Apple-converted-space'>&nbsp;</span></span><span style='font-size: 11pt; font-family: 'Book Antiqua', serif; color: blue;'></span></b></p><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><b><u><span style='font-size: 11pt; font-family: 'Book Antiqua', serif; color: red;'><span style='text-decoration: none;'></span></span></u></b></p><table width='50%'><tr><td><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><u><span style='font-family: 'Century Gothic', sans-serif; color: red;'>Location:</span></u></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Bookman Old Style', serif; color: fuchsia;'>Billerica<span class='Apple-converted-space'>&nbsp;</span>Elks Lodge</span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Bookman Old Style', serif; color: fuchsia;'>14 Webb Brook Road</span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Bookman Old Style', serif; color: fuchsia;'>Billerica, MA 01821</span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Bookman Old Style', serif; color: rgb(192, 0, 0);'>Date:</span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Book Antiqua', serif; color: purple;'>Saturday, October 29<sup>th</sup></span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Book Antiqua', serif; color: purple;'>Time:</span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Book Antiqua', serif; color: purple;'>4:00<span class='Apple-converted-space'>&nbsp;</span><span style='font-variant: small-caps;'>p.m. – 12 A.m.</span></span></b></p></td></tr></Table>" +
                    "<p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<wbr />&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<span class='Apple-converted-space'>&nbsp;</span><b></b></p><h3 style='color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><span style='font-family: 'Book Antiqua', serif;'>Sponsored by Your Organization</span></h3><h3 style='color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><span style='font-family: 'Book Antiqua', serif;'>Riverside Community Society</span></h3><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'></p><h2 style='color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><span style='font-size: 12pt; color: red;'>&nbsp;</span></h2><h2 style='color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><span style='font-size: 16pt; color: green;'>Bringing Families together for fun is our mission</span></h2><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><b><span style='font-family: 'Book Antiqua', serif; color: maroon;'>Contacts :</span></b></br><span style='font-family: 'Book Antiqua', serif; color: maroon;'>&nbsp;<span class='Apple-converted-space'>&nbsp;</span></span><span style='font-family: 'Book Antiqua', serif; color: rgb(153, 51, 0);'>Kiran:<span class='Apple-converted-space'>&nbsp;</span><a href='tel:555-010-0101' style='color: rgb(17, 85, 204);' target='_blank' value='+15550100101'>(555)-010-0101</a><span class='Apple-converted-space'>&nbsp;</span>Suresh:<span class='Apple-converted-space'>&nbsp;</span><a href='tel:(555)-010-0102' style='color: rgb(17, 85, 204);' target='_blank' value='+15550100102'>(555)-010-0102</a><span class='Apple-converted-space'>&nbsp;</span>&nbsp;&nbsp;&nbsp;Vinod:<span class='Apple-converted-space'>&nbsp;</span><a href='tel:(555-010-0103' style='color: rgb(17, 85, 204);' target='_blank' value='+15550100103'>(555)-010-0103</a></span></p>"
                   );
                fest.Append("</td></tr></Table>");

                // The address-verification text has two links: Link for a message found in the
                // inbox and reversekey for one found in another folder. It is used only for type
                // 6, the one type that sets reversekey.
                StringBuilder body2 = new StringBuilder();
                body2.Append("<p></br></br>Hello " + dr[0]["fname"].ToString() + " and " + dr[0]["fname2"].ToString() + " " + dr[0]["lname"].ToString() + ",  </p><p></br></br>Hope you all doing well.</br></br></p><p>My Name is Alex, I am updating our MELVILIN website database with your email address.  I would like to add all of MELVILIN email addresses to our database where we can communicate via emails. To do that I need to verify your emails with our database. Once your email is confirmed in our record we will start sending you the invitation for upcoming events.  If need be, you can change your email address during the RSVP of next coming event.</p><p></br></br>This email is not a <b>SPAM/JUNK</b> or <b>Virus</b>. </p><p>It is safe to click on link below. To confirm your email please click on below link depending on where you received this email.</p><p></br><a href='" + Link + "' style='color: rgb(17, 85, 204);' target='_blank'> Click here if you have received email in your inbox</a></br></p><p> OR </br> </p><p></br><a href='" + reversekey + "' style='color: rgb(17, 85, 204);' target='_blank'> Click here if you have received in Junk or any other folder.</a></p><p></p><p></br></br>Thank you </br><p>Alex Morgan behalf of MELVILIN </p></br></br>");

                // One fixed sender address serves both the invitation and its backup copy.
                MailAddress from = new MailAddress("MELVILIN@jalnonia.com");
                MailMessage myMail = new MailMessage();
                myMail.From = from;
                // Only type 6 is addressed to the member's own email column; every other type goes
                // to a fixed site mailbox. MailAddressCollection.Add throws ArgumentException for
                // an empty address and FormatException for a malformed one.
                if (invitaionType == 6)
                {
                    // email verification type mail
                    myMail.To.Add(dr[0]["email"].ToString());
                }
                else
                {
                    myMail.To.Add("webmaster@jalnonia.com");
                }
                MailAddress backup = new MailAddress("backupwebmaster@jalnonia.com");
                // The backup copy goes to a fixed mailbox through the two-address constructor. Its
                // body is filled in further down from the main message.
                MailMessage backupMail = new MailMessage(from, backup);
                myMail.DeliveryNotificationOptions = (DeliveryNotificationOptions.OnSuccess | DeliveryNotificationOptions.OnFailure | DeliveryNotificationOptions.Delay);
                // Picks the body by type: 1, 14, 16 and 19 get body, 2 gets body1, 3 and 13 get
                // fest, and 6 gets body2. Types 4, 5, 12, 17, 18, 20, 33, 42, 43 and any other
                // value leave Body unset, even where a URL was built above.
                if (invitaionType == 1 || invitaionType == 14 || invitaionType == 16 || invitaionType == 19)
                {
                    myMail.Body = body.ToString();
                }
                if (invitaionType == 2)
                {
                    myMail.Body = body1.ToString();
                }
                if (invitaionType == 3 || invitaionType == 13)
                {
                    myMail.Body = fest.ToString();
                }
                if (invitaionType == 6)
                {
                    myMail.Body = body2.ToString();
                }

                // UTF-8 is set on the main message only. backupMail keeps the body encoding it was
                // created with.
                myMail.BodyEncoding = System.Text.Encoding.UTF8;
                // Adds a Disposition-Notification-To header that asks the receiving mail client to
                // send a read notification to the site address. Whether one is sent is up to that
                // client.
                myMail.Headers.Add("Disposition-Notification-To", "melvilin@jalnonia.com");
                // Built after the body selection, so the backup text contains the chosen body, or
                // nothing when the type left Body unset. The body follows a line holding the value
                // of Network.GetPublicIP(), which is called once per invitation.
                backupMail.Body = "Following message has been sent from public IP address :" + Network.GetPublicIP() + "</br>Receipient email : No email sent to receipient only link was generated." + myMail.Body;
                // Type 6 gets the verification subject; every other type, including the donation
                // type 2, gets the generic invitation subject.
                myMail.Subject = invitaionType == 6 ? "MELVILIN Email address verification; please read" : "Invitation ";
                myMail.IsBodyHtml = true;
                myMail.DeliveryNotificationOptions = (DeliveryNotificationOptions.OnSuccess | DeliveryNotificationOptions.OnFailure | DeliveryNotificationOptions.Delay);
                backupMail.DeliveryNotificationOptions = (DeliveryNotificationOptions.OnSuccess | DeliveryNotificationOptions.OnFailure | DeliveryNotificationOptions.Delay);
                // Mirrors the main subject with an ACK suffix, chosen by the same test on type 6.
                backupMail.Subject = invitaionType == 6 ? "MELVILIN Email address verification; please read - ACK" : "Invitation - ACK";
                backupMail.IsBodyHtml = true;
                // Only the backup copy is marked high priority; the main message keeps the default
                // priority.
                backupMail.Priority = MailPriority.High;
                // Sets the link fields again before storing. c.LINK was first set to the caller's
                // Link, and the branches above may since have replaced Link with the built URL, so
                // this assignment is what puts the final URL into the record.
                c.MEMBER_ID = Convert.ToInt32(dr[0]["id"].ToString());
                c.LINK = Link;
                c.INVITATION_TYPE = invitaionType;
                // Stores the link under the key chosen by the loop above. If this or anything
                // earlier in the try throws, the exception reaches the caller after InsertNewLink
                // has already created its records.
                c.UpdateLink(key);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally { }
        }
        /// <summary>
        /// Sends one invitation to the member in dr[0], using the link already stored in that row
        /// instead of building one. The type picks a body template in the switch; then a fresh
        /// SmtpClient sends the message to the row's email address and a high-priority copy to the
        /// backup mailbox. dr needs at least one row with id, link, fname, fname2, lname and email
        /// columns, and id must parse as an integer.
        /// </summary>
        public void SendEmailInviteFromWebPage(string Link, DataRow[] dr, int invitaionType)
        {
            connection c = new connection();
            c.MEMBER_ID = Convert.ToInt32(dr[0]["id"].ToString());
            // Both the connection object and the local Link take the row's link column in place of
            // the Link argument, so the stored link is what every template embeds.
            c.LINK = dr[0]["link"].ToString();
            Link = dr[0]["link"].ToString();
            c.INVITATION_TYPE = invitaionType;
            // Nothing in this method assigns reversekey, so it stays empty and case 1 writes its
            // second anchor with an empty href.
            string reversekey = "";
            try
            {
                // Created before the switch so that each case can set Body, and case 13 a Subject,
                // on the same message that is sent below.
                MailMessage myMail = new MailMessage();
                // Type numbers here do not select the same templates as in SendEmailInvitation: 1
                // is the address-verification text, 6 the donation letter, 13 the picnic
                // invitation and 14 the Diwali invitation. Any other type falls to default with
                // Body unset, and the mail is still sent. WithBase64Body turns the unset body into
                // an empty string.
                switch (invitaionType)
                {


                    // The same verification text as body2 in SendEmailInvitation, greeting fname,
                    // fname2 and lname and using Link as the inbox link.
                    case 1:
                        {

                            StringBuilder body = new StringBuilder();
                            body.Append("<p></br></br>Hello " + dr[0]["fname"].ToString() + " and " + dr[0]["fname2"].ToString() + " " + dr[0]["lname"].ToString() + ",  </p><p></br></br>Hope you all doing well.</br></br></p><p>My Name is Alex, I am updating our MELVILIN website database with your email address.  I would like to add all of MELVILIN email addresses to our database where we can communicate via emails. To do that I need to verify your emails with our database. Once your email is confirmed in our record we will start sending you the invitation for upcoming events.  If need be, you can change your email address during the RSVP of next coming event.</p><p></br></br>This email is not a <b>SPAM/JUNK</b> or <b>Virus</b>. </p><p>It is safe to click on link below. To confirm your email please click on below link depending on where you received this email.</p><p></br><a href='"
                                      + Link + "' style='color: rgb(17, 85, 204);' target='_blank'> Click here if you have received email in your inbox</a></br></p><p> OR </br> </p><p></br><a href='" + reversekey + "' style='color: rgb(17, 85, 204);' target='_blank'> Click here if you have received in Junk or any other folder.</a></p><p></p><p></br></br>Thank you </br><p>Alex Morgan behalf of MELVILIN </p></br></br>");
                            myMail.Body = body.ToString();
                        }
                        break;
                    // The donation letter, opening with today's short date in the current culture.
                    // The subject chosen after the switch for type 6 is still the verification
                    // subject.
                    case 6:
                        {

                            StringBuilder body = new StringBuilder();
                            body.Append(DateTime.Now.ToShortDateString() + "<p></br></br>Dear " + dr[0]["fname"].ToString() + " and " + dr[0]["fname2"].ToString() + " " + dr[0]["lname"].ToString() + ",  </p><p></br></br>[Introduction of our Goal]</br></br></p><p>[Make a specific request of the recipient – how do you want them to react. Make sure to indicate if you are looking for time, items or money and how much.] </p></br><a href='" + Link + "' style='color: rgb(17, 85, 204);' target='_blank'> Click Here for Donation&nbsp;</a><p></br></br>[Include details on how they should take action.  Do you want them to donate online or by check?  Provide them with the information they need to follow through with the action. You may wish to also indicate if the donation would qualify for a tax donation.]</p><p></br></br>[End by thanking the individual for their help in reaching the goals.  Go ahead and thank them in advance for their donation.]</br></br>Regards,");
                            myMail.Body = body.ToString();
                        }
                        break;
                    // Greets only fname, then gives the picnic invitation with its own place, date
                    // and time. The Subject set at the end of this case is replaced after the
                    // switch, where every type other than 6 gets the generic invitation subject.
                    case 13:
                        {
                            StringBuilder fest = new StringBuilder();
                            fest.Append("<table><tr><td>");

                            fest.Append("<p>" +
                                "<span style='font-size: 16pt; color: green;'></br>Dear, " + dr[0]["fname"].ToString() + "</br></p>" +
                                "<p align='left' style='color: rgb(34, 34, 34); font-family:'Trebuchet MS' 'trebuchet ms, sans-serif; font-style: normal; font-variant: normal; font-weight: normal;letter-spacing: normal; line-height: normal; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><span style='font-family: Georgia, serif; color: red;'>You and your family are<span class='Apple-converted-space'>&nbsp;</span><span class='il'>invited</span><span class='Apple-converted-space'>&nbsp;</span>to join us in celebration of Picnic-2022.&nbsp;&nbsp;Please RSVP</span></span><u><span style='font-size: 11pt; color: red;'><span class='Apple-converted-space'>&nbsp;</span></span><span style='font-size: 11pt; color: blue;'>by July 30<sup>th</sup></span></u></br><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><b><i><span style='font-size: 13pt; font-family: 'Times New Roman', serif; color: blue;'></span></i></B></p></br><span style='font-size: 11pt; color: rgb(34, 34, 34);'><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'></br><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-size: 12.8px; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; background-color: rgb(255, 255, 255);'></br><b><i><u><span style='font-family: 'Book Antiqua', serif; color: blue;'><span style='text-decoration: none;'><font size='4'></br><a href='"
                                + Link + "' style='color: rgb(17, 85, 204);' target='_blank'> Click Here for RSVP&nbsp;</a></font></span></span></u></i></b></p><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><b><span style='font-size: 11pt; font-family: 'Book Antiqua', serif; color: red;'><span class='Apple-converted-space'>&nbsp;</span><span class='Apple-converted-space'>&nbsp;</span></span><span style='font-size: 11pt; font-family: 'Book Antiqua', serif; color: blue;'></span></b></p><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><b><u><span style='font-size: 11pt; font-family: 'Book Antiqua', serif; color: red;'><span style='text-decoration: none;'></span></span></u></b></p><table width='50%'><tr><td><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><u><span style='font-family: 'Century Gothic', sans-serif; color: red;'>Location:</span></u></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Bookman Old Style', serif; color: fuchsia;'>Hopkinton State Park<span class='Apple-converted-space'>&nbsp;</span></span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Bookman Old Style', serif; color: fuchsia;'>164 Cedar St</span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Bookman Old Style', serif; color: fuchsia;'>Hopkinton, MA 01748</span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Bookman Old Style', serif; color: rgb(192, 0, 0);'>Date:</span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Book Antiqua', serif; color: purple;'>Saturday, July 16<sup>th</sup></span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Book Antiqua', serif; color: purple;'>Time:</span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Book Antiqua', serif; color: purple;'>10:00<span class='Apple-converted-space'>&nbsp;</span><span style='font-variant: small-caps;'>AM – 05 PM</span></span></b></p></td></tr></Table>" +
                                "<p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<wbr />&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<span class='Apple-converted-space'>&nbsp;</span><b></b></p><h3 style='color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><span style='font-family: 'Book Antiqua', serif;'>Sponsored by Your Organization</span></h3><h3 style='color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><span style='font-family: 'Book Antiqua', serif;'>Riverside Community Society</span></h3><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'></p><h2 style='color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><span style='font-size: 12pt; color: red;'>&nbsp;</span></h2><h2 style='color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><span style='font-size: 16pt; color: green;'>Bringing Families together for fun is our mission</span></h2><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><b><span style='font-family: 'Book Antiqua', serif; color: maroon;'>Contacts :</span></b></br><span style='font-family: 'Book Antiqua', serif; color: maroon;'>&nbsp;<span class='Apple-converted-space'>&nbsp;</span></span><span style='font-family: 'Book Antiqua', serif; color: rgb(153, 51, 0);'>Kiran:<span class='Apple-converted-space'>&nbsp;</span><a href='tel:555-010-0101' style='color: rgb(17, 85, 204);' target='_blank' value='+15550100101'>(555)-010-0101</a><span class='Apple-converted-space'>&nbsp;</span>Suresh:<span class='Apple-converted-space'>&nbsp;</span><a href='tel:(555)-010-0102' style='color: rgb(17, 85, 204);' target='_blank' value='+15550100102'>(555)-010-0102</a><span class='Apple-converted-space'>&nbsp;</span>&nbsp;&nbsp;&nbsp;Vinod:<span class='Apple-converted-space'>&nbsp;</span><a href='tel:(555-010-0103' style='color: rgb(17, 85, 204);' target='_blank' value='+15550100103'>(555)-010-0103</a></span></p>"
                               );
                            fest.Append("</td></tr></Table>");
                            myMail.Body = fest.ToString();
                            myMail.Subject = "MELVILIN Invitation for Picnic 2022";

                        }
                        break;
                    // The Diwali invitation, with the same text as body in SendEmailInvitation.
                    // The table wrapper is opened before the long fragment and closed after it.
                    case 14:
                        {

                            StringBuilder body = new StringBuilder();
                            body.Append("<table><tr><td>");
                            body.Append("<p align='left' style='color: rgb(34, 34, 34); font-family:'Trebuchet MS' 'trebuchet ms, sans-serif; font-style: normal; font-variant: normal; font-weight: normal;letter-spacing: normal; line-height: normal; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><span style='font-family: Georgia, serif; color: red;'>You and your family are<span class='Apple-converted-space'>&nbsp;</span><span class='il'>invited</span><span class='Apple-converted-space'>&nbsp;</span>to join us in celebration of Diwali. We will have our traditional Diwali fun and games.&nbsp;We will also have Garba, Raas and other dances for the entertainment.&nbsp;Please RSVP</span></span><u><span style='font-size: 11pt; color: red;'><span class='Apple-converted-space'>&nbsp;</span></span><span style='font-size: 11pt; color: blue;'>by October 1<sup>th</sup></span></u></br><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><b><i><span style='font-size: 13pt; font-family: 'Times New Roman', serif; color: blue;'>THERE WILL BE AARTI IN THE BEGINNING, SO PLEASE BE ON TIME. </span></i></B></p></br><span style='font-size: 11pt; color: rgb(34, 34, 34);'><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'>PLEASE NOTE : Musicial chair will be played before aarti.</br><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-size: 12.8px; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; background-color: rgb(255, 255, 255);'></br><b><i><u><span style='font-family: 'Book Antiqua', serif; color: blue;'><span style='text-decoration: none;'><font size='4'></br><a href='"
                           + Link + "' style='color: rgb(17, 85, 204);' target='_blank'> Click Here for RSVP&nbsp;</a></font></span></span></u></i></b></p><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><b><span style='font-size: 11pt; font-family: 'Book Antiqua', serif; color: red;'><span class='Apple-converted-space'>&nbsp;</span><span class='Apple-converted-space'>&nbsp;</span></span><span style='font-size: 11pt; font-family: 'Book Antiqua', serif; color: blue;'></span></b></p><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><b><u><span style='font-size: 11pt; font-family: 'Book Antiqua', serif; color: red;'><span style='text-decoration: none;'></span></span></u></b></p><table width='50%'><tr><td><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><u><span style='font-family: 'Century Gothic', sans-serif; color: red;'>Location:</span></u></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Bookman Old Style', serif; color: fuchsia;'>Billerica<span class='Apple-converted-space'>&nbsp;</span>Elks Lodge</span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Bookman Old Style', serif; color: fuchsia;'>14 Webb Brook Road</span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Bookman Old Style', serif; color: fuchsia;'>Billerica, MA 01821</span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Bookman Old Style', serif; color: rgb(192, 0, 0);'>Date:</span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Book Antiqua', serif; color: purple;'>Saturday, October 29<sup>th</sup></span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Book Antiqua', serif; color: purple;'>Time:</span></b></p><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'><b><span style='font-size: 14pt; font-family: 'Book Antiqua', serif; color: purple;'>4:00<span class='Apple-converted-space'>&nbsp;</span><span style='font-variant: small-caps;'>p.m. – 12 A.m.</span></span></b></p></td></tr></Table>" +
                                                     "<p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<wbr />&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<span class='Apple-converted-space'>&nbsp;</span><b></b></p><h3 style='color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><span style='font-family: 'Book Antiqua', serif;'>Sponsored by Your Organization</span></h3><h3 style='color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><span style='font-family: 'Book Antiqua', serif;'>Riverside Community Society</span></h3><p align='center' class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; text-align: center; background-color: rgb(255, 255, 255);'></p><h2 style='color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><span style='font-size: 12pt; color: red;'>&nbsp;</span></h2><h2 style='color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><span style='font-size: 16pt; color: green;'>Bringing Families together for fun is our mission</span></h2><p class='MsoNormal' style='margin: 0px; color: rgb(34, 34, 34); font-family: 'trebuchet ms', sans-serif; font-style: normal; font-variant: normal; font-weight: normal; letter-spacing: normal; line-height: normal; orphans: auto; text-align: start; text-indent: 0px; text-transform: none; white-space: normal; widows: 1; word-spacing: 0px; -webkit-text-stroke-width: 0px; font-size: large; background-color: rgb(255, 255, 255);'><b><span style='font-family: 'Book Antiqua', serif; color: maroon;'>Contacts :</span></b></br><span style='font-family: 'Book Antiqua', serif; color: maroon;'>&nbsp;<span class='Apple-converted-space'>&nbsp;</span></span><span style='font-family: 'Book Antiqua', serif; color: rgb(153, 51, 0);'>Kiran:<span class='Apple-converted-space'>&nbsp;</span><a href='tel:555-010-0101' style='color: rgb(17, 85, 204);' target='_blank' value='+15550100101'>(555)-010-0101</a><span class='Apple-converted-space'>&nbsp;</span>Suresh:<span class='Apple-converted-space'>&nbsp;</span><a href='tel:(555)-010-0102' style='color: rgb(17, 85, 204);' target='_blank' value='+15550100102'>(555)-010-0102</a><span class='Apple-converted-space'>&nbsp;</span>&nbsp;&nbsp;&nbsp;Vinod:<span class='Apple-converted-space'>&nbsp;</span><a href='tel:(555-010-0103' style='color: rgb(17, 85, 204);' target='_blank' value='+15550100103'>(555)-010-0103</a></span></p>"
                            );

                            body.Append("</td></tr></Table>");
                            myMail.Body = body.ToString();
                        }
                        break;

                    // Leaves Body unset. After the switch the generic subject is still set, and
                    // the mail goes out with an empty body.
                    default:
                        break;
                }

                // A new client on each call, with the host taken from AppSettings.smtp. Send
                // throws InvalidOperationException if that host is null or empty.
                SmtpClient smtpClient = new SmtpClient(AppSettings.smtp);
                smtpClient.Port = 25;
                // Timeout is in milliseconds, so 100000 gives each Send call 100 seconds before it
                // fails with an SmtpException.
                smtpClient.Timeout = 100000;
                smtpClient.UseDefaultCredentials = false;
                smtpClient.EnableSsl = false;
                smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                // Logs in with a fixed account name and the pass field read from settings.
                smtpClient.Credentials = new NetworkCredential("melvilin@jalnonia.com", pass);
                MailAddress from = new MailAddress("MELVILIN@jalnonia.com");

                MailAddress backup = new MailAddress("backupwebmaster@jalnonia.com");
                MailMessage backupMail = new MailMessage(from, backup);
                myMail.From = from;
                myMail.DeliveryNotificationOptions = (DeliveryNotificationOptions.OnSuccess | DeliveryNotificationOptions.OnFailure | DeliveryNotificationOptions.Delay);
                // UTF-8 is also set again by WithBase64Body at send time, so the main message is
                // sent as UTF-8 either way.
                myMail.BodyEncoding = System.Text.Encoding.UTF8;
                myMail.Headers.Add("Disposition-Notification-To", "melvilin@jalnonia.com");
                // Built after the switch and before the send, so the copy repeats whatever body
                // the case produced, after a line with the value of Network.GetPublicIP().
                backupMail.Body = "Following message has been sent from public IP address :" + Network.GetPublicIP() + "</br>Receipient email : No email sent to receipient only link was generated." + myMail.Body;
                // Runs after the switch, so it replaces case 13's subject; only type 6 gets the
                // verification subject.
                if (invitaionType == 6)
                {
                    myMail.Subject = "MELVILIN Email address verification; please read";
                }
                else
                {
                    myMail.Subject = "Invitation ";
                }
                myMail.IsBodyHtml = true;
                smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                smtpClient.UseDefaultCredentials = false;
                myMail.DeliveryNotificationOptions = (DeliveryNotificationOptions.OnSuccess | DeliveryNotificationOptions.OnFailure | DeliveryNotificationOptions.Delay);
                // The recipient comes from the row's email column and is added last. An empty or
                // malformed address makes Add throw before anything is sent.
                myMail.To.Add(dr[0]["email"].ToString());
                // The member's message is sent first. If this Send throws, the catch rethrows and
                // the backup copy below is never sent.
                smtpClient.Send(WithBase64Body(myMail));
                backupMail.DeliveryNotificationOptions = (DeliveryNotificationOptions.OnSuccess | DeliveryNotificationOptions.OnFailure | DeliveryNotificationOptions.Delay);
                backupMail.Subject = invitaionType == 6 ? "MELVILIN Email address verification; please read - ACK" : "Invitation - ACK";
                backupMail.IsBodyHtml = true;
                backupMail.Priority = MailPriority.High;
                smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                smtpClient.UseDefaultCredentials = false;
                // The same client sends the backup copy after the main message has gone, so a
                // failure here leaves the member's mail delivered without its copy.
                smtpClient.Send(WithBase64Body(backupMail));

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally { }
        }
        /// <summary>
        /// Mails a payment receipt to a fixed site mailbox and a copy to the backup mailbox; the
        /// payer's own address is not used. PaymentFor picks the main body: 2 gives the receipt
        /// table, 1 the donation letter, and anything else an empty body, while the backup always
        /// carries the receipt table. The card type is global::CCInformation from the global
        /// namespace, a separate type from the BL.CCInformation nested below. dr must have a
        /// HouseHoldName column.
        /// </summary>
        public void SendEmailReceipt(string Link, int PaymentFor, DataRow dr, double amount, global::CCInformation cardinfo, string transactionid)
        {
            try
            {
                StringBuilder body = new StringBuilder();
                // The receipt table shows the household name, the transaction ID, and one Donation
                // row with today's short date and the amount, repeated in the total. Billing
                // details follow. N format gives two decimals with group separators in the current
                // culture, so 1234.5 prints as "$ 1,234.50" under en-US. Only the last four card
                // digits are shown. A CardNumber shorter than four characters makes Substring
                // throw ArgumentOutOfRangeException. A null Name, CardNumber or transactionid
                // throws NullReferenceException.
                body.Append("<table><tr><td><h2>" + dr["HouseHoldName"].ToString() + ",</h2></td></tr>" +
                                "<tr><td>Thank you for your payment to Riverside Community Society.</br></td></tr>" +
                                "<tr><td>Transaction ID - " + transactionid.ToString() +
                                "</br></td></tr>" +
                                "<tr><td>" +
                          "<table>" +
                        "    <tr>" +
                        "<td style='background-color: #C0C0C0; font-size: 20px; width:200px'>Event</td>" +
                        "         <td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:center'>Payment Date</td>" +
                        "        <td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:right'>Amount</td>" +
                    "    </tr>" +
                    "    <tr>" +
                        "<td>Donation</td>" +
                        "        <td  style='text-align:center'>" + DateTime.Now.Date.ToShortDateString() + "</td>" +
                        "        <td style='text-align:right'>$ " + String.Format("{0:N}", amount) + "</td>" +
                    "    </tr>" +
                    "        <tr>" +
                        "<td style='background-color: #C0C0C0;text-align:right'></td>" +
                        "            <td style='background-color: #C0C0C0;text-align:right;font-size: 20px'>Total</td>" +
                         "        <td style='background-color: #C0C0C0;text-align:right;font-size: 20px'>$ " + String.Format("{0:N}", amount) + "</td>" +
                    "    </tr>" +
                    "</table>" +
                                "</td></tr>" +
                               "<tr>" +
                               "    <td></td>" +
                               "</tr>" +
                               "<tr><td></td>" +
                               "</tr>" +
                               "<tr><td><b>Credit Card and Billing address details : </b></td></tr>" +
                               "<tr><td><table>" +
                                   "<tr><td>Card Holder Name :</td><td>" + cardinfo.Name.ToString() + "</td></tr>" +
                                    "<tr><td>Card Number :</td><td>XXXX-XXXX-XXXX-" + cardinfo.CardNumber.Substring(cardinfo.CardNumber.Length - 4, 4) + "</td></tr>" +
                                    "<tr><td>Billing Address :</td><td>" + cardinfo.Address + "</td></tr>" +
                                    "<tr><td></td><td>" + cardinfo.City + "</td></tr>" +
                                    "<tr><td></td><td>" + cardinfo.state + " - " + cardinfo.zipcode + "</td></tr>" +
                               "</table></td></tr>" +

                           "</table>"
                               );


                // The donation letter built from HouseHoldName and Link. It becomes the main body
                // only when PaymentFor is 1.
                StringBuilder body1 = new StringBuilder();
                body1.Append(DateTime.Now.ToShortDateString() + "<p></br></br>Dear " + dr["HouseHoldName"].ToString() + ",  </p><p></br></br>[Introduction of our Goal]</br></br></p><p>[Make a specific request of the recipient – how do you want them to react. Make sure to indicate if you are looking for time, items or money and how much.] </p></br><a href='" + Link + "' style='color: rgb(17, 85, 204);' target='_blank'> Click Here for Donation&nbsp;</a><p></br></br>[Include details on how they should take action.  Do you want them to donate online or by check?  Provide them with the information they need to follow through with the action. You may wish to also indicate if the donation would qualify for a tax donation.]</p><p></br></br>[End by thanking the individual for their help in reaching the goals.  Go ahead and thank them in advance for their donation.]</br></br>Regards,");

                SmtpClient smtpClient = new SmtpClient(AppSettings.smtp);
                smtpClient.Port = 25;
                smtpClient.Timeout = 100000;
                smtpClient.UseDefaultCredentials = false;
                smtpClient.EnableSsl = false;
                smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                // Logs in with a different fixed account name from the invitation sender, but with
                // the same pass from settings.
                smtpClient.Credentials = new NetworkCredential("webmaster@jalnonia.com", pass);
                MailAddress from = new MailAddress("MELVILIN@jalnonia.com");
                // Sender and recipient are the same fixed site address, so the main message goes
                // to the site rather than to the payer.
                MailAddress to = new MailAddress("MELVILIN@jalnonia.com");
                MailMessage myMail = new MailMessage(from, to);
                MailMessage backupMail = new MailMessage(from, new MailAddress("backupwebmaster@jalnonia.com"));
                myMail.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;
                // Separate ifs on PaymentFor: 2 and 1 each set a body. Any other value leaves it
                // unset, and WithBase64Body sends it empty.
                if (PaymentFor == 2)
                {
                    myMail.Body = body.ToString();
                }
                if (PaymentFor == 1)
                {
                    myMail.Body = body1.ToString();
                }


                // Always uses the receipt table, whatever PaymentFor chose for the main message,
                // and names the fixed recipient in its header line.
                backupMail.Body = "Following message has been sent from public IP address :" + Network.GetPublicIP() + "</br>Receipient email : " + to.Address.ToString() + body.ToString();
                myMail.Subject = "Payment Receipt";
                myMail.IsBodyHtml = true;
                myMail.Priority = MailPriority.High;
                // Replaces the OnFailure value set above, so the option sent with the message is
                // OnSuccess alone.
                myMail.DeliveryNotificationOptions = DeliveryNotificationOptions.OnSuccess;
                // Main message first, then the backup through the same client; a failure in the
                // first Send skips the second.
                smtpClient.Send(WithBase64Body(myMail));

                backupMail.DeliveryNotificationOptions = DeliveryNotificationOptions.OnSuccess;
                backupMail.Subject = "Payment Receipt - ACK";
                backupMail.IsBodyHtml = true;
                backupMail.Priority = MailPriority.High;
                smtpClient.Send(WithBase64Body(backupMail));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Mails an error report built from message, ex and the instance's errorDetails to a fixed
        /// developer address, then sends a copy to the backup mailbox. ex must not be null, because
        /// ex.Message is read before the later null checks. If the mail server fails, the catch
        /// passes that send error to the caller in place of the error being reported.
        /// </summary>
        public void SendEmailErrorMessage(string message, Exception ex)
        {
            try
            {
                StringBuilder body = new StringBuilder();
                body.Append("<table><tr><td><h2>Exception in application </h2></td></tr>" +
                                "<tr><td>Following is exception details.</br></td></tr>" +
                                "<tr><td></td></tr>" +
                               "<tr>" +
                               "    <td> Error Message:" + message + "</td>" +
                               "</tr>" +
                               "<tr>" +
                               "    <td>Exception details:" + (ex.Message != null ? ex.Message.ToString() : "") + "</td>" +
                               "</tr>" +
                               "<tr>" +
                               "    <td>Inner Exception Details:" + (ex.InnerException != null ? ex.InnerException.Message.ToString() : "") + "</td>" +
                               "</tr>" +
                           "</table>"
                               );

                SmtpClient smtpClient = new SmtpClient(AppSettings.smtp);
                smtpClient.Port = 25;
                smtpClient.Timeout = 100000;
                smtpClient.UseDefaultCredentials = false;
                smtpClient.EnableSsl = false;
                smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                smtpClient.Credentials = new NetworkCredential("webmaster@jalnonia.com", pass);
                MailAddress from = new MailAddress("MELVILIN@jalnonia.com");
                MailAddress to = new MailAddress("developer@mail.example");
                MailMessage myMail = new MailMessage(from, to);
                MailMessage backupMail = new MailMessage(from, new MailAddress("backupwebmaster@jalnonia.com"));

                myMail.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;
                // Body order: the public IP line, today's short date, the time of day, message, a
                // newline, errorDetails, then ex.Message. TimeOfDay.ToString gives hh:mm:ss with
                // seven fractional digits, as in 14:05:09.1234567. The newline is plain text
                // inside an HTML body, so it renders as a space.
                myMail.Body = "Following message has been sent from public IP address :" + Network.GetPublicIP() + "</br> Error Date:" + DateTime.Now.Date.ToShortDateString() + "</br> Error Time:" + DateTime.Now.TimeOfDay.ToString() + "</br>Message: " + message + "\n" + errorDetails + " More Details:" + (ex.Message != null ? ex.Message.ToString() : "");
                // Appends the inner exception's full ToString, which includes its type, message
                // and stack trace, right after ex.Message with no separator.
                if (ex != null && ex.InnerException != null)
                {
                    myMail.Body += ex.InnerException.ToString();
                }
                // Adds the stack trace after a line break. An exception that was created but never
                // thrown has a null StackTrace and skips this step.
                if (ex != null && ex.StackTrace != null)
                {
                    myMail.Body = myMail.Body + "</br>" + " Stack information:" + (ex != null ? ex.StackTrace.ToString() : null);
                }
                // Captured before the next line, so the backup carries message only where it
                // already appears in the body, without the trailing copy the main message gets.
                backupMail.Body = "Following message has been sent from public IP address :" + Network.GetPublicIP() + "</br>Receipient email : " + to.Address.ToString() + myMail.Body;
                // Appends message again at the end of the main body unless it equals "". A null
                // message is not equal to "", so it adds a bare line break.
                if (message != "") { myMail.Body = myMail.Body + "</br>" + message; }
                myMail.Subject = "Error Message ";
                myMail.IsBodyHtml = true;
                myMail.Priority = MailPriority.High;
                myMail.DeliveryNotificationOptions = DeliveryNotificationOptions.OnSuccess;
                // Sends the report and then the copy through one client. If the first Send fails,
                // the copy is skipped and the SMTP error reaches the caller.
                smtpClient.Send(WithBase64Body(myMail));

                backupMail.DeliveryNotificationOptions = DeliveryNotificationOptions.OnSuccess;
                backupMail.Subject = "Error Message - ACK";
                backupMail.IsBodyHtml = true;
                backupMail.Priority = MailPriority.High;
                smtpClient.Send(WithBase64Body(backupMail));
            }
            catch (Exception exEmail)
            {
                throw exEmail;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Mails payment details to the address in the row's email column, and sends the backup
        /// mailbox a copy stamped with date and time. The table shows the household name and the
        /// transaction ID under Event, Payment Date and Amount headings. dr must have HouseHoldName
        /// and email columns.
        /// </summary>
        public void SendEmailPaymentDetails(string TransactionID, DataRow dr)
        {
            try
            {
                StringBuilder body = new StringBuilder();
                // The Donation row has only the event and date cells, and the Total row has no
                // figure. TransactionID is inserted in bold as given, so null shows as empty text.
                body.Append("<table><tr><td><h2>" + dr["HouseHoldName"].ToString() + ",</h2></td></tr>" +
                                "<tr><td>Thank you for your payment to Riverside Community Society.</br></td></tr>" +
                                "<tr><td>"
                                + "<tr><td>Transaction ID : <b>" + TransactionID + "</b></td></tr>" +
                                "<table>" +
                          "    <tr>" +
                        "<td style='background-color: #C0C0C0; font-size: 20px; width:200px'>Event</td>" +
                        "         <td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:center'>Payment Date</td>" +
                        "        <td style='background-color: #C0C0C0; font-size: 20px;width:200px;text-align:right'>Amount</td>" +
                    "    </tr>" +
                    "    <tr>" +
                        "<td>Donation</td>" +
                        "        <td  style='text-align:center'>" + DateTime.Now.Date.ToShortDateString() + "</td>" +
                    "    </tr>" +
                    "        <tr>" +
                        "<td style='background-color: #C0C0C0;text-align:right'></td>" +
                        "            <td style='background-color: #C0C0C0;text-align:right;font-size: 20px'>Total</td>" +
                    "    </tr>" +

                          "</table>" +
                           "</td></tr>" +
                               "<tr>" +
                               "    <td></td>" +
                               "</tr>" +
                               "<tr><td></td>" +
                               "</tr></table>"
                               );
                SmtpClient smtpClient = new SmtpClient(AppSettings.smtp);
                smtpClient.Port = 25;
                smtpClient.Timeout = 100000;
                smtpClient.UseDefaultCredentials = false;
                smtpClient.EnableSsl = false;
                smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                smtpClient.Credentials = new NetworkCredential("webmaster@jalnonia.com", pass);
                MailAddress from = new MailAddress("MELVILIN@jalnonia.com");
                // The payer's address from the row. MailAddress throws ArgumentException for an
                // empty string and FormatException for a malformed one, before either message is
                // created.
                MailAddress to = new MailAddress(dr["email"].ToString());
                MailMessage myMail = new MailMessage(from, to);
                MailMessage backupMail = new MailMessage(from, new MailAddress("backupwebmaster@jalnonia.com"));
                myMail.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;
                myMail.Body = body.ToString();
                // The copy names the recipient and the current short date and time in the current
                // culture, followed by the same table. Nothing separates the address from the word
                // Date.
                backupMail.Body = "Following message has been sent from public IP address :" + Network.GetPublicIP() + "</br>Receipient email : " + to.Address.ToString() + "Date : " + DateTime.Now.Date.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + body.ToString();
                myMail.Subject = "Payment Detail";
                myMail.IsBodyHtml = true;
                myMail.Priority = MailPriority.High;
                myMail.DeliveryNotificationOptions = DeliveryNotificationOptions.OnSuccess;
                // Member's message first, then the copy; a failure in the first Send skips the
                // second.
                smtpClient.Send(WithBase64Body(myMail));

                backupMail.DeliveryNotificationOptions = DeliveryNotificationOptions.OnSuccess;
                backupMail.Subject = "Payment Detail- ACK";
                backupMail.IsBodyHtml = true;
                backupMail.Priority = MailPriority.High;
                smtpClient.Send(WithBase64Body(backupMail));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Resets a member's password. It generates a new one, stores its encrypted form for the
        /// member found by username, mails it to emailid, and sends the backup mailbox a copy with
        /// the password masked. The store happens before any mail is built. If a send then fails,
        /// the new password is already in place and the member may not have received it.
        /// </summary>
        public void SendEmailNewPassword(string firstname, string emailid, string username, string password)
        {
            Encryption enObj = new Encryption();

            try
            {
                // A reset: a new password is stored (encrypted as Login reads it) and mailed, never the old one.
                string newPassword;
                do
                {
                    // Guid "N" format is 32 hex digits without hyphens, and the first 10 become
                    // the password: a guid starting 3f2504e04f8911d3 gives 3f2504e04f. The loop
                    // draws again whenever Encrypt returns "GetNew", with no retry limit.
                    newPassword = Guid.NewGuid().ToString("N").Substring(0, 10);
                }
                while (enObj.Encrypt(newPassword, true) == "GetNew");
                connection c = new connection();
                // Finds the member by username through GetMemberInfoToResetPassword, with an empty
                // second argument, and takes the id of the first row. No matching row makes
                // Rows[0] throw IndexOutOfRangeException. A non-numeric id makes Convert.ToInt32
                // throw FormatException.
                c.MEMBER_ID = Convert.ToInt32(c.GetMemberInfoToResetPassword(username, "").Rows[0]["id"].ToString());
                // Encrypts newPassword again and stores the result. A false return stops the
                // method with an exception before any mail is built or sent.
                if (!c.UpdateMemberPassword(enObj.Encrypt(newPassword, true)))
                {
                    throw new Exception("The new password could not be stored for " + username);
                }
                StringBuilder body = new StringBuilder();
                // firstname and username are inserted as given, and the mailed password is the
                // plain newPassword.
                body.Append("<table><tr><td><h2> Dear " + firstname + ",</h2></td></tr>" +
                                "<tr><td>" +
                                "<p>A request has been received to reset your Riverside Community Society account password .</p>" +
                                "<p>Below is your login details</p>" +
                                "<p><b>User name :</b> " + username + "</p>" +
                                "<p><b>Password :</b> " + newPassword + "</p>" +
                                "<p><a href='https://www.jalnonia.com/Login.aspx' target='_blank' >Click here</a>&nbsp;to login.</p>" +
                                "<p>&nbsp;</p>" +
                                "<p>Thank you,</p>" +
                                "<p>Riverside Community Society</p>" +
                                "</td>" +
                           "</tr></table>"
                               );

                SmtpClient smtpClient = new SmtpClient(AppSettings.smtp);
                smtpClient.Port = 25;
                smtpClient.Timeout = 100000;
                smtpClient.UseDefaultCredentials = false;
                smtpClient.EnableSsl = false;
                smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                smtpClient.Credentials = new NetworkCredential("webmaster@jalnonia.com", pass);
                MailAddress from = new MailAddress("MELVILIN@jalnonia.com");
                // emailid becomes the recipient. An empty or malformed address throws here, after
                // the new password has already been stored.
                MailAddress to = new MailAddress(emailid);
                MailMessage myMail = new MailMessage(from, to);
                MailMessage backupMail = new MailMessage(from, new MailAddress("backupwebmaster@jalnonia.com"));
                myMail.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;
                myMail.Body = body.ToString();
                // The copy shows the same body with every occurrence of the new password replaced
                // by eight asterisks. newPassword always has 10 characters here, so the Replace
                // branch is the one taken.
                backupMail.Body = "Following message has been sent from public IP address :" + Network.GetPublicIP() + "</br>Receipient email : " + to.Address.ToString() + (string.IsNullOrEmpty(newPassword) ? body.ToString() : body.ToString().Replace(newPassword, "********"));
                myMail.Subject = "Request to reset your password";
                myMail.IsBodyHtml = true;
                myMail.Priority = MailPriority.High;
                myMail.DeliveryNotificationOptions = DeliveryNotificationOptions.OnSuccess;
                // Main message first, then the masked copy; if the first Send fails, the copy is
                // skipped.
                smtpClient.Send(WithBase64Body(myMail));

                backupMail.DeliveryNotificationOptions = DeliveryNotificationOptions.OnSuccess;
                backupMail.Subject = "Request to reset your password - ACK";
                backupMail.IsBodyHtml = true;
                backupMail.Priority = MailPriority.High;
                smtpClient.Send(WithBase64Body(backupMail));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }
        }

        public void UpdateEmailDetails()
        {
        }

        #endregion
        #region Class

        #region CCInformation

        /// <summary>
        /// A nested bag of card and billing fields with public settable properties and no checks.
        /// SendEmailReceipt takes global::CCInformation, so an instance of this nested type cannot
        /// be passed to it.
        /// </summary>
        public class CCInformation
        {
            public string Name { get; set; }
            public string CardNumber { get; set; }
            public string Address { get; set; }
            public string City { get; set; }

            public string state { get; set; }
            public string expYear { get; set; }
            public string cvvno { get; set; }
            public string expMonth { get; set; }
            public string zipcode { get; set; }
        }

        #endregion



        #endregion
    }
}
