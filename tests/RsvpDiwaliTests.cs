/*
 * Helpers that make invitation links as the site does, plus tests that follow those links through
 * the Diwali RSVP page, the older RSVP form, the member search and the payment result page.
 * SiteLinks.Invite writes the invitation row and its link through the stored procedures. A test
 * then opens the link in a Browser, changes counts with auto-postbacks (Choose, Tick) and submits.
 * It checks the page text, the rsvpdiwali row read by Row, the receipt file and the mail sent. A
 * card passed to Paypal.Pay before submitting goes through, while an untouched NewCard card is
 * declined.
 */
using System.Data;
using System.Net;
using AngleSharp.Html.Dom;
using MySqlConnector;

namespace Tests;

/// <summary>
/// Invitation links made as the site makes them: BL.SendEmailInvitation writes the invitation row through
/// insertLinkforInvitation (its id is the reference number), builds the link with the encrypted
/// req/num/num0/num1/rsvpdetails parameters and stores it through UpdateLinkforInvitation.
/// </summary>
public static class SiteLinks
{
    /// <summary>
    /// Encrypts and then URL-encodes, so the cipher text can sit in a query string; every link
    /// parameter is built this way.
    /// </summary>
    public static string E(string value) => WebUtility.UrlEncode(Crypto.Encrypt(value));

    /// <summary>The link without its optional num1 (whom the answer is for), which the pages read as member 0.</summary>
    public static string WithoutNum1(string link) => System.Text.RegularExpressions.Regex.Replace(link, "&num1=[^&]*", "");

    /// <summary>A new invitation of the type for the member; returns its link and reference number.</summary>
    public static (string Link, int RsvpId) Invite(int memberId, int type, string page)
    {
        // The member's reference number is read before any row is written; it becomes the num
        // parameter.
        var refno = Db.Scalar("SELECT refno FROM memberinfo WHERE id=@memberId", new { memberId }).ToString();
        using var c = Db.Open();
        int key;
        do // as BL does: a new row until the reference number's cipher has no '+' (Encryption.Encrypt's "GetNew")
        {
            // Each pass inserts a fresh invitation row with an empty link and takes its id from
            // the output parameter. The loop ends on the first id whose cipher has no '+', and
            // that row is the one the link is stored on.
            var insert = new MySqlCommand("insertLinkforInvitation", c) { CommandType = CommandType.StoredProcedure };
            insert.Parameters.AddWithValue("p_member_id", memberId);
            insert.Parameters.AddWithValue("p_link", "");
            insert.Parameters.AddWithValue("p_rsvp_type", type);
            insert.Parameters.Add(new MySqlParameter("p_rsvp_id", MySqlDbType.Int32) { Direction = ParameterDirection.Output });
            insert.ExecuteNonQuery();
            key = Convert.ToInt32(insert.Parameters["p_rsvp_id"].Value);
        } while (Crypto.Encrypt(key.ToString()).Contains('+'));
        // req, num0 and num1 all carry the member's id, num carries its reference number and
        // rsvpdetails the row id, each encrypted and encoded.
        string id = memberId.ToString();
        string link = "https://jalnonia.com/" + page + "?req=" + E(id) + "&num=" + E(refno) + "&num0=" + E(id)
            + "&num1=" + E(id) + "&rsvpdetails=" + E(key.ToString());
        // The link is written back onto the same row, named by member, type and row id.
        var update = new MySqlCommand("UpdateLinkforInvitation", c) { CommandType = CommandType.StoredProcedure };
        update.Parameters.AddWithValue("p_member_id", memberId);
        update.Parameters.AddWithValue("p_link", link);
        update.Parameters.AddWithValue("p_rsvp_type", type);
        update.Parameters.AddWithValue("p_rsvp_id", key);
        update.ExecuteNonQuery();
        return (link, key);
    }

    /// <summary>A member whose id and reference number the site can put in a link (Db.AddMember skips the others).</summary>
    public static int Member(string fname, string state = "MA", string fname2 = "") =>
        Db.AddMember(fname, state: state, fname2: fname2);

    /// <summary>A Diwali invitation as Invitation.aspx sends it (type 1) to rsvpdiwali.aspx; RSVPDiwali records answers as type 21.</summary>
    public static (string Link, int RsvpId) InviteDiwali(int memberId) => Invite(memberId, 1, "rsvpdiwali.aspx");

