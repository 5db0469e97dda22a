using System.Data;
using System.Net;
using MySqlConnector;

namespace Tests;

/// <summary>Picnic (RSVPPicnic.aspx), Navratri (Navratri.aspx) and donation (DonationAdmin.aspx) invitations, driven from their links.</summary>
public class EventRsvpTests
{
    /// <summary>A new member (roleid 1 for DonationAdmin links) with an invitation of the type, made as the site makes it.</summary>
    public static (int Member, string Link, int RsvpId) Invite(string fname, int type, string page, string state = "MA", int roleid = 2)
    {
        // The random four-digit suffix keeps first names apart between runs and parallel tests,
        // e.g. "Pia4821". The member's state decides the Picnic price through PerAdult.
        int id = Db.AddMember(fname + Random.Shared.Next(1000, 9999), state: state, roleid: roleid);
        // key is the invitation's rsvpid, which the tests later read back through SiteLinks.Row.
        var (link, key) = SiteLinks.Invite(id, type, page);
        return (id, link, key);
    }

    /// <summary>Per adult: Picnic 20 for a member in MA (0 elsewhere) and Navratri 5, each 5 more past its due date.</summary>
    public static decimal PerAdult(string page, string state = "MA") => page == "navratri.aspx"
        ? 5 + (DateTime.Now.Date >= new DateTime(2017, 3, 15) ? 5 : 0)
        : (state == "MA" ? 20 : 0) + (DateTime.Now.Date > new DateTime(2025, 6, 28) ? 5 : 0);

    /// <summary>
    /// Runs once per event page: type 20 goes with the Picnic page and type 4 with Navratri, and
    /// each is the invitation type the link is made with.
    /// </summary>
    [Theory]
    [InlineData("rsvppicnic.aspx", 20)]
    [InlineData("navratri.aspx", 4)]
    public void SubmitIsDeclinedWhileUnpaidThenRecordsTheMaskedCardAndTransaction(string pageName, int type)
    {
        var (id, link, rsvpId) = Invite("Pia", type, pageName);
        // household is the name both labels show, and the labels are compared verbatim, including
        // the double space after the colon in lblPayingFor.
        string household = SiteLinks.Household(id);
        var browser = new Browser();
        var page = browser.Get(link);
        Assert.Equal("Welcome " + household, page.Text("lblWelcomeMember"));
        Assert.Equal("You are paying for :  " + household, page.Text("lblPayingFor"));

        // Each Choose is its own postback. Kids count toward lblTotalMembers (2 + 1 = 3) but add
        // nothing to the amount.
        page = browser.Choose(page, "ddlVegAdult", "2");
        page = browser.Choose(page, "ddlVegKid", "1");
        Assert.Equal("3", page.Text("lblTotalMembers"));
        // Only adults are priced, e.g. the Picnic in MA without the late fee gives 2 × 20 = 40.00.
        decimal adults = 2 * PerAdult(pageName);
        Assert.Equal(adults.ToString("0.00"), page.Text("lblTotalAmount"));
        // The donation is posted with cbDonate as the event target, and the total then includes
        // it, e.g. 40 + 100 = 140.00.
        page = browser.Post(page, fields: new() { ["cbDonate"] = "on", ["rb100"] = "on" }, eventTarget: "cbDonate");
        Assert.Equal((adults + 100).ToString("0.00"), page.Text("lblTotalAmount"));

        string card = SiteLinks.NewCard();
        page = browser.Post(page, "btnSubmit", SiteLinks.Billing(card));
        Assert.Contains("/" + pageName + "?", page.Url);
        Assert.Contains(SiteLinks.PaypalMessage("10752"), page.Alerts);
        // A declined submit leaves tx_date null in the row.
        Assert.Equal(DBNull.Value, SiteLinks.Row(rsvpId)["tx_date"]);

        Paypal.Pay(card);
        page = browser.Post(page, "btnSubmit", SiteLinks.Billing(card));
        Assert.Contains("/PaymentResult.aspx?", page.Url);
        Assert.Contains("payment=new", page.Url);
        var row = SiteLinks.Row(rsvpId);
        // Only the last four digits are kept and the rest is masked, and the full number must not
        // appear anywhere in the page's HTML.
        Assert.Equal("XXXX-XXXX-XXXX-" + card[^4..], row["card_no"]);
        // totalamount holds adults plus donation, while donation holds the donation alone.
        Assert.Equal(adults + 100, row["totalamount"]);
        Assert.Equal(100m, row["donation"]);
        Assert.Equal(2, row["veg_adult"]);
        string tx = row["transactionid"].ToString();
        Assert.NotEmpty(tx);
        Assert.Contains("Transaction ID - " + tx, page.Text("lblReceipt"));
        Assert.Contains("XXXX-XXXX-XXXX-" + card[^4..], page.Text("lblReceipt"));
        Assert.DoesNotContain(card, page.Html);

        // a link without num1 pays as well
        var (link2, rsvpId2) = SiteLinks.Invite(id, type, pageName);
        // A second invitation for the same member, opened through a link without num1, must still
        // pay and record a transaction id.
        page = browser.Choose(browser.Get(SiteLinks.WithoutNum1(link2)), "ddlVegAdult", "1");
        page = browser.Post(page, fields: new() { ["cbDonate"] = "on", ["rb50"] = "on" }, eventTarget: "cbDonate");
        page = browser.Post(page, "btnSubmit", SiteLinks.Billing(card));
        Assert.Contains("payment=new", page.Url);
        Assert.NotEqual("", SiteLinks.Row(rsvpId2)["transactionid"].ToString());
    }

