/*
 * Builds a paged HTML report of one user's records for a logged-in manager. Records are filtered
 * by a date range, an optional ctype code and the manager's own CoNo and class_id prefix from
 * session. Page_Load checks the login and copies the query string into the filter boxes; on the
 * first request only, it opens the shared connection and calls ImageShow, closing the connection
 * afterwards. ImageShow picks the column set for the session's AdminLevel, fetches one page of
 * rows, fills TableA with detail rows and a page subtotal, and calls ShowPageNo for the page
 * dropdown. It then calls ImageSum, which aggregates every matching record on the same open
 * connection and appends a grand-total row.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.OleDb;
using System.Web.UI.HtmlControls;


public partial class adminZ_MWebLh_zhistory_data_user : System.Web.UI.Page
{
    /// <summary>
    /// Table rows per page. The default 10 is replaced in Page_Load by the MyShowPageRowNumber
    /// application value; a non-numeric value throws and ends the load in the generic catch.
    /// </summary>
    private int PageRow = 10;
    /// <summary>
    /// Records placed in each table row. With 1, the page size equals PageRow and every record gets
    /// its own row.
    /// </summary>
    private int PageCol = 1;
    /* 声明数据库连接变量.*/
    OleDbConnection myConnection;
    /// <summary>
    /// 1-based page being shown, taken from the Pageid query value. ImageShow derives the first
    /// record offset from it.
    /// </summary>
    private int NowPage;

    /// <summary>
    /// Every failure in here, including ones thrown out of ImageShow before its own try block, ends
    /// in one of the two catches and is shown to the browser as a script alert.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
       
        try
        {
            PageRow = int.Parse(Application["MyShowPageRowNumber"].ToString());

            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());

            SystemItemClass SysItemClass = new SystemItemClass(Application["TimeZone"].ToString());
            SysItemClass.SqlConn = Application["MySqlConn"].ToString();
            // When the verification call returns false the handler stops here, so no filter box is
            // filled and no query runs.
            if (SysItemClass.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()) == false) return;


            // All three query values must be present. A missing one makes ToString throw a
            // NullReferenceException, which the generic catch turns into an alert, and nothing is
            // listed.
            date_start.Text = Request.QueryString["date_start"].ToString();
            date_end.Text = Request.QueryString["date_end"].ToString();
            TxtUserId.Text = Request.QueryString["UserId"].ToString();


            // A missing Pageid means page 1. A non-numeric value makes int.Parse throw, and the
            // generic catch reports it.
            if (Request.QueryString["Pageid"] == null)
            {
                NowPage = 1;
            }
            else
            {
                NowPage = int.Parse(Request.QueryString["Pageid"]);
            }

            // Queries run only on the first request; a postback skips building the table here.
            if (!Page.IsPostBack)
            {
                // ImageSum runs its reader directly on myConnection, which needs the connection
                // open. The finally block closes it even when building the table throws.
                myConnection.Open();
                try
                {
                    ImageShow(NowPage);
                }
                finally
                {
                    myConnection.Close();
                }
            }

        }
        catch (OleDbException myoledbexc)
        {
            // Single quotes in the message become spaces so they cannot end the JavaScript string
            // literal passed to alert.
            Response.Write("<script>alert('提示信息！ " + myoledbexc.Message.ToString().Replace("'", " ") + " ')</script>");
        }
        catch (Exception myexc)
        {
            Response.Write("<script>alert('错误信息！ " + myexc.Message.ToString().Replace("'", " ") + "')</script>");
        }

    }

    /// <summary>
    /// Doubles every single quote so a value can sit inside a quoted SQL literal, e.g. O'Neil
    /// becomes O''Neil; null is returned as null.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    #region 用于显示页点并处理页面跳转

    /// <summary>
    /// 用于显示页点并处理页面跳转
    /// </summary>
    /// <param name="vPageRowCount">页中行数</param>
    /// <param name="vRecordStartId">初始化记录起始ID</param>
    /// <param name="vGetRecordCount">记录数</param>    
    private void ShowPageNo(int vPageRowCount, long vRecordStartId, long vGetRecordCount)
    {
        // Both catches strip quotes and CRLF pairs from the message so the alert script stays one
        // valid string literal.
        try
        {
            // Total pages is the record count divided by page size, rounded up in decimal.
            // Example: 23 records at 10 per page gives Ceiling(2.3) = 3 pages.
            long vPageSum = (long)Decimal.Ceiling((decimal)vGetRecordCount / vPageRowCount);
            // vRecordStartId is always a multiple of the page size here, so the ceiling is exact.
            // Example: offset 20 at 10 per page gives 2 + 1 = page 3.
            long vPageNow = (long)Decimal.Ceiling((decimal)vRecordStartId / vPageRowCount) + 1;

            // The dropdown is filled with 1 through vPageSum only on the first request; the page
            // total label below is set every time.
            if (!Page.IsPostBack)
            {
                DDPage.Items.Clear();
                for (int i = 0; i < vPageSum; i++)
                {
                    int Page = i + 1;
                    DDPage.Items.Add(Page.ToString());
                }

                // A requested page past the end selects the last page number instead. Example:
                // Pageid 9 with 3 pages selects 3.
                if (vPageNow > vPageSum)
                {
                    DDPage.Value = vPageSum.ToString();
                }
                else
                {
                    DDPage.Value = vPageNow.ToString();
                }

            }
            ContSumPage.Text = vPageSum.ToString();
        }
        catch (OleDbException oDBe)
        {
            Response.Write("<script>alert('提示信息！ \\r" + oDBe.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ \\r" + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
    #endregion 用于显示页点并处理页面跳转

    /// <summary>
    /// Fills TableA with up to PageRow × PageCol records for LNowPage, then a subtotal row for that
    /// page, then ImageSum's grand-total row. myConnection must already be open.
    /// </summary>
    private void ImageShow(int LNowPage)
    {
        // This parse sits outside the try below. A missing or non-numeric AdminLevel therefore
        // propagates to Page_Load's catch after the connection is closed.
        int AdminLevel = int.Parse(Session["AdminLevel"].ToString());
        string MyDsql="";

        // Levels 0 to 3 choose the A, B, C or D column family for the per-level amounts and set
        // the level label. Any other value leaves MyDsql empty and the label unchanged.
        switch (AdminLevel)
        {
            case 0:
                LabAdminLevel.Text = "管理员";
                // Each level's SELECT fragment derives two columns. TmOutJe is the negated
                // difference of win and percent amounts, and TmGetJe subtracts tmwinje as well,
                // rounded to 2 places. Example: tmwinjeA 100, TmjePercentA 30 and tmwinje 50 give
                // TmOutJe -70 and TmGetJe 20.
                MyDsql = " ( ta1.tmwinjeA) as tmwinjeMange,( ta1.tmfsjeA) as tmfsjeMange, ta1.PercentNumA as PercentNum, ( ta1.TmjePercentA) as TmjePercent,-( ( ta1.tmwinjeA)  -  ( ta1.TmjePercentA) ) as TmOutJe ,round( ( ta1.tmwinjeA)  -  ( ta1.TmjePercentA) - ( ta1.tmwinje),2) as TmGetJe ,";

                break;
            case 1:
                LabAdminLevel.Text = "股东";
                MyDsql = " ( ta1.tmwinjeB) as tmwinjeMange,( ta1.tmfsjeB) as tmfsjeMange, ta1.PercentNumB as PercentNum, ( ta1.TmjePercentB) as TmjePercent,-( ( ta1.tmwinjeB)  -  ( ta1.TmjePercentB) ) as TmOutJe ,round( ( ta1.tmwinjeB)  -  ( ta1.TmjePercentB) - ( ta1.tmwinje),2) as TmGetJe ,";

            
                break;
            case 2:
                LabAdminLevel.Text = "总代理";
                MyDsql = " ( ta1.tmwinjeC) as tmwinjeMange,( ta1.tmfsjeC) as tmfsjeMange, ta1.PercentNumC as PercentNum, ( ta1.TmjePercentC) as TmjePercent,-( ( ta1.tmwinjeC)  -  ( ta1.TmjePercentC) ) as TmOutJe ,round( ( ta1.tmwinjeC)  -  ( ta1.TmjePercentC) - ( ta1.tmwinje),2) as TmGetJe ,";

                break;
            case 3:
                LabAdminLevel.Text = "代理";
                // Unlike the other levels, level 3 reads PercentNum without a letter suffix.
                MyDsql = " ( ta1.tmwinjeD) as tmwinjeMange,( ta1.tmfsjeD) as tmfsjeMange, ta1.PercentNum as PercentNum, ( ta1.TmjePercentD) as TmjePercent,-( ( ta1.tmwinjeD)  -  ( ta1.TmjePercentD) ) as TmOutJe ,round( ( ta1.tmwinjeD)  -  ( ta1.TmjePercentD) - ( ta1.tmwinje),2) as TmGetJe ,";

                break;
        }
        NowPage = LNowPage;

        HtmlTableRow myrow;
        HtmlTableCell mycell;
        // Indexed by the UserLevelA column. Values 0 to 6 show A to G; any other value throws, and
        // the generic catch reports it.
        string[] Show_LetType = { "A", "B", "C", "D", "E", "F", "G"};


        // Running totals over the rows shown on this page only. ImageSum computes the totals for
        // all matching records separately.
        int ccount = 0;
        double CsumTmje = 0;
        double CsumTmjesum = 0;
        double CsumTmwinje = 0;
        double CsumTmfsje = 0;
        double CsumTmjePercent = 0;
        double CsumTmfsjeMange = 0;
        double CsumTmwinjeMange = 0;
        double CsumTmOutJe = 0;
        double CsumTmGetJe = 0;

        try
        {
            // The dates are compared as quoted strings after SqlText doubles any quotes.
            // MyWhereSql is shared by the page query, the record count and ImageSum, so all three
            // see the same filter.
            string MyWhereSql = " and (tmDate >= '" + SqlText(Request.QueryString["date_start"].ToString()) + "' and tmDate <= '" + SqlText(Request.QueryString["date_end"].ToString()) + "') ";

            string listctype = "";
            if (Request.QueryString["ctype"] != null)
                listctype = Request.QueryString["ctype"];

            // TM, D3 and P3 restrict ChipType to 0, 1 and 2. ZH, a missing ctype or any other
            // value adds no ChipType filter.
            switch (listctype)
            {
                case "ZH":
                    break;
                case "TM":
                    MyWhereSql = MyWhereSql + " and (ChipType = 0) ";
                    break;
                case "D3":
                    MyWhereSql = MyWhereSql + " and (ChipType = 1) ";
                    break;
                case "P3":
                    MyWhereSql = MyWhereSql + " and (ChipType = 2) ";
                    break;
            }


            // Newest records first by tmSysNo. The per-level fragment supplies tmwinjeMange,
            // tmfsjeMange, PercentNum, TmjePercent, TmOutJe and TmGetJe, which the cell code below
            // reads by name.
            string MySql = "SELECT  sysid,tmSysNo,TmClassId,TmClassName, tmnouser,tmDateNo, TmTypeId, tmno, tmje, TmTypePl, TmTypeFs,tmwin,tmwinje," + MyDsql
            + "  UserId, username, userDate, ManageId, ManageDate, ManageOver,  TmTypeName, tmnoMemo, tmwinje,tmjesum,tmfsje,Tmwin ,UserLevel AS UserLevelA  FROM v_zhwinmanage as ta1 WHERE  CoNo='" + Session["CoNo"] + "' and class_id like '" + Session["class_id"] + "%' and UserId='" + SqlText(Request.QueryString["UserId"]) + "'  " + MyWhereSql + "  ORDER BY tmSysNo DESC ";

            // Same filter as MySql without columns or ordering, so the count matches the rows that
            // can be paged through.
            String SqlSum = " CoNo='" + Session["CoNo"] + "' and class_id like '" + Session["class_id"] + "%' and UserId='" + SqlText(Request.QueryString["UserId"]) + "'  " + MyWhereSql + "    ";

            DataSet myinfoDataSet = new DataSet();
            ClsDataManage mysele = new ClsDataManage(Application["TimeZone"].ToString());
            mysele.SetMyConnection = myConnection;

            // Zero-based offset of the first record on the page. Example: page 3 with 10 rows of 1
            // gives (3 - 1) × 10 = 20.
            int RecordStart = (NowPage - 1) * (PageRow * PageCol);
            // Passed as the number of records to fetch, i.e. the page size.
            long RecordStop = PageRow * PageCol;
            //分页

            mysele.GetDataSetList(ref myinfoDataSet, MySql, RecordStart, RecordStop);

            long RecordCount = mysele.GetRecordCount(this.Page, "v_zhwinmanage as t ", "where " + SqlSum);

            // The offset and the count let ShowPageNo work out the current page and the total
            // pages.
            ShowPageNo(PageRow * PageCol, RecordStart, RecordCount);

            // Walks every slot on the page. Slots past the rows actually returned, e.g. on the
            // last page, add no cells.
            for (int i = 0; i < PageRow; i++)
            {
                myrow = new HtmlTableRow();
                for (int j = 0; j < PageCol; j++)
                {
                    int TdCount = i * PageCol + j;
                    // Maps table row i and column j to the record index in the fetched page.
                    if (TdCount < myinfoDataSet.Tables[0].Rows.Count && TdCount > -1)
                    {
                        DataRow mydatainfo = myinfoDataSet.Tables[0].Rows[TdCount];
                        mycell = new HtmlTableCell();
                        // The first cell shows tmSysNo over the time of userDate as HH:mm:ss.
                        // userDate must parse as a DateTime or the row throws.
                        mycell.InnerHtml = "<P  class=\"tdbg\" align=\"center\"><span color=\"#000080\">" + mydatainfo["tmSysNo"].ToString() + "  </span></br><span color=\"#800000\">" + System.DateTime.Parse(mydatainfo["userDate"].ToString()).ToString("HH:mm:ss") + "</span></P>";
                        myrow.Controls.Add(mycell);

                        mycell = new HtmlTableCell();
                        mycell.InnerHtml = "<P  class=\"tdbg\"  align=\"center\">" + mydatainfo["TmClassName"].ToString() + "</P>";
                        myrow.Controls.Add(mycell);

                        mycell = new HtmlTableCell();
                        mycell.InnerHtml = "<P class=\"tdbg\" >" + Show_LetType[int.Parse(mydatainfo["UserLevelA"].ToString())] + "</P>";
                        myrow.Controls.Add(mycell);

                        mycell = new HtmlTableCell();

                        string mytmType = "";
                        // Maps the tmnouser codes 0 to 3 to four fixed input-mode labels; any
                        // other code gets the fallback label.
                        switch (mydatainfo["tmnouser"].ToString())
                        {
                            case "0":
                                mytmType = "普通输入";
                                break;
                            case "1":
                                mytmType = "超快速输入";
                                break;
                            case "2":
                                mytmType = "快速输入";
                                break;
                            case "3":
                                mytmType = "外接输入";
                                break;
                            default:
                                mytmType = "其它输入";
                                break;
                        }

                        // The format "0.###" keeps up to three decimals and drops trailing zeros,
                        // e.g. 1.9500 is shown as 1.95.
                        mycell.InnerHtml = "<P  class=\"tdbg\"  align=\"center\"><span color=\"#000000\">第" + mydatainfo["tmDateNo"].ToString() + "期 </span><span color=\"#800000\"> " + mydatainfo["tmnoMemo"].ToString() + " </span><span color=\"000000\"> @ </span><span color=\"#800000\">" + decimal.Parse(mydatainfo["TmTypePl"].ToString()).ToString("0.###") + "  </span><span color=\"#000080\">" + mytmType + "</span></P>";
                        myrow.Controls.Add(mycell);

                        mycell = new HtmlTableCell();
                        mycell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + mydatainfo["tmje"].ToString() + "</P>";
                        myrow.Controls.Add(mycell);

                        mycell = new HtmlTableCell();
                        mycell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + mydatainfo["tmjesum"].ToString() + "</P>";
                        myrow.Controls.Add(mycell);

                        mycell = new HtmlTableCell();
                        mycell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + mydatainfo["TmTypeFs"].ToString() + "</P>";
                        myrow.Controls.Add(mycell);

                        mycell = new HtmlTableCell();
                        mycell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + mydatainfo["tmfsje"].ToString() + "</P>";
                        myrow.Controls.Add(mycell);

                        mycell = new HtmlTableCell();
                        // A Tmwin value of 1 keeps the plain tdbg style; any other numeric value
                        // switches the amount to tdbg_Win.
                        if (double.Parse(mydatainfo["Tmwin"].ToString()) == 1)
                        {
                            mycell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + mydatainfo["tmwinje"].ToString() + "</P>";
                        }
                        else
                        {
                            mycell.InnerHtml = "<P  class=\"tdbg_Win\"  align=\"right\">" + mydatainfo["tmwinje"].ToString() + "</P>";
                        }
                        myrow.Controls.Add(mycell);

                        mycell = new HtmlTableCell();
                        mycell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + mydatainfo["PercentNum"].ToString() + "</P>";
                        myrow.Controls.Add(mycell);

                        mycell = new HtmlTableCell();
                        mycell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + mydatainfo["TmjePercent"].ToString() + "</P>";
                        myrow.Controls.Add(mycell);

                        mycell = new HtmlTableCell();
                        mycell.InnerHtml = "<P  class=\"tdbg\" >" + mydatainfo["tmfsjeMange"].ToString() + "</P>";
                        myrow.Controls.Add(mycell);

                        mycell = new HtmlTableCell();
                        mycell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + mydatainfo["tmwinjeMange"].ToString() + "</P>";
                        myrow.Controls.Add(mycell);

                        mycell = new HtmlTableCell();
                        mycell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + mydatainfo["TmOutJe"].ToString() + "</P>";
                        myrow.Controls.Add(mycell);

                        mycell = new HtmlTableCell();
                        mycell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + mydatainfo["TmGetJe"].ToString() + "</P>";
                        myrow.Controls.Add(mycell);


                        myrow.Attributes.Add("class", "m_rig");
                        // These handlers call a client-side light_bar function with clk, ovr or
                        // out for click and hover highlighting.
                        myrow.Attributes.Add("onmousedown", "light_bar(this,'clk')");
                        myrow.Attributes.Add("onmouseover", "light_bar(this,'ovr')");
                        myrow.Attributes.Add("onmouseout", "light_bar(this,'out')");

                        ccount = ccount + 1;
                        // Every summed column is parsed with double.Parse, so a null or
                        // non-numeric value in any of them throws, and the row's error goes to the
                        // generic catch.
                        CsumTmje = CsumTmje + double.Parse(mydatainfo["tmje"].ToString());
                        CsumTmjesum = CsumTmjesum + double.Parse(mydatainfo["tmjesum"].ToString());
                        CsumTmwinje = CsumTmwinje + double.Parse(mydatainfo["tmwinje"].ToString());
                        CsumTmfsje = CsumTmfsje + double.Parse(mydatainfo["tmfsje"].ToString());

                        CsumTmjePercent = CsumTmjePercent + double.Parse(mydatainfo["TmjePercent"].ToString());
                        CsumTmfsjeMange = CsumTmfsjeMange + double.Parse(mydatainfo["tmfsjeMange"].ToString());
                        CsumTmwinjeMange = CsumTmwinjeMange + double.Parse(mydatainfo["tmwinjeMange"].ToString());
                        CsumTmOutJe = CsumTmOutJe + double.Parse(mydatainfo["TmOutJe"].ToString());
                        CsumTmGetJe = CsumTmGetJe + double.Parse(mydatainfo["TmGetJe"].ToString());
                    }
                    // Only rows that received cells are added. A slot with no record leaves an
                    // empty row that is dropped.
                    if (myrow.Controls.Count > 0)
                        TableA.Rows.Add(myrow);
                }

            }
            myinfoDataSet.Dispose();

            mycell = new HtmlTableCell();
            myrow = new HtmlTableRow();
            // Subtotal row for the current page only, styled m_rig_re.
            mycell.InnerHtml = "<P  class=\"tdbg\"  align=\"center\">小计</P>";
            myrow.Controls.Add(mycell);

            mycell = new HtmlTableCell();
            // The colspans line the subtotal cells up with the 15 detail columns. The count covers
            // the class-name, level and detail columns, fsje covers TmTypeFs and tmfsje, and the
            // percent total covers PercentNum and TmjePercent.
            mycell.ColSpan = 3;
            mycell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + ccount.ToString() + "</P>";
            myrow.Controls.Add(mycell);

            mycell = new HtmlTableCell();
            // The "#" format rounds to a whole number and prints nothing for zero, e.g. 12.4 shows
            // as 12 and 0 leaves the cell blank.
            mycell.InnerHtml = "<P   class=\"tdbg\" align=\"right\">" + CsumTmje.ToString("#") + "</P>";
            myrow.Controls.Add(mycell);

            mycell = new HtmlTableCell();
            mycell.InnerHtml = "<P   class=\"tdbg\" align=\"right\">" + CsumTmjesum.ToString("#") + "</P>";
            myrow.Controls.Add(mycell);

            mycell = new HtmlTableCell();
            mycell.ColSpan = 2;
            mycell.InnerHtml = "<P   class=\"tdbg\" align=\"right\">" + CsumTmfsje.ToString("#") + "</P>";
            myrow.Controls.Add(mycell);

            mycell = new HtmlTableCell();
            mycell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + CsumTmwinje.ToString("#") + "</P>";
            myrow.Controls.Add(mycell);


            mycell = new HtmlTableCell();
            mycell.ColSpan = 2;
            mycell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + CsumTmjePercent.ToString("#") + "</P>";
            myrow.Controls.Add(mycell);

            mycell = new HtmlTableCell();
            mycell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + CsumTmfsjeMange.ToString("#") + "</P>";
            myrow.Controls.Add(mycell);

            mycell = new HtmlTableCell();
            mycell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + CsumTmwinjeMange.ToString("#") + "</P>";
            myrow.Controls.Add(mycell);

            mycell = new HtmlTableCell();
            mycell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + CsumTmOutJe.ToString("#") + "</P>";
            myrow.Controls.Add(mycell);

            mycell = new HtmlTableCell();
            mycell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + CsumTmGetJe.ToString("#") + "</P>";
            myrow.Controls.Add(mycell);


            myrow.Attributes.Add("class", "m_rig_re");
            // The subtotal row is added before ImageSum runs, so the grand-total row always comes
            // after it.
            TableA.Rows.Add(myrow);

            //输出会员注码总计
            ImageSum(AdminLevel, MyWhereSql);
        }
        catch (OleDbException oDBe)
        {
            Response.Write("<script>alert('提示信息！ " + oDBe.Message.ToString().Replace("'", " ") + " ')</script>");
        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + ex.Message.ToString().Replace("'", " ") + "')</script>");
        }
    }

    /// <summary>
    /// Appends a grand-total row for every record matching the same filter, not just the current
    /// page. It uses vAdminLevel to pick the same A to D column family as ImageShow.
    /// </summary>
    private void ImageSum(int vAdminLevel, string vWhereSql)
    {
        try
        {
            //输出总计
            HtmlTableRow myrow;
            HtmlTableCell mycell;

            string MySumSql = "";
            // Mirrors ImageShow's level switch with SUM and Round applied, so the totals line up
            // with the detail columns. Round without a digit count gives whole numbers.
            switch (vAdminLevel)
            {
                case 0:
                    MySumSql = " Round(sum( ta1.tmwinjeA)) as tmwinjeMange_sum,Round(sum( ta1.tmfsjeA)) as tmfsjeMange_sum,Round(sum( ta1.TmjePercentA)) as TmjePercent_sum,-Round( sum( ta1.tmwinjeA)  -  sum( ta1.TmjePercentA) ) as TmOutJe_sum ,Round( sum( ta1.tmwinjeA)  -  sum( ta1.TmjePercentA) - sum( ta1.tmwinje)) as TmGetJe_sum ";

                    break;
                case 1:
                    MySumSql = " Round(sum( ta1.tmwinjeB)) as tmwinjeMange_sum,Round(sum( ta1.tmfsjeB)) as tmfsjeMange_sum, Round(sum( ta1.TmjePercentB)) as TmjePercent_sum,-Round( sum( ta1.tmwinjeB)  -  sum( ta1.TmjePercentB) ) as TmOutJe_sum ,Round( sum( ta1.tmwinjeB)  -  sum( ta1.TmjePercentB) - sum( ta1.tmwinje)) as TmGetJe_sum ";

                    break;

                case 2:
                    MySumSql = " Round(sum( ta1.tmwinjeC)) as tmwinjeMange_sum,Round(sum( ta1.tmfsjeC)) as tmfsjeMange_sum, Round(sum( ta1.TmjePercentC)) as TmjePercent_sum,-Round( sum( ta1.tmwinjeC)  -  sum( ta1.TmjePercentC) ) as TmOutJe_sum ,Round( sum( ta1.tmwinjeC)  -  sum( ta1.TmjePercentC) - sum( ta1.tmwinje)) as TmGetJe_sum ";

                    break;
                case 3:
                    MySumSql = " Round(sum( ta1.tmwinjeD)) as tmwinjeMange_sum,Round(sum( ta1.tmfsjeD)) as tmfsjeMange_sum, Round(sum( ta1.TmjePercentD)) as TmjePercent_sum,-Round( sum( ta1.tmwinjeD)  -  sum( ta1.TmjePercentD) ) as TmOutJe_sum ,Round( sum( ta1.tmwinjeD)  -  sum( ta1.TmjePercentD) - sum( ta1.tmwinje)) as TmGetJe_sum ";

                    break;
            }

            //统计查询.统计注码
            OleDbCommand myselectsum = new OleDbCommand("SELECT  count(*) as rcount, "
            + " sum(ta1.tmje) as tmjesum, Round(sum(ta1.tmwinje)) as tmwinjesum, "
            + " Round(sum(ta1.tmjesum)) as tmjesum_s,Round(sum(ta1.tmfsje)) as tmfsje_s , "
            + MySumSql
            + " FROM V_ZhWinManage as ta1 WHERE  CoNo='" + Session["CoNo"] + "' and class_id like '" + Session["class_id"] + "%' and UserId='" + SqlText(Request.QueryString["UserId"]) + "'  " + vWhereSql + "  ", myConnection);
            // The aggregate without GROUP BY yields one row, so the loop adds one total row. It
            // runs directly on myConnection, which must be open.
            OleDbDataReader mysumreader = myselectsum.ExecuteReader();
            while (mysumreader.Read())
            {
                mycell = new HtmlTableCell();
                myrow = new HtmlTableRow();
                mycell.InnerHtml = "<P  class=\"tdbg\" align=\"center\">总计</P>";
                myrow.Controls.Add(mycell);

                mycell = new HtmlTableCell();
                mycell.ColSpan = 3;
                // With no matching records the count is 0, and the SUM columns come back as
                // DBNull, which prints as an empty cell.
                mycell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + mysumreader["rcount"].ToString() + "</P>";
                myrow.Controls.Add(mycell);

                mycell = new HtmlTableCell();
                // The tmjesum alias here is the sum of tmje and fills the tmje column. The tmjesum
                // column's own total is tmjesum_s.
                mycell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + mysumreader["tmjesum"].ToString() + "</P>";
                myrow.Controls.Add(mycell);


                mycell = new HtmlTableCell();
                mycell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + mysumreader["tmjesum_s"].ToString() + "</P>";
                myrow.Controls.Add(mycell);

                mycell = new HtmlTableCell();
                mycell.ColSpan = 2;
                mycell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + mysumreader["tmfsje_s"].ToString() + "</P>";
                myrow.Controls.Add(mycell);

                mycell = new HtmlTableCell();
                double mytmwinjesum = 0;
                // An empty string means the SUM was DBNull, so the value stays 0, and the "#"
                // format then leaves the cell blank.
                if (mysumreader["tmwinjesum"].ToString() != "") mytmwinjesum = double.Parse(mysumreader["tmwinjesum"].ToString());
                mycell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + mytmwinjesum.ToString("#") + "</P>";
                myrow.Controls.Add(mycell);

                mycell = new HtmlTableCell();
                mycell.ColSpan = 2;
                mycell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + mysumreader["TmjePercent_sum"].ToString() + "</P>";
                myrow.Controls.Add(mycell);

                mycell = new HtmlTableCell();
                mycell.InnerHtml = "<P  class=\"tdbg\" >" + mysumreader["tmfsjeMange_sum"].ToString() + "</P>";
                myrow.Controls.Add(mycell);

                mycell = new HtmlTableCell();
                mycell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + mysumreader["tmwinjeMange_sum"].ToString() + "</P>";
                myrow.Controls.Add(mycell);

                mycell = new HtmlTableCell();
                mycell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + mysumreader["TmOutJe_sum"].ToString() + "</P>";
                myrow.Controls.Add(mycell);

                mycell = new HtmlTableCell();
                mycell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + mysumreader["TmGetJe_sum"].ToString() + "</P>";
                myrow.Controls.Add(mycell);

                // The m_rig_to class styles the grand-total row apart from the m_rig detail rows
                // and the m_rig_re subtotal row.
                myrow.Attributes.Add("class", "m_rig_to");
                TableA.Rows.Add(myrow);
            }
            // The reader is closed before returning so the connection is free when Page_Load
            // closes it.
            mysumreader.Close();
            mysumreader.Dispose();
        }
        catch (OleDbException oDBe)
        {
            Response.Write("<script>alert('提示信息！ " + oDBe.Message.ToString().Replace("'", " ") + " ')</script>");
        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + ex.Message.ToString().Replace("'", " ") + "')</script>");
        }
    }

}
