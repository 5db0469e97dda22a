using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using MimeKit;
using MySqlConnector;

namespace Tests;

/// <summary>Where the running site and its services are; ./site exports these.</summary>
public static class Env
{
    public static string SiteUrl => Get("SITE_URL", "http://127.0.0.1:8080");
    public static string PaypalUrl => Get("PAYPAL_URL", "http://127.0.0.1:8091");
    public static string MailDir => Get("MAIL_DIR", Path.Combine(Root, ".run/mail/new"));
    public static string DbConn => Get("DB_CONN", "Server=127.0.0.1;Port=3307;Database=appdb;User ID=appuser;Password=apppass;");
    public static string WebRoot => Path.Combine(Root, "CALRIBEX/src");
    public static string Root
    {
        get
        {
            var dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "site"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }
    static string Get(string name, string fallback) => Environment.GetEnvironmentVariable(name) ?? fallback;
}

/// <summary>A browser session: cookies kept, redirects followed, Web Forms post-backs.</summary>
public sealed class Browser
{
    readonly HttpClient http = new(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { Timeout = TimeSpan.FromMinutes(3) };

    /// <summary>Opens a path on the site, or a link the site made for its production host.</summary>
    public Page Get(string pathOrLink)
    {
        return Send(new HttpRequestMessage(HttpMethod.Get, Local(pathOrLink)));
    }

    /// <summary>
    /// Posts the page's form back as a browser would: every field with its current value, the
    /// given fields (by control ID; null unchecks) and the clicked button, or __EVENTTARGET for
    /// an auto-postback control.
    /// </summary>
    public Page Post(Page page, string button = null, Dictionary<string, string> fields = null, string eventTarget = null)
    {
        var form = page.Doc.QuerySelector("form") as IHtmlFormElement;
        var values = new List<KeyValuePair<string, string>>();
        foreach (var e in form.Elements)
        {
            string name = e.GetAttribute("name");
            if (string.IsNullOrEmpty(name)) continue;
            if (e is IHtmlInputElement input)
            {
                if (input.Type is "submit" or "button" or "image") continue;
                if (input.Type is "checkbox" or "radio" && !input.IsChecked) continue;
                values.Add(new(name, input.Type is "checkbox" or "radio" ? input.GetAttribute("value") ?? "on" : input.Value));
            }
            else if (e is IHtmlSelectElement select)
                values.Add(new(name, select.Value ?? ""));
            else if (e is IHtmlTextAreaElement area)
                values.Add(new(name, area.Value));
        }
        foreach (var (id, value) in fields ?? new())
        {
            var e = page.Control(id);
            string name = e.GetAttribute("name");
            if (e is IHtmlInputElement { Type: "radio" or "checkbox" } box)
            {
                values.RemoveAll(v => v.Key == name);
                if (value != null) values.Add(new(name, box.GetAttribute("value") ?? "on"));
                continue;
            }
            values.RemoveAll(v => v.Key == name);
            if (value != null) values.Add(new(name, value));
        }
        if (button != null)
        {
            var b = page.Control(button);
            values.Add(new(b.GetAttribute("name"), b.GetAttribute("value") ?? ""));
        }
        if (eventTarget != null)
        {
            values.RemoveAll(v => v.Key == "__EVENTTARGET");
            values.Add(new("__EVENTTARGET", page.Control(eventTarget).GetAttribute("name")));
        }
        var action = new Uri(new Uri(page.Url), form.GetAttribute("action") ?? page.Url);
        return Send(new HttpRequestMessage(HttpMethod.Post, action) { Content = new FormUrlEncodedContent(values) });
    }

    static Uri Local(string pathOrLink)
    {
        if (Uri.TryCreate(pathOrLink, UriKind.Absolute, out var link) && link.Scheme.StartsWith("http"))
            pathOrLink = link.PathAndQuery;
        return new Uri(Env.SiteUrl + "/" + pathOrLink.TrimStart('/', '~'));
    }

    /// <summary>False stops at a redirect (the page then has its 3xx status), as when a test must act before it is followed.</summary>
    public bool FollowRedirects { get; set; } = true;

    /// <summary>Sends the request and follows redirects, those to the production hosts by their path on the local site.</summary>
    Page Send(HttpRequestMessage request)
    {
        var response = http.Send(request);
        for (int hops = 0; FollowRedirects && hops < 10 && (int)response.StatusCode is >= 300 and < 400 && response.Headers.Location != null; hops++)
        {
            var next = new Uri(response.RequestMessage.RequestUri, response.Headers.Location);
            response.Dispose();
            response = http.Send(new HttpRequestMessage(HttpMethod.Get, Local(next.ToString())));
        }
        using (response)
        {
            var html = response.Content.ReadAsStringAsync().Result;
            return new Page(response.RequestMessage.RequestUri.ToString(), (int)response.StatusCode, html);
        }
    }
}

public sealed class Page
{
    public string Url { get; }
    public int Status { get; }
    public string Html { get; }
    public IDocument Doc { get; }

    public Page(string url, int status, string html)
    {
        Url = url;
        Status = status;
        Html = html;
        Doc = new HtmlParser().ParseDocument(html);
    }

    /// <summary>The element whose ID is the control's ID, or ends with it under a master page.</summary>
    public IElement Control(string id)
    {
        return Doc.GetElementById(id) ?? Doc.QuerySelectorAll("[id]").FirstOrDefault(e => e.Id.EndsWith("_" + id))
            ?? throw new InvalidOperationException("no control " + id + " on " + Url + "\n" + Html);
    }