    /// <summary>
    /// Single throws unless exactly one row has the id, so reading a wrong id fails here.
    /// </summary>
    public static Dictionary<string, object> Row(int rsvpId) =>
        Db.Rows("SELECT * FROM rsvpdiwali WHERE rsvpid=@rsvpId", new { rsvpId }).Single();

    /// <summary>
    /// Builds the household name as the pages show it: " and " plus fname2 appear only when fname2
    /// is neither null nor empty. For example, A, B and C give "A and B C", while A, null and C
    /// give "A C".
    /// </summary>
    public static string Household(int memberId) =>
        Db.Scalar("SELECT CONCAT(fname, IF(IFNULL(fname2,'') <> '', ' and ', ''), IFNULL(fname2,''), ' ', lname) FROM memberinfo WHERE id=@memberId",
            new { memberId }).ToString();

    /// <summary>A card number no other test uses, so the PayPal stand-in's switch is this test's own.</summary>
    public static string NewCard() => "4" + Random.Shared.NextInt64(100_000_000_000_000, 999_999_999_999_999);

    /// <summary>The per-adult charge for a member in MA today: 25, and 5 more past the due date (09/18/2025).</summary>
    public static decimal DiwaliPerAdult => 25 + (DateTime.Now.Date > new DateTime(2025, 9, 18) ? 5 : 0);

    /// <summary>
    /// Billing fields for the card forms; only the card number varies between tests.
    /// </summary>
    public static Dictionary<string, string> Billing(string card) => new()
    {
        ["txtCardNumber"] = card, ["txtCVVNumber"] = "123", ["txtNameOnCard"] = "Card Holder",
        ["ddlCardType"] = "Visa", ["ddlExpirtMonth"] = "12", ["ddlExpirtYear"] = "2030",
        ["txtStreet"] = "12 Elm St", ["txtCity"] = "Billerica", ["ddlState"] = "MA", ["txtPostalCode"] = "01821",
        ["txtPhoneNumber"] = "555-010-0199"
    };

    /// <summary>Selects a count in an auto-postback list, as a person changing it does.</summary>
    public static Page Choose(this Browser browser, Page page, string list, string value) =>
        browser.Post(page, fields: new() { [list] = value }, eventTarget: list);

    /// <summary>Checks (or unchecks with null) an auto-postback box or radio.</summary>
    public static Page Tick(this Browser browser, Page page, string box, string on = "on") =>
        browser.Post(page, fields: new() { [box] = on }, eventTarget: box);

    /// <summary>The text Paypal.GetErrorMessageDeails (Logic/src/PayPal.cs) gives for an error code.</summary>
    public static string PaypalMessage(string code)
    {
        // Reads the site's PayPal source from the repository root, so expected decline messages
        // follow that file rather than copies kept in the tests.
        var source = File.ReadAllText(Path.Combine(Env.Root, "Logic/src/PayPal.cs"));
        // Matches a line of the form case CODE: return "...";, with the group taking the string
        // literal including escaped characters; Unescape then turns sequences such as \" back into
        // plain characters.
        var m = System.Text.RegularExpressions.Regex.Match(source, "case " + code + @": return ""((?:[^""\\]|\\.)*)"";");
        return System.Text.RegularExpressions.Regex.Unescape(m.Groups[1].Value);
    }

    /// <summary>
    /// True when any mail to the receipts address has the receipt subject and names the household
    /// in its HTML body; a missing body counts as empty.
    /// </summary>
    public static bool ReceiptMailed(string household) =>
        Mail.To("MELVILIN@jalnonia.com").Any(m => m.Subject == "Payment Receipt" && (m.HtmlBody ?? "").Contains(household));
}

public class RsvpDiwaliTests
{
    [Fact]
    public void DiwaliWelcomesTheHouseholdAndSaysWhomYouPayFor()
    {
        // A member with a second first name, so the welcome and paying-for labels show both names
        // joined by "and".
        int id = SiteLinks.Member("Dhruv", fname2: "Devi");
        var (link, _) = SiteLinks.InviteDiwali(id);
        var page = new Browser().Get(link);
        Assert.Equal(200, page.Status);
        Assert.Equal("Welcome Dhruv and Devi Tester", page.Text("lblWelcomeMember"));
        Assert.StartsWith("You are paying for :  Dhruv and Devi Tester", page.Text("lblPayingFor"));
        // No counts are chosen yet, so the amount starts at zero.
        Assert.Equal("0.00", page.Text("lblTotalAmount"));
    }

