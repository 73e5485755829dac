/*
 * Renders a paged report of grouped sums for the admin hierarchy, plus a per-page subtotal row and
 * an all-rows total row. Page_Load checks the back-office login, reads the page size and date
 * range, then, on the first request only, opens the shared connection and calls ImageShow.
 * ImageShow builds one filter and its positional parameter list from the query string and session,
 * picks a view by admin level, and fills the page drop-down and TableA. It then passes the same
 * view, filter and parameters to ImageSum for the total row. Both methods use the connection that
 * Page_Load opens and closes in its finally, so they only work inside that window.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class adminZ_MWebLh_zhistory_data_Super : System.Web.UI.Page
{
    String[] LDayOfWeek = { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };
    /// <summary>
    /// Opened in Page_Load just before ImageShow and shared by ImageShow's adapter and ImageSum's
    /// reader; closed in Page_Load's finally block.
    /// </summary>
    private OleDbConnection myConnection;
    /// <summary>
    /// One-based page number taken from Pageid; ImageShow may lower it to the last existing page.
    /// </summary>
    private Int32 NowPage;
    /// <summary>
    /// Overwritten in Page_Load from application state; PageRow times PageCol is the number of
    /// records shown per page.
    /// </summary>
    int PageRow=10;     //每页行数
    /// <summary>
    /// With one column, each HTML table row holds exactly one record.
    /// </summary>
    int PageCol=1;    //每页列数

    protected void Page_Load(object sender, EventArgs e)
    {
        // Only creates the connection object here; it is opened later and only on a first request.
        myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
        // The helper gets the time zone and connection string; if the login check fails, Page_Load
        // returns before any query runs or any control is filled.
        SystemItemClass LStSystemItem = new SystemItemClass(Application["TimeZone"].ToString());
        LStSystemItem.SqlConn = Application["MySqlConn"].ToString();

        //后台权限验证-----On
        if (!LStSystemItem.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString())) { return; }
        //后台权限验证-----Off

        PageRow = int.Parse(Application["MyShowPageRowNumber"].ToString());

        // These raw query values are used again in ImageShow, both as SQL parameters and copied
        // into every drill-down link.
        date_start.Text = Request.QueryString["date_start"].ToString();
        date_end.Text = Request.QueryString["date_end"].ToString();

        // All work after the login check runs inside this try, so the finally block closes the
        // connection whether or not ImageShow throws.
        try
        {

            // A missing Pageid means page 1; a non-numeric Pageid throws FormatException, which
            // reaches the general catch below.
            if (Request.QueryString["Pageid"] == null) { NowPage = 1; }
            else { NowPage = int.Parse(Request.QueryString["Pageid"]); }  //现在的页数

            // On postback no query runs and no rows are built; only a first request opens the
            // connection and renders the report.
            if (!this.Page.IsPostBack)
            {
                myConnection.Open();

                ImageShow(NowPage);
            }


        }

        catch (OleDbException LO_E)
        {
            // Single quotes and line breaks are replaced so the message fits inside the JavaScript
            // string given to alert; OleDb errors and other errors get different prefixes.
            Response.Write("<script>alert('提示信息！ " + LO_E.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");

        }
        catch (Exception LO_E)
        {
            Response.Write("<script>alert('错误信息！ " + LO_E.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
        finally
        {
            myConnection.Close();
        }
    }


    //分页参数值计算
    private void ImageShow(Int32 LNowPage)
    {
        // Builds the filter, runs the grouped query, renders the current page's rows with links
        // one level down, adds the subtotal row and then calls ImageSum for the overall total.
        NowPage = LNowPage;

        // These running sums cover only the records drawn on the current page, not the whole
        // result.
        decimal Sum_tmje = 0;
        decimal Sum_tmjesum = 0;
        decimal Sum_tmfsje = 0;
        decimal Sum_tmwinje = 0;
        decimal Sum_TmjePercent = 0;
        string vAdoSql="";

        string LTableName = "";
        decimal LSum_tmnumber = 0;
        int LAdminLevel = 0;
        int vAdminLevel = 0;
        string vWhereSql = "";
        ArrayList vWhereParams = new ArrayList();
        // Without AdminLevel, the caller's own session level is used and only the date range
        // filters. With it, rows are also limited to Adminid = Userid. Parameters must be added in
        // the same order as the ? marks, because OleDb binds them by position: CoNo, class_id,
        // start date, end date, then Userid if present.
        if (Request.QueryString["AdminLevel"] == null || Request.QueryString["AdminLevel"] == "")
        {
            LAdminLevel = int.Parse(Session["AdminLevel"].ToString());
            vWhereSql = " and (tmDate >= ? and tmDate <= ?) ";
            vWhereParams.Add(Request.QueryString["date_start"].ToString());
            vWhereParams.Add(Request.QueryString["date_end"].ToString());
        }
        else
        {
            LAdminLevel = int.Parse(Request.QueryString["AdminLevel"].ToString());
            vWhereSql = " and (tmDate >= ? and tmDate <= ?) and Adminid = ?";
            vWhereParams.Add(Request.QueryString["date_start"].ToString());
            vWhereParams.Add(Request.QueryString["date_end"].ToString());
            vWhereParams.Add(Request.QueryString["Userid"].ToString());
        }
        // Missing ctype becomes empty; it is also written into every link so that drill-down pages
        // keep the same filter.
        string ctype = "";
        if (Request.QueryString["ctype"] != null)
        {
            ctype = Request.QueryString["ctype"];
        }
        // TM, D3 and P3 add a ChipType filter of 0, 1 and 2; ZH and any other value add no filter.
        switch (ctype)
        {
            case "ZH":
                break;
            case "TM":
                vWhereSql += " and (ChipType = 0) ";
                break;
            case "D3":
                vWhereSql += " and (ChipType = 1) ";
                break;
            case "P3":
                vWhereSql += " and (ChipType = 2) ";
                break;
        }

        // Levels 0 to 3 each pick one summary view and the heading shown in TableTit.
        switch (LAdminLevel)
        {
            case 0:
                TableTit.Text = "管理员";
                LTableName = "V_ZhWinManageSum_SpuerA";
                break;

            case 1:
                TableTit.Text = "股东";
                LTableName = "V_ZhWinManageSum_SpuerB";
                break;
            case 2:
                TableTit.Text = "总代理";
                LTableName = "V_ZhWinManageSum_SpuerC";
                break;
            case 3:
                TableTit.Text = "代理";
                LTableName = "V_ZhWinManageSum_SpuerD";
                break;
        }
        // Lower numbers sit higher in the hierarchy, so a session may view its own level or deeper
        // ones. For example, session level 2 asking for AdminLevel 1 is sent back one page in
        // history.
        vAdminLevel = int.Parse(Session["AdminLevel"].ToString());
        if (vAdminLevel > LAdminLevel)
        {
            Response.Write("<script>history.back()</script>");
            return;
        }

        // PercentNum is the tmje-weighted average of PercentNum. For example, rows with tmje 100
        // at 0.5 and tmje 300 at 0.1 give (50 + 30) / 400 = 0.2. tmwinje and TmjePercent are
        // rounded to one decimal.
        vAdoSql = "SELECT   sum( tmnumber) as tmnumber,sum( tmje) as tmje, round(sum( tmwinje),1) as tmwinje, sum( tmjesum) as tmjesum,   sum( tmfsje) as tmfsje,Round(Sum(tmje*PercentNum)/Sum(tmje),2) as PercentNum, round(sum( TmjePercent),1) as TmjePercent,   Adminname, UserId, username,Class_id  FROM " + LTableName;
		// Grouping also includes ChipSupplement, so one user can take more than one row if that
		// value differs. Ordering by UserId keeps page boundaries stable between requests.
		vAdoSql=vAdoSql + " WHERE   CoNo=? and class_id like ?"+vWhereSql+"  group by  Adminname, UserId, username,Class_id,ChipSupplement  ORDER BY UserId ";
        OleDbDataAdapter LC_Ado = new OleDbDataAdapter(vAdoSql, myConnection);
        // The base CoNo and class_id parameters come first, matching the first two ? marks in the
        // WHERE clause.
        AddSqlParams(LC_Ado.SelectCommand, vWhereParams);
        DataSet LDsPageCode = new DataSet();
        LC_Ado.Fill(LDsPageCode, "V_TmWinManage");
        // For example, 23 rows with 10 per page give ceiling(2.3) = 3 pages; an empty result gives
        // 0.
        decimal vPageCount = Decimal.Ceiling(LDsPageCode.Tables["V_TmWinManage"].Rows.Count / (decimal)(PageRow * PageCol));
        //当前页处理-----On

        if (!this.Page.IsPostBack)
        {
            // The drop-down is rebuilt with entries 1 to the page count.
            DDPage.Items.Clear();

            for (int i = 0; i < vPageCount; i++)
            {
                int j = i + 1;
                DDPage.Items.Add(j.ToString());
            }
            // A requested page past the end is moved to the last page. With zero pages NowPage
            // becomes 0, which makes every k below negative, so no rows are drawn.
            if (LNowPage > vPageCount) { DDPage.Value = vPageCount.ToString(); NowPage = (int)vPageCount; }
            else
            { DDPage.Value = LNowPage.ToString(); }
        }
        //当前页处理-----Off

        //初始化数值偏移量-----On
        int StCel = 2;
        //初始化数值偏移量-----Off

        //数据显示区-----On
        for (int i = 0; i < PageRow; i++)
        {
            HtmlTableRow rowImage = new HtmlTableRow();

            for (int j = 0; j < PageCol; j++)
            {
                // Absolute record index. For example, page 2 with 10 rows and 1 column, at i = 3
                // and j = 0, gives 10 + 3 = 13.
                int k = PageRow * PageCol * (NowPage - 1) + i * PageCol + j;
                // The lower bound skips negative indexes produced when NowPage is 0.
                if ((k < LDsPageCode.Tables["V_TmWinManage"].Rows.Count) && (k > -1))
                {
                    DataRow dr = LDsPageCode.Tables["V_TmWinManage"].Rows[k];
                    HtmlTableCell cellImage = new HtmlTableCell();
                    // At level 3 or deeper the link goes to the user-level page; above that it
                    // reopens this page one level down. Both links pass AdminLevel + 1 along with
                    // the same dates and filters.
                    if (LAdminLevel >= 3)
                    { cellImage.InnerHtml = "<P  class=\"tdbg\" align=\"center\"><a href=\"zhistory_data_user.aspx?Userid=" + HttpUtility.UrlEncode(dr["Userid"].ToString()) + "&AdminLevel=" + (LAdminLevel + 1).ToString() + "&date_start=" + HttpUtility.UrlEncode(Request.QueryString["date_start"].ToString()) + "&date_end=" + HttpUtility.UrlEncode(Request.QueryString["date_end"].ToString()) + "&ctype=" + HttpUtility.UrlEncode(ctype.ToString()) + "&wtype=" + HttpUtility.UrlEncode(Request.QueryString["wtype"].ToString()) + "&ReportType=" + HttpUtility.UrlEncode(Request.QueryString["ReportType"].ToString()) + "\">" + HttpUtility.HtmlEncode(dr["UserId"].ToString()) + "</a></P>"; }
                    else
                    { cellImage.InnerHtml = "<P  class=\"tdbg\" align=\"center\"><a href=\"zhistory_data_Super.aspx?Userid=" + HttpUtility.UrlEncode(dr["Userid"].ToString()) + "&AdminLevel=" + (LAdminLevel + 1).ToString() + "&date_start=" + HttpUtility.UrlEncode(Request.QueryString["date_start"].ToString()) + "&date_end=" + HttpUtility.UrlEncode(Request.QueryString["date_end"].ToString()) + "&ctype=" + HttpUtility.UrlEncode(ctype.ToString()) + "&wtype=" + HttpUtility.UrlEncode(Request.QueryString["wtype"].ToString()) + "&ReportType=" + HttpUtility.UrlEncode(Request.QueryString["ReportType"].ToString()) + "\">" + HttpUtility.HtmlEncode(dr["UserId"].ToString()) + "</a></P>"; }
                    rowImage.Controls.Add(cellImage);

                    cellImage = new HtmlTableCell();
                    cellImage.InnerHtml = "<P  class=\"tdbg\" align=\"center\">" + HttpUtility.HtmlEncode(dr["username"].ToString()) + "</P>";
                    rowImage.Controls.Add(cellImage);

                    cellImage = new HtmlTableCell();

                    cellImage.InnerHtml = "<P  class=\"tdbg\" align=\"center\">" + HttpUtility.HtmlEncode(dr["Adminname"].ToString()) + "</P>";
                    rowImage.Controls.Add(cellImage);

                    cellImage = new HtmlTableCell();

                    // Numeric columns are written as they are, while the text columns above are
                    // HTML-encoded.
                    cellImage.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + dr["tmnumber"].ToString() + "</P>";
                    rowImage.Controls.Add(cellImage);

                    cellImage = new HtmlTableCell();

                    cellImage.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + dr["tmje"].ToString() + "</P>";
                    rowImage.Controls.Add(cellImage);

                    cellImage = new HtmlTableCell();

                    cellImage.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + dr["tmjesum"].ToString() + "</P>";
                    rowImage.Controls.Add(cellImage);

                    cellImage = new HtmlTableCell();

                    cellImage.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + dr["tmfsje"].ToString() + "</P>";
                    rowImage.Controls.Add(cellImage);

                    cellImage = new HtmlTableCell();

                    cellImage.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + dr["tmwinje"].ToString() + "</P>";

                    rowImage.Controls.Add(cellImage);

                    cellImage = new HtmlTableCell();

                    cellImage.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + dr["PercentNum"].ToString() + "</P>";
                    rowImage.Controls.Add(cellImage);

                    cellImage = new HtmlTableCell();

                    cellImage.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + dr["TmjePercent"].ToString() + "</P>";

                    rowImage.Controls.Add(cellImage);
                    cellImage = new HtmlTableCell();
                    // A ChipList of "0" offers only the detail link; any other value adds a sum
                    // link as well. These links keep the current level rather than moving one
                    // level down.
                    if (Session["ChipList"].ToString() == "0")
                    { cellImage.InnerHtml = "<P  class=\"tdbg\" align=\"center\"><a href=\"zhistory_data_Super_Mx.aspx?Userid=" + HttpUtility.UrlEncode(dr["Userid"].ToString()) + "&AdminLevel=" + LAdminLevel.ToString() + "&date_start=" + HttpUtility.UrlEncode(Request.QueryString["date_start"].ToString()) + "&date_end=" + HttpUtility.UrlEncode(Request.QueryString["date_end"].ToString()) + "&ctype=" + HttpUtility.UrlEncode(ctype.ToString()) + "&wtype=" + HttpUtility.UrlEncode(Request.QueryString["wtype"].ToString()) + "\">明细</a></P>"; }
                    else
                    { cellImage.InnerHtml = "<P  class=\"tdbg\" align=\"center\"><a href=\"zhistory_data_sum.aspx?Userid=" + HttpUtility.UrlEncode(dr["Userid"].ToString()) + "&AdminLevel=" + LAdminLevel.ToString() + "&date_start=" + HttpUtility.UrlEncode(Request.QueryString["date_start"].ToString()) + "&date_end=" + HttpUtility.UrlEncode(Request.QueryString["date_end"].ToString()) + "&ctype=" + HttpUtility.UrlEncode(ctype.ToString()) + "&wtype=" + HttpUtility.UrlEncode(Request.QueryString["wtype"].ToString()) + "\">合计</a> /  <a href=\"zhistory_data_Super_Mx.aspx?Userid=" + HttpUtility.UrlEncode(dr["Userid"].ToString()) + "&AdminLevel=" + LAdminLevel.ToString() + "&date_start=" + HttpUtility.UrlEncode(Request.QueryString["date_start"].ToString()) + "&date_end=" + HttpUtility.UrlEncode(Request.QueryString["date_end"].ToString()) + "&ctype=" + HttpUtility.UrlEncode(ctype.ToString()) + "&wtype=" + HttpUtility.UrlEncode(Request.QueryString["wtype"].ToString()) + "\">明细</a></P>"; }

                    rowImage.Controls.Add(cellImage);

                    // Values are parsed from their string form into the page subtotals; a value
                    // that does not parse throws and is reported by Page_Load's catch.
                    LSum_tmnumber = LSum_tmnumber + decimal.Parse(dr["tmnumber"].ToString());
                    Sum_tmje = Sum_tmje + decimal.Parse(dr["tmje"].ToString());
                    Sum_tmjesum = Sum_tmjesum + decimal.Parse(dr["tmjesum"].ToString());
                    Sum_tmfsje = Sum_tmfsje + decimal.Parse(dr["tmfsje"].ToString());
                    Sum_tmwinje = Sum_tmwinje + decimal.Parse(dr["tmwinje"].ToString());
                    Sum_TmjePercent = Sum_TmjePercent + decimal.Parse(dr["TmjePercent"].ToString());
                    // Row style and the light_bar highlight handlers for click, hover and leave.
                    rowImage.Attributes.Add("class", "m_rig");
                    rowImage.Attributes.Add("onmousedown", "light_bar(this,'clk')");
                    rowImage.Attributes.Add("onmouseover", "light_bar(this,'ovr')");
                    rowImage.Attributes.Add("onmouseout", "light_bar(this,'out')");
                }

                if (rowImage.Controls.Count > 0)
                {
                    // Rows are inserted after the first two rows already in TableA. With one
                    // column j is 0 here, so record row i lands at index i + 2.
                    TableA.Rows.Insert(i * (j + 1) + StCel, rowImage);

                }
            }
        }
        //数据显示区-----Off

        //分页显示数据处理
        ContSumPage.Text = vPageCount.ToString();

        //小计
        HtmlTableCell cellImage1 = new HtmlTableCell();
        // The label cell and the count cell each span two columns, so the subtotal cells line up
        // under the eleven data columns.
        HtmlTableRow rowImage1 = new HtmlTableRow();
        cellImage1.ColSpan = 2;
        cellImage1.InnerHtml = "<P class=\"tdbg\"  >小计</P>";
        rowImage1.Controls.Add(cellImage1);
        cellImage1 = new HtmlTableCell();
        cellImage1.ColSpan = 2;
        cellImage1.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + LSum_tmnumber.ToString() + "</P>";
        rowImage1.Controls.Add(cellImage1);

        cellImage1 = new HtmlTableCell();
        cellImage1.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + Sum_tmje.ToString() + "</P>";

        rowImage1.Controls.Add(cellImage1);

        cellImage1 = new HtmlTableCell();
        cellImage1.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + Sum_tmjesum.ToString() + "</P>";
        rowImage1.Controls.Add(cellImage1);

        cellImage1 = new HtmlTableCell();
        cellImage1.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + Sum_tmfsje.ToString() + "</P>";
        rowImage1.Controls.Add(cellImage1);

        cellImage1 = new HtmlTableCell();
        cellImage1.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + Sum_tmwinje.ToString() + "</P>";
        rowImage1.Controls.Add(cellImage1);
        // Left empty under PercentNum, because a weighted average cannot be added up across rows.
        cellImage1 = new HtmlTableCell();
        rowImage1.Controls.Add(cellImage1);

        cellImage1 = new HtmlTableCell();
        cellImage1.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + Sum_TmjePercent.ToString() + "</P>";
        rowImage1.Controls.Add(cellImage1);
        cellImage1 = new HtmlTableCell();
        cellImage1.InnerHtml = "<P class=\"tdbg\"  align=\"right\"></P>";
        rowImage1.Controls.Add(cellImage1);
        rowImage1.Attributes.Add("class", "m_rig_re");
        // Added after the inserted data rows, so it follows the last record on the page.
        TableA.Rows.Add(rowImage1);

        // Uses the same view, filter and parameters, so the total covers every matching row, not
        // just the current page.
        ImageSum(LTableName, vWhereSql, vWhereParams);

    }

    //查询参数：公司编号、层级编号及条件值
    private void AddSqlParams(OleDbCommand vCommand, ArrayList vWhereParams)
    {
        // OleDb ignores these parameter names and binds by position, so the add order must follow
        // the ? marks. The trailing % turns class_id into a prefix match: a session class_id of 12
        // becomes LIKE '12%'.
        vCommand.Parameters.AddWithValue("@CoNo", Convert.ToString(Session["CoNo"]));
        vCommand.Parameters.AddWithValue("@class_id", Convert.ToString(Session["class_id"]) + "%");
        for (int i = 0; i < vWhereParams.Count; i++)
        {
            vCommand.Parameters.AddWithValue("@p" + i.ToString(), vWhereParams[i]);
        }
    }

    //总计统计
    private void ImageSum(String vTableName, String vWhereSql, ArrayList vWhereParams)
    {
        // Runs the same filter without GROUP BY, so it returns a single row of totals across all
        // matching records.
        HtmlTableRow rowImage = new HtmlTableRow();
        try
        {
            HtmlTableCell cellImage;

            // Unlike the grouped query, ROUND here has no digits argument, so the win, fsje and
            // percent totals are rounded to whole numbers.
            String LAdoSql = "SELECT  sum(tmnumber) as tmnumber, sum(tmje) as tmje_sum, round(sum(tmwinje)) as tmwinje_sum, sum(tmjesum) as tmjesum_sum, round(sum(tmfsje)) as tmfsje_sum, round(sum(TmjePercent)) as TmjePercent_sum  FROM " + vTableName;
            LAdoSql = LAdoSql + " WHERE   CoNo=? and class_id like ? " + vWhereSql + "   ";
            OleDbCommand myCommand = new OleDbCommand(LAdoSql, myConnection);
            AddSqlParams(myCommand, vWhereParams);

            // Needs the connection that Page_Load opened; the reader runs on the same connection
            // after the adapter above has finished.
            OleDbDataReader LO_Dr = myCommand.ExecuteReader();
            while (LO_Dr.Read())
            {

                cellImage = new HtmlTableCell();
                rowImage = new HtmlTableRow();
                cellImage.ColSpan = 2;                
                cellImage.InnerHtml = "<P class=\"tdbg\"  >总计</P>";
                rowImage.Controls.Add(cellImage);
                cellImage = new HtmlTableCell();
                cellImage.ColSpan = 2;
                cellImage.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + LO_Dr["tmnumber"].ToString() + "</P>";
                rowImage.Controls.Add(cellImage);

                cellImage = new HtmlTableCell();
 
                cellImage.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + LO_Dr["tmje_sum"].ToString() + "</P>";

                rowImage.Controls.Add(cellImage);

                cellImage = new HtmlTableCell();

                cellImage.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + LO_Dr["tmjesum_sum"].ToString() + "</P>";
                rowImage.Controls.Add(cellImage);

                cellImage = new HtmlTableCell();

                cellImage.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + LO_Dr["tmfsje_sum"].ToString() + "</P>";
                rowImage.Controls.Add(cellImage);

                cellImage = new HtmlTableCell();

                cellImage.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + LO_Dr["tmwinje_sum"].ToString() + "</P>";

                rowImage.Controls.Add(cellImage);
                // Empty cell kept under PercentNum so that the later cells stay aligned with the
                // data columns.
                cellImage = new HtmlTableCell();
                rowImage.Controls.Add(cellImage);

                cellImage = new HtmlTableCell();

                cellImage.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + LO_Dr["TmjePercent_sum"].ToString() + "</P>";

                rowImage.Controls.Add(cellImage);
                cellImage = new HtmlTableCell();
                cellImage.InnerHtml = "<P class=\"tdbg\"  align=\"right\"></P>";
                rowImage.Controls.Add(cellImage);
                rowImage.Attributes.Add("class", "m_rig_to");
                TableA.Rows.Add(rowImage);
            }

            LO_Dr.Close();
        }

        catch (OleDbException LO_E)
        {
            // Errors are caught here so that a failed total still leaves the page rows and
            // subtotal that were already added.
            Response.Write("<script>alert('提示信息！ " + LO_E.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception LO_E)
        {
            Response.Write("<script>alert('错误信息！ " + LO_E.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }


    }


}
