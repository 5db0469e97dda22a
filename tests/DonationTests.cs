namespace Tests;

/// <summary>The rules the Picnic, Navratri and donation pages rest on: their amounts and their decline and error paths.</summary>
public class DonationTests
{
    [Theory]
    [InlineData("rsvppicnic.aspx", 20, "MA", 2, null, false)]
    [InlineData("rsvppicnic.aspx", 20, "NH", 2, null, false)]   // outside MA only the late fee
    [InlineData("navratri.aspx", 4, "NH", 2, null, false)]      // Navratri charges every state alike
    [InlineData("rsvppicnic.aspx", 20, "MA", 1, "-20", false)]  // a negative other amount adds nothing
    [InlineData("navratri.aspx", 4, "MA", 1, "abc", false)]     // so does one that is no number
    [InlineData("rsvppicnic.aspx", 20, "MA", 2, null, true)]    // not attending charges no adult
    public void TotalIsPerAdultByStateAndDuePlusTheDonation(string pageName, int type, string state, int adults, string other, bool notAttending)
    {
        var (_, link, _) = EventRsvpTests.Invite("Amos", type, pageName, state);
        var browser = new Browser();
        var page = browser.Choose(browser.Get(link), "ddlVegAdult", adults.ToString());
        if (other != null)
            page = browser.Post(page, fields: new() { ["cbDonate"] = "on", ["rbother"] = "on", ["txtOtherAmount"] = other }, eventTarget: "cbDonate");
        if (notAttending)
            page = browser.Tick(page, "cbNoAttendie");
        decimal expected = notAttending ? 0 : adults * EventRsvpTests.PerAdult(pageName, state);
        Assert.Equal(expected.ToString("0.00"), page.Text("lblTotalAmount"));
    }

    [Fact]
    public void DonationIsDeclinedWhileUnpaidAndAnUnreadableAmountIsAnError()
    {
        var (_, link, rsvpId) = EventRsvpTests.Invite("Dora", 2, "DonationAdmin.aspx", roleid: 1);
        var browser = new Browser();
        var page = browser.Get(link);
        var fields = SiteLinks.Billing(SiteLinks.NewCard());
        fields["rb50"] = "on";
        page = browser.Post(page, "btnSubmit", fields);
        Assert.Contains("/DonationAdmin.aspx?", page.Url);
        Assert.Contains(SiteLinks.PaypalMessage("10752"), page.Alerts);

        fields.Remove("rb50");
        fields["rbother"] = "on";
        fields["txtOtherAmount"] = "fifty";
        page = browser.Post(page, "btnSubmit", fields);
        Assert.Contains("Error in processing payment Contact administrator", page.Alerts);
        Assert.Equal(DBNull.Value, SiteLinks.Row(rsvpId)["tx_date"]);
    }
}