    [Fact]
    public void DiwaliCountsUpdateTotalsAndTheAmountWithTheDonation()
    {
        int id = SiteLinks.Member("Chandra");
        var browser = new Browser();
        var page = browser.Get(SiteLinks.InviteDiwali(id).Link);

        // Each Choose is a separate auto-postback, so the server recomputes the totals below after
        // every change.
        page = browser.Choose(page, "ddlVegAdult", "2");
        page = browser.Choose(page, "ddlNonVegAdult", "1");
        page = browser.Choose(page, "ddlNonVegKids", "3");
        // Veg is the 2 adults; non-veg is 1 adult plus 3 kids, making 4; 6 people in all.
        Assert.Equal("2", page.Text("lblTotalVeg"));
        Assert.Equal("4", page.Text("lblTotalNonVeg"));
        Assert.Equal("6", page.Text("lblTotalMembers"));
        // Only the 3 adults are charged; kids add to the head count but not to the amount.
        decimal adults = 3 * SiteLinks.DiwaliPerAdult;
        Assert.Equal(adults.ToString("0.00"), page.Text("lblTotalAmount"));

        page = browser.Tick(page, "cbDonate");
        // A count changed after ticking cbDonate, but before a donation amount is picked, must
        // still update the totals: 6 + 1 = 7.
        page = browser.Choose(page, "ddlVegKid", "1"); // a count changed while no donation is picked yet
        Assert.Equal("7", page.Text("lblTotalMembers"));
        page = browser.Tick(page, "rb100");
        // rb100 adds 100 to the adults' charge; at 30 per adult that is 90 + 100 = 190.00.
        Assert.Equal((adults + 100).ToString("0.00"), page.Text("lblTotalAmount"));
        // The other amount is posted together with its radio and raised as the text box's
        // postback, so 12.50 replaces the earlier 100.
        page = browser.Post(page, fields: new() { ["rbother"] = "on", ["txtOtherAmount"] = "12.50" }, eventTarget: "txtOtherAmount");
        Assert.Equal((adults + 12.50m).ToString("0.00"), page.Text("lblTotalAmount"));
    }

    [Fact]
    public void DiwaliNotAttendingRecordsWritesTheReceiptMailsAndShowsIt()
    {
        int id = SiteLinks.Member("Nalin");
        var (link, rsvpId) = SiteLinks.InviteDiwali(id);
        var browser = new Browser();
        var page = browser.Get(link);
        // Ticking cbNoAttendie posts back first; btnNotAttending then records the answer.
        page = browser.Tick(page, "cbNoAttendie");
        page = browser.Post(page, "btnNotAttending");

        Assert.Contains("/PaymentResult.aspx?", page.Url);
        Assert.Contains("payment=zero", page.Url);
        Assert.Equal("Thank you for your responce.", page.Text("lblResult"));
        Assert.Contains("Thank you for your response, we will miss you.", page.Text("lblReceipt"));
        var row = SiteLinks.Row(rsvpId);
        // The row is answered with a zero amount and a masked card ending 0000, the receipt is
        // written to Receipt/<row id>.txt under the web root, and a mail names the household.
        Assert.NotEqual(DBNull.Value, row["tx_date"]);
        Assert.Equal(0m, row["totalamount"]);
        Assert.Equal("XXXX-XXXX-XXXX-0000", row["card_no"]);
        Assert.True(File.Exists(Path.Combine(Env.WebRoot, "Receipt", rsvpId + ".txt")));
        Assert.True(SiteLinks.ReceiptMailed(SiteLinks.Household(id)));

        // a link without num1 is answered as well
        var (link2, rsvpId2) = SiteLinks.InviteDiwali(id);
        // The second invitation's link has num1 removed, which the pages read as member 0, and the
        // answer is still recorded.
        page = browser.Post(browser.Tick(browser.Get(SiteLinks.WithoutNum1(link2)), "cbNoAttendie"), "btnNotAttending");
        Assert.Contains("payment=zero", page.Url);
        Assert.NotEqual(DBNull.Value, SiteLinks.Row(rsvpId2)["tx_date"]);
    }

