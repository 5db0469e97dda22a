// Stand-in for PayPal's Express Checkout sample class NVPAPICaller, which is not to be had.
// Only the member the site calls: ShortcutExpressCheckout posts SetExpressCheckout to
// Logic.Paypal.strNVPSandboxServer and hands back the token and the checkout address,
// or the error in retMsg as the query string of APIError.aspx.
using System;
using System.IO;
using System.Net;
using System.Web;

public class NVPAPICaller
{
    private const string CheckoutUrl = "https://www.paypal.com/cgi-bin/webscr?cmd=_express-checkout&token=";

    public bool ShortcutExpressCheckout(string amt, ref string token, ref string retMsg)
    {
        string post = Logic.Paypal.strCredentials + "&METHOD=SetExpressCheckout&VERSION=" + Logic.Paypal.strAPIVersion
            + "&PAYMENTREQUEST_0_AMT=" + HttpUtility.UrlEncode(amt) + "&PAYMENTREQUEST_0_CURRENCYCODE=USD"
            + "&PAYMENTREQUEST_0_PAYMENTACTION=Sale";
        var answer = HttpUtility.ParseQueryString(Post(post));
        if (answer["ACK"] == "Success" || answer["ACK"] == "SuccessWithWarning")
        {
            token = answer["TOKEN"];
            retMsg = CheckoutUrl + HttpUtility.UrlEncode(token);
            return true;
        }
        retMsg = "ErrorCode=" + HttpUtility.UrlEncode(answer["L_ERRORCODE0"]) + "&Desc=" + HttpUtility.UrlEncode(answer["L_SHORTMESSAGE0"])
            + "&Desc2=" + HttpUtility.UrlEncode(answer["L_LONGMESSAGE0"]);
        return false;
    }

    private static string Post(string body)
    {
        var request = (HttpWebRequest)WebRequest.Create(Logic.Paypal.strNVPSandboxServer);
        request.Method = "POST";
        request.ContentType = "application/x-www-form-urlencoded";
        using (var writer = new StreamWriter(request.GetRequestStream()))
            writer.Write(body);
        using (var response = request.GetResponse())
        using (var reader = new StreamReader(response.GetResponseStream()))
            return reader.ReadToEnd();
    }
}