    public bool Has(string id) => Doc.GetElementById(id) != null || Doc.QuerySelectorAll("[id]").Any(e => e.Id.EndsWith("_" + id));
    public string Text(string id) => Control(id).TextContent.Trim();
    public string Value(string id) => Control(id) switch
    {
        IHtmlSelectElement s => s.Value,
        IHtmlInputElement i => i.Value,
        var e => e.TextContent
    };
    public bool Checked(string id) => Control(id) is IHtmlInputElement { IsChecked: true };
    public string BodyText => Doc.Body?.TextContent ?? "";

    /// <summary>The alert('...') messages the page's scripts raise.</summary>
    public List<string> Alerts => Regex.Matches(Html, @"alert\('((?:[^'\\]|\\.)*)'\)").Select(m => m.Groups[1].Value).ToList();
}

public static class Db
{
    public static MySqlConnection Open()
    {
        var c = new MySqlConnection(Env.DbConn);
        c.Open();
        return c;
    }

    static MySqlCommand Command(MySqlConnection c, string sql, object args)
    {
        var cmd = new MySqlCommand(sql, c);
        if (args != null)
            foreach (var p in args.GetType().GetProperties())
                cmd.Parameters.AddWithValue("@" + p.Name, p.GetValue(args));
        return cmd;
    }

    public static long Exec(string sql, object args = null)
    {
        using var c = Open();
        var cmd = Command(c, sql, args);
        cmd.ExecuteNonQuery();
        return cmd.LastInsertedId;
    }

    public static object Scalar(string sql, object args = null)
    {
        using var c = Open();
        return Command(c, sql, args).ExecuteScalar();
    }

    public static List<Dictionary<string, object>> Rows(string sql, object args = null)
    {
        using var c = Open();
        using var r = Command(c, sql, args).ExecuteReader();
        var rows = new List<Dictionary<string, object>>();
        while (r.Read())
            rows.Add(Enumerable.Range(0, r.FieldCount).ToDictionary(r.GetName, r.GetValue));
        return rows;
    }

    static int next = Environment.ProcessId % 1000 * 1000;

    /// <summary>
    /// A new member with a unique name and email; returns its id. The site's Encrypt gives "GetNew" for a text
    /// whose cipher holds a '+', and links made for such an id or refno are dead: skip those, as a real member
    /// list would simply have other numbers. Member 13 is skipped too: the member searches leave that id out.
    /// </summary>
    public static int AddMember(string fname, string lname = "Tester", string state = "MA", int roleid = 2,
        string fname2 = "", bool valid = true, string username = null, string password = null)
    {
        while (true)
        {
            int n = Interlocked.Increment(ref next);
            if (Crypto.Encrypt(n.ToString()).Contains('+')) continue;
            int id = (int)Exec(@"INSERT INTO memberinfo (fname, fname2, lname, email, phonenum, address1, address2, aptno, zip, state,
                    refno, roleid, is_valid, username, upid)
                VALUES (@fname, @fname2, @lname, @email, '555-010-0199', '12 Elm St', 'Billerica', '', '01821', @state,
                    @refno, @roleid, @valid, @username, @upid)",
                new { fname, fname2, lname, email = $"{fname.ToLower()}.{n}@example.com", state, refno = n, roleid, valid,
                    username, upid = password == null ? null : Crypto.Encrypt(password) });
            if (id != 13 && !Crypto.Encrypt(id.ToString()).Contains('+')) return id;
            Exec("DELETE FROM memberinfo WHERE id=@id", new { id });
        }
    }
}

/// <summary>The site's link-parameter encoding (Logic.Encryption), keyed by web.config's SecurityKey.</summary>
public static class Crypto
{
    static byte[] Key()
    {
        var config = File.ReadAllText(Path.Combine(Env.WebRoot, "web.config"));
        var key = Regex.Match(config, "key=\"SecurityKey\" value=\"([^\"]*)\"").Groups[1].Value + "wap";
        var hash = MD5.HashData(Encoding.UTF8.GetBytes(key));
        return hash.Concat(hash.Take(8)).ToArray(); // a 16-byte 3DES key is K1 K2 K1

    }

    public static string Encrypt(string text)
    {
        using var des = TripleDES.Create();
        des.Key = Key();
        return Convert.ToBase64String(des.EncryptEcb(Encoding.UTF8.GetBytes(text), PaddingMode.PKCS7));
    }

    public static string Decrypt(string cipher)
    {
        using var des = TripleDES.Create();
        des.Key = Key();
        return Encoding.UTF8.GetString(des.DecryptEcb(Convert.FromBase64String(cipher), PaddingMode.PKCS7));
    }
}

public static class Mail
{
    /// <summary>The mails sent to an address so far, as parsed messages.</summary>
    public static List<MimeMessage> To(string address)
    {
        if (!Directory.Exists(Env.MailDir)) return new();
        return Directory.GetFiles(Env.MailDir)
            .Select(f => MimeMessage.Load(f))
            .Where(m => m.To.Mailboxes.Any(b => string.Equals(b.Address, address, StringComparison.OrdinalIgnoreCase)))
            .ToList();
    }
}

public static class Paypal
{
    /// <summary>Switches the PayPal stand-in to pay for this card number.</summary>
    public static void Pay(string card)
    {
        using var http = new HttpClient();
        http.PostAsync(Env.PaypalUrl + "/pay?acct=" + card, null).Result.EnsureSuccessStatusCode();
    }
}
