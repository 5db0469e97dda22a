namespace Tests;

/// <summary>The rules the Diwali page rests on: its amounts, the decline path and card masking.</summary>
public class RsvpRulesTests
{
    [Fact]
    public void DiwaliAmountRules()
    {
        var browser = new Browser();
        // A member outside MA pays no 25 per adult: only the 5 per adult past the due date, and the donation.
        decimal late = SiteLinks.DiwaliPerAdult - 25;
        int outside = SiteLinks.Member("Omkar", state: "NH");
        var page = browser.Get(SiteLinks.InviteDiwali(outside).Link);
        page = browser.Choose(page, "ddlVegAdult", "3");
        Assert.Equal((3 * late).ToString("0.00"), page.Text("lblTotalAmount"));
        page = browser.Tick(page, "cbDonate");
        page = browser.Tick(page, "rb50");
        Assert.Equal((3 * late + 50).ToString("0.00"), page.Text("lblTotalAmount"));

        // In MA: 25 per adult (30 past the 09/18/2025 due date), kids free; not attending drops the adults;
        // a negative or unreadable other amount adds nothing.
        int member = SiteLinks.Member("Meera");
        page = browser.Get(SiteLinks.InviteDiwali(member).Link);
        page = browser.Choose(page, "ddlNonVegAdult", "2");
        page = browser.Choose(page, "ddlVegKid", "4");
        Assert.Equal((2 * SiteLinks.DiwaliPerAdult).ToString("0.00"), page.Text("lblTotalAmount"));
        page = browser.Tick(page, "cbDonate");
        page = browser.Post(page, fields: new() { ["rbother"] = "on", ["txtOtherAmount"] = "-40" }, eventTarget: "txtOtherAmount");
        Assert.Equal((2 * SiteLinks.DiwaliPerAdult).ToString("0.00"), page.Text("lblTotalAmount"));
        page = browser.Post(page, fields: new() { ["txtOtherAmount"] = "abc" }, eventTarget: "txtOtherAmount");
        Assert.Equal((2 * SiteLinks.DiwaliPerAdult).ToString("0.00"), page.Text("lblTotalAmount"));
        page = browser.Tick(page, "rb100");
        page = browser.Tick(page, "cbNoAttendie");
        Assert.Equal("100.00", page.Text("lblTotalAmount"));
    }

    [Fact]
    public void DiwaliDeclineKeepsTheInvitationOpenAndTheSameFormPaysOnceTheCardPays()
    {
        int id = SiteLinks.Member("Kavya");
        var (link, rsvpId) = SiteLinks.InviteDiwali(id);
        link = SiteLinks.WithoutNum1(link); // num1 is optional
        string card = SiteLinks.NewCard();
        var browser = new Browser();
        var page = browser.Get(link);
        page = browser.Choose(page, "ddlVegAdult", "1");
        page = browser.Post(page, "btnSubmit", SiteLinks.Billing(card));
        Assert.Contains(SiteLinks.PaypalMessage("10752"), page.Alerts);
        Assert.Contains("Error code: 10752", page.Text("lblResult"));
        Assert.Equal(DBNull.Value, SiteLinks.Row(rsvpId)["tx_date"]);
        Assert.False(SiteLinks.ReceiptMailed(SiteLinks.Household(id)));
        Assert.False(File.Exists(Path.Combine(Env.WebRoot, "Receipt", rsvpId + ".txt")));

        Paypal.Pay(card);
        page = browser.Post(page, "btnSubmit", SiteLinks.Billing(card));
        Assert.Contains("payment=new", page.Url);
        Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM rsvpdiwali WHERE member_id=@id AND tx_date IS NOT NULL", new { id })));
        Assert.Equal(SiteLinks.DiwaliPerAdult, SiteLinks.Row(rsvpId)["totalamount"]);

        // opened again, the adult already paid for is not charged again
        page = browser.Choose(browser.Get(link), "ddlVegAdult", "2");
        Assert.Equal(SiteLinks.DiwaliPerAdult.ToString("0.00"), page.Text("lblTotalAmount"));
    }

    [Fact]
    public void CardNumbersAreKeptAndShownOnlyMasked()
    {
        int id = SiteLinks.Member("Mohan");
        var (link, rsvpId) = SiteLinks.InviteDiwali(id);
        string card = SiteLinks.NewCard();
        Paypal.Pay(card);
        var browser = new Browser();
        var page = browser.Get(link);
        page = browser.Choose(page, "ddlVegAdult", "1");
        page = browser.Post(page, "btnSubmit", SiteLinks.Billing(card));

        string masked = "XXXX-XXXX-XXXX-" + card[^4..];
        Assert.Equal(masked, SiteLinks.Row(rsvpId)["card_no"]);
        Assert.Contains(masked, page.Text("lblReceipt"));
        Assert.DoesNotContain(card, page.Html);
        var receipt = File.ReadAllText(Path.Combine(Env.WebRoot, "Receipt", rsvpId + ".txt"));
        Assert.Contains(masked, receipt);
        Assert.DoesNotContain(card, receipt);
        Assert.DoesNotContain(Db.Rows("SELECT * FROM rsvpdiwali WHERE member_id=@id", new { id }),
            row => row.Values.Any(v => v?.ToString().Contains(card) == true));
        Assert.DoesNotContain(Mail.To("MELVILIN@jalnonia.com"), m => (m.HtmlBody ?? "").Contains(card));
    }
}
