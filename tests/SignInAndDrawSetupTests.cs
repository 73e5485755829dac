/*
 * Covers sign-in and the draw setup form that a level-0 administrator lands on. DrawForm builds
 * the postback fields of a period with fixed times, so tests vary only the number and name, and
 * saves are checked by querying TmNoDate for the company. Other tests check that a page opened
 * without a session redirects to sign-in and that another account's postback or a non-numeric
 * number saves nothing.
 */
using System.Collections.Generic;
using Xunit;

[Collection("site")]
public class SignInAndDrawSetupTests
{
    private readonly SiteFixture site;

    public SignInAndDrawSetupTests(SiteFixture site)
    {
        this.site = site;
    }

    /// <summary>
    /// Date, hour and minute are posted as separate fields; the saved row joins them into one text
    /// column, as the assertion in ANewDrawIsSavedThenShownAndEditedById shows.
    /// </summary>
    private static Dictionary<string, string> DrawForm(string number, string name)
    {
        return new Dictionary<string, string>
        {
            ["Ttmwinno"] = number, ["TtmwinName"] = name, ["Ttmwindate"] = "2026-12-15", ["TtmwindateTH"] = "21", ["TtmwindateTM"] = "30",
            ["Ttmwinstart"] = "2026-12-14", ["TtmwinstartTH"] = "09", ["TtmwinstartTM"] = "05", ["TtmwinzmendTH"] = "21", ["TtmwinzmendTM"] = "15",
            ["TtmwinendTH"] = "21", ["TtmwinendTM"] = "20", ["ButData"] = "确定",
        };
    }

    [Fact]
    public void SignInChecksThePasswordAndOpensTheDrawSetup()
    {
        string coNo = site.NewCompany();
        Browser wrong = site.SignIn("a" + coNo, "bad");
        Assert.Contains("帐号或密码错误", wrong.Page.Html);
        // A failed sign-in leaves no session, so a protected page redirects to the sign-in page.
        Assert.Contains("Login.aspx", wrong.Get("WebAwardDateSetup.aspx").Url);

        Browser browser = site.SignIn("a" + coNo);
        // Level 0 lands here, following Login's redirect by level.
        Assert.EndsWith("/WebAwardDateSetup.aspx", browser.Page.Url);
        Assert.Contains("name=\"Ttmwinno\"", browser.Page.Html);
    }

    [Fact]
    public void APageOpenedWithoutSignInGoesToTheSignInPage()
    {
        Page page = new Browser(site.BaseUrl).Get("WebStartAward.aspx");
        Assert.EndsWith("/Login.aspx", page.Url);
        Assert.Contains("TxtPassword", page.Html);
    }

    [Fact]
    public void ANewDrawIsSavedThenShownAndEditedById()
    {
        string coNo = site.NewCompany();
        Browser browser = site.SignIn("a" + coNo);
        // Two-digit year at UTC+8, which prefixes a short number: 7 is saved as the year followed
        // by "007".
        string year = System.DateTime.UtcNow.AddHours(8).ToString("yy");
        Page saved = browser.Post(browser.Page, DrawForm("7", "第七期"));
        Assert.Contains("设置完成！", saved.Alerts);
        string id = site.Sql($"SELECT SysId FROM TmNoDate WHERE CoNo='{coNo}'");
        // WinState 0 marks the new period open, and Manageid records the signed-in account.
        Assert.Equal($"{year}007|第七期|2026-12-14 09:05|2026-12-15 21:30|2026-12-15 21:15|2026-12-15 21:20|0|a{coNo}",
            site.Sql($"SELECT tmwinno, tmwinName, tmwinstart, tmwindate, tmwinzmend, tmwinend, WinState, Manageid FROM TmNoDate WHERE SysId={id}"));

        Page shown = browser.Get("WebAwardDateSetup.aspx?Id=" + id);
        Assert.Equal(year + "007", shown.Input("Ttmwinno"));
        Assert.Equal("第七期", shown.Input("TtmwinName"));
        Assert.Equal("2026-12-14", shown.Input("Ttmwinstart"));
        // Minutes come back as the selected options of their dropdowns.
        Assert.Equal("05", shown.Selected("TtmwinstartTM"));
        Assert.Equal("15", shown.Selected("TtmwinzmendTM"));

        Dictionary<string, string> edit = DrawForm("12345", "改");
        Assert.Contains("设置完成！", browser.Post(shown, edit).Alerts);
        // Posting the shown form updates the same row: a count of 1 means no second period was
        // added, and the five-digit number is kept without a year prefix.
        Assert.Equal("1|12345|改", site.Sql($"SELECT count(*), tmwinno, tmwinName FROM TmNoDate WHERE CoNo='{coNo}'"));

        // Another company's draw is not this account's to show.
        Assert.Equal("", site.SignIn("a" + site.NewCompany()).Get("WebAwardDateSetup.aspx?Id=" + id).Input("TtmwinName"));
    }

    [Fact]
    public void AnotherLevelsPostbackOfTheFormSavesNoDraw()
    {
        string coNo = site.NewCompany();
        site.AddChain(coNo, "x");
        Page form = site.SignIn("a" + coNo).Page;
        // The form is fetched as the administrator but posted with Sx's session, so what counts is
        // the account that posts it.
        site.SignIn("Sx" + coNo).Post(form, DrawForm("7", "x"));
        Assert.Equal("0", site.Sql($"SELECT count(*) FROM TmNoDate WHERE CoNo='{coNo}'"));
    }

    [Fact]
    public void ANonNumericDrawNumberIsAnsweredWithTheErrorAlertAndNothingSaved()
    {
        string coNo = site.NewCompany();
        Browser browser = site.SignIn("a" + coNo);
        Page page = browser.Post(browser.Page, DrawForm("abc", "x"));
        // Exactly one alert begins with the error text, and no row is saved.
        Assert.Single(page.Alerts, a => a.StartsWith("错误信息！"));
        Assert.Equal("0", site.Sql($"SELECT count(*) FROM TmNoDate WHERE CoNo='{coNo}'"));
    }
}
