/*
 * Checks the login gate and the processingemails.aspx verification links, reusing the
 * MemberPagesTests helpers through the static using.
 */
using static Tests.MemberPagesTests;

namespace Tests;

public class LoginTests
{
    [Theory]
    [InlineData("Notification.aspx")]
    [InlineData("NotificationUser.aspx")]
    [InlineData("profiel.aspx")]
    public void MemberPagesSendAVisitorWithoutLoginToLogin(string path)
    {
        // A fresh browser with no login must end on Login.aspx for each member page.
        Assert.EndsWith("/Login.aspx", new Browser().Get(path).Url);
    }

    [Theory]
    [InlineData(true, "Enter valid username and password.")]
    [InlineData(false, "The user name you entered does not exist, You may have to correct information or contact administrator.")]
    public void LoginRefusesAWrongPasswordOrAnUnknownName(bool known, string alert)
    {
        // When known is true, the member exists with a different password, so the two alerts
        // separate a wrong password from an unknown name.
        string user = Unique("olga");
        if (known) Db.AddMember("Olga", username: user, password: "right-pw");
        var page = Login(new Browser(), user, "wrong-pw");
        Assert.EndsWith("/Login.aspx", page.Url);
        // Exactly one alert must appear, compared as the whole array.
        Assert.Equal(new[] { alert }, page.Alerts);
    }

    [Fact]
    public void SendEmailToAMemberWithoutAPendingLinkReportsTheError()
    {
        int id = Db.AddMember("Edda");
        // The member has no invitation link yet, so the send reports an error and no mail reaches
        // them.
        Assert.Contains("Error in sending email.", Invite("btnSendEmail", "13", id).Alerts);
        Assert.Empty(Mail.To(EmailOf(id)));
    }

    /// <summary>
    /// Each parameter is encrypted and then escaped. The member string fills both num0 and num1,
    /// and folder picks inbox or junk.
    /// </summary>
    static string VerificationLink(string member, string folder) =>
        "processingemails.aspx?req=" + Q(member) + "&num=" + Q("1") + "&num0=" + Q(member) + "&num1=" + Q(member)
        + "&rsvpdetails=" + Q("1") + "&folder=" + Q(folder);

    static string Q(string value) => Uri.EscapeDataString(Crypto.Encrypt(value));

    [Fact]
    public void JunkFolderLinkMarksSpamAndAsksToSaveOurAddress()
    {
        int id = Db.AddMember("Jana");
        var page = new Browser().Get(VerificationLink(id.ToString(), "junk"));
        Assert.EndsWith("Please save our email id in to your contact list and allow our email to deliver in to your inbox.", page.Text("lblStatusUpdate"));
        // The junk folder clears is_inbox and sets is_spam.
        var row = Db.Rows("SELECT is_inbox, is_spam FROM memberinfo WHERE id=@id", new { id })[0];
        Assert.False(Convert.ToBoolean(row["is_inbox"]));
        Assert.True(Convert.ToBoolean(row["is_spam"]));
    }

    [Fact]
    public void BrokenVerificationLinkMailsTheErrorAndRedirects()
    {
        string marker;
        do marker = Unique("broken"); while (Crypto.Encrypt(marker).Contains('+')); // the site's links never hold a '+'
        var page = new Browser().Get(VerificationLink(marker, "inbox"));
        Assert.Contains("/NotAuthorized.aspx?result=error&num0=", page.Url);
        // The mail to the developer address must contain the marker, which ties it to this
        // request.
        Assert.Contains(Mail.To("developer@mail.example"), m => m.HtmlBody.Contains(marker));
    }
}