    [Fact]
    public void DiwaliSubmitWithAnUnpaidCardShowsTheDeclineAndRecordsNothing()
    {
        int id = SiteLinks.Member("Damini");
        var (link, rsvpId) = SiteLinks.InviteDiwali(id);
        var browser = new Browser();
        var page = browser.Get(link);
        page = browser.Choose(page, "ddlVegAdult", "2");
        // The card comes from NewCard without Paypal.Pay, so the payment is declined.
        page = browser.Post(page, "btnSubmit", SiteLinks.Billing(SiteLinks.NewCard()));

        Assert.Contains("/rsvpdiwali.aspx?", page.Url);
        // The page stays on rsvpdiwali.aspx and alerts the message that the site's PayPal code
        // gives for error 10752, read from that file.
        Assert.Contains(SiteLinks.PaypalMessage("10752"), page.Alerts);
        Assert.Equal(DBNull.Value, SiteLinks.Row(rsvpId)["tx_date"]);
        // No answered row exists for the member at all, not just on this invitation.
        Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM rsvpdiwali WHERE member_id=@id AND tx_date IS NOT NULL", new { id })));
    }

    [Fact]
    public void DiwaliSubmitPaidRecordsTheMaskedCardAndTransactionAndShowsTheReceipt()
    {
        int id = SiteLinks.Member("Parvati");
        var (link, rsvpId) = SiteLinks.InviteDiwali(id);
        string card = SiteLinks.NewCard();
        // Paypal.Pay is called for the card before submitting, so the payment goes through.
        Paypal.Pay(card);
        var browser = new Browser();
        var page = browser.Get(link);
        page = browser.Choose(page, "ddlVegAdult", "2");
        page = browser.Tick(page, "cbDonate");
        page = browser.Tick(page, "rb50");
        page = browser.Post(page, "btnSubmit", SiteLinks.Billing(card));

        Assert.Contains("/PaymentResult.aspx?", page.Url);
        Assert.Contains("payment=new", page.Url);
        Assert.Equal("Your payment has been completed successfully.", page.Text("lblResult"));
        var row = SiteLinks.Row(rsvpId);
        Assert.Equal("XXXX-XXXX-XXXX-" + card[^4..], row["card_no"]);
        string tx = row["transactionid"].ToString();
        Assert.False(string.IsNullOrEmpty(tx));
        // At 30 per adult: 2 × 30 + 50 = 110. The donation is included in the total and also kept
        // in its own column.
        Assert.Equal(2 * SiteLinks.DiwaliPerAdult + 50, row["totalamount"]);
        Assert.Equal(50m, row["donation"]);
        Assert.Equal(21, row["rsvp_type"]);
        Assert.Contains("Transaction ID - " + tx, page.Text("lblReceipt"));
        Assert.Contains("XXXX-XXXX-XXXX-" + card[^4..], page.Text("lblReceipt"));

        page = browser.Get(link);
        // Reopening the same link shows the paid total, with two decimals, at the end of the
        // paying-for label.
        Assert.EndsWith($"[Already paid amount is {row["totalamount"]:0.00}]", page.Text("lblPayingFor"));
    }

    [Fact]
    public void DiwaliZeroAmountRecordsWithoutCallingPaypal()
    {
        // Kids only: nothing to pay. The card is not switched to pay, so a call to PayPal would decline.
        int id = SiteLinks.Member("Zubin");
        var (link, rsvpId) = SiteLinks.InviteDiwali(id);
        var browser = new Browser();
        var page = browser.Get(link);
        // Two veg kids and no adults make a zero total, so the submit records the answer without a
        // PayPal call.
        page = browser.Choose(page, "ddlVegKid", "2");
        page = browser.Post(page, "btnSubmit", SiteLinks.Billing(SiteLinks.NewCard()));

        Assert.Contains("payment=new", page.Url);
        var row = SiteLinks.Row(rsvpId);
        Assert.NotEqual(DBNull.Value, row["tx_date"]);
        Assert.Equal(0m, row["totalamount"]);
        // The row's transaction id stays empty, while the receipt shows ZeroAmount in its place.
        Assert.Equal("", row["transactionid"]);
        Assert.Equal(2, row["veg_child"]);
        Assert.Contains("Transaction ID - ZeroAmount", page.Text("lblReceipt"));
    }

