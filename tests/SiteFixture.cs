using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// Starts the built site with serve.sh on a copy of src/ with a fresh database of its own, on a free
// port of 127.0.0.1, and stops it when the tests end.
public sealed class SiteFixture : IDisposable
{
    public readonly string BaseUrl;
    public readonly string Database;
    private readonly Process server;
    private readonly string siteDir;
    private int nextCompany;

    public SiteFixture()
    {
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Site.csproj"))) root = Path.GetDirectoryName(root);
        siteDir = Path.Combine(Path.GetTempPath(), "site-" + Guid.NewGuid().ToString("N"));
        CopyDir(Path.Combine(root, "src"), siteDir);
        Database = Path.Combine(siteDir, "App_Data", "lottery.db");
        File.Delete(Database);
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        BaseUrl = "http://127.0.0.1:" + port + "/";
        server = Process.Start(new ProcessStartInfo("bash", new[] { Path.Combine(root, "serve.sh"), siteDir, port.ToString() }) { RedirectStandardOutput = true });
        using HttpClient client = new HttpClient();
        for (int i = 0; i < 240; i++)
        {
            try { if (client.GetAsync(BaseUrl + "Login.aspx").Result.StatusCode == HttpStatusCode.OK) return; }
            catch (AggregateException) { }
            Thread.Sleep(500);
        }
        throw new InvalidOperationException("the site did not start");
    }

    public void Dispose()
    {
        server.Kill(true);
        server.WaitForExit();
        Directory.Delete(siteDir, true);
    }

    private static void CopyDir(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        foreach (string dir in Directory.GetDirectories(from)) CopyDir(dir, Path.Combine(to, Path.GetFileName(dir)));
    }

    // Runs SQL on the site's database with the sqlite3 shell and returns what it prints.
    public string Sql(string sql)
    {
        Process p = Process.Start(new ProcessStartInfo("sqlite3", new[] { Database, sql }) { RedirectStandardOutput = true, RedirectStandardError = true });
        string output = p.StandardOutput.ReadToEnd();
        string error = p.StandardError.ReadToEnd();
        p.WaitForExit();
        Assert.True(p.ExitCode == 0, error);
        return output.Trim();
    }

    // A company of its own for each test, with an administrator "a<CoNo>" (password "pw") whose
    // class_id is "<CoNo>".
    public string NewCompany()
    {
        string coNo = "C" + Interlocked.Increment(ref nextCompany);
        AddAccount("a" + coNo, 0, coNo, coNo, null);
        return coNo;
    }

    public void AddAccount(string adminId, int level, string coNo, string classId, string parentId, int helper = 0, int chipList = 1)
    {
        Sql($"INSERT INTO ManageUser (AdminId, AdminPassword, AdminName, AdminLevel, AdminHelper, CoNo, class_id, ChipList, ParentId) VALUES ('{adminId}', 'pw', 'N{adminId}', {level}, {helper}, '{coNo}', '{classId}', {chipList}, '{parentId}')");
    }

    // Below the company's administrator, the chain of a shareholder, a general agent, an agent and a
    // member, whose ids are "S", "G", "T" and "M" followed by the name and the company.
    public void AddChain(string coNo, string name)
    {
        string parent = "a" + coNo, classId = coNo + name;
        foreach (var (level, kind) in new[] { (1, "S"), (2, "G"), (3, "T"), (4, "M") })
        {
            classId += kind;
            AddAccount(kind + name + coNo, level, coNo, classId, parent);
            parent = kind + name + coNo;
        }
    }

