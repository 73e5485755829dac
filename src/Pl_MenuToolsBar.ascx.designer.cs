public partial class adminZ_MWebLh_WebSetup_Pl_MenuToolsBar
{
    protected global::System.Web.UI.WebControls.Label LabGameCaption;
}
