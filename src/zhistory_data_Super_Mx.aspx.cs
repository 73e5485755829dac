/*
 * Builds a paged table of records from the v_zhwinmanage view for the session's company and class
 * prefix, filtered by the query-string date range and optionally by type, user id and chip type.
 * Page_Load reads settings from Application state and checks the manager login. On the first
 * request it then opens the shared OleDb connection around ImageShow. ImageShow picks column
 * aliases by admin level, fetches one page, fills the page drop-down through ShowPageNo, and adds
 * record rows plus a page subtotal row. It then calls ImageSum, which aggregates over all matching
 * rows on the same open connection to add a grand total row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class adminZ_MWebLh_zhistory_data_Super_Mx : System.Web.UI.Page
{

    /// <summary>
    /// 分页相关
    /// </summary>
    int PageRow = 10;
    /// <summary>
    /// Records per table row; a page holds PageRow * PageCol records, so with 1 each record gets
    /// its own row.
    /// </summary>
    int PageCol = 1;
    /// <summary>
    /// One-based page number taken from Pageid, defaulting to 1.
    /// </summary>
    int NowPage;


    //建立对象
    System.Data.OleDb.OleDbConnection myConnection;

    #region  页面初始
    /// <summary>
    /// 页面载入初值
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Any failure below, such as a missing Application or query value, ends up in a script
        // alert. Single quotes in the message are replaced because the text sits inside a
        // single-quoted JavaScript string.
        try
        {
            //每页行数
            this.PageRow = int.Parse(Application["MyShowPageRowNumber"].ToString());
            //
            this.myConnection = new System.Data.OleDb.OleDbConnection(Application["MySqlConn"].ToString());
            SystemItemClass mySysClass = new SystemItemClass(Application["TimeZone"].ToString());
            mySysClass.SqlConn = Application["MySqlConn"].ToString();
           
            //后台管理员验证
            if (mySysClass.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()) == false)
            {
                // A failed manager check ends the load here, before any query runs.
                return;
            }

            // date_start and date_end are required: ToString on a missing value throws, and the
            // catch reports it. ImageShow reads the same values again to build its filter.
            date_start.Text = Request.QueryString["date_start"].ToString();
            date_end.Text = Request.QueryString["date_end"].ToString();

            if (Request.QueryString["Pageid"] == null)
            {
                NowPage = 1;
            }
            else
            {
                // A non-numeric Pageid throws a FormatException, which the general catch reports.
                NowPage = int.Parse(Request.QueryString["Pageid"]);
            }

            // The table is built only on the first request; a postback does not rebuild it here.
            if (Page.IsPostBack == false)
            {
                // The connection stays open while both ImageShow and ImageSum run their queries.
                // The finally block closes it even when they throw.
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
        catch (System.Data.OleDb.OleDbException Excp)
        {
            Response.Write("<script>alert('提示信息！ " + Excp.Message.ToString().Replace("'", " ") + " ')</script>");
        }
        catch (Exception Excp)
        {
            Response.Write("<script>alert('错误信息！ " + Excp.Message.ToString().Replace("'", " ") + "')</script>");
        }
    }

    #endregion


    #region 分页函数
    /// <summary>
    /// 显示跳转页数
    /// </summary>
    /// <param name="vPageRowCount">页面行数</param> 
    /// <param name="vRecordStartId">当前的记录ID值</param> 
    /// <param name="vGetRecordCount">选择条件得到的记录总数</param> 
    private void ShowPageNo(int vPageRowCount, long vRecordStartId, long vGetRecordCount)
    {
        try
        {
            // The page count rounds up. For example, 25 records at 10 per page gives Ceiling(2.5)
            // = 3, and 0 records gives 0, which leaves the drop-down empty.
            Int64 vPageCount = Convert.ToInt64(Decimal.Ceiling(vGetRecordCount / (decimal)vPageRowCount));
            // vRecordStartId is the zero-based offset of the page's first record, so offset 20 at
            // 10 per page gives Ceiling(21 / 10) = 3.
            Int64 vPageNo = Convert.ToInt64(Decimal.Ceiling((decimal)(vRecordStartId + 1) / vPageRowCount));

            if (Page.IsPostBack == false)
            {
                DDPage.Items.Clear();
                for (int i = 0; i < vPageCount; i++)
                {
                    int j = i + 1;
                    DDPage.Items.Add(j.ToString());
                }
                // A Pageid past the last page selects the last page in the drop-down instead.
                if (vPageNo > vPageCount)
                {
                    DDPage.Value = vPageCount.ToString();    //设置下拉框索引值
                }
                else
                {
                    DDPage.Value = vPageNo.ToString();    //设置下拉框索引值
                }
            }
            // The total page count is written on every call, whether or not the request is a
            // postback.
            ContSumPage.Text = vPageCount.ToString();//总页数
        }
        catch (System.Data.OleDb.OleDbException Excp)
        {
            Response.Write("<script>alert('提示信息！ \\r" + Excp.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception Excp)
        {
            Response.Write("<script>alert('错误信息！ \\r" + Excp.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
    #endregion




    #region  输入项目列表
    /// <summary>
    /// 文本值转为SQL字符串字面量内容
    /// </summary>
    /// <param name="vText">文本值</param>
    private static string SqlText(string vText)
    {
        // Doubles each single quote so the text can sit inside a single-quoted SQL literal: a'b
        // becomes a''b, and null becomes an empty literal.
        return vText == null ? "" : vText.Replace("'", "''");
    }


    /// <summary>
    /// 显示数据集
    /// </summary>
    /// <param name="LNowPage">当前页数</param> 
    private void ImageShow(int LNowPage)
    {
        // Keeps NowPage in step with the page actually being rendered.
        NowPage = LNowPage;
        int vTag = 0;

        // These sums cover only the rows shown on this page; ImageSum produces the totals over
        // every matching row.
        double sDbltmjesum = 0;         //投注总金额
        double sDbltmjesum_s = 0;       //投注上缴合计
        double sDbltmFsjesum = 0;       //水本金
        double sDbltmwinjesum = 0;      //退水金额
        double sPercentNumJesum = 0;    //退水返水金额

        int vAdminLevelAdm = 0;         //管理权限

        String WhereSql = "";
        String vFields = "";

        // The AdminLevel query value wins when present; otherwise the session's level is used.
        // Either way it must parse as an integer.
        if (Request.QueryString["AdminLevel"] == null || Request.QueryString["AdminLevel"] == "")
        {
            vAdminLevelAdm = int.Parse(Session["AdminLevel"].ToString());
        }
        else
        {
            vAdminLevelAdm = int.Parse(Request.QueryString["AdminLevel"].ToString());
        }



        // Levels 0 to 3 each pick their own owner column and alias that level's columns to shared
        // names. This lets the rendering below read tmwinje, tmfsje, tmjesum, PercentNum and
        // PercentNumJe at any level. PercentNumJe is tmwinje * PercentNum / 10, so 500 with a
        // percent of 2 gives 100.
        switch (vAdminLevelAdm)
        {
            case 0:
                // WhereSql is left ending in a bare column name; the UserId step below supplies
                // the comparison.
                WhereSql = " AND AdminIdA ";

                vFields = "TmTypeFsA as TmTypeFs, tmwinjeA as tmwinje ,tmfsjeA as tmfsje,(tmwinjeA - tmfsjeA) as tmjesum,PercentNumA as PercentNum,(tmwinjeA * PercentNumA / 10) as PercentNumJe,";
                break;


            case 1:
                WhereSql = " AND AdminIdB ";
                vFields = "TmTypeFsB as TmTypeFs, tmwinjeB as tmwinje ,tmfsjeB as tmfsje,(tmwinjeB - tmfsjeB) as tmjesum,PercentNumB as PercentNum,(tmwinjeB * PercentNumB / 10) as PercentNumJe,";
                break;

            case 2:
                WhereSql = " AND AdminIdC ";
                vFields = "TmTypeFsC as TmTypeFs, tmwinjeC as tmwinje ,tmfsjeC as tmfsje,(tmwinjeC - tmfsjeC) as tmjesum,PercentNumC as PercentNum,(tmwinjeC * PercentNumC / 10) as PercentNumJe,";
                break;


            case 3:
                WhereSql = " AND AdminId ";
                vFields = "TmTypeFsD as TmTypeFs, tmwinjeD as tmwinje ,tmfsjeD as tmfsje,(tmwinjeD - tmfsjeD) as tmjesum,PercentNum as PercentNum,(tmwinjeD * PercentNum / 10) as PercentNumJe,";
                break;


            default:
                WhereSql = " AND AdminId ";
                break;
        }


        if (Request.QueryString["TmTypeId"] != null && Request.QueryString["TmTypeId"].ToString() != "")
        {
            // The type filter is prepended so that the owner column stays last and can still take
            // its comparison. For example: " AND TmTypeId = 'x' AND AdminIdB ".
            WhereSql = " AND TmTypeId = '" + SqlText(Request.QueryString["TmTypeId"].ToString()) + "'" + WhereSql;
        }


        if (Request.QueryString["UserId"] != null && Request.QueryString["UserId"].ToString() != "")
        {
            // Completes the trailing column with an equality on UserId, or with is not null when
            // no UserId is given. For example, level 1 with UserId u1 gives " AND AdminIdB =
            // 'u1'".
            WhereSql = WhereSql + " = '" + SqlText(Request.QueryString["UserId"].ToString()) + "'";
        }
        else
        {
            WhereSql = WhereSql + " is not null";
        }

        // Both date bounds are inclusive and are compared as quoted text from the query string.
        WhereSql = WhereSql + " and (tmDate >= '" + SqlText(Request.QueryString["date_start"].ToString()) + "' and tmDate <= '" + SqlText(Request.QueryString["date_end"].ToString()) + "') ";
        String ctype = "";
        if(Request.QueryString["ctype"]!=null){
            ctype = Request.QueryString["ctype"];
        }
        // TM, D3 and P3 add ChipType 0, 1 and 2 respectively; ZH, an absent ctype or any other
        // value adds no chip filter.
        switch (ctype)
        {
            case "ZH":
                break;


            case "TM":
                WhereSql += " and (ChipType = 0) ";
                break;


            case "D3":
                WhereSql += " and (ChipType = 1) ";
                break;


            case "P3":
                WhereSql += " and (ChipType = 2) ";
                break;

        }


        /////////////权限判断(START)////////////	
        if (int.Parse(Session["AdminLevel"].ToString()) > vAdminLevelAdm)
        {
            // The requested level must be at least the session's own level; otherwise the browser
            // is sent back and no query runs.
            Response.Write("<script>history.back()</script>");
            return;
        }
        /////////////权限判断(END)////////////	


        String[] vJlLevel = { "A", "B", "C", "D", "E", "F", "G" };


        try
        {
            // Query-string values reach this text only through SqlText, while CoNo and class_id
            // are taken from the session as they are. class_id matches as a prefix through LIKE
            // 'value%', and the newest tmSysNo comes first.
            string sqlCmd = "SELECT  sysid,tmSysNo,TmClassId,TmClassName, tmnouser,tmDateNo, TmTypeId, tmno, tmje, TmTypePl,  " +
            vFields +
            " tmwin, UserId, username, userDate, ManageId, ManageDate, ManageOver,  TmTypeName, tmnoMemo,Tmwin,UserLevel AS UserLevelA " +
            " FROM v_zhwinmanage WHERE " +
            " CoNo='" + Session["CoNo"] + "' and class_id like '" + Session["class_id"] + "%'" + WhereSql + "  ORDER BY tmSysNo  DESC ";

            // Repeats the same filter without the select list or the ordering, so that
            // GetRecordCount counts the whole result rather than one page.
            string sqlCount = " CoNo='" + Session["CoNo"] + "' and class_id like '" + Session["class_id"] + "%'" + WhereSql + "   ";



            DataSet myDataSet = new DataSet();
            ClsDataManage myManage = new ClsDataManage(Application["TimeZone"].ToString());
            // The data helper works on the connection Page_Load already opened.
            myManage.SetMyConnection = myConnection;



            // Offset of the page's first record: page 3 with 10 rows and 1 column gives (3 - 1) *
            // 10 * 1 = 20. GetRecord then asks for 10 records starting there.
            int StartRecord = (LNowPage - 1) * this.PageRow * this.PageCol;     //设置分页开始值
            Int64 GetRecord = this.PageRow * PageCol;                    //设置分页查询值
            myManage.GetDataSetList(ref myDataSet, sqlCmd, StartRecord, GetRecord);
            //计算记录总数
            Int64 RecordCount = myManage.GetRecordCount(this.Page, "v_zhwinmanage as t ", "where " + sqlCount);//得到选择条件的记录总数
            // Passing the same page size and offset keeps the drop-down's page arithmetic
            // consistent with the query.
            this.ShowPageNo(PageRow * PageCol, StartRecord, RecordCount);



            // Walks the page as a grid. ImageId is the index into this page's fetched rows; on a
            // short last page of 4 records, positions 4 to 9 produce rows with no cells.
            for (int j = 0; j < this.PageRow; j++)
            {
                HtmlTableRow MyDataRow = new HtmlTableRow();

                for (int i = 0; i < this.PageCol; i++)
                {
                    int ImageId = j * this.PageCol + i;   //当前页面的ID值
                    if (ImageId < myDataSet.Tables[0].Rows.Count && ImageId > -1)
                    {
                        DataRow myRow = myDataSet.Tables[0].Rows[ImageId];

                        HtmlTableCell MyDataImage = new HtmlTableCell();
                        MyDataImage.InnerHtml = "<P  class=\"tdbg\"  align=\"center\">" + myRow["UserId"].ToString() + "</P>";
                        MyDataRow.Controls.Add(MyDataImage);

                        //注单号
                        MyDataImage = new HtmlTableCell();
                        // userDate must parse as a date; only its time of day is shown.
                        MyDataImage.InnerHtml = "<P  class=\"tdbg\" align=\"center\"><span color=\"#000080\">" + myRow["tmSysNo"].ToString() + "  </span>" +
                                                "<span color=\"#800000\">" + DateTime.Parse(myRow["userDate"].ToString()).ToString("HH:mm:ss") + "</span></P>";
                        MyDataRow.Controls.Add(MyDataImage);


                        MyDataImage = new HtmlTableCell();
                        MyDataImage.InnerHtml = "<P  class=\"tdbg\"  align=\"center\">" + myRow["TmClassName"].ToString() + "</P>";
                        MyDataRow.Controls.Add(MyDataImage);


                        MyDataImage = new HtmlTableCell();
                        // UserLevelA indexes the letters A to G, so values 0 to 6 show as A to G.
                        MyDataImage.InnerHtml = "<P class=\"tdbg\" >" + vJlLevel[int.Parse(myRow["UserLevelA"].ToString())] + "</P>";
                        MyDataRow.Controls.Add(MyDataImage);


                        //单号,单注金额,类型,赔率,冲销状态
                        MyDataImage = new HtmlTableCell();
                        String vTmUserNa = "";
                        // Turns the tmnouser code 0 to 3 into a display label; any other code gets
                        // the fallback label.
                        switch (myRow["tmnouser"].ToString())
                        {
                            case "0":
                                vTmUserNa = "普通输入";
                                break;

                            case "1":
                                vTmUserNa = "超快速输入";
                                break;

                            case "2":
                                vTmUserNa = "快速输入";
                                break;

                            case "3":
                                vTmUserNa = "外接输入";
                                break;

                            default:
                                vTmUserNa = "其它输入";
                                break;
                        }

                        // TmTypePl is reparsed as a decimal and shown with up to three decimals,
                        // so 9.5000 shows as 9.5.
                        MyDataImage.InnerHtml = "<P  class=\"tdbg\"  align=\"center\"><span color=\"#000000\">第" + myRow["tmDateNo"].ToString() + "期 </span>" +
                                               "<span color=\"#800000\"> " + myRow["tmnoMemo"].ToString() + " </span><span color=\"000000\"> @ </span>" +
                                               "<span color=\"#800000\">" + decimal.Parse(myRow["TmTypePl"].ToString()).ToString("0.###") + "  </span><span color=\"#000080\">" + vTmUserNa + "</span></P>";
                        MyDataRow.Controls.Add(MyDataImage);


                        MyDataImage = new HtmlTableCell();
                        MyDataImage.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + myRow["tmje"].ToString() + "</P>";
                        MyDataRow.Controls.Add(MyDataImage);


                        //投注金额，水本金,退水金额,会员盈亏
                        MyDataImage = new HtmlTableCell();
                        MyDataImage.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + myRow["tmjesum"].ToString() + "</P>";
                        MyDataRow.Controls.Add(MyDataImage);


                        MyDataImage = new HtmlTableCell();
                        MyDataImage.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + myRow["TmTypeFs"].ToString() + "</P>";
                        MyDataRow.Controls.Add(MyDataImage);


                        MyDataImage = new HtmlTableCell();
                        MyDataImage.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + myRow["tmfsje"].ToString() + "</P>";
                        MyDataRow.Controls.Add(MyDataImage);


                        MyDataImage = new HtmlTableCell();
                        // Tmwin equal to 1 keeps the tdbg style; any other value switches the cell
                        // to tdbg_Win.
                        if (double.Parse(myRow["Tmwin"].ToString()) == 1)
                        {
                            MyDataImage.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + myRow["tmwinje"].ToString() + "</P>";
                        }
                        else
                        {
                            MyDataImage.InnerHtml = "<P  class=\"tdbg_Win\"  align=\"right\">" + myRow["tmwinje"].ToString() + "</P>";
                        }
                        MyDataRow.Controls.Add(MyDataImage);


                        MyDataImage = new HtmlTableCell();
                        MyDataImage.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + myRow["PercentNum"].ToString() + "</P>";
                        MyDataRow.Controls.Add(MyDataImage);


                        MyDataImage = new HtmlTableCell();
                        MyDataImage.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + myRow["PercentNumJe"].ToString() + "</P>";
                        MyDataRow.Controls.Add(MyDataImage);



                        // Mouse events pass the row and a state word to light_bar.
                        MyDataRow.Attributes.Add("class", "m_rig");

                        MyDataRow.Attributes.Add("onmousedown", "light_bar(this,'clk')");
                        MyDataRow.Attributes.Add("onmouseover", "light_bar(this,'ovr')");
                        MyDataRow.Attributes.Add("onmouseout", "light_bar(this,'out')");

                        //累计总数=============
                        vTag = vTag + 1;   //单注数
                        // Each summed field must parse as a number; an empty value throws, and the
                        // outer catch stops the rest of the table.
                        sDbltmjesum = (sDbltmjesum + double.Parse(myRow["tmje"].ToString()));  //投注总金额
                        sDbltmjesum_s = (sDbltmjesum_s + double.Parse(myRow["tmjesum"].ToString()));  //投注上缴合计

                        sDbltmwinjesum = (sDbltmwinjesum + double.Parse(myRow["tmwinje"].ToString()));  //开奖总额
                        sDbltmFsjesum = (sDbltmFsjesum + double.Parse(myRow["tmfsje"].ToString()));

                        sPercentNumJesum = (sPercentNumJesum + double.Parse(myRow["PercentNumJe"].ToString()));
                    }


                    // Only rows that received at least one cell are added, so grid positions past
                    // the data leave no blank rows.
                    if (MyDataRow.Controls.Count > 0)
                    {
                        TableA.Rows.Add(MyDataRow);//输出数据到记录列表行
                    }

                }
            }
            myDataSet.Dispose();


            HtmlTableCell MyDataImageS = new HtmlTableCell();
            HtmlTableRow MyDataRowS = new HtmlTableRow();

            // The spans add up to 1 + 4 + 1 + 1 + 2 + 1 + 2 = 12, matching the twelve cells of a
            // data row. The count therefore sits under columns 2 to 5, and each sum sits under its
            // own column group.
            MyDataImageS.InnerHtml = "<P  class=\"tdbg\"  align=\"center\">小计</P>";
            MyDataRowS.Controls.Add(MyDataImageS);

            MyDataImageS = new HtmlTableCell();
            MyDataImageS.ColSpan = 4;
            MyDataImageS.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + vTag.ToString() + "</P>";
            MyDataRowS.Controls.Add(MyDataImageS);

            MyDataImageS = new HtmlTableCell();
            // The #,### format groups thousands and rounds off decimals, so 12345.6 shows as
            // 12,346. A zero sum shows as an empty string.
            MyDataImageS.InnerHtml = "<P   class=\"tdbg\" align=\"right\">" + sDbltmjesum.ToString("#,###") + "</P>";
            MyDataRowS.Controls.Add(MyDataImageS);

            MyDataImageS = new HtmlTableCell();
            MyDataImageS.InnerHtml = "<P   class=\"tdbg\" align=\"right\">" + sDbltmjesum_s.ToString("#,###") + "</P>";
            MyDataRowS.Controls.Add(MyDataImageS);

            MyDataImageS = new HtmlTableCell();
            MyDataImageS.ColSpan = 2;
            MyDataImageS.InnerHtml = "<P   class=\"tdbg\" align=\"right\">" + sDbltmFsjesum.ToString("#,###") + "</P>";
            MyDataRowS.Controls.Add(MyDataImageS);


            MyDataImageS = new HtmlTableCell();
            MyDataImageS.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + sDbltmwinjesum.ToString("#,###") + "</P>";
            MyDataRowS.Controls.Add(MyDataImageS);

            MyDataImageS = new HtmlTableCell();
            MyDataImageS.ColSpan = 2;
            MyDataImageS.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + sPercentNumJesum.ToString("#,###") + "</P>";
            MyDataRowS.Controls.Add(MyDataImageS);

            MyDataRowS.Attributes.Add("class", "m_rig_re");
            TableA.Rows.Add(MyDataRowS);

            // Called last so the grand total row lands below the subtotal. It reuses WhereSql
            // exactly as built here, including the level and user filters.
            ImageSum(vAdminLevelAdm, WhereSql);
        }
        catch (System.Data.OleDb.OleDbException Excp)
        {
            Response.Write("<script>alert('提示信息！ " + Excp.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception Excp)
        {
            Response.Write("<script>alert('错误信息！ " + Excp.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }


    /// <summary>
    ///输出总和
    /// </summary>
    /// <param name="vAdminLevelAdm">管理权限</param> 
    /// <param name="vWhereSql">选择判断条件</param> 
    private void ImageSum(int vAdminLevelAdm, string vWhereSql)
    {
        HtmlTableCell MyDataImageS;   //定义字段
        HtmlTableRow MyDataRowS;

        String Sqls = "";
        // Uses the same level-to-column mapping as ImageShow but as aggregates. Sums are rounded
        // in SQL, PercentNum is averaged, and PercentNumJe is summed unrounded.
        switch (vAdminLevelAdm)
        {
            case 0:
                Sqls = "round(sum(tmwinjeA)) as tmwinjesum ,round(sum(tmfsjeA)) as tmfsje_s,round(sum(tmwinjeA - tmfsjeA)) as tmjesum_s,avg(PercentNumA) as PercentNum_s,sum(tmwinjeA * PercentNumA / 10) as PercentNumJe_s";
                break;

            case 1:
                Sqls = "round(sum(tmwinjeB)) as tmwinjesum ,round(sum(tmfsjeB)) as tmfsje_s,round(sum(tmwinjeB - tmfsjeB)) as tmjesum_s,avg(PercentNumB) as PercentNum_s,sum(tmwinjeB * PercentNumB / 10) as PercentNumJe_s";
                break;

            case 2:
                Sqls = "round(sum(tmwinjeC)) as tmwinjesum ,round(sum(tmfsjeC)) as tmfsje_s,round(sum(tmwinjeC - tmfsjeC)) as tmjesum_s,avg(PercentNumC) as PercentNum_s,sum(tmwinjeC * PercentNumC / 10) as PercentNumJe_s";
                break;
            
            case 3:
                Sqls = "round(sum(tmwinjeD)) as tmwinjesum ,round(sum(tmfsjeD)) as tmfsje_s,round(sum(tmwinjeD - tmfsjeD)) as tmjesum_s,avg(PercentNum) as PercentNum_s,sum(tmwinjeD * PercentNum / 10) as PercentNumJe_s";
                break;
        }

        try
        {
            //开奖总额输出
            System.Data.OleDb.OleDbCommand myCommand = new System.Data.OleDb.OleDbCommand("SELECT   count(*) as rcount, sum(tmje) as tmjesum,  " +
                                  Sqls +
                                  " FROM V_ZhWinManage  WHERE  CoNo='" + Session["CoNo"] + "' and class_id like '" + Session["class_id"] + "%'" + vWhereSql + "  ", this.myConnection);

            System.Data.OleDb.OleDbDataReader myReader = myCommand.ExecuteReader();

            // An aggregate query without GROUP BY returns a single row, so this loop adds one
            // total row.
            while (myReader.Read())
            {
                MyDataImageS = new HtmlTableCell();
                MyDataRowS = new HtmlTableRow();

                //总计
                MyDataImageS.InnerHtml = "<P  class=\"tdbg\" align=\"center\">总计</P>";
                MyDataRowS.Controls.Add(MyDataImageS);


                //单注数
                MyDataImageS = new HtmlTableCell();
                MyDataImageS.ColSpan = 4;
                MyDataImageS.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + myReader["rcount"].ToString() + "</P>";
                MyDataRowS.Controls.Add(MyDataImageS);


                MyDataImageS = new HtmlTableCell();
                MyDataImageS.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + myReader["tmjesum"].ToString() + "</P>";
                MyDataRowS.Controls.Add(MyDataImageS);


                MyDataImageS = new HtmlTableCell();
                MyDataImageS.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + myReader["tmjesum_s"].ToString() + "</P>";
                MyDataRowS.Controls.Add(MyDataImageS);


                MyDataImageS = new HtmlTableCell();
                MyDataImageS.ColSpan = 2;
                MyDataImageS.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + myReader["tmfsje_s"].ToString() + "</P>";
                MyDataRowS.Controls.Add(MyDataImageS);

                MyDataImageS = new HtmlTableCell();
                double vDbltmwinjesum = 0;
                // SUM over no rows yields NULL, which reads back as an empty string. The check
                // then keeps the value at 0 instead of parsing it.
                if (myReader["tmwinjesum"].ToString() != "")
                {
                    vDbltmwinjesum = double.Parse(myReader["tmwinjesum"].ToString());
                }
                // The # format rounds to a whole number and shows 0 as an empty string.
                MyDataImageS.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + vDbltmwinjesum.ToString("#") + "</P>";
                MyDataRowS.Controls.Add(MyDataImageS);

                MyDataImageS = new HtmlTableCell();
                MyDataImageS.ColSpan = 2;
                double vDblPercentNumJesum = 0;
                if (myReader["PercentNumJe_s"].ToString() != "")
                {
                    vDblPercentNumJesum = double.Parse(myReader["PercentNumJe_s"].ToString());
                }
                MyDataImageS.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + vDblPercentNumJesum.ToString("#") + "</P>";
                MyDataRowS.Controls.Add(MyDataImageS);

                MyDataRowS.Attributes.Add("class", "m_rig_to");
                TableA.Rows.Add(MyDataRowS);
            }
            // The reader must be closed before anything else uses this connection; Page_Load then
            // closes the connection itself.
            myReader.Close();
        }
        catch (System.Data.OleDb.OleDbException Excp)
        {
            Response.Write("<script>alert('提示信息！ " + Excp.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception Excp)
        {
            Response.Write("<script>alert('错误信息！ " + Excp.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
    #endregion
}
