// Stand-in for PayPal's NVP API (https://api-3t.paypal.com/nvp), which can't be reached here.
// POST /nvp takes the form body the site sends:
//   METHOD=DoDirectPayment answers unpaid (a decline, error code 10752) unless a test has called
//   POST /pay?acct=<card number> for that card; then it answers Success with the AMT sent and a
//   new TRANSACTIONID.
//   METHOD=SetExpressCheckout answers Success with a new TOKEN.
// Usage: dotnet PaypalNvp.dll [prefix], default http://127.0.0.1:8091/
using System.Collections.Concurrent;
using System.Net;
using System.Text;

var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8091/";
var paying = new ConcurrentDictionary<string, bool>();
var listener = new HttpListener();
listener.Prefixes.Add(prefix);
listener.Start();
Console.WriteLine("PayPal NVP stand-in on " + prefix);

while (true)
{
    var context = listener.GetContext();
    string answer;
    try
    {
        answer = Handle(context.Request);
    }
    catch (Exception ex)
    {
        context.Response.StatusCode = 400;
        answer = ex.Message;
    }
    var bytes = Encoding.UTF8.GetBytes(answer);
    context.Response.ContentType = "text/plain";
    context.Response.OutputStream.Write(bytes);
    context.Response.Close();
}

string Handle(HttpListenerRequest request)
{
    if (request.Url.AbsolutePath == "/pay")
    {
        paying[request.QueryString["acct"]] = true;
        return "OK";
    }
    var body = new StreamReader(request.InputStream).ReadToEnd();
    var fields = new Dictionary<string, string>();
    foreach (var pair in body.Split('&'))
    {
        var at = pair.IndexOf('=');
        if (at > 0) fields[pair[..at]] = WebUtility.UrlDecode(pair[(at + 1)..]);
    }
    fields.TryGetValue("METHOD", out var method);
    string Id() => Guid.NewGuid().ToString("N")[..17].ToUpperInvariant();
    switch (method)
    {
        case "SetExpressCheckout":
            return "TOKEN=EC-" + Id() + "&ACK=Success";
        case "DoDirectPayment":
            fields.TryGetValue("ACCT", out var acct);
            if (acct != null && paying.ContainsKey(acct))
                return "ACK=Success&AMT=" + fields.GetValueOrDefault("AMT") + "&CURRENCYCODE=USD&TRANSACTIONID=" + Id();
            return "ACK=Failure&L_ERRORCODE0=10752&L_SHORTMESSAGE0=Processor%20Decline"
                + "&L_LONGMESSAGE0=This%20transaction%20cannot%20be%20processed.";
        default:
            return "ACK=Failure&L_ERRORCODE0=81002&L_SHORTMESSAGE0=Unspecified%20Method"
                + "&L_LONGMESSAGE0=Method%20Specified%20is%20not%20Supported";
    }
}
