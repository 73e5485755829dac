public partial class adminZ_MWebLh_zhistory_data_user
{
    protected global::System.Web.UI.WebControls.Label date_start;
    protected global::System.Web.UI.WebControls.Label date_end;
    protected global::System.Web.UI.WebControls.Label TxtUserId;
    protected global::System.Web.UI.WebControls.Label LabAdminLevel;
    protected global::System.Web.UI.WebControls.Label ContSumPage;
    protected global::System.Web.UI.HtmlControls.HtmlSelect DDPage;
    protected global::System.Web.UI.HtmlControls.HtmlTable TableA;
}
