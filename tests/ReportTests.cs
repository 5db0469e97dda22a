/*
 * Integration tests for the RSVP report (WebForm3.aspx), the payment report (paymentreport.aspx)
 * and the transaction history pages. Each test seeds members under a fresh last name and reads
 * back what the pages render. Answer writes answers straight through the site's stored procedures,
 * after first creating the invitation row through SiteLinks.Invite. AnsweredOn can then move an
 * answer into an earlier year. Report drives a search through a new Browser, and Rows and Footer
 * turn the gvResult table into arrays of cell text, so assertions compare plain strings rather
 * than markup.
 */
using System.Data;
using MySqlConnector;

namespace Tests;

public class ReportTests
{
    /// <summary>A unique last name, so a name search finds only this test's members.</summary>
    static string Family() => "Rep" + Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// An invitation for the member (type 1 for a Diwali answer, as the site sends them), answered under the type as the
    /// site does (insertMemberinfoForRSVP / insertMemberinfoForDonation as connection.cs calls them); returns the row id.
    /// </summary>
    static int Answer(int member, int type, int vkids = 0, int vadults = 0, int nvkids = 0, int nvadults = 0,
        decimal amount = 0, decimal donation = 0, string card = "XXXX-XXXX-XXXX-1111", int? paidBy = null)
    {
        using var c = Db.Open();
        // An answer under type 21 hangs on a type 1 invitation, so Answer(m, 21) makes a type 1
        // row, while types 2 and 20 get an invitation of their own type. The returned row id later
        // serves as the reference number and as the seed of p_rsvp_id.
        int rsvpid = SiteLinks.Invite(member, type == 21 ? 1 : type, "rsvpdiwali.aspx").RsvpId;

        // Only type 2 goes through the donation procedure; every other type, 20 and 21 alike, goes
        // through the RSVP procedure, and the two parameter sets below follow that same choice.
        var cmd = new MySqlCommand(type == 2 ? "insertMemberinfoForDonation" : "insertMemberinfoForRSVP", c) { CommandType = CommandType.StoredProcedure };
        var p = cmd.Parameters;
        p.AddWithValue("p_member_id", member);
        // Head counts are sent only to the RSVP procedure, so a type 2 answer carries none, which
        // is why the donation footer in the payment report shows zero counts.
        if (type != 2)
        {
            p.AddWithValue("p_veg_child", vkids); p.AddWithValue("p_nonveg_child", nvkids);
            p.AddWithValue("p_nonveg_adult", nvadults); p.AddWithValue("p_veg_adult", vadults);
        }
        p.AddWithValue("p_totalamount", amount);
        // With no paidBy the member pays for itself; passing paidBy records that other member as
        // payer and requester, which the chkPaidByOthers filter later picks out.
        p.AddWithValue("p_payment_by", paidBy ?? member);
        p.AddWithValue("p_card_no", card);
        p.AddWithValue("p_tx_status", "Success");
        // Set from whether paidBy was passed, not from whether it equals member, so Answer(x, t,
        // paidBy: x) is stored as not self.
        p.AddWithValue("p_is_self", paidBy == null);
        p.AddWithValue("p_nameoncard", "Card Holder");
        // Both ids come from the invitation row: row 57 gives reference "57" here and transaction
        // "TX57" below.
        p.AddWithValue("p_ReferanceNo", rsvpid.ToString());
        p.AddWithValue("p_requested_by", paidBy ?? member);
        p.AddWithValue("p_newemail", "");
        p.AddWithValue("p_transactionid", "TX" + rsvpid);
        p.AddWithValue("p_rsvp_type", type);
        if (type == 2)
            p.AddWithValue("p_usercomment", "");
        else
        {
            // RSVP-only extras; the donation is passed apart from the amount, and the callers'
            // amounts already include it, as the payment report footer checks.
            p.AddWithValue("p_jokes", false); p.AddWithValue("p_dance", false); p.AddWithValue("p_other", "");
            p.AddWithValue("p_group_details", ""); p.AddWithValue("p_comments", ""); p.AddWithValue("p_donationAmount", donation);
        }
        // Seeded with the invitation's id and read back after the call, so the caller gets
        // whatever row id the procedure leaves in it.
        p.Add(new MySqlParameter("p_rsvp_id", MySqlDbType.Int32) { Direction = ParameterDirection.InputOutput, Value = rsvpid });
        cmd.ExecuteNonQuery();
        return Convert.ToInt32(p["p_rsvp_id"].Value);
    }

