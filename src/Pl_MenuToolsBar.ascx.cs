/*
 * Sets the caption label's text and puts the ClickChipChooseClose class on the anchor named by
 * ItmeChooseName during load. ItmeChoose lets a caller set any class on any anchor later.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class adminZ_MWebLh_WebSetup_Pl_MenuToolsBar : System.Web.UI.UserControl
{
    private String mGameCaption;
    private String mItmeChooseName;


    public String GameCaption
    {
        get { return mGameCaption; }
        set { mGameCaption = value; }
    }


    public String ItmeChooseName
    {
        get { return mItmeChooseName; }
        set { mItmeChooseName = value; }
    }


    /// <summary>
    /// 页面载入
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Page_Load reads both fields once, so the caption and anchor id must be set before this
        // control loads.
        LabGameCaption.Text = mGameCaption;

        if (!String.IsNullOrEmpty(mItmeChooseName))
        {
            // FindControl looks inside this control's naming container, so the name must be the
            // anchor's server id; an id that matches nothing gives null and is ignored.
            HtmlAnchor vItmeChoose = (HtmlAnchor)this.FindControl(mItmeChooseName);
            
            if (vItmeChoose != null)
            {
                vItmeChoose.Attributes.Add("class", "ClickChipChooseClose");  //单击类
            }
        }
    }



    /// <summary>
    /// 选择当前菜单样式
    /// </summary>
    /// <param name="vItemName">当前菜单控件id</param>
    /// <param name="vItemValue">样式名称</param>
    public void ItmeChoose(String vItemName,String vItemValue)
    {
        // Adding the class attribute again replaces any class set earlier, including the one
        // Page_Load sets.
        HtmlAnchor vItmeChoose = (HtmlAnchor)this.FindControl(vItemName);
        vItmeChoose.Attributes.Add("class", vItemValue);
    }
}
