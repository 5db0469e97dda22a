/*
 * Drives the member-facing pages (login, notifications, profile and invitations) and holds helpers
 * that LoginTests reuses. Invite posts Invitation.aspx with checkboxes picked by each member's
 * email, and LinkOf then reads the newest link written to rsvpdiwali for that member and type. A
 * test can therefore send an invitation and then follow exactly what was written. Login and Click
 * are the only ways these tests move a session between pages.
 */
using System.Text.RegularExpressions;

namespace Tests;

/// <summary>Send all writes a link for every active member, so these run alone, after the parallel classes.</summary>
[CollectionDefinition("Member pages", DisableParallelization = true)]
public class MemberPagesCollection { }

[Collection("Member pages")]
public class MemberPagesTests
{
    /// <summary>
    /// Ten hex characters from a new Guid, e.g. "lena3f9a0c12de", keep user names apart between
    /// tests.
    /// </summary>
    internal static string Unique(string name) => name + Guid.NewGuid().ToString("N")[..10];

    internal static Page Login(Browser browser, string user, string password)
    {
        // Post needs the loaded page to post back from, so the login form is fetched first.
        var page = browser.Get("Login.aspx");
        return browser.Post(page, "btnLogin", new() { ["txtMember"] = user, ["txtPassword"] = password });
    }

    /// <summary>Clicks a LinkButton: posts back with the target its __doPostBack names.</summary>
    internal static Page Click(Browser browser, Page page, string linkButton)
    {
        // The target is the first __doPostBack argument in the href, e.g. "lbtnLogout" from
        // javascript:__doPostBack('lbtnLogout',''). It is empty when the href holds no such call.
        var target = Regex.Match(page.Control(linkButton).GetAttribute("href"), @"__doPostBack\('([^']*)'").Groups[1].Value;
        return browser.Post(page, fields: new() { ["__EVENTTARGET"] = target });
    }

    internal static string EmailOf(int id) => (string)Db.Scalar("SELECT email FROM memberinfo WHERE id=@id", new { id });

    /// <summary>
    /// Matches on value, which Invitation.aspx sets to the member's email.
    /// </summary>
    internal static string CheckBoxOf(Page page, string email) =>
        page.Doc.QuerySelectorAll("input[type=checkbox]").First(e => e.GetAttribute("value") == email).Id;

    /// <summary>
    /// Sorting by rsvpid descending makes this the latest invitation's link when a member has
    /// several of one type.
    /// </summary>
    internal static string LinkOf(int id, int type) =>
        (string)Db.Scalar("SELECT link FROM rsvpdiwali WHERE member_id=@id AND rsvp_type=@type ORDER BY rsvpid DESC LIMIT 1", new { id, type });

    /// <summary>Invitation.aspx: the given button with the type chosen and these members checked.</summary>
    internal static Page Invite(string button, string type, params int[] members)
    {
        // A fresh browser opens Invitation.aspx each time, with no login posted first.
        var admin = new Browser();
        var page = admin.Get("Invitation.aspx");
        // Only the members named get a checked box, and every other one is left out of the post.
        var fields = new Dictionary<string, string> { ["ddlInvitationType"] = type };
        foreach (int id in members) fields[CheckBoxOf(page, EmailOf(id))] = "on";
        return admin.Post(page, button, fields);
    }

    [Fact]
    public void MemberLogsInToTheirNotificationsAndLogsOut()
    {
        string user = Unique("lena");
        Db.AddMember("Lena", username: user, password: "pw-Lena1");
        var browser = new Browser();
        var page = Login(browser, user, "pw-Lena1");
        // A member with the default role lands on NotificationUser.aspx, while an admin with
        // roleid 1 lands on Notification.aspx.
        Assert.EndsWith("/NotificationUser.aspx", page.Url);
        Assert.Equal("Lena", page.Text("lblUser"));
        Assert.Equal("You have no pending task remaining.", page.Text("lblTask"));

        Click(browser, page, "lbtnLogout");
        // After logout the same browser can no longer open the member page and is sent back to
        // Login.
        Assert.EndsWith("/Login.aspx", browser.Get("NotificationUser.aspx").Url);
    }

