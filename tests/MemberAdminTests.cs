/*
 * Drives the member admin pages EmailVerification, UserManagement and MemberSearch through a
 * Browser, and checks their effects on memberinfo and memberinfo_request. Each test makes its own
 * members with Db.AddMember, where valid: false gives an inactive one, and finds them again by id.
 */
namespace Tests;

public class MemberAdminTests
{
    [Fact]
    public void EmailVerificationListsActiveAndInactiveMembers()
    {
        Db.AddMember("Verna");
        Db.AddMember("Ivor", valid: false);
        var page = new Browser().Get("EmailVerification.aspx");
        Assert.Equal(200, page.Status);
        // The grid must list both the active and the inactive member.
        var grid = page.Text("gvResult");
        Assert.Contains("Verna", grid);
        Assert.Contains("Ivor", grid);
    }

    [Fact]
    public void UserManagementSearchesAndSwitchesActiveStatus()
    {
        // Guid suffixes keep the names unique, so the list checks are not confused by members from
        // other tests.
        string umara = "Umara" + Guid.NewGuid().ToString("N")[..6], ulric = "Ulric" + Guid.NewGuid().ToString("N")[..6];
        int active = Db.AddMember(umara);
        int inactive = Db.AddMember(ulric, valid: false);
        var browser = new Browser();
        var page = browser.Get("UserManagement.aspx");

        // The default search lists only active members, and posting rbinactive switches it to the
        // inactive ones.
        page = browser.Post(page, "btnSearch");
        var list = page.Text("cbListMembers");
        Assert.Contains(umara, list);
        Assert.DoesNotContain(ulric, list);

        // The checkbox is located by its value, the member id, instead of by a fixed control id.
        page = browser.Post(page, "btnInactive", new() { [CheckBoxOf(page, active)] = "on" });
        Assert.Contains("Member inactive status update successfully.", page.Alerts);
        Assert.False(Convert.ToBoolean(Db.Scalar("SELECT is_valid FROM memberinfo WHERE id=@active", new { active })));

        page = browser.Post(page, "btnSearch", new() { ["rbinactive"] = "on" });
        Assert.Contains(ulric, page.Text("cbListMembers"));
        page = browser.Post(page, "btnActive", new() { [CheckBoxOf(page, inactive)] = "on" });
        Assert.True(Convert.ToBoolean(Db.Scalar("SELECT is_valid FROM memberinfo WHERE id=@inactive", new { inactive })));
    }

    /// <summary>The CheckBoxList item whose value is the member id.</summary>
    static string CheckBoxOf(Page page, int memberId)
    {
        // First throws when no checkbox carries the id as its value, which fails the test at that
        // point.
        return page.Doc.QuerySelectorAll("input[type=checkbox]").First(e => e.GetAttribute("value") == memberId.ToString()).Id;
    }

    [Fact]
    public void MemberSearchShowsTheMemberAndStoresARequest()
    {
        int id = Db.AddMember("Mira", fname2: "Manu");
        var browser = new Browser();
        // mnum carries the member id, encrypted and then escaped.
        var page = browser.Get("MemberSearch.aspx?mnum=" + Uri.EscapeDataString(Crypto.Encrypt(id.ToString())));
        Assert.Equal("Name: Mira and Manu Tester", page.Text("lblInformation"));
        Assert.Contains("@example.com", page.Text("lblIemail"));
        // The address and phone come from Db.AddMember's defaults, since the test passes none.
        Assert.Equal("Address: 12 Elm St Billerica MA 01821", page.Text("lblIAddress"));
        Assert.Equal("Phone Number: 555-010-0199", page.Text("lblPhoneNumber"));

        page = browser.Post(page, "btnRequest", new()
        {
            ["txtFullName"] = "Mira Tester", ["txtEmail"] = "mira.request@example.com", ["txtStreet"] = "3 Oak Rd",
            ["txtCity"] = "Lowell", ["ddlState"] = "MA", ["txtPostalCode"] = "01850", ["txtPhoneNumber"] = "555-010-0177",
            ["txtRequest"] = "new address"
        });
        Assert.EndsWith("/RequestResponse.aspx?result=true", page.Url);
        // The request's comments read "request by id <id>," followed by the typed text, e.g.
        // "request by id 42,new address".
        Assert.Equal(1L, Convert.ToInt64(Db.Scalar(
            "SELECT COUNT(*) FROM memberinfo_request WHERE email='mira.request@example.com' AND comments LIKE @c", new { c = $"request by id {id},new address" })));
    }

    [Theory]
    [InlineData("not-a-cipher")]
    [InlineData("999999")]
    public void MemberSearchOnUnknownOrBrokenNumberOffersTheRequest(string number)
    {
        // One case passes text that is no cipher and the other a valid cipher of an id no member
        // has, and both must give the not-available message.
        var mnum = number == "999999" ? Crypto.Encrypt(number) : number;
        var page = new Browser().Get("MemberSearch.aspx?mnum=" + Uri.EscapeDataString(mnum));
        Assert.StartsWith("Your detail is not available.", page.Text("lblInformation"));
    }
}
