/*
 * Shows the outcome of an RSVP payment from the payment query value. For completed, declined or
 * zero-cost responses it also shows the receipt text saved under ~/Receipt. Page_Load works only
 * on the first request, takes the receipt key from session, and clears that session entry in its
 * finally block on every load, so a second load without a fresh entry ends in the catch. Each step
 * appends a short marker to a local trail, which is mailed with any exception through the BL error
 * mailer to show how far the load got. The pay-for-another button rebuilds an encrypted search
 * link from the same query values and redirects to it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;
using System.IO;
namespace SYNODOR
{
    public partial class PaymentResult : System.Web.UI.Page
    {
        protected Label lblResult;
        protected Label lblReceipt;
        protected Button btnPayforOther;
        /// <summary>
        /// Shared by both handlers for error mails; the button handler also appends to its
        /// ErrorDetails.
        /// </summary>
        public Logic.BL errormessage = new Logic.BL("PaymentResult.aspx");
        protected void Page_Load(object sender, EventArgs e)
        {
            // Breadcrumb trail: an error mail ending in " Before getting session" shows that the
            // session read was the step that failed.
            string err = ""; 
            try
            {
                if (!IsPostBack)
                {
                    err += " if start";
                    lblReceipt.Visible = false;
                    btnPayforOther.Visible = false;
                    btnPayforOther.Visible = false;
                    err += " Before getting session";
                    // A missing session entry throws here, and the catch then shows "Invalid
                    // request." and mails the trail.
                    string rsvpdetails = Session["rsvpdetails"].ToString();
                    err += " check for query string payment";
                    // With no payment value in the query the result label keeps its markup text
                    // and the receipt stays hidden.
                    if (Request.QueryString["payment"] != null)
                    {
                        if (Request.QueryString["payment"].ToString() == "new")
                        {
                            err += " payment=new";
                            lblResult.Text = "Your payment has been completed successfully.";
                            // The session value names the receipt file: a value of 42 maps to
                            // ~/Receipt/42.txt. A missing file throws from the FileStream
                            // constructor and lands in the catch.
                            string fname = Server.MapPath("~/Receipt/" + rsvpdetails + ".txt");
                            lblReceipt.Text = "";
                            err += " open file";
                            FileStream receipt = new FileStream(fname, FileMode.Open, FileAccess.Read);
                            err += " before using";
                            // Disposing the reader also closes the file stream passed to it.
                            // ReadLine strips line breaks, so lines are joined with nothing
                            // between them: "Total" and "$30" become "Total$30".
                            using (StreamReader receiptreader = new StreamReader(receipt, System.Text.Encoding.UTF8))
                            {
                                string buffer;
                                while ((buffer = receiptreader.ReadLine()) != null)
                                {
                                    lblReceipt.Text = lblReceipt.Text + buffer;
                                }
                            }
                            err += " after using";
                            lblReceipt.Visible = true;
                        }
                        else if(Request.QueryString["payment"].ToString() == "not")
                        {
                            err += " payment= not";
                            lblResult.Text = "Thank you for your responce.";
                            // Same receipt read as the "new" branch, differing only in the result
                            // message.
                            string fname = Server.MapPath("~/Receipt/" + rsvpdetails + ".txt");
                            lblReceipt.Text = "";
                            FileStream receipt = new FileStream(fname, FileMode.Open, FileAccess.Read);
                            err += " before using";
                            using (StreamReader receiptreader = new StreamReader(receipt, System.Text.Encoding.UTF8))
                            {
                                err += " inside using";
                                string buffer;
                                while ((buffer = receiptreader.ReadLine()) != null)
                                {
                                    lblReceipt.Text = lblReceipt.Text + buffer;
                                }
                            }
                            err += " after using";
                            lblReceipt.Visible = true;
                        }
                        else if (Request.QueryString["payment"].ToString() == "zero")
                        {
                            err += " payment=zero";
                            lblResult.Text = "Thank you for your responce.";
                            string fname = Server.MapPath("~/Receipt/" + rsvpdetails + ".txt");
                            lblReceipt.Text = "";
                            FileStream receipt = new FileStream(fname, FileMode.Open, FileAccess.Read);
                            using (StreamReader receiptreader = new StreamReader(receipt, System.Text.Encoding.UTF8))
                            {
                                err += " inside using";
                                string buffer;
                                while ((buffer = receiptreader.ReadLine()) != null)
                                {
                                    lblReceipt.Text = lblReceipt.Text + buffer;
                                }
                            }
                            lblReceipt.Visible = true;
                        }
                        else if (Request.QueryString["payment"].ToString() == "error")
                        {
                            err += " payment=error";
                            // The error and paid branches set only the message; the receipt label
                            // stays hidden.
                            lblResult.Text = "There was some error in processing your transaction, Contact administrator.";
                        }
                        else  if (Request.QueryString["payment"].ToString() == "paid")
                        {
                            err += " payment=paid";
                            lblResult.Text = "This transaction is already paid.";
                        }
                        else if (Request.QueryString["payment"].ToString() == "XWruibfg67d8f923s5lydjflsd")
                        {
                            // Reached only for one fixed token value; the label asks the user to
                            // open the emailed link.
                            err += " payment=somenumber";
                            lblResult.Text = "Please open link from email.";
                        }
                        else
                        {
                            // Any other payment value, including an empty one, is treated as
                            // invalid.
                            err += " else just invalid request";
                            lblResult.Text = "Invalid request.";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                lblResult.Text = "Invalid request.";
                // Convert.ToString keeps a missing payment value from throwing inside the catch
                // itself.
                errormessage.SendEmailErrorMessage("PaymentResult.aspx_New_Request:" + Convert.ToString(Request.QueryString["payment"])+" "+err, ex);
            }
            finally
            {
                // Runs on every load, postbacks included, so each receipt key is read once.
                Session["rsvpdetails"] = null;
            }
        }
        /// <summary>
        /// Streams a file to the client as a download: the relative path is mapped to disk, the
        /// header names the file by its last path segment, and the content type is set to
        /// Application/pdf. Response.End ends the request by raising ThreadAbortException, which is
        /// swallowed here; any other exception reaches the caller.
        /// </summary>
        public static void DownloadFile(HttpResponse response, string fileRelativePath)
        {
            try
            {
                string contentType = "";
                string fullPath = HttpContext.Current.Server.MapPath(fileRelativePath);
                if ("pdf" == "pdf")
                {
                    contentType = "Application/pdf";
                }

                response.ContentType = contentType;
                response.AppendHeader("content-disposition", "attachment; filename=" + new System.IO.FileInfo(fileRelativePath).Name);
                response.WriteFile(fullPath);
                response.End();
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
        }

        /// <summary>
        /// Decrypts the query values, taking rsvpdetails from the session when the query lacks it,
        /// and re-encrypts them into a search link whose num1 is always reset to an encrypted "0".
        /// </summary>
        protected void btnPayforOther_Click(object sender, EventArgs e)
        {
            try
            {
                Logic.Encryption EncryptOBJ = new Logic.Encryption();
                string strReq = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["req"].ToString()), true);
                string strNum = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num"].ToString()), true);
                string strNum0 = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);
                string rsvpdetails = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["rsvpdetails"] == null ? Session["rsvpdetails"].ToString() : Request.QueryString["rsvpdetails"].ToString()), true);
                string strNum1 = "";
                // num1 is optional; a missing or undecryptable value becomes "0".
                try
                {
                    strNum1 = EncryptOBJ.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num1"].ToString()), true);
                }
                catch (Exception)
                {
                    strNum1 = "0";
                }
                // Appends a long date and the decrypted values to the mailer's error details
                // before the redirect.
                errormessage.ErrorDetails = errormessage.ErrorDetails + " \n Date Time" + DateTime.Now.ToLongDateString() + " " + strReq + " " + strNum + " " + strNum0 + " " + rsvpdetails + " " + strNum1;
                string url = "http://events.example/search.aspx?req=" + HttpUtility.UrlEncode(EncryptOBJ.Encrypt(strReq, true)) + "&num=" + HttpUtility.UrlEncode(EncryptOBJ.Encrypt(strNum, true)) + "&num0=" + HttpUtility.UrlEncode(EncryptOBJ.Encrypt(strNum0, true)) + "&num1=" + HttpUtility.UrlEncode(EncryptOBJ.Encrypt("0", true)) + "&rsvpdetails=" + HttpUtility.UrlEncode(EncryptOBJ.Encrypt(rsvpdetails.ToString(), true));
                // Passing false lets the request finish without the abort exception, so a
                // successful redirect does not enter the catch below.
                Response.Redirect(url, false);
            }
            catch (Exception ex)
            {
                errormessage.SendEmailErrorMessage("Donation.aspx.btnPayforOther_Click", ex);
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Error", "alert('Error in searching user');", true);
            }
        }
    }
}