    [Fact]
    public void OlderRsvpFormSaveAndNotAttendingRecordAndGoToTheResultPage()
    {
        int id = SiteLinks.Member("Ojas");
        // The older RSVP.aspx form gets a type 1 invitation, like the Diwali page.
        var (link, rsvpId) = SiteLinks.Invite(id, 1, "RSVP.aspx");
        var browser = new Browser();
        var page = browser.Get(link);
        Assert.Equal("Ojas Tester", page.Text("lblHouseHoldName"));
        page = browser.Choose(page, "ddlVegAdult", "2");
        // Two veg adults show as 30 on this form, without decimals.
        Assert.Equal("30", page.Text("lblTotalAmount"));
        // Only the card number and name are posted; the stored card keeps just its last four
        // digits.
        page = browser.Post(page, "btnSubmit", new() { ["txtCardNumber"] = "4111111111111111", ["txtNameOnCard"] = "Ojas" });
        Assert.Contains("/PaymentResult.aspx?", page.Url);
        Assert.Contains("payment=new", page.Url);
        var row = SiteLinks.Row(rsvpId);
        Assert.Equal(2, row["veg_adult"]);
        Assert.Equal(30m, row["totalamount"]);
        Assert.Equal("XXXX-XXXX-XXXX-1111", row["card_no"]);

        var (link2, rsvpId2) = SiteLinks.Invite(id, 1, "RSVP.aspx");
        page = browser.Get(link2);
        page = browser.Post(page, "btnNotAttending"); // the card box left empty
        // Not attending on this form ends with payment=not, where the Diwali page gives
        // payment=zero.
        Assert.Contains("payment=not", page.Url);
        Assert.NotEqual(DBNull.Value, SiteLinks.Row(rsvpId2)["tx_date"]);

        var (link3, rsvpId3) = SiteLinks.Invite(id, 1, "RSVP.aspx");
        page = browser.Post(browser.Choose(browser.Get(link3), "ddlVegKid", "1"), "btnSubmit"); // saved with the card box empty
        Assert.Contains("payment=new", page.Url);
        // The kid count is saved and the row is answered even though no card was given.
        Assert.Equal(1, SiteLinks.Row(rsvpId3)["veg_child"]);
        Assert.NotEqual(DBNull.Value, SiteLinks.Row(rsvpId3)["tx_date"]);
    }

    [Fact]
    public void SearchFindsMembersWithAValidRsvpByNameWithTheirEventLink()
    {
        // A random suffix keeps the name unique, so the search finds this member only.
        string name = "Sohan" + Random.Shared.Next(100000, 999999);
        int id = SiteLinks.Member(name);
        var (link, rsvpId) = SiteLinks.InviteDiwali(id);
        string card = SiteLinks.NewCard();
        Paypal.Pay(card);
        var browser = new Browser();
        // The member answers and pays first, giving the search a valid answer to find.
        var page = browser.Choose(browser.Get(link), "ddlVegAdult", "1");
        Assert.Contains("payment=new", browser.Post(page, "btnSubmit", SiteLinks.Billing(card)).Url);
        int payer = SiteLinks.Member("Payer");
        var (payerLink, payerRsvp) = SiteLinks.InviteDiwali(payer);
        // Pay for other on the payer's page leads to the search page
        page = browser.Get(payerLink);
        page = browser.Post(page, "btnPayforOther");
        // The pay-for-other button leads to search.aspx.
        Assert.Contains("/search.aspx?", page.Url);

        page = browser.Post(page, "btnSearch", new() { ["txtMember"] = name, ["ddlEventType"] = "21" });
        Assert.Equal("Your search result return 1 results", page.Text("lblSearchResult"));
        // Among the RSVP links, picks the one whose rsvpdetails carries this member's row id. The
        // comparison ignores case so percent-escapes in either hex case match, and Single fails if
        // none or several match.
        var rsvp = page.Doc.QuerySelectorAll("a").OfType<IHtmlAnchorElement>().Where(a => a.TextContent == "RSVP").Select(a => a.GetAttribute("href"))
            .Single(h => h.Contains("rsvpdetails=" + Uri.EscapeDataString(Crypto.Encrypt(rsvpId.ToString())), StringComparison.OrdinalIgnoreCase));
        Assert.Contains("/rsvpdiwali.aspx?", rsvp);
        var query = System.Web.HttpUtility.ParseQueryString(rsvp.Substring(rsvp.IndexOf('?') + 1));
        // No decoded query value may contain a space; the second argument shows the link on
        // failure.
        Assert.True(query.AllKeys.All(k => !query[k].Contains(' ')), rsvp);
        // req and num1 name the member found; num0 names the payer whose page started the search.
        Assert.Equal(id.ToString(), Crypto.Decrypt(query["req"]));
        Assert.Equal(payer.ToString(), Crypto.Decrypt(query["num0"]));
        Assert.Equal(id.ToString(), Crypto.Decrypt(query["num1"]));
        Assert.Equal(rsvpId.ToString(), Crypto.Decrypt(query["rsvpdetails"]));

        // the link opens the Diwali page paying for the member found
        var diwali = browser.Get(rsvp);
        // The page welcomes the payer but says it pays for the member found.
        Assert.StartsWith("Welcome Payer Tester", diwali.Text("lblWelcomeMember"));
        Assert.StartsWith("You are paying for :  " + name + " Tester", diwali.Text("lblPayingFor"));

        // The same page searched again for a name no member has shows the not-found message.
        page = browser.Post(page, "btnSearch", new() { ["txtMember"] = "Nobody" + name, ["ddlEventType"] = "21" });
        Assert.Equal("Your name is not in the list, Please contact Ravi Shah or Neha Desai.", page.Text("lblSearchResult"));
    }

