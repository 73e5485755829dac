/*
 * Exercises the draw-entry page WebStartAward.aspx on the shared running site. Each test makes its
 * own company with an open draw and signs in its administrator. It then enters balls by
 * link-button postbacks, typed boxes or select lists, and checks both the page and the TmNoDate
 * row through sqlite3. All tests share one server and database under the "site" collection, so
 * they stay apart only by their company numbers.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

[Collection("site")]
public class StartAwardTests
{
    private readonly SiteFixture site;

    public StartAwardTests(SiteFixture site)
    {
        this.site = site;
    }

    // A company with one open draw "26001", its administrator signed in on WebStartAward.aspx.
    private Browser OpenDraw(out string coNo)
    {
        coNo = site.NewCompany();
        // WinState 0 is the open draw; the tests expect 1 once it is finished and treat 2 as
        // prizes calculated.
        site.Sql($"INSERT INTO TmNoDate (tmwinno, tmwinName, CoNo, WinState) VALUES ('26001', 'x', '{coNo}', 0)");
        Browser browser = site.SignIn("a" + coNo);
        browser.Get("WebStartAward.aspx");
        return browser;
    }

    /// <summary>
    /// A box missing from the page reads as "", since Page.Input returns "" when its pattern finds
    /// nothing.
    /// </summary>
    private static string[] Boxes(Page page) => Enumerable.Range(1, 7).Select(i => page.Input("TextBox" + i)).ToArray();

    /// <summary>
    /// Reads the total and the five trait spans in a fixed order, giving e.g. "175 大 单 单 大 单".
    /// </summary>
    private static string Traits(Page page) => string.Join(" ", new[] { "TmSum", "TmZmDa", "TmZmXa", "TmZmHeda", "TmZmSumda", "TmZmSumxa" }.Select(page.Span));

    /// <summary>
    /// The sqlite3 shell joins the 14 columns with "|", and an empty or null column prints as
    /// nothing. A draw with no traits therefore reads like "12|3|45|0|0|0|0|||||||0".
    /// </summary>
    private string Draw(string coNo) => site.Sql($"SELECT TmZma, TmZmb, TmZmc, TmZmd, TmZme, TmZmf, TmZm, TmZmSum, TmZmDa, TmZmXa, TmZmHeda, TmZmSumda, TmZmSumxa, WinState FROM TmNoDate WHERE CoNo='{coNo}'");

    [Fact]
    public void ThreeBallClicksFillThreeBoxesAndAreSavedWithZerosForTheRest()
    {
        Browser browser = OpenDraw(out string coNo);
        Assert.Contains("现在开奖第26001期彩球号码", browser.Page.Html);
        foreach (int ball in new[] { 12, 3, 45 }) browser.Click("LinkButton" + ball);
        Assert.Equal(new[] { "12", "3", "45", "", "", "", "" }, Boxes(browser.Page));
        // Each click is saved at once; balls not yet entered are stored as 0 while the traits stay
        // empty and the draw stays open.
        Assert.Equal("12|3|45|0|0|0|0|||||||0", Draw(coNo));

        // Opened again, the page goes on with the fourth box.
        browser.Get("WebStartAward.aspx");
        browser.Click("LinkButton9");
        Assert.Equal("12|3|45|9|0|0|0|||||||0", Draw(coNo));
    }

    [Fact]
    public void TheSeventhClickSavesTheDrawWithItsTraitsShownAndKeepsItOpen()
    {
        // Total 175, the least that is big; the special number 25 is the least big one.
        Browser browser = OpenDraw(out string coNo);
        foreach (int ball in new[] { 30, 31, 32, 33, 14, 10, 25 }) browser.Click("LinkButton" + ball);
        Assert.Contains(browser.Page.Alerts, a => a.StartsWith("开奖结果完成！ 特号为：25"));
        Assert.Equal("175 大 单 单 大 单", Traits(browser.Page));
        // The stored trait codes pair with the shown ones: 大 is da and 单 is dr; the draw remains
        // open (WinState 0) after the seventh ball.
        Assert.Equal("30|31|32|33|14|10|25|175|da|dr|dr|da|dr|0", Draw(coNo));

        // An eighth click changes nothing.
        browser.Click("LinkButton1");
        Assert.Equal("30|31|32|33|14|10|25|175|da|dr|dr|da|dr|0", Draw(coNo));
    }

    [Fact]
    public void CancelClearsTheLastBallOnly()
    {
        Browser browser = OpenDraw(out _);
        browser.Click("LinkButton7");
        browser.Click("LinkButton8");
        // Cancel is posted with the page's hidden fields, and of the two balls only 8 is removed,
        // so the next click refills the second box.
        browser.Post(browser.Page, new Dictionary<string, string> { ["TmCancel"] = "取消" });
        Assert.Equal(new[] { "7", "", "", "", "", "", "" }, Boxes(browser.Page));
        browser.Click("LinkButton9");
        Assert.Equal(new[] { "7", "9", "", "", "", "", "" }, Boxes(browser.Page));
    }

    [Fact]
    public void ConfirmNeedsSevenNumbersFrom1To49ThenFinishesTheDraw()
    {
        Browser browser = OpenDraw(out string coNo);
        Dictionary<string, string> confirm = new Dictionary<string, string> { ["TmOk"] = "完成" };
        for (int i = 1; i <= 6; i++) confirm["TextBox" + i] = i.ToString();
        // The "\\r" is a literal backslash and r, because Page.Alerts captures the alert text as
        // written in the page's script.
        Assert.Contains("错误！\\r 开奖结果不能有存在空！", browser.Post(browser.Page, confirm).Alerts);
        confirm["TextBox7"] = "50";
        Assert.Contains("错误！\\r 开奖结果存在非法数字应在1至49之间！", browser.Post(browser.Page, confirm).Alerts);
        // Neither rejected confirm finished the draw.
        Assert.Equal("0", site.Sql($"SELECT WinState FROM TmNoDate WHERE CoNo='{coNo}'"));

        confirm["TextBox7"] = "49";
        Page done = browser.Post(browser.Page, confirm);
        Assert.Contains("开奖结果完成！可以进行计算派奖！", done.Alerts);
        Assert.Equal("1", site.Sql($"SELECT WinState FROM TmNoDate WHERE CoNo='{coNo}'"));
        // A finished draw's page no longer renders the confirm and cancel buttons.
        Assert.DoesNotContain("name=\"TmOk\"", done.Html);
        Assert.DoesNotContain("name=\"TmCancel\"", done.Html);
        Assert.Contains("已开奖完成", browser.Get("WebStartAward.aspx").Html);
    }

    [Fact]
    public void SubmittingTheSevenSelectsSavesAndFinishesTheDraw()
    {
        // The special number 49 is "he" for each of its traits.
        Browser browser = OpenDraw(out string coNo);
        Dictionary<string, string> selects = new Dictionary<string, string> { ["ButTmSub"] = "提交" };
        for (int i = 1; i <= 6; i++) selects["SelTm" + i] = i.ToString();
        selects["SelTm7"] = "";
        browser.Post(browser.Page, selects);
        // One empty select makes the submit save nothing at all, not even the six chosen numbers.
        Assert.Equal("|||||||||||||0", Draw(coNo));

        selects["SelTm7"] = "49";
        Page done = browser.Post(browser.Page, selects);
        Assert.Contains("开奖结果完成！可以进行计算派奖！", done.Alerts);
        // 1 + 2 + 3 + 4 + 5 + 6 + 49 = 70, shown as 小 双 and stored as xa and sa, with 和 stored as
        // he.
        Assert.Equal("70 和 和 和 小 双", Traits(done));
        Assert.Equal("1|2|3|4|5|6|49|70|he|he|he|xa|sa|1", Draw(coNo));
        Assert.DoesNotContain("name=\"TmOk\"", done.Html);

        // Once prizes are calculated, submitting other numbers saves nothing and finishes nothing.
        site.Sql($"UPDATE TmNoDate SET WinState=2 WHERE CoNo='{coNo}'");
        selects["SelTm1"] = "7";
        // A fresh page is fetched and posted, and it answers with no alert.
        Assert.Empty(browser.Post(browser.Get("WebStartAward.aspx"), selects).Alerts);
        Assert.Equal("1|2|3|4|5|6|49|70|he|he|he|xa|sa|2", Draw(coNo));
    }

    [Fact]
    public void AnotherLevelsPostbackOfThePageSavesNoBallAndFinishesNoDraw()
    {
        Browser admin = OpenDraw(out string coNo);
        site.AddChain(coNo, "x");
        Browser shareholder = site.SignIn("Sx" + coNo);
        Dictionary<string, string> selects = new Dictionary<string, string> { ["ButTmSub"] = "提交" };
        for (int i = 1; i <= 7; i++) selects["SelTm" + i] = i.ToString();
        // The shareholder posts the administrator's page, with its URL and view state, under its
        // own session cookie. It first submits the selects, then clicks a ball.
        shareholder.Post(admin.Page, selects);
        shareholder.Post(admin.Page, new Dictionary<string, string> { ["__EVENTTARGET"] = "LinkButton9", ["__EVENTARGUMENT"] = "" });
        Assert.Equal("|||||||||||||0", Draw(coNo));
    }

    [Fact]
    public void TheDrawSetUpIsTheOneEnteredAndTheToolbarShowsItsCaptionAndChosenItem()
    {
        string coNo = site.NewCompany();
        // An earlier draw of the company already has WinState 1.
        site.Sql($"INSERT INTO TmNoDate (tmwinno, CoNo, WinState) VALUES ('26001', '{coNo}', 1)");
        Browser browser = site.SignIn("a" + coNo);
        Dictionary<string, string> form = new Dictionary<string, string> { ["Ttmwinno"] = "26002", ["Ttmwindate"] = "2026-12-15", ["Ttmwinstart"] = "2026-12-14", ["ButData"] = "确定" };
        // The setup form is posted back to the page the sign-in ended on, with the new draw's
        // number and dates.
        browser.Post(browser.Page, form);
        Page page = browser.Get("WebStartAward.aspx");
        Assert.Contains("现在开奖第26002期彩球号码", page.Html);
        Assert.Equal("开奖", page.Span("MenuToolsBar_LabGameCaption"));
        // The chosen toolbar item carries the class ClickChipChooseClose, while the date setup
        // item has no class.
        Assert.Matches("<a id=\"MenuToolsBar_ItemStartAward\" href=\"WebStartAward.aspx\" class=\"ClickChipChooseClose\">", page.Html);
        Assert.DoesNotMatch("<a id=\"MenuToolsBar_ItemAwardDateSetup\"[^>]*class=", page.Html);
        browser.Click("LinkButton5");
        // The clicked ball goes only to the new draw 26002; the earlier draw's first ball stays
        // empty.
        Assert.Equal("5|0|0|0|0|0|0", site.Sql($"SELECT TmZma, TmZmb, TmZmc, TmZmd, TmZme, TmZmf, TmZm FROM TmNoDate WHERE CoNo='{coNo}' AND tmwinno='26002'"));
        Assert.Equal("", site.Sql($"SELECT TmZma FROM TmNoDate WHERE CoNo='{coNo}' AND tmwinno='26001'"));
    }
}