    /// <summary>
    /// Overwrites an answer's transaction date so the year filters of both reports can be tested;
    /// callers pass the id Answer returned.
    /// </summary>
    static void AnsweredOn(int rsvpid, string date) => Db.Exec("UPDATE rsvpdiwali SET tx_date=@date WHERE rsvpid=@rsvpid", new { date, rsvpid });

    /// <summary>Searches a report page for the name with the type chosen and the given boxes ticked.</summary>
    static Page Report(string page, string name, string type, params string[] ticked)
    {
        // A fresh Browser for each search, so ticked boxes or an earlier search never carry over
        // between calls within one test.
        var browser = new Browser();
        // The form is fetched first so the post carries the page's own form state along with the
        // fields below.
        var form = browser.Get(page);
        var fields = new Dictionary<string, string> { ["txtMember"] = name, ["ddlPaymentType"] = type };
        // Each named checkbox is posted as "on", as a ticked box would be.
        foreach (var box in ticked) fields[box] = "on";
        return browser.Post(form, "btnSearch", fields);
    }

    /// <summary>
    /// Each table row becomes an array of its trimmed cell texts, header cells included, so the
    /// first array is the header and the last is the footer.
    /// </summary>
    static List<string[]> Rows(Page page) => page.Control("gvResult").QuerySelectorAll("tr")
        .Select(tr => tr.QuerySelectorAll("td,th").Select(td => td.TextContent.Trim()).ToArray()).ToList();

    /// <summary>
    /// Skips the footer's first cell and takes the next seven, since the range [1..8] stops before
    /// index 8; this is why the expected arrays begin with the "Total" label.
    /// </summary>
    static string[] Footer(Page page) => Rows(page).Last()[1..8];

    [Fact]
    public void RsvpReportListsTheRowsWithFooterTotals()
    {
        string family = Family();
        // Two members of one family answer Diwali, and the second also answers type 20, which the
        // type 21 search must leave out.
        int a = Db.AddMember("Ravi", family), b = Db.AddMember("Rani", family);
        Answer(a, 21, vkids: 1, vadults: 2, nvkids: 0, nvadults: 1, amount: 40);
        Answer(b, 21, vkids: 2, vadults: 0, nvkids: 1, nvadults: 2, amount: 50);
        Answer(b, 20, vadults: 5, amount: 25);

        var page = Report("WebForm3.aspx", family, "21");
        var rows = Rows(page);
        Assert.Equal(4, rows.Count); // header, two Diwali rows, footer
        Assert.Contains(rows, r => r.Contains("Ravi " + family));
        Assert.Contains(rows, r => r.Contains("Rani " + family));
        // The footer sums only the two Diwali rows: 9 is 4 people for the first member plus 5 for
        // the second, and counting the type 20 answer's five adults would make it 14.
        Assert.Equal(new[] { "Total", "2", "3", "2", "1", "3", "9" }, Footer(page));
    }

    [Fact]
    public void PaymentReportListsMaskedCardsWithFooterTotals()
    {
        string family = Family();
        int a = Db.AddMember("Pavan", family), b = Db.AddMember("Priya", family);
        // The first answer's 45 includes a 5 donation; the second pays with a full card number, to
        // check that it is masked.
        Answer(a, 21, vadults: 2, vkids: 1, amount: 45, donation: 5);
        Answer(b, 21, nvadults: 1, amount: 20, card: "5500000000000004");

        var page = Report("paymentreport.aspx", family, "21");
        Assert.Equal(4, Rows(page).Count);
        // The default card is already masked; the second card must appear only with its last four
        // digits and never in full.
        Assert.Contains("XXXX-XXXX-XXXX-1111", page.Html);
        Assert.Contains("XXXX-XXXX-XXXX-0004", page.Html);
        Assert.DoesNotContain("5500000000000004", page.Html);
        // $65.00 is the two amounts, 45 + 20; $5.00 is the one donation; $60.00 is 65 less 5. The
        // 3 matches the adults (2 veg plus 1 non-veg) and the 1 matches the single kid.
        Assert.Equal(new[] { "Total", "2", "1", "3", "$60.00", "$5.00", "$65.00" }, Footer(page));
    }