    [Fact]
    public void NotAuthorizedHomeButtonGoesToTheMembersLink()
    {
        int id = SiteLinks.Member("Hemant");
        var (link, _) = SiteLinks.InviteDiwali(id);
        // Only num0 is given, holding the encrypted member id.
        var page = new Browser().Get("NotAuthorized.aspx?num0=" + SiteLinks.E(id.ToString()));
        Assert.Equal(200, page.Status);
        // The Home link button posts the page to its PostBackUrl, the member's latest invitation link.
        var href = page.Control("lbtnHome").GetAttribute("href");
        // The href calls WebForm_DoPostback with the target URL as its third string argument, and
        // the group captures that URL.
        var target = System.Text.RegularExpressions.Regex.Match(href, @"WebForm_DoPostback\(""[^""]*"",""[^""]*"",""([^""]*)""").Groups[1].Value;
        Assert.Equal(link, target);
        // A new Browser opens the target, showing that the link works without any earlier session.
        Assert.Equal("Welcome Hemant Tester", new Browser().Get(target).Text("lblWelcomeMember"));
    }

    [Theory]
    [InlineData("new", "Your payment has been completed successfully.", true)]
    [InlineData("not", "Thank you for your responce.", true)]
    [InlineData("zero", "Thank you for your responce.", true)]
    [InlineData("error", "There was some error in processing your transaction, Contact administrator.", false)]
    [InlineData("paid", "This transaction is already paid.", false)]
    [InlineData("XWruibfg67d8f923s5lydjflsd", "Please open link from email.", false)]
    [InlineData("other", "Invalid request.", false)]
    public void PaymentResultShowsTheMessageOfEachPaymentValueAndNeedsTheSession(string payment, string message, bool receipt)
    {
        // An answered Diwali invitation leaves its reference number in the session and its receipt file.
        int id = SiteLinks.Member("Prakash");
        // Answering not attending leaves the reference number in the session and writes the
        // receipt file.
        var browser = new Browser();
        var page = browser.Get(SiteLinks.InviteDiwali(id).Link);
        page = browser.Tick(page, "cbNoAttendie");
        // Redirects are turned off for the answer, so the browser takes the 302 without loading
        // PaymentResult.aspx, which would clear the session; the page is then requested with the
        // payment value under test.
        browser.FollowRedirects = false;
        Assert.Equal(302, browser.Post(page, "btnNotAttending").Status);
        browser.FollowRedirects = true;

        page = browser.Get("PaymentResult.aspx?payment=" + payment);
        Assert.Equal(message, page.Text("lblResult"));
        // Only the new, not and zero values show the receipt.
        Assert.Equal(receipt, page.Has("lblReceipt"));
        if (receipt) Assert.Contains("Thank you for your response, we will miss you.", page.Text("lblReceipt"));

        // the page clears the session: the same request again has none
        Assert.Equal("Invalid request.", browser.Get("PaymentResult.aspx?payment=" + payment).Text("lblResult"));
    }
}
