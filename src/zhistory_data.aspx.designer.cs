public partial class adminZ_MWebLh_zhistory_data
{
    protected global::System.Web.UI.WebControls.Label LabGameCaption;
    protected global::System.Web.UI.WebControls.Label ContSumPage;
    protected global::System.Web.UI.HtmlControls.HtmlSelect DDPage;
    protected global::System.Web.UI.HtmlControls.HtmlTable TableA;
    protected global::System.Web.UI.WebControls.Button ButDelete;
}