    [Fact]
    public void TransactionHistoryListsTheMembersTransactionsWithTheirLinks()
    {
        string family = Family();
        int id = Db.AddMember("Tara", family);
        Answer(id, 21, vadults: 2, amount: 30);
        Answer(id, 2, amount: 15);
        // A raw type 20 invitation row with only a link set, written outside the answer
        // procedures, which the search must not count.
        Db.Exec("INSERT INTO rsvpdiwali (member_id, rsvp_type, link) VALUES (@id, 20, 'pending')", new { id });

        var browser = new Browser();
        var page = browser.Post(browser.Get("TransactionHistory.aspx"), "btnSearch", new() { ["txtMember"] = family });
        // Two answered transactions for the one member make two results; the pending row adds
        // none.
        Assert.Equal("Your search result return 2 results", page.Text("lblSearchResult"));
        var links = page.Control("gvResult").QuerySelectorAll("a").Select(x => x.GetAttribute("href")).ToList();
        // Four links come back for the two results, and both kinds are among them.
        Assert.Equal(4, links.Count);
        Assert.Contains(links, l => l.Contains("/AllTransactions.aspx?num="));
        Assert.Contains(links, l => l.Contains("/ManageUserProfile.aspx?num="));

        // The same page is posted again with a name no member has, so the earlier result must give
        // way to the not-found message and the grid must disappear.
        page = browser.Post(page, "btnSearch", new() { ["txtMember"] = family + "x" });
        Assert.Equal("Your name is not in the list, Please contact Alex Morgan or Sam Rivers.", page.Text("lblSearchResult"));
        Assert.False(page.Has("gvResult"));
    }


    [Fact]
    public void TransactionHistoryLinksShowTheTransactionsAndSaveTheProfile()
    {
        string family = Family();
        int id = Db.AddMember("Uma", family);
        // The stored comment carries a "-rtn-" prefix, which the profile page hides when it shows
        // the text and adds back when it saves, as the assertions on both sides check.
        Db.Exec("UPDATE memberinfo SET username=@family, comments='-rtn-old note' WHERE id=@id", new { family, id });
        int rsvp = Answer(id, 21, vadults: 2, amount: 30);
        int gift = Answer(id, 2, amount: 15);
        var browser = new Browser();
        var search = browser.Post(browser.Get("TransactionHistory.aspx"), "btnSearch", new() { ["txtMember"] = family });
        var links = search.Control("gvResult").QuerySelectorAll("a").Select(x => x.GetAttribute("href")).ToList();

        // The transactions page is reached through the link the search produced, so the encrypted
        // member number in that link is what identifies the member.
        var page = browser.Get(links.First(l => l.Contains("/AllTransactions.aspx?num=")));
        Assert.Equal("Welcome Uma " + family, page.Text("lblWelcomeMember"));
        var grid = page.Text("gvResult");
        Assert.Contains(rsvp.ToString(), grid);
        Assert.Contains(gift.ToString(), grid);
        Assert.Contains("XXXX-XXXX-XXXX-1111", grid);
        // Without the num parameter, the page sends the browser to the not-authorized page with
        // result=error.
        Assert.Contains("/NotAuthorized.aspx?result=error", browser.Get("AllTransactions.aspx").Url); // no member number

        page = browser.Get(links.First(l => l.Contains("/ManageUserProfile.aspx?num=")));
        Assert.Equal("Welcome Uma " + family, page.Text("lblHouseHoldName"));
        Assert.Equal(family, page.Text("lblUserName"));
        Assert.Equal("old note", page.Value("txtComments"));
        Assert.True(page.Checked("cbIsActive"));
        // Posting cbIsActive as null unticks it, and the save turns that into is_valid false
        // alongside the new comment.
        page = browser.Post(page, "btnUpdate", new() { ["txtComments"] = "moved away", ["cbIsActive"] = null });
        Assert.Contains("Your comments has been updated successfully.", page.Alerts);
        var row = Db.Rows("SELECT comments, is_valid FROM memberinfo WHERE id=@id", new { id })[0];
        Assert.Equal("-rtn-moved away", row["comments"]);
        Assert.False(Convert.ToBoolean(row["is_valid"]));
    }

