public partial class adminZ_MWebLh_zhistory_data_Super
{
    protected global::System.Web.UI.WebControls.Label date_start;
    protected global::System.Web.UI.WebControls.Label date_end;
    protected global::System.Web.UI.WebControls.Label TableTit;
    protected global::System.Web.UI.WebControls.Label ContSumPage;
    protected global::System.Web.UI.HtmlControls.HtmlSelect DDPage;
    protected global::System.Web.UI.HtmlControls.HtmlTable TableA;
}
