/*
 * Renders a paged report of grouped sums, one row per account, for a given admin level, followed
 * by a page subtotal row and a grand total row. Page_Load checks the management login, reads the
 * page size from application settings and the page number from the query string, opens the shared
 * connection and calls ImageShow only on the first load. ImageShow picks the view and filters from
 * the query string and session, fills a DataSet, writes the rows of the requested page into TableA
 * and then calls ImageSum. ImageSum runs the same filters without grouping on the still-open
 * connection. Page_Load's finally block closes the connection after both methods have run.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class adminZ_MWebLh_ztoday_data_Super : System.Web.UI.Page
{
    /// <summary>
    /// Created in Page_Load and shared by ImageShow and ImageSum; it stays open only for the
    /// duration of Page_Load's try block.
    /// </summary>
    private OleDbConnection myConnection;
    /// <summary>
    /// Rows per page; this default is overwritten in Page_Load from the MyShowPageRowNumber
    /// application setting.
    /// </summary>
    private Int32 PageRow = 10;
    /// <summary>
    /// Cells per table row; with 1, each record fills one table row, and the paging math multiplies
    /// by this value.
    /// </summary>
    private Int32 PageCol = 1;
    /// <summary>
    /// 1-based page being shown; ImageShow may lower it to the last page when the requested page is
    /// past the end.
    /// </summary>
    private Int32 NowPage;

    /// <summary>
    /// The login check must pass before anything else runs; on failure the method returns without
    /// rendering the table.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The connection string comes from application state, so Page_Load must run before either
        // report method.
        myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
        // Only used here for the login verification, with the time zone and connection string
        // taken from the same application settings.
        SystemItemClass SIC1 = new SystemItemClass(Application["TimeZone"].ToString());
        SIC1.SqlConn = Application["MySqlConn"].ToString();
        //判断是否有登录管理帐户
        if (!SIC1.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()))
            return;

        //从配置文件中将每页需要显示的纪录数赋值PageRow
        PageRow = Int32.Parse(Application["MyShowPageRowNumber"].ToString());
        // A non-numeric Pageid makes Int32.Parse throw, and the generic catch turns the error into
        // an alert instead of a table.
        try
        {
            //得到纪录指针
            if (Request.QueryString["Pageid"] == null)
            {
                // A missing Pageid means the first page.
                NowPage = 1;
            }
            else
            {
                NowPage = Int32.Parse(Request.QueryString["Pageid"]);
            }

            // Rendering and the database query happen only on the first request; a postback leaves
            // the table as the view state restores it.
            if (!Page.IsPostBack)
            {
                //打开数据库
                myConnection.Open();
                ImageShow(NowPage);
            }

        }
        catch (OleDbException OleDbE)
        {
            // Single quotes and CRLF pairs are replaced with spaces so the message cannot end the
            // JavaScript string literal or split it across lines.
            Response.Write("<script>alert('提示信息！ " + OleDbE.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception Ex)
        {
            Response.Write("<script>alert('错误信息！ " + Ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
        finally
        {
            // Runs after ImageShow and ImageSum, because both are called inside the try block
            // above.
            myConnection.Close();
        }
    }

    /// <summary>
    /// Needs myConnection to be open, and is called from Page_Load only. It builds the grouped
    /// query, the page dropdown, the data rows and the subtotal, and then hands the same view and
    /// filter to ImageSum.
    /// </summary>
    private void ImageShow(int LNowPage)
    {
        //图表输出
        NowPage = LNowPage;
        // Subtotals for the current page only, since they are added up inside the row loop.
        Double TmSum = 0, TmjeSum = 0, TmJeSumAll = 0, TmfsSum = 0, TmWinSum = 0, TmjePercent = 0;
        String mySqlStr = "";
        String viewdata = "V_ZhWinSum_SuperA";
        Int32 LAdminLevel = 0;
        Int32 SAdminLevel = 0; 
        String wheresql = "";
        String adminId = null;
        
        // Without an AdminLevel query value, the viewer's own session level is used and no Adminid
        // filter is added. With one, Userid must also be present, and rows are limited to that
        // Adminid.
        if (Request.QueryString["AdminLevel"] == null || Request.QueryString["AdminLevel"] == "")
        {
            LAdminLevel = Int32.Parse(Session["AdminLevel"].ToString());
        }
        else
        {
            LAdminLevel = Int32.Parse(Request.QueryString["AdminLevel"].ToString());
            adminId = Request.QueryString["Userid"].ToString();
            wheresql = " and Adminid = ?";
        }

        // Levels 0 to 2 each get their own view. Level 3 and anything higher share the D view and
        // differ only in the caption.
        switch (LAdminLevel)
        {
            case 0:
                 TableTit.Text = "管理员";
                 viewdata = "V_ZhWinSum_SuperA";
                 break;
            case 1: 
                 TableTit.Text = "股东"; 
                 viewdata = "V_ZhWinSum_SuperB";
                 break;
            case 2: 
                 TableTit.Text = "总代理"; 
                 viewdata = "V_ZhWinSum_SuperC";
                 break;
            case 3: 
                 TableTit.Text = "代理"; 
                 viewdata = "V_ZhWinSum_SuperD";
                 break;
            default: 
                 TableTit.Text = "帐户"; 
                 viewdata = "V_ZhWinSum_SuperD";
                 break;
        }

        // Access rule: a session level numerically higher than the requested level sends the
        // browser back without output. For example, session level 2 asking for level 1 is
        // rejected, while asking for level 3 is allowed.
        SAdminLevel = Int32.Parse(Session["AdminLevel"].ToString());
        if (SAdminLevel > LAdminLevel) 
        {
            Response.Write("<script>history.back()</script>");
            return;
        }

        // Any ctype other than TM, D3 or P3 adds no ChipType filter, which gives the same result
        // as ZH.
        String ctype = "";
        if (Request.QueryString["ctype"] != null) ctype = Request.QueryString["ctype"];
        switch (ctype)
        {
            case "ZH": break;
            case "TM": wheresql += " and (ChipType = 0) "; break;
            case "D3": wheresql += " and (ChipType = 1) "; break;
            case "P3": wheresql += " and (ChipType = 2) "; break;
        }
     
            // The view name is spliced in, but it can only be one of the four fixed names from the
            // switch. OleDb binds the ? placeholders by position, so the parameters below must be
            // added in the order CoNo, class_id, then Adminid.
            mySqlStr = "SELECT " +
                " sum( tmnumber) as tmnumber,"+
                "sum( tmje) as tmje," +
                "sum( tmwinje) as tmwinje, "+
                "sum( tmjesum) as tmjesum, " +
                "sum( tmfsje) as tmfsje," +
                "Round(avg(PercentNum),2) as PercentNum, "+
                "sum( TmjePercent) as TmjePercent,  " +
                " Adminname, UserId, username,Class_id " +
                "FROM " + viewdata + " WHERE " + 
                " CoNo=? and class_id like ?" +
                wheresql + "  group by "+ 
                " Adminname, UserId, username,Class_id " +
                " ORDER BY UserId ";

        OleDbDataAdapter OleDbDA1 = new OleDbDataAdapter(mySqlStr, myConnection);
        OleDbDA1.SelectCommand.Parameters.AddWithValue("@CoNo", Convert.ToString(Session["CoNo"]));
        // The appended % makes the LIKE a prefix match on the session's class_id.
        OleDbDA1.SelectCommand.Parameters.AddWithValue("@class_id", Convert.ToString(Session["class_id"]) + "%");
        // Added only when the query string supplied a Userid, matching the " and Adminid = ?"
        // appended to wheresql.
        if (adminId != null) OleDbDA1.SelectCommand.Parameters.AddWithValue("@Adminid", adminId);
        DataSet myds = new DataSet();
        OleDbDA1.Fill(myds, "V_TmWinManage");

        // Page count rounds up, for example 23 rows with PageRow 10 and PageCol 1 gives 3 pages.
        // No rows gives 0 pages.
        Double SetPageNumber = Math.Ceiling(myds.Tables["V_TmWinManage"].Rows.Count / (Double)(PageRow * PageCol));

        if (!Page.IsPostBack)
        {
            DDPage.Items.Clear();
            for (int i = 0; i < SetPageNumber; i++)
            {
                Int32 Mi = i + 1;
                DDPage.Items.Add(Mi.ToString());
            }

            // A page past the end snaps to the last page. With 0 pages, NowPage becomes 0, every
            // computed index below is negative and no data rows are drawn.
            if (LNowPage > SetPageNumber)
            {
                DDPage.Value = SetPageNumber.ToString();
                NowPage = (Int32)SetPageNumber;
            }
            else
            {
                DDPage.Value = LNowPage.ToString();
            }
        }

        //在表格中显示记录集
        int MTR = 2;
        // The MTR value of 2 offsets inserts so that the first two rows already in TableA stay on
        // top.
        for (int R = 0; R < PageRow; R++)
        {
            HtmlTableRow MyRow = new HtmlTableRow();
            for (int C = 0; C < PageCol; C++)
            {
                // Maps a cell to a record index. For example, PageRow 10, PageCol 1, page 3 and R
                // 4 give 20 + 4 + 0 = 24.
                int TempI = PageRow * PageCol * (NowPage - 1) + R * PageCol + C;
                if (TempI < myds.Tables["V_TmWinManage"].Rows.Count && TempI > -1)
                {
                    DataRow dy = myds.Tables["V_TmWinManage"].Rows[TempI];
                    HtmlTableCell MyCell = new HtmlTableCell();
                    // From level 3 upward the account link goes to the user page. Below that it
                    // reloads this page one level down, carrying ctype and wtype. A missing wtype
                    // query value throws on ToString and ends in the catch in Page_Load.
                    if (LAdminLevel >= 3)
                    {
                        MyCell.InnerHtml = "<P  class=\"tdbg\" align=\"center\"><a href=\"ztoday_data_User.aspx?Userid=" + HttpUtility.UrlEncode(dy["Userid"].ToString()) + "&AdminLevel=" + (LAdminLevel + 1).ToString() + "&ctype=" + HttpUtility.UrlEncode(ctype.ToString()) + "&wtype=" + HttpUtility.UrlEncode(Request.QueryString["wtype"].ToString()) + "\">" + HttpUtility.HtmlEncode(dy["UserId"].ToString()) + "</a></P>";
                    }
                    else
                    {
                        MyCell.InnerHtml = "<P  class=\"tdbg\" align=\"center\"><a href=\"ztoday_data_Super.aspx?Userid=" + HttpUtility.UrlEncode(dy["Userid"].ToString()) + "&AdminLevel=" + (LAdminLevel + 1).ToString() + "&ctype=" + HttpUtility.UrlEncode(ctype.ToString()) + "&wtype=" + HttpUtility.UrlEncode(Request.QueryString["wtype"].ToString()) + "\">" + HttpUtility.HtmlEncode(dy["UserId"].ToString()) + "</a></P>";
                    }
                    MyRow.Controls.Add(MyCell);
                    MyCell = new HtmlTableCell();
                    MyCell.InnerHtml = "<P  class=\"tdbg\" align=\"center\">" + HttpUtility.HtmlEncode(dy["username"].ToString()) + "</P>";
                    MyRow.Controls.Add(MyCell);
                    MyCell = new HtmlTableCell();
                    MyCell.InnerHtml = "<P  class=\"tdbg\" align=\"center\">" + HttpUtility.HtmlEncode(dy["Adminname"].ToString()) + "</P>";
                    MyRow.Controls.Add(MyCell);
                    MyCell = new HtmlTableCell();
                    MyCell.InnerHtml = "<P  class=\"tdbg\"   align=\"right\">" + dy["tmnumber"].ToString() + "</P>";
                    MyRow.Controls.Add(MyCell);
                    MyCell = new HtmlTableCell();
                    MyCell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\" >" + dy["tmje"].ToString() + "</P>";
                    MyRow.Controls.Add(MyCell);
                    MyCell = new HtmlTableCell();
                    MyCell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\" >" + dy["tmjesum"].ToString() + "</P>";
                    MyRow.Controls.Add(MyCell);
                    MyCell = new HtmlTableCell();
                    MyCell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\" >" + dy["tmfsje"].ToString() + "</P>";
                    MyRow.Controls.Add(MyCell);
                    MyCell = new HtmlTableCell();
                    MyCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + dy["tmwinje"].ToString() + "</P>";
                    MyRow.Controls.Add(MyCell);
                    MyCell = new HtmlTableCell();
                    MyCell.InnerHtml = "<P  class=\"tdbg\"   align=\"right\">" + dy["PercentNum"].ToString() + "</P>";
                    MyRow.Controls.Add(MyCell);
                    MyCell = new HtmlTableCell();
                    MyCell.InnerHtml = "<P  class=\"tdbg\"   align=\"right\">" + dy["TmjePercent"].ToString() + "</P>";
                    MyRow.Controls.Add(MyCell);
                    MyCell = new HtmlTableCell();
                    // When details are not allowed, the header cell TDMxData is emptied. The blank
                    // MyCell is still added, so every row keeps 11 cells.
                    if (Session["ChipList"].ToString() == "0" || Session["AdminHelper"].ToString() != "0") //0 不可下注，不可看明细
                    {
                        TDMxData.InnerText = "";
                    }
                    else
                    {
                        MyCell.InnerHtml = "<P  class=\"tdbg\" align=\"center\"><a href=\"ztoday_chip_sum.aspx?Userid=" + HttpUtility.UrlEncode(dy["Userid"].ToString()) + "&Class_id=" + dy["Class_id"].ToString() + "&AdminLevel=" + LAdminLevel + "&ctype=" + HttpUtility.UrlEncode(ctype.ToString()) + "&wtype=" + HttpUtility.UrlEncode(Request.QueryString["wtype"].ToString()) + "\">合计</a> /  <a href=\"ztoday_chip.aspx?Class_id=" + dy["Class_id"].ToString() + "&AdminLevel=" + LAdminLevel + "&ctype=" + HttpUtility.UrlEncode(ctype.ToString()) + "&wtype=" + HttpUtility.UrlEncode(Request.QueryString["wtype"].ToString()) + "\">明细</a></P>";
                    }
                    MyRow.Controls.Add(MyCell);
                   //赋值count数量
                    TmSum = TmSum + Double.Parse(dy["tmnumber"].ToString());

                    //计算小计
                    TmjeSum = TmjeSum + Double.Parse(dy["tmje"].ToString());
                    // Double.Parse on the string form of each column, so the page subtotal follows
                    // the formatting that ToString produced.
                    TmJeSumAll = TmJeSumAll + Double.Parse(dy["tmjesum"].ToString());
                    TmfsSum = TmfsSum + Double.Parse(dy["tmfsje"].ToString());
                    TmWinSum = TmWinSum + Double.Parse(dy["tmwinje"].ToString());
                    TmjePercent = TmjePercent + Double.Parse(dy["TmjePercent"].ToString());


                    MyRow.Attributes.Add("class", "m_rig");
                    MyRow.Attributes.Add("onmousedown", "light_bar(this,'clk')");
                    MyRow.Attributes.Add("onmouseover", "light_bar(this,'ovr')");
                    MyRow.Attributes.Add("onmouseout", "light_bar(this,'out')");
                }

                if (MyRow.Controls.Count > 0)
                {
                    // With PageCol 1 and C 0, the index is R + 2. Rows skipped past the end of the
                    // data have no cells and are not inserted, so inserts stay in order.
                    TableA.Rows.Insert(R * (C + 1) + MTR, MyRow);
                }

            }
        }

                // Shows the same page count that filled the dropdown.
                ContSumPage.Text = SetPageNumber.ToString();

                //输出小计信息
                HtmlTableCell MyCell1 = new HtmlTableCell();
                HtmlTableRow MyRow1 = new HtmlTableRow();
                // The spans of 2 + 2 plus seven single cells give 11 columns, matching the data
                // rows. The second cell spans the Adminname and tmnumber columns.
                MyCell1.ColSpan = 2;
                MyCell1.InnerHtml = "<P class=\"tdbg\"  >小计</P>";
                MyRow1.Controls.Add(MyCell1);
                MyCell1 = new HtmlTableCell();
                MyCell1.ColSpan = 2;
                MyCell1.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + TmSum.ToString()  + "</P>";
                MyRow1.Controls.Add(MyCell1);
                MyCell1 = new HtmlTableCell();
                MyCell1.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + TmjeSum.ToString() + "</P>";
                MyRow1.Controls.Add(MyCell1);
                MyCell1 = new HtmlTableCell();
                MyCell1.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + TmJeSumAll.ToString() + "</P>";
                MyRow1.Controls.Add(MyCell1);
                MyCell1 = new HtmlTableCell();
                MyCell1.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + TmfsSum.ToString() + "</P>";
                MyRow1.Controls.Add(MyCell1);
                MyCell1 = new HtmlTableCell();
                MyCell1.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + TmWinSum.ToString() + "</P>";
                MyRow1.Controls.Add(MyCell1);
                MyCell1 = new HtmlTableCell();
                // Left empty under PercentNum, because the per-row values are averages and are not
                // added into a subtotal.
                MyRow1.Controls.Add(MyCell1);
                MyCell1 = new HtmlTableCell();
                MyCell1.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + TmjePercent.ToString() + "</P>";
                MyRow1.Controls.Add(MyCell1);
                MyCell1 = new HtmlTableCell();
                MyCell1.InnerHtml = "<P class=\"tdbg\"  align=\"right\"></P>";
                MyRow1.Controls.Add(MyCell1);
                MyRow1.Attributes.Add("class", "m_rig_re");
                TableA.Rows.Add(MyRow1);

                // Must run while the connection is still open, before the finally block in
                // Page_Load closes it.
                ImageSum(viewdata, wheresql, adminId);
    }

    /// <summary>
    /// Grand totals over every matching record, not just the current page. It takes the same view,
    /// filter and Adminid so its parameter order matches ImageShow's.
    /// </summary>
    private void ImageSum(String vTableName, String vWhereSql, String vAdminId)
    {
        HtmlTableRow MyRow1 = new HtmlTableRow();
        try
        {
            // No GROUP BY, so the aggregate returns a single row and the loop below adds one total
            // row.
            String mySqlStr = "SELECT " +
                " sum(tmnumber) as tmnumber, sum(tmje) as tmje_sum, "+
                " sum(tmwinje) as tmwinje_sum, sum(tmjesum) as tmjesum_sum,"+
                " sum(tmfsje) as tmfsje_sum, round(sum(TmjePercent),2) as TmjePercent_sum " + 
                " FROM " + vTableName + " WHERE  "+
                " CoNo=? and class_id like ? " + 
                vWhereSql+ "   ";

            OleDbCommand SqlSelectComm1 = new OleDbCommand(mySqlStr, myConnection);
            SqlSelectComm1.Parameters.AddWithValue("@CoNo", Convert.ToString(Session["CoNo"]));
            SqlSelectComm1.Parameters.AddWithValue("@class_id", Convert.ToString(Session["class_id"]) + "%");
            if (vAdminId != null) SqlSelectComm1.Parameters.AddWithValue("@Adminid", vAdminId);
            OleDbDataReader myReader1 = SqlSelectComm1.ExecuteReader();
            while (myReader1.Read())
            {
                HtmlTableCell MyCell1 = new HtmlTableCell();
                MyRow1 = new HtmlTableRow();
                MyCell1.ColSpan = 2;
                MyCell1.InnerHtml = "<P class=\"tdbg\"  >总计</P>";
                MyRow1.Controls.Add(MyCell1);
                MyCell1 = new HtmlTableCell();
                MyCell1.ColSpan = 2;
                MyCell1.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + myReader1["tmnumber"].ToString() + "</P>";
                MyRow1.Controls.Add(MyCell1);
                MyCell1 = new HtmlTableCell();
                MyCell1.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + myReader1["tmje_sum"].ToString() + "</P>";
                MyRow1.Controls.Add(MyCell1);
                MyCell1 = new HtmlTableCell();
                MyCell1.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + myReader1["tmjesum_sum"].ToString() + "</P>";
                MyRow1.Controls.Add(MyCell1);
                MyCell1 = new HtmlTableCell();
                MyCell1.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + myReader1["tmfsje_sum"].ToString() + "</P>";
                MyRow1.Controls.Add(MyCell1);
                MyCell1 = new HtmlTableCell();
                MyCell1.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + myReader1["tmwinje_sum"].ToString() + "</P>";
                MyRow1.Controls.Add(MyCell1);
                MyCell1 = new HtmlTableCell();
                MyRow1.Controls.Add(MyCell1);
                MyCell1 = new HtmlTableCell();
                MyCell1.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + myReader1["TmjePercent_sum"].ToString() + "</P>";
                MyRow1.Controls.Add(MyCell1);
                MyCell1 = new HtmlTableCell();
                MyCell1.InnerHtml = "<P class=\"tdbg\"  align=\"right\"></P>";
                MyRow1.Controls.Add(MyCell1);
                MyRow1.Attributes.Add("class", "m_rig_to");
                TableA.Rows.Add(MyRow1);
            }
            myReader1.Close();
        }
        catch (OleDbException OleDbE)
        {
            // Errors are caught here and shown as an alert, so the grouped rows and subtotal
            // already in TableA are still rendered.
            Response.Write("<script>alert('提示信息！ " + OleDbE.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception Ex)
        {
            Response.Write("<script>alert('错误信息！ " + Ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
   
}