    [Fact]
    public void AdminLandsOnNotificationWithTheirPendingDiwaliAndDonationLinks()
    {
        string user = Unique("ada");
        int id = Db.AddMember("Ada", roleid: 1, username: user, password: "pw-Ada1");
        // Two rows without tx_date, a type 1 Diwali RSVP and a type 2 donation, whose links the
        // admin page must show unchanged.
        Db.Exec(@"INSERT INTO rsvpdiwali (member_id, rsvp_type, event_id, link) VALUES
            (@id, 1, 1, 'https://jalnonia.com/rsvpadmin.aspx?req=a'), (@id, 2, 2, 'https://jalnonia.com/DonationAdmin.aspx?req=b')", new { id });
        var page = Login(new Browser(), user, "pw-Ada1");
        Assert.EndsWith("/Notification.aspx", page.Url);
        Assert.Equal("https://jalnonia.com/rsvpadmin.aspx?req=a", page.Control("hlRSVPDiwali").GetAttribute("href"));
        Assert.Equal("https://jalnonia.com/DonationAdmin.aspx?req=b", page.Control("hlDonation").GetAttribute("href"));
        // lblTask stays empty for the admin even with these links pending.
        Assert.Equal("", page.Text("lblTask"));
    }

    [Fact]
    public void ProfileShowsTheHouseholdAndChangesThePassword()
    {
        string user = Unique("pia");
        int id = Db.AddMember("Pia", fname2: "Paul", username: user, password: "old-pw1");
        var browser = new Browser();
        Login(browser, user, "old-pw1");
        var page = browser.Get("profiel.aspx");
        Assert.Equal("Pia and Paul Tester", page.Text("lblHouseHoldName"));
        // \s+ accepts any run of spaces or line breaks between the address parts.
        Assert.Matches(@"^12 Elm St\s+Billerica\s+MA - 01821$", page.Text("lblAddress"));
        Assert.Equal(user, page.Text("lblUserName"));

        page = Click(browser, page, "lbtnChangePassword");
        page = browser.Post(page, "btnUpdate", new() { ["txtNewPassword"] = "new-pw2", ["txtConfirm"] = "new-pw2" });
        Assert.Contains("Your password has been updated successfully.", page.Alerts);
        // upid holds the password encrypted, and decrypting it must give the new one.
        Assert.Equal("new-pw2", Crypto.Decrypt((string)Db.Scalar("SELECT upid FROM memberinfo WHERE id=@id", new { id })));
        Assert.EndsWith("/NotificationUser.aspx", Login(new Browser(), user, "new-pw2").Url);
    }

    [Fact]
    public void SendInvitationPutsTheLinkOnTheMembersNotificationPage()
    {
        string user = Unique("nina");
        int id = Db.AddMember("Nina", username: user, password: "pw-Nina1");
        // The next invitation id's cipher holds a '+', so BL abandons that row and writes the link on another.
        int next = Convert.ToInt32(Db.Scalar("SELECT MAX(rsvpid) + 2 FROM rsvpdiwali"));
        while (!Crypto.Encrypt(next.ToString()).Contains('+')) next++;
        // Inserting rsvpid next-1 makes the following auto-increment id equal next, whose cipher
        // holds a '+', e.g. with MAX 40 the search starts at 42 and the filler row takes 41.
        Db.Exec("INSERT INTO rsvpdiwali (rsvpid, member_id, is_valid) VALUES (@rsvpid, @id, FALSE)", new { rsvpid = next - 1, id });
        // btnSendInvitaion keeps the page's own spelling.
        Assert.Contains("Email sent successfully.", Invite("btnSendInvitaion", "1", id).Alerts);
        string link = LinkOf(id, 1);
        // Type 1 links lead to rsvpdiwali.aspx.
        Assert.StartsWith("https://jalnonia.com/rsvpdiwali.aspx?req=", link);
        var browser = new Browser();
        Assert.Equal(link, Login(browser, user, "pw-Nina1").Control("hlRSVPDiwali").GetAttribute("href"));

        // Answered, the invitation is no longer pending, and the abandoned row is not listed in its place.
        browser.Post(browser.Tick(browser.Get(link), "cbNoAttendie"), "btnNotAttending");
        // Neither the answered invitation nor the abandoned row may count as a pending task.
        Assert.Equal("You have no pending task remaining.", browser.Get("NotificationUser.aspx").Text("lblTask"));
    }

    [Fact]
    public void SendAllWritesALinkForEveryListedMember()
    {
        int first = Db.AddMember("Sara"), second = Db.AddMember("Sami");
        // No member is checked here, and Send all still writes a type 6 link, leading to
        // processingemails.aspx, for each listed member.
        var page = Invite("btnSendAll", "6");
        Assert.Contains("Email sent successfully.", page.Alerts);
        Assert.Contains("processingemails.aspx?req=", LinkOf(first, 6));
        Assert.Contains("processingemails.aspx?req=", LinkOf(second, 6));
    }

    [Fact]
    public void SendEmailMailsTheMemberTheirEventLink()
    {
        int id = Db.AddMember("Esme");
        Invite("btnSendInvitaion", "1", id);
        string link = LinkOf(id, 1);
        Assert.Contains("Email sent successfully.", Invite("btnSendEmail", "1", id).Alerts);
        // Single also proves exactly one mail reached the member.
        var mail = Assert.Single(Mail.To(EmailOf(id)));
        // The subject is trimmed before it is compared.
        Assert.Equal("Invitation", mail.Subject.Trim());
        Assert.Contains(link, mail.HtmlBody);
    }

    [Fact]
    public void VerificationLinkFromAnInvitationConfirmsTheInbox()
    {
        int id = Db.AddMember("Ines", fname2: "Ivan");
        // A type 6 link is a verification link, and following it greets the household and marks
        // the inbox as confirmed.
        Invite("btnSendInvitaion", "6", id);
        var page = new Browser().Get(LinkOf(id, 6));
        Assert.Equal("Welcome Ines and Ivan Tester", page.Text("lblWelcomeMember"));
        Assert.StartsWith("Thank you for confirming your emails address.", page.Text("lblStatusUpdate"));
        var row = Db.Rows("SELECT is_inbox, is_spam FROM memberinfo WHERE id=@id", new { id })[0];
        Assert.True(Convert.ToBoolean(row["is_inbox"]));
        Assert.False(Convert.ToBoolean(row["is_spam"]));
    }
}
