/*
 * Drives the period history page through SiteFixture: each test makes fresh companies, settles
 * bets through the fixture, signs in as the company's administrator and checks the rendered rows
 * or the database afterwards. Settlements of a second company and of other games are added so the
 * assertions show the page filters them out. Per-period rows are followed by a subtotal line and a
 * total line.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// The shared collection gives every class in it one SiteFixture and keeps them from running in
/// parallel, so tests keep apart by making their own companies.
/// </summary>
[Collection("site")]
public class HistoryTests
{
    private readonly SiteFixture site;

    public HistoryTests(SiteFixture site)
    {
        this.site = site;
    }

    /// <summary>
    /// Drops the first cell of the row, so the expected arrays start at the second column.
    /// </summary>
    private static string[] Row(Page page, int index) => page.Rows()[index].Skip(1).ToArray();

    [Theory]
    [InlineData("tm", "主盘")]
    [InlineData("d3", "福彩")]
    [InlineData("p3", "體彩")]
    public void ListsAGamesPeriodsOfTheCompanyWithTotals(string game, string caption)
    {
        string coNo = site.NewCompany(), other = site.NewCompany();
        site.AddChain(coNo, "x");
        site.AddChain(other, "x");
        site.Settle(game, coNo, "x", "26001", "2026-12-07", 100, 30);
        site.Settle(game, coNo, "x", "26001", "2026-12-07", 50, -20);
        site.Settle(game, coNo, "x", "26002", "2026-12-10", 10, 12345.5);
        // The other-game and other-company settlements exist only so the row count of four shows
        // both filters.
        site.Settle(game == "tm" ? "d3" : "tm", coNo, "x", "26003", "2026-12-12", 7, 7);
        site.Settle(game, other, "x", "26004", "2026-12-12", 9, 9);

        Page page = site.SignIn("a" + coNo).Get("zhistory_data.aspx?gt=" + game);
        Assert.Equal(caption, page.Span("LabGameCaption"));
        Assert.Equal(4, page.Rows().Count);
        // Period 26002 comes first, so periods run newest first; the result appears raw and then
        // with thousands separators and two decimals.
        Assert.Equal(new[] { "12月10日 星期四", "26002", "10", "12345.5", "12,345.50" }, Row(page, 0));
        // The two settlements of period 26001 merge into one row: 100 + 50 = 150 and 30 - 20 = 10.
        Assert.Equal(new[] { "12月07日 星期一", "26001", "150", "10", "10.00" }, Row(page, 1));
        // With every period on one page the subtotal equals the total: 150 + 10 = 160 and 10 +
        // 12345.5 = 12355.5.
        Assert.Equal(new[] { "小计", "160", "12355.5", "12,355.50" }, page.Rows()[2]);
        Assert.Equal(new[] { "总计", "160", "12355.5", "12,355.50" }, page.Rows()[3]);
    }

    [Fact]
    public void ThePageSelectShowsTheChosenPageAndItsSubtotal()
    {
        string coNo = site.NewCompany();
        site.AddChain(coNo, "x");
        // Eleven periods, 26001 to 26011, period i settled with i for both values, so the grand
        // total is 1 + 2 + … + 11 = 66.
        for (int i = 1; i <= 11; i++) site.Settle("tm", coNo, "x", "260" + i.ToString("00"), "2026-12-01", i, i);

        Browser browser = site.SignIn("a" + coNo);
        Page first = browser.Get("zhistory_data.aspx?gt=tm");
        // Two pages for eleven periods, and twelve rows on the first (ten periods, subtotal,
        // total), means ten periods per page in this setup.
        Assert.Equal("2", first.Span("ContSumPage"));
        Assert.Equal(12, first.Rows().Count);
        Page second = browser.Get("zhistory_data.aspx?gt=tm&Pageid=2");
        Assert.Equal("2", second.Selected("DDPage"));
        Assert.Equal(3, second.Rows().Count);
        Assert.Equal("26001", second.Rows()[0][2]);
        // The subtotal covers only the single period on this page while the total still covers all
        // eleven.
        Assert.Equal(new[] { "小计", "1", "1", "1.00" }, second.Rows()[1]);
        Assert.Equal(new[] { "总计", "66", "66", "66.00" }, second.Rows()[2]);
    }

    [Fact]
    public void DeletingACheckedPeriodArchivesItsBetsAndRemovesThemAndItsSettlement()
    {
        string coNo = site.NewCompany(), other = site.NewCompany();
        site.AddChain(coNo, "x");
        site.AddChain(coNo, "y");
        site.AddChain(other, "x");
        // Chain y's shareholder is under a second administrator of the company.
        site.AddAccount("b" + coNo, 0, coNo, coNo + "b", null);
        // With chain y moved under the second administrator, the archive check below still expects
        // chain y's bet of the deleted period.
        site.Sql($"UPDATE ManageUser SET ParentId='b{coNo}' WHERE AdminId='Sy{coNo}'");
        site.Settle("d3", coNo, "x", "26001", "2026-12-07", 100, 30);
        site.Settle("d3", coNo, "y", "26001", "2026-12-07", 50, 30);
        site.Settle("d3", coNo, "x", "26002", "2026-12-08", 10, 30);
        site.Settle("d3", other, "x", "26001", "2026-12-07", 9, 9);

        Browser browser = site.SignIn("a" + coNo);
        Page page = browser.Get("zhistory_data.aspx?gt=d3");
        Assert.Equal(4, page.Rows().Count);
        Assert.Equal(new[] { "26002", "26001" }, page.Rows().Take(2).Select(row => row[2]));
        // The posted form carries a checkbox named after the period number plus the delete button.
        browser.Post(page, new Dictionary<string, string> { ["26001"] = "on", ["ButDelete"] = "删除" });

        // Both bets of period 26001, from chains x and y, are copied to D3ChipCopy in tmSysNo
        // order, while period 26002 keeps its rows in d3Win and d3WinManage.
        Assert.Equal($"26001|100.0|Mx{coNo}\n26001|50.0|My{coNo}",
            site.Sql($"SELECT tmDateNo, tmje, UserId FROM D3ChipCopy WHERE CoNo='{coNo}' ORDER BY tmSysNo"));
        Assert.Equal("26002", site.Sql($"SELECT group_concat(tmDateNo) FROM d3Win WHERE CoNo='{coNo}'"));
        Assert.Equal("26002", site.Sql($"SELECT group_concat(tmDateNo) FROM d3WinManage WHERE CoNo='{coNo}'"));
        // The other company's period 26001 keeps its one row in each settlement table and gains no
        // archived bets.
        Assert.Equal("1|1|0", site.Sql($"SELECT (SELECT count(*) FROM d3Win WHERE CoNo='{other}'), (SELECT count(*) FROM d3WinManage WHERE CoNo='{other}'), (SELECT count(*) FROM D3ChipCopy WHERE CoNo='{other}')"));
        Assert.DoesNotContain("26001", browser.Get("zhistory_data.aspx?gt=d3").Text);
    }

    [Fact]
    public void AnAccountOfAnotherLevelOrAHelperIsSentBack()
    {
        string coNo = site.NewCompany();
        site.AddChain(coNo, "x");
        // A level-0 helper account; with chain x's shareholder it covers both kinds of refused
        // account.
        site.AddAccount("h" + coNo, 0, coNo, coNo, null, helper: 1);
        site.Settle("tm", coNo, "x", "26001", "2026-12-07", 100, 30);
        foreach (string account in new[] { "Sx" + coNo, "h" + coNo })
        {
            Page page = site.SignIn(account).Get("zhistory_data.aspx?gt=tm");
            // Refusal is a script sending the browser back, with no table rows rendered.
            Assert.Contains("<script>history.back()</script>", page.Html);
            Assert.Empty(page.Rows());
        }
    }
}
