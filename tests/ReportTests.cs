/*
 * Checks the level-by-level reports: today's report, the dated history report and the bet detail
 * list, each reached after signing in through SiteFixture. Company settles three bets on two
 * chains so every test starts from the same known sums, and extra settlements outside the day or
 * date range show the filters at work. Link pulls anchors out of the HTML so tests follow them,
 * which also pins the query strings the pages build for the next level down.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class ReportTests
{
    private readonly SiteFixture site;
    /// <summary>
    /// Local date in the same format as the dates passed to Settle, so bets settled with it fall
    /// into today's report.
    /// </summary>
    private static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");
    /// <summary>
    /// Covers every settlement Company makes in the history tests but leaves out period 25001,
    /// settled in the prior year.
    /// </summary>
    private const string Range = "date_start=2026-01-01&date_end=2026-12-31";

    public ReportTests(SiteFixture site)
    {
        this.site = site;
    }

    // A company with the chains x and y, x with two bets and y with one, as the tests below settle them.
    private string Company(string date)
    {
        string coNo = site.NewCompany();
        site.AddChain(coNo, "x");
        site.AddChain(coNo, "y");
        // Chain x gets amounts 100 and 40 and chain y gets 50, so the level rows show 140 and 50,
        // summing to 190.
        site.Settle("tm", coNo, "x", "26001", date, 100, 30);
        site.Settle("d3", coNo, "x", "26001", date, 40, 10);
        site.Settle("p3", coNo, "y", "26001", date, 50, -20);
        return coNo;
    }

    /// <summary>
    /// Takes the first anchor whose text equals text and decodes entities in its href, turning
    /// &amp;amp; back into &amp;; with no match the empty group yields an empty string.
    /// </summary>
    private static string Link(Page page, string text) => WebUtility.HtmlDecode(Regex.Match(page.Html, "<a href=\"([^\"]+)\">" + text + "</a>").Groups[1].Value);

    [Fact]
    public void TodaysReportListsTheLevelBelowAndFollowsItsLinksDown()
    {
        string coNo = Company(Today);
        // An earlier settlement that today's rows must leave out.
        site.Settle("tm", coNo, "x", "25001", "2025-12-01", 999, 999);
        // The expected cell holds the markup as literal text, so the page shows the name encoded
        // rather than as HTML.
        site.Sql($"UPDATE ManageUser SET AdminName='<i>x</i>' WHERE AdminId='Sx{coNo}'");
        Browser browser = site.SignIn("a" + coNo);
        Page top = browser.Get("ztoday_data_Super.aspx?ctype=ZH&wtype=ZH");
        Assert.Equal("管理员", top.Span("TableTit"));
        Assert.Equal(4, top.Rows().Count);
        // Chain x's two bets appear as 2 and 140, chain y's single bet as 1 and 50; the subtotal
        // line holds 3 and 190.
        Assert.Equal(new[] { "Sx" + coNo, "<i>x</i>", "Na" + coNo, "2", "140", "38", "2", "40", "2", "14", "合计 / 明细" }, top.Rows()[0]);
        Assert.Equal(new[] { "Sy" + coNo, "NSy" + coNo, "Na" + coNo, "1", "50", "-21", "1", "-20", "2", "5", "合计 / 明细" }, top.Rows()[1]);
        Assert.Equal(new[] { "小计", "3", "190", "17", "3", "20", "", "19", "" }, top.Rows()[2]);
        Assert.Equal(new[] { "总计", "3", "190", "17", "3", "20", "", "19", "" }, top.Rows()[3]);

        // Following Sx's link and then Gx's link reaches the level whose only entry is Tx.
        Page agents = browser.Get(Link(browser.Get(Link(top, "Sx" + coNo)), "Gx" + coNo));
        Assert.Equal("总代理", agents.Span("TableTit"));
        Assert.Equal(new[] { "Tx" + coNo }, agents.Rows().SkipLast(2).Select(r => r[0]));
        // Swapping ctype to TM keeps only the tm game, so Mx shows just its one bet of 100.
        Page members = browser.Get(Link(agents, "Tx" + coNo).Replace("ctype=ZH", "ctype=TM"));
        Assert.Equal("代理", members.Span("TableTit"));
        Assert.Equal(new[] { "Mx" + coNo, "NMx" + coNo, "NTx" + coNo, "1", "100", "29", "1", "30", "2", "10", "合计 / 明细" }, members.Rows()[0]);
        // The member link carries AdminLevel 4 and leads to the user page instead of another level
        // page.
        Assert.Equal("ztoday_data_User.aspx?Userid=Mx" + coNo + "&AdminLevel=4&ctype=TM&wtype=ZH", Link(members, "Mx" + coNo));
    }

    [Fact]
    public void HistoryReportFiltersByDatesAndGameAndLinksToTheBetsOfOneMember()
    {
        string coNo = Company("2026-06-01");
        // Period 25001 falls outside Range, so the sums match those of today's report.
        site.Settle("tm", coNo, "x", "25001", "2025-12-01", 999, 999);
        Browser browser = site.SignIn("a" + coNo);
        Page top = browser.Get($"zhistory_data_Super.aspx?{Range}&ctype=ZH&wtype=ZH&ReportType=0");
        Assert.Equal("2026-01-01", top.Span("date_start"));
        Assert.Equal(new[] { "Sx" + coNo, "NSx" + coNo, "Na" + coNo, "2", "140", "38", "2", "40", "2", "14", "合计 / 明细" }, top.Rows()[0]);
        Assert.Equal(new[] { "总计", "3", "190", "17", "3", "20", "", "19", "" }, top.Rows()[3]);

        // ctype=TM drops chain y, whose only bet is p3, leaving Sx with its 100.
        Page tm = browser.Get($"zhistory_data_Super.aspx?{Range}&ctype=TM&wtype=ZH&ReportType=0");
        Assert.Equal(new[] { "Sx" + coNo, "小计", "总计" }, tm.Rows().Select(r => r[0]));
        Assert.Equal("100", tm.Rows()[0][4]);

        // Starting at Tx with AdminLevel 3 lists the members directly beneath it.
        Page level3 = browser.Get($"zhistory_data_Super.aspx?Userid=Tx{coNo}&AdminLevel=3&{Range}&ctype=ZH&wtype=ZH&ReportType=0");
        Assert.Equal(new[] { "Mx" + coNo, "NMx" + coNo, "NTx" + coNo, "2", "140", "38", "2", "40", "2", "14", "合计 / 明细" }, level3.Rows()[0]);
        Page bets = browser.Get(Link(level3, "Mx" + coNo));
        Assert.Equal("管理员", bets.Span("LabAdminLevel"));
        // Single picks the one bet row whose fifth cell is 40 and compares the cells after the
        // first.
        Assert.Equal(new[] { "特码", "A", "第26001期 12 @ 42 普通输入", "40", "9", "1", "1", "10", "2", "4", "1", "10", "-6", "-4" }, bets.Rows().Single(r => r[4] == "40").Skip(1));
        // Subtotal and total agree because both of Mx's bets fit on one page.
        Assert.Equal(new[] { "小计", "2", "140", "38", "2", "40", "14", "2", "40", "-26", "-14" }, bets.Rows()[2]);
        Assert.Equal(new[] { "总计", "2", "140", "38", "2", "40", "14", "2", "40", "-26", "-14" }, bets.Rows()[3]);
    }

    [Fact]
    public void BetDetailListsTheBetsUnderTheChosenAccountPageByPage()
    {
        string coNo = Company("2026-06-01");
        // Ten more bets of 10 under chain x give Sx's tree 12 bets worth 140 + 100 = 240, enough
        // to spill onto a second page.
        for (int i = 1; i <= 10; i++) site.Settle("tm", coNo, "x", "26002", "2026-06-02", 10, 1);
        Browser browser = site.SignIn("a" + coNo);
        string url = $"zhistory_data_Super_Mx.aspx?Userid=Sx{coNo}&AdminLevel=0&{Range}&ctype=ZH&wtype=ZH";
        Page first = browser.Get(url);
        Assert.Equal("2", first.Span("ContSumPage"));
        // Ten bet rows, then subtotal and total; the total at index 11 covers both pages.
        Assert.Equal(12, first.Rows().Count);
        Assert.All(first.Rows().SkipLast(2), r => Assert.Equal("Mx" + coNo, r[0]));
        Assert.Equal(new[] { "总计", "12", "240", "38", "12", "50", "10" }, first.Rows()[11]);

        Page second = browser.Get(url + "&Pageid=2");
        Assert.Equal("2", second.Selected("DDPage"));
        // Page two holds the two remaining bets, the first being the tm bet of 100 in period
        // 26001.
        Assert.Equal(new[] { "Mx" + coNo, "1 10:00:00", "特码", "A", "第26001期 12 @ 42 普通输入", "100", "29", "1", "1", "30", "2", "6" }, second.Rows()[0]);
        Assert.Equal(new[] { "小计", "2", "140", "38", "2", "40", "8" }, second.Rows()[2]);

        // A bet type and an account together; then an account with no bets of the game.
        site.Sql($"UPDATE tmWinManage SET TmTypeId='B' WHERE CoNo='{coNo}' AND tmDateNo='26002'");
        // With every period-26002 bet set to type B, the filter leaves the ten bets of 10:
        // subtotal 10 and 100.
        Page typeB = browser.Get(url + "&TmTypeId=B");
        Assert.Equal(new[] { "小计", "10", "100", "", "10", "10", "2" }, typeB.Rows()[10]);
        // Sy's only bet is p3, so with ctype=TM there is nothing to list; the page must still
        // render an empty total and raise no alert.
        Page none = browser.Get($"zhistory_data_Super_Mx.aspx?Userid=Sy{coNo}&AdminLevel=0&{Range}&ctype=TM&wtype=ZH");
        Assert.Empty(none.Alerts);
        Assert.Equal(new[] { "总计", "0", "", "", "", "", "" }, none.Rows()[1]);
    }

    [Fact]
    public void AnAccountSeesOnlyItsOwnTreeAndIsSentBackFromALevelAboveItsOwn()
    {
        string coNo = Company(Today);
        // Signed in as shareholder Sx, the default view opens one level down, at Gx.
        Browser browser = site.SignIn("Sx" + coNo);
        Page own = browser.Get($"zhistory_data_Super.aspx?{Range}&ctype=ZH&wtype=ZH&ReportType=0");
        Assert.Equal("股东", own.Span("TableTit"));
        Assert.Equal(new[] { "Gx" + coNo, "小计", "总计" }, own.Rows().Select(r => r[0]));
        Assert.Equal(new[] { "Gx" + coNo, "小计", "总计" }, browser.Get("ztoday_data_Super.aspx?ctype=ZH&wtype=ZH").Rows().Select(r => r[0]));

        // Each URL reaches above Sx or across to its sibling Sy; every one must send the browser
        // back and render no rows.
        foreach (string url in new[] { $"zhistory_data_Super.aspx?Userid=a{coNo}&AdminLevel=0&{Range}&ctype=ZH&wtype=ZH&ReportType=0",
            $"zhistory_data_Super_Mx.aspx?Userid=Sy{coNo}&AdminLevel=0&{Range}&ctype=ZH&wtype=ZH",
            $"ztoday_data_Super.aspx?Userid=a{coNo}&AdminLevel=0&ctype=ZH&wtype=ZH" })
        {
            Page page = browser.Get(url);
            Assert.Contains("<script>history.back()</script>", page.Html);
            Assert.Empty(page.Rows());
        }
    }
}