    // One settled bet of a chain's member: its amount tmje, and at every level the result win, the
    // rebate 1, the share 2 and the share's amount tmje / 10.
    public void Settle(string game, string coNo, string name, string dateNo, string date, double tmje, double win)
    {
        string ids = $"'M{name}{coNo}', '{coNo}', 'S{name}{coNo}', 'G{name}{coNo}', 'T{name}{coNo}'";
        Sql($"INSERT INTO {game}Win (tmDateNo, tmje, UserId, CoNo) VALUES ('{dateNo}', {tmje}, 'M{name}{coNo}', '{coNo}');"
            + $"INSERT INTO {game}WinManage (tmSysNo, tmDateNo, tmDate, userDate, TmClassName, TmTypePl, tmnouser, tmnoMemo, tmje, TmTypeFs, tmwin, tmwinje, tmjesum, tmfsje, "
            + "tmwinjeA, tmwinjeB, tmwinjeC, tmwinjeD, tmfsjeA, tmfsjeB, tmfsjeC, tmfsjeD, PercentNum, PercentNumA, PercentNumB, PercentNumC, TmjePercentA, TmjePercentB, TmjePercentC, TmjePercentD, "
            + "TmTypeFsA, TmTypeFsB, TmTypeFsC, TmTypeFsD, UserLevel, ChipSupplement, UserId, CoNo, AdminIdA, AdminIdB, AdminIdC) "
            + $"VALUES (last_insert_rowid(), '{dateNo}', '{date}', '{date} 10:00:00', '特码', 42, 0, '12', {tmje}, 1, 1, {win}, {win - 1}, 1, "
            + $"{win}, {win}, {win}, {win}, 1, 1, 1, 1, 2, 2, 2, 2, {tmje / 10}, {tmje / 10}, {tmje / 10}, {tmje / 10}, 1, 1, 1, 1, 0, 0, {ids})");
    }

    public Browser SignIn(string adminId, string password = "pw")
    {
        Browser browser = new Browser(BaseUrl);
        Page login = browser.Get("Login.aspx");
        browser.Page = browser.Post(login, new Dictionary<string, string> { ["TxtAdminId"] = adminId, ["TxtPassword"] = password, ["ButLogin"] = "登录" });
        return browser;
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture> { }

public sealed class Page
{
    public string Url;
    public string Html;

    // The text of the page without its tags, spaces run together.
    public string Text => Regex.Replace(Regex.Replace(Html, "<[^>]*>", " "), @"\s+", " ");

    public string[] Alerts => Regex.Matches(Html, @"alert\('([^']*)'\)").Select(m => m.Groups[1].Value).ToArray();

    public string Input(string name) => Attribute("<input[^>]*name=\"" + name + "\"[^>]*>", "value");

    public string Span(string id) => WebUtility.HtmlDecode(Regex.Match(Html, "<span id=\"" + id + "\"[^>]*>([^<]*)</span>").Groups[1].Value);

    public string Selected(string id) => Attribute("<select[^>]*id=\"" + id + "\".*?</select>", "selected=\"selected\" value");

    // The value of an attribute in the first piece of the page that the pattern finds ("" if none).
    private string Attribute(string pattern, string attribute)
    {
        string piece = Regex.Match(Html, pattern, RegexOptions.Singleline).Value;
        return WebUtility.HtmlDecode(Regex.Match(piece, attribute + "=\"([^\"]*)\"").Groups[1].Value);
    }

    // The cells' text of each row of the table TableA after its two header rows.
    public List<string[]> Rows(string tableId = "TableA")
    {
        string table = Regex.Match(Html, "<table[^>]*id=\"" + tableId + "\".*?</table>", RegexOptions.Singleline).Value;
        return Regex.Matches(table, "<tr.*?</tr>", RegexOptions.Singleline).Skip(2)
            .Select(r => Regex.Matches(r.Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Select(c => Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(c.Groups[1].Value, "<[^>]*>", "")), @"\s+", " ").Trim()).ToArray())
            .ToList();
    }
}

// A browser's session: its cookie, and postbacks that send the page's view state back.
public sealed class Browser
{
    private readonly HttpClient client;
    private readonly string baseUrl;
    public Page Page;

    public Browser(string baseUrl)
    {
        this.baseUrl = baseUrl;
        client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
    }

    public Page Get(string url) => Page = Read(client.GetAsync(baseUrl + url).Result);

    public Page Post(Page page, Dictionary<string, string> values)
    {
        Dictionary<string, string> form = Regex.Matches(page.Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        foreach (var pair in values) form[pair.Key] = pair.Value;
        return Page = Read(client.PostAsync(page.Url, new FormUrlEncodedContent(form)).Result);
    }

    // A postback raised by a link button, as its javascript:__doPostBack link does.
    public Page Click(string target) => Post(Page, new Dictionary<string, string> { ["__EVENTTARGET"] = target, ["__EVENTARGUMENT"] = "" });

    private static Page Read(HttpResponseMessage response)
    {
        return new Page { Url = response.RequestMessage.RequestUri.ToString(), Html = Encoding.UTF8.GetString(response.Content.ReadAsByteArrayAsync().Result) };
    }
}