    [Fact]
    public void RsvpReportFiltersByPayerPaymentTypeAndYear()
    {
        string family = Family();
        // Five members cover the filters: one pays for itself, one is paid for by another, one
        // pays nothing, and two have their answer dates moved. The self payer also answers type
        // 20.
        int self = Db.AddMember("Sita", family), other = Db.AddMember("Omar", family), free = Db.AddMember("Fay", family);
        int old = Db.AddMember("Olga", family), last = Db.AddMember("Lena", family);
        Answer(self, 21, vadults: 1, amount: 10);
        Answer(other, 21, vadults: 2, amount: 20, paidBy: self);
        Answer(free, 21);
        AnsweredOn(Answer(old, 21, vadults: 3, amount: 30), "2024-10-20");
        AnsweredOn(Answer(last, 21, vadults: 4, amount: 40), "2025-10-20");
        Answer(self, 20, vadults: 9, amount: 90);

        // First names of the listed rows: the header and footer are dropped, the first word of the
        // second cell is taken, and the names are sorted so the page's row order does not matter.
        string Names(Page p) => string.Join(",", Rows(p).Skip(1).SkipLast(1).Select(r => r[1].Split(' ')[0]).Order());
        Assert.Equal("Fay,Lena,Omar,Sita", Names(Report("WebForm3.aspx", family, "21")));  // 2025 or later
        // Only the answer paid for by another member.
        Assert.Equal("Omar", Names(Report("WebForm3.aspx", family, "21", "chkPaidByOthers")));
        // The free answer drops out under the paid filter; the answer dated into an earlier year
        // is already excluded by the year.
        Assert.Equal("Lena,Omar,Sita", Names(Report("WebForm3.aspx", family, "21", "chkIsPaid")));
        // Type 20 lists only the self payer's second answer.
        Assert.Equal("Sita", Names(Report("WebForm3.aspx", family, "20")));
    }

    [Fact]
    public void RsvpReportCountsAMembersRepeatedAnswerOnceInTheFooter()
    {
        string family = Family();
        int twice = Db.AddMember("Tina", family), before = Db.AddMember("Bela", family);
        // One member gives the same answer twice; a second member answers again after the first
        // answer is moved to an earlier year.
        Answer(twice, 21, vkids: 1, vadults: 2, amount: 30);
        Answer(twice, 21, vkids: 1, vadults: 2, amount: 30);
        AnsweredOn(Answer(before, 21, vadults: 2, amount: 20), "2024-10-20");
        Answer(before, 21, vadults: 1, nvadults: 1, amount: 20);

        var page = Report("WebForm3.aspx", family, "21");
        // Repeated answers are marked by a red row style. Only the twice-answering member's two
        // rows carry it, since the other member's earlier answer lies outside the year shown.
        var red = page.Control("gvResult").QuerySelectorAll("tr").Where(tr => (tr.GetAttribute("style") ?? "").Contains("Red")).ToList();
        Assert.Equal(2, red.Count);
        Assert.All(red, tr => Assert.Contains("Tina", tr.TextContent));
        // The repeated answer adds once: 1 kid and 2 adults, plus the second member's later 1 veg
        // and 1 non-veg adult, give 5 people. The 3 matches the three rows listed, repeat
        // included.
        Assert.Equal(new[] { "Total", "3", "1", "3", "0", "1", "5" }, Footer(page));
    }

    [Fact]
    public void PaymentReportFiltersByPayerPaymentTypeAndYear()
    {
        string family = Family();
        int self = Db.AddMember("Sam", family), other = Db.AddMember("Ola", family), free = Db.AddMember("Fred", family);
        int old = Db.AddMember("Otto", family);
        // Donations of 25, 15 (paid by the first member) and 0, one of 50 dated into an earlier
        // year, and a Diwali answer that the type 2 search must leave out.
        Answer(self, 2, amount: 25);
        Answer(other, 2, amount: 15, paidBy: self);
        Answer(free, 2);
        AnsweredOn(Answer(old, 2, amount: 50), "2024-12-31");
        Answer(self, 21, vadults: 2, amount: 20);

        string Names(Page p) => string.Join(",", Rows(p).Skip(1).SkipLast(1).Select(r => r[1].Split(' ')[0]).Order());
        var page = Report("paymentreport.aspx", family, "2");
        Assert.Equal("Fred,Ola,Sam", Names(page));  // 2025 or later, as the RSVP report
        // $40.00 is 25 + 15 + 0, without the earlier year's 50. The first money cell stays $0.00,
        // the counts are zero because donations carry none, and the 3 matches the three rows.
        Assert.Equal(new[] { "Total", "3", "0", "0", "$0.00", "$40.00", "$40.00" }, Footer(page));
        // The paid-by-others and paid filters act as on the RSVP report, so the zero donation
        // drops out under chkIsPaid.
        Assert.Equal("Ola", Names(Report("paymentreport.aspx", family, "2", "chkPaidByOthers")));
        Assert.Equal("Ola,Sam", Names(Report("paymentreport.aspx", family, "2", "chkIsPaid")));
        // The type 21 search lists only the first member's Diwali answer.
        Assert.Equal("Sam", Names(Report("paymentreport.aspx", family, "21")));
    }
}
