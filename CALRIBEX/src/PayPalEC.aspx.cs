/*
 * Takes the amount stored in session "payment_amt" and passes it to
 * NVPAPICaller.ShortcutExpressCheckout, which fills token and retMsg by reference. On success the
 * token is kept in session "token" and the browser is sent to retMsg. On failure retMsg is used as
 * the query string of APIError.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;



using System.Xml.Serialization;

public partial class PayPalEC : Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        NVPAPICaller payPalCaller = new NVPAPICaller();
        string retMsg = "";
        string token = "";
        // If there is no amount in session, the call is skipped and the user goes to APIError.aspx
        // with ErrorCode=AmtMissing.
        if (HttpContext.Current.Session["payment_amt"] != null)
        {
            string amt = HttpContext.Current.Session["payment_amt"].ToString();

            bool ret = payPalCaller.ShortcutExpressCheckout(amt, ref token, ref retMsg);
            if (ret)
            {

                HttpContext.Current.Session["token"] = token;
                // Response.Redirect without false ends the response here, so no later code in this
                // request runs.
                Response.Redirect(retMsg);
            }
            else
            {
                Response.Redirect("APIError.aspx?" + retMsg);
            }
        }
        else
        {
            Response.Redirect("APIError.aspx?ErrorCode=AmtMissing");
           
        }


    }
}