    [Theory]
    [InlineData("rsvppicnic.aspx", 20)]
    [InlineData("navratri.aspx", 4)]
    public void NotAttendingRecordsWritesTheReceiptMailsAndShowsIt(string pageName, int type)
    {
        var (id, link, rsvpId) = Invite("Nia", type, pageName);
        var browser = new Browser();
        var page = browser.Get(link);
        // The checkbox is ticked by its own postback before btnNotAttending is posted with the
        // comment.
        page = browser.Tick(page, "cbNoAttendie");
        page = browser.Post(page, "btnNotAttending", new() { ["txtcomments"] = "away" });

        Assert.Contains("/PaymentResult.aspx?", page.Url);
        Assert.Contains("payment=zero", page.Url);
        // The label is compared as the site spells it, including "responce".
        Assert.Equal("Thank you for your responce.", page.Text("lblResult"));
        Assert.Contains("Thank you for your response, we will miss you.", page.Text("lblReceipt"));
        var row = SiteLinks.Row(rsvpId);
        Assert.NotEqual(DBNull.Value, row["tx_date"]);
        Assert.Equal(0m, row["totalamount"]);
        // The typed comment is stored with "return" in front, so "away" becomes "returnaway".
        Assert.Equal("returnaway", row["comments"]);
        // The receipt is written to Receipt/<rsvpid>.txt under the web root.
        Assert.True(File.Exists(Path.Combine(Env.WebRoot, "Receipt", rsvpId + ".txt")));
        Assert.True(SiteLinks.ReceiptMailed(SiteLinks.Household(id)));

        // a link without num1 is answered as well
        var (link2, rsvpId2) = SiteLinks.Invite(id, type, pageName);
        // The same answer through a link without num1, posted here with no comment, still sets
        // tx_date.
        page = browser.Post(browser.Tick(browser.Get(SiteLinks.WithoutNum1(link2)), "cbNoAttendie"), "btnNotAttending");
        Assert.Contains("payment=zero", page.Url);
        Assert.NotEqual(DBNull.Value, SiteLinks.Row(rsvpId2)["tx_date"]);
    }

    [Theory]
    [InlineData("rsvppicnic.aspx", 20)]
    [InlineData("navratri.aspx", 4)]
    public void ZeroAmountRecordsWithoutCallingPaypal(string pageName, int type)
    {
        // Kids only: nothing to pay. The card is not switched to pay, so a call to PayPal would decline.
        var (_, link, rsvpId) = Invite("Zia", type, pageName);
        var browser = new Browser();
        var page = browser.Get(link);
        page = browser.Choose(page, "ddlVegKid", "2");
        page = browser.Post(page, "btnSubmit", SiteLinks.Billing(SiteLinks.NewCard()));

        // Reaching payment=new with an unregistered card shows that no decline happened.
        Assert.Contains("payment=new", page.Url);
        var row = SiteLinks.Row(rsvpId);
        Assert.NotEqual(DBNull.Value, row["tx_date"]);
        Assert.Equal(0m, row["totalamount"]);
        // With nothing charged, card_no holds a fixed mask ending 0000 instead of the typed card,
        // and the receipt shows ZeroAmount where a transaction id would be.
        Assert.Equal("XXXX-XXXX-XXXX-0000", row["card_no"]);
        Assert.Equal(2, row["veg_child"]);
        // rsvp_type keeps the invitation type the link was made with, 20 or 4.
        Assert.Equal(type, row["rsvp_type"]);
        Assert.Contains("Transaction ID - ZeroAmount", page.Text("lblReceipt"));
    }

