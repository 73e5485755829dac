public partial class adminZ_MWebLh_ztoday_data_Super
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.HtmlControls.HtmlSelect DDPage;
    protected global::System.Web.UI.WebControls.Label ContSumPage;
    protected global::System.Web.UI.WebControls.Label TableTit;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell TDMxData;
    protected global::System.Web.UI.HtmlControls.HtmlTable TableA;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
