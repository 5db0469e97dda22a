using System.Xml.Linq;
using AngleSharp.Html.Dom;

namespace Tests;

public class ScreensTests
{
    [Theory]
    [InlineData("SoapPayment.aspx")]
    [InlineData("WebApplication1/Default.aspx")]
    public void PaymentFormListsUsStatesAndCanadianProvincesAndShowsTheClientAddress(string path)
    {
        var page = new Browser().Get(path);
        var options = ((IHtmlSelectElement)page.Control("cmbStates")).Options.Select(o => (o.Value, o.Text)).ToList();
        var line = ("", "------------");
        var expected = new List<(string, string)> { ("", "USA"), line };
        expected.AddRange(States("US"));
        expected.AddRange(new[] { line, ("", "Canada"), line });
        expected.AddRange(States("CA"));
        Assert.Equal(expected, options);
        Assert.Equal("127.0.0.1", page.Text("Malay"));
    }

    static IEnumerable<(string, string)> States(string country)
    {
        return XDocument.Load(Path.Combine(Env.WebRoot, "App_Data/States", country + ".xml")).Root.Elements("state")
            .Select(s => ((string)s.Attribute("code"), (string)s.Attribute("name")));
    }

    [Fact]
    public void PayPalExpressCheckoutWithoutAnAmountGoesToTheErrorPage()
    {
        var page = new Browser().Get("PayPalEC.aspx");
        Assert.EndsWith("/APIError.aspx?ErrorCode=AmtMissing", page.Url);
        Assert.Equal(200, page.Status);
        Assert.Contains("Error code: AmtMissing", page.BodyText);
    }

    [Fact]
    public void ReceiptFormatWritesTheClientAddress()
    {
        var page = new Browser().Get("ReceiptFormat.aspx");
        Assert.StartsWith("127.0.0.1<", page.Html);
    }

    [Fact]
    public void WebForm4ShowsTheTwoEncryptedSamples()
    {
        var page = new Browser().Get("WebForm4.aspx");
        Assert.Equal(Crypto.Encrypt("inbox") + "--" + Crypto.Encrypt("junk"), page.Text("Label1"));
    }

    [Theory]
    [InlineData("BootStrapTest.aspx")]
    [InlineData("CVVCode.aspx")]
    [InlineData("ContactUs.aspx")]
    [InlineData("Default_Navratri.aspx")]
    [InlineData("DemoContactUs.aspx")]
    [InlineData("DemoDefault.aspx")]
    [InlineData("ErrorPage.aspx")]
    [InlineData("InvitationManagement.aspx")]
    [InlineData("PasswordResetLinkSent.aspx")]
    [InlineData("SendContactEmail.aspx")]
    [InlineData("UserNotofication.aspx")]
    [InlineData("websitetest.aspx")]
    [InlineData("Demo/About_US.aspx")]
    [InlineData("Demo/Announcement.aspx")]
    [InlineData("Demo/ContactUS.aspx")]
    [InlineData("Demo/Default.aspx")]
    [InlineData("Demo/Gallery.aspx")]
    [InlineData("AboutUs.aspx")]
    [InlineData("Receipt.aspx")]
    [InlineData("Security.aspx")]
    [InlineData("WebForm2.aspx")]
    public void PageWithoutWorkOpens(string path)
    {
        Assert.Equal(200, new Browser().Get(path).Status);
    }
}