    /// <summary>
    /// Covers the two fixed buttons and a typed amount, where 75.25 checks that cents survive into
    /// totalamount and donation.
    /// </summary>
    [Theory]
    [InlineData("rb50", null, 50)]
    [InlineData("rb100", null, 100)]
    [InlineData("rbother", "75.25", 75.25)]
    public void DonationPaysTheChosenAmountAndTheLinkThenSaysPaid(string choice, string other, decimal amount)
    {
        // A donation invitation is type 2, made for a member with roleid 1.
        var (id, link, rsvpId) = Invite("Dana", 2, "DonationAdmin.aspx", roleid: 1);
        var browser = new Browser();
        var page = browser.Get(link);
        // A second browser opens the same link before the payment, so that it can later post as a
        // stale tab.
        var secondTab = new Browser();
        var opened = secondTab.Get(link);
        Assert.Equal("Welcome " + SiteLinks.Household(id), page.Text("lblWelcomeMember"));
        // The billing state starts as the member's own, MA by Invite's default.
        Assert.Equal("MA", page.Value("ddlState"));
        string card = SiteLinks.NewCard();
        Paypal.Pay(card);
        var fields = SiteLinks.Billing(card);
        fields[choice] = "on";
        if (other != null) fields["txtOtherAmount"] = other;
        fields["txtStreet"] = "7 Pine Rd"; // the billing address as edited, not the member's
        page = browser.Post(page, "btnSubmit", fields);

        Assert.Contains("/PaymentResult.aspx?", page.Url);
        Assert.Contains("payment=new", page.Url);
        var row = SiteLinks.Row(rsvpId);
        Assert.Equal(amount, row["totalamount"]);
        Assert.Equal(amount, row["donation"]);
        Assert.Equal("Success", row["tx_status"]);
        Assert.Equal("XXXX-XXXX-XXXX-" + card[^4..], row["card_no"]);
        Assert.NotEmpty(row["transactionid"].ToString());
        // The receipt mail must carry the household name and the edited street, which shows the
        // posted billing fields reach it rather than the member's stored address.
        Assert.Contains(Mail.To("MELVILIN@jalnonia.com"), m => m.Subject == "Payment Receipt"
            && (m.HtmlBody ?? "").Contains(SiteLinks.Household(id)) && m.HtmlBody.Contains("7 Pine Rd"));

        // Once the donation is paid, a later visit to the link redirects straight to PaymentResult
        // with payment=paid.
        page = new Browser().Get(link);
        Assert.EndsWith("/PaymentResult.aspx?payment=paid", page.Url);
        // Donate posted from a page opened before the payment charges nothing more.
        Assert.EndsWith("/PaymentResult.aspx?payment=paid", secondTab.Post(opened, "btnSubmit", fields).Url);
        // Exactly one answered row for the member shows that the stale post recorded nothing more.
        Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM rsvpdiwali WHERE member_id=@id AND tx_date IS NOT NULL", new { id })));
    }

    [Fact]
    public void ZeroDonationIsRecorded()
    {
        var (_, link, rsvpId) = Invite("Zeno", 2, "DonationAdmin.aspx", roleid: 1);
        var browser = new Browser();
        var page = browser.Get(link);
        // Zero donation uses its own checkbox, CheckBox1, and btnZeroDonation, and unlike not
        // attending on the event pages the comment is stored exactly as typed.
        page = browser.Tick(page, "CheckBox1");
        page = browser.Post(page, "btnZeroDonation", new() { ["txtcomments"] = "next year" });

        Assert.Contains("/PaymentResult.aspx?", page.Url);
        Assert.Contains("payment=zero", page.Url);
        var row = SiteLinks.Row(rsvpId);
        Assert.NotEqual(DBNull.Value, row["tx_date"]);
        Assert.Equal(0m, row["totalamount"]);
        Assert.Equal("next year", row["comments"]);
    }

    [Fact]
    public void DonationPayForOtherGoesToTheSearchLink()
    {
        var (id, link, rsvpId) = Invite("Otto", 2, "donationadmin.aspx", roleid: 1);
        var browser = new Browser();
        var page = browser.Post(browser.Get(link), "btnPayforOther");

        // btnPayforOther leads to search.aspx with the member id, 0 and the rsvpid, each encrypted
        // in num0, num1 and rsvpdetails. Decrypting each one checks both the order and the values.
        Assert.Contains("/search.aspx?", page.Url);
        var query = System.Web.HttpUtility.ParseQueryString(new Uri(page.Url).Query);
        Assert.Equal(id.ToString(), Crypto.Decrypt(query["num0"]));
        Assert.Equal("0", Crypto.Decrypt(query["num1"]));
        Assert.Equal(rsvpId.ToString(), Crypto.Decrypt(query["rsvpdetails"]));
    }
}
