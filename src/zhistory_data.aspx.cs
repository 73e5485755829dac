/*
 * Shows a paged admin report of totals grouped by tmDateNo for one of three game families, chosen
 * by the gt query value, and lets the admin copy out and then delete the checked tmDateNo entries.
 * Page_Load accepts gt into mGT, checks the login and that both AdminLevel and AdminHelper are
 * "0", opens the shared myConnection, and calls ImageShow and then ImageSum. ImageShow builds the
 * current page's rows and a subtotal row, and ImageSum adds a total row over all pages. mGT picks
 * the view and table names in every query, and Session["CoNo"] filters every query. On a delete
 * postback, Page_Load rebuilds the table first, then ButDelete_Click reopens the connection and
 * DataDelete reads the checkboxes from those rebuilt rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class adminZ_MWebLh_zhistory_data : System.Web.UI.Page
{
   /// <summary>
   /// Indexed by (int)DayOfWeek, which counts from Sunday as 0, so the array must start with
   /// Sunday; a Wednesday gives index 3.
   /// </summary>
   private string[] LDayOfWeek = { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };
    private OleDbConnection myConnection;                                          /// 数据库连接对象
    private int PageRow = 10;                                                    /// 每行显示10条记录
    private int PageCol = 1;                                                    /// 每列显示1条记录
    private int NowPage;                                                        /// 当前页
    /// <summary>
    /// Lower-cased gt value ("tm", "d3" or "p3"), set only after Page_Load accepts it; every method
    /// switches on it to pick view and table names, and it stays "" when Page_Load returned early.
    /// </summary>
    private string mGT = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing or unknown gt stops the page before any login check or query, leaving only the
        // table's static rows.
        if (string.IsNullOrEmpty(Request.QueryString["gt"]))
        {
            return;
        }
        switch (Request.QueryString["gt"].ToLower())
        {
            case "tm":
                LabGameCaption.Text = "主盘";
                break;
            case "d3":
                LabGameCaption.Text = "福彩";
                break;
            case "p3":
                LabGameCaption.Text = "體彩";
                break;
            default:
                return;
        }
        // Stored lower-cased so "TM" and "tm" pick the same queries.
        mGT = Request.QueryString["gt"].ToLower();

        // Replaces the default of 10 with the application-wide page size; a non-numeric value
        // throws here, outside the try block.
        PageRow = int.Parse(Application["MyShowPageRowNumber"].ToString());

        myConnection = new OleDbConnection(Application["MySqlConn"].ToString());

        SystemItemClass SItem = new SystemItemClass(Application["TimeZone"].ToString());
        SItem.SqlConn = Application["MySqlConn"].ToString();

        // When the login check returns false, the page stops without querying.
        if (SItem.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()) == false)
            return;
        // Only a session whose AdminLevel and AdminHelper are both "0" sees the data; any other
        // value sends the browser back one page.
        if (Session["AdminLevel"].ToString() != "0")
        {
            Response.Write("<script>history.back()</script>");
            return;
        }

        if (Session["AdminHelper"].ToString() != "0")
        {
            Response.Write("<script>history.back()</script>");
            return;
        }
        try
        {
            // A non-numeric Pageid makes int.Parse throw, which the general catch below turns into
            // an alert.
            if (Request.QueryString["Pageid"] == null)
            {
                NowPage = 1;                                                //  如果没有传入值，当前页设为第1页
            }
            else
            {
                NowPage = int.Parse(Request.QueryString["Pageid"]);
            }
            myConnection.Open();
            // ImageShow runs before ImageSum so the subtotal row lands above the total row;
            // DataDelete counts on those two rows being last in TableA.
            ImageShow(NowPage);                                              /// 显示当前页
            ImageSum();
        }
        catch (OleDbException exc)
        {
            // Single quotes and CRLF pairs become spaces so the message fits inside the
            // single-quoted script string on one line.
            Response.Write("<script>alert('提示信息！ " + exc.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception exc)
        {
            Response.Write("<script>alert('错误信息！ " + exc.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
        finally
        {
            // Runs after either catch too, so every request leaves the connection closed;
            // ButDelete_Click opens it again.
            myConnection.Close();
        }
    }
    /// <summary>
    /// Loads every grouped row for the session's CoNo into a DataSet and fills the page selector on
    /// first load. It then inserts only the rows of page NowPage into TableA and appends a subtotal
    /// row that covers just those rows.
    /// </summary>
    private void ImageShow(int LNowPage)
    {
        string ImageQuery = "";
        double zTmje = 0, zTmWin = 0;

        switch (mGT)
        {
            case "tm":
                // Groups by tmDateNo together with the admin and user columns, so one tmDateNo can
                // yield several rows; the newest tmDateNo comes first.
                ImageQuery = "SELECT   tmDateNo,TmDate,sum( tmnumber) as tmnumber,sum( tmje) as tmje, sum( tmwinje) as tmwinje, sum( tmjesum) as tmjesum,  sum( tmfsje) as tmfsje,avg(PercentNum) as PercentNum, sum( TmjePercent) as TmjePercent,   Adminname, UserId, username "
                            + "FROM V_TmWinManageSum_SpuerA WHERE   CoNo=?  group by  tmDateNo,TmDate,Adminname, UserId, username   "
                            + "ORDER BY tmDateNo DESC ";
                break;
            case "d3":
                ImageQuery = "SELECT   tmDateNo,TmDate,sum( tmnumber) as tmnumber,sum( tmje) as tmje, sum( tmwinje) as tmwinje, sum( tmjesum) as tmjesum,  sum( tmfsje) as tmfsje,avg(PercentNum) as PercentNum, sum( TmjePercent) as TmjePercent,   Adminname, UserId, username "
                            + "FROM V_D3WinManageSum_SpuerA WHERE   CoNo=?  group by  tmDateNo,TmDate,Adminname, UserId, username   "
                            + "ORDER BY tmDateNo DESC ";
                break;

            case "p3":
                ImageQuery = "SELECT   tmDateNo,TmDate,sum( tmnumber) as tmnumber,sum( tmje) as tmje, sum( tmwinje) as tmwinje, sum( tmjesum) as tmjesum,  sum( tmfsje) as tmfsje,avg(PercentNum) as PercentNum, sum( TmjePercent) as TmjePercent,   Adminname, UserId, username "
                            + "FROM V_P3WinManageSum_SpuerA WHERE   CoNo=?  group by  tmDateNo,TmDate,Adminname, UserId, username   "
                            + "ORDER BY tmDateNo DESC ";
                break;
            default:
                return;
        }
        NowPage = LNowPage;
        OleDbDataAdapter Image_Ada = new OleDbDataAdapter(ImageQuery, myConnection);
        // OLE DB binds ? markers by position, so this single value fills the one CoNo=? marker.
        Image_Ada.SelectCommand.Parameters.AddWithValue("?", Convert.ToString(Session["CoNo"]));
        DataSet Image_Set = new DataSet();
        Image_Ada.Fill(Image_Set, "V_TmWinManage");
        // Rounded up: 25 rows at 10 per page give 3 pages, 20 rows give 2, and 0 rows give none.
        double pages = Math.Ceiling(Image_Set.Tables["V_TmWinManage"].Rows.Count / (double)(PageRow * PageCol));
        // The selector is rebuilt only on first load; on postbacks it keeps its posted items, and
        // the requested page is not clamped.
        if (!Page.IsPostBack)
        {
            DDPage.Items.Clear();
            for (int i = 0; i < pages; i++)
            {
                int j = i + 1;
                DDPage.Items.Add(j.ToString());
            }
            // A page past the end is clamped to the last page; with no rows, pages is 0, so
            // NowPage becomes 0.
            if (LNowPage > pages) { DDPage.Value = pages.ToString(); NowPage = (int)pages; }
            else DDPage.Value = LNowPage.ToString();
        }


        // Data rows start at index 2 of TableA, after the two rows already in the markup.
        int ToRow = 2;// 第一行标题行
        HtmlTableRow TableR;
        HtmlTableCell TableC;
        for (int i = 0; i < PageRow; i++)
        {
            TableR = new HtmlTableRow();
            for (int j = 0; j < PageCol; j++)
            {
                // Offset into the DataSet: with PageRow 10, PageCol 1 and NowPage 3, i from 0 to 9
                // gives rows 20 to 29.
                int RowIndex = PageRow * PageCol * (NowPage - 1) + i * PageCol + j;
                // The lower bound covers NowPage 0 (no rows), where the offset goes negative; the
                // upper bound lets a short last page show fewer rows.
                if (RowIndex < Image_Set.Tables["V_TmWinManage"].Rows.Count && RowIndex > -1)
                {

                    DataRow Image_Row = Image_Set.Tables["V_TmWinManage"].Rows[RowIndex];


                    TableC = new HtmlTableCell();
                    TableC.Align = "center";

                    CheckBox TableCheckbox = new CheckBox();
                    TableCheckbox.Width = 10;
                    // The checkbox ID carries tmDateNo so that DataDelete can read the key back
                    // from each checked box.
                    TableCheckbox.ID = Image_Row["tmDateNo"].ToString();
                    TableCheckbox.BorderStyle = BorderStyle.None;
                    TableCheckbox.ForeColor = System.Drawing.Color.Blue;
                    TableC.Controls.Add(TableCheckbox);
                    TableR.Controls.Add(TableC);


                    TableC = new HtmlTableCell();
                    // The date cell shows month and day followed by the weekday name looked up in
                    // LDayOfWeek.
                    DateTime dt = DateTime.Parse(Image_Row["TmDate"].ToString());
                    int week = (int)dt.DayOfWeek;

                    TableC.InnerHtml = "<P  class=\"tdbg\" align=\"center\">" + dt.ToString("MM月dd日  ", null) + LDayOfWeek[week] + "</P>";
                    TableR.Controls.Add(TableC);
                    TableC = new HtmlTableCell();
                    TableC.InnerHtml = "<P class=\"tdbg\"  align=\"center\">" + Image_Row["tmDateNo"].ToString() + "</P>";
                    TableR.Controls.Add(TableC);
                    TableC = new HtmlTableCell();
                    TableC.InnerHtml = "<P class=\"tdbg\"  align=\"center\">" + Image_Row["tmje"].ToString() + "</P>";
                    TableR.Controls.Add(TableC);
                    TableC = new HtmlTableCell();
                    TableC.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + Image_Row["tmwinje"].ToString() + "</P>";
                    TableR.Controls.Add(TableC);
               
                    TableC = new HtmlTableCell();
                    // A DBNull tmwinje prints as "", so double.Parse throws here and the page
                    // drops into Page_Load's general catch.
                    double d = double.Parse(Image_Row["tmwinje"].ToString());
                     // "#,###.00" groups thousands and keeps two decimals: 1234.5 gives
                     // "1,234.50", while 0 gives ".00" because # drops a zero integer part.
                     TableC.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + d.ToString("#,###.00") + "</P>";
                    TableR.Controls.Add(TableC);

                    TableR.Attributes.Add("class", "m_rig");     /// 显示行样式变化
                    TableR.Attributes.Add("onmousedown", "light_bar(this,'clk')");
                    TableR.Attributes.Add("onmouseover", "light_bar(this,'ovr')");
                    TableR.Attributes.Add("onmouseout", "light_bar(this,'out')");

                    // These running sums cover only the rows shown on this page and feed the
                    // subtotal row.
                    zTmje += double.Parse(Image_Row["tmje"].ToString());
                    zTmWin += d;
                }
                // Rows past the end of the data get no cells and are skipped, so no empty rows are
                // inserted.
                if (TableR.Controls.Count > 0)
                {
                    // With PageCol 1, j is 0 and the index is i + 2, so page row i sits at TableA
                    // row i + 2, in order.
                    TableA.Rows.Insert(i * (j + 1) + ToRow, TableR);
                }
            }
        }
        ContSumPage.Text = pages.ToString();


        TableC = new HtmlTableCell();
        TableR = new HtmlTableRow();
        // The spans add up to 2 + 2 + 1 + 1 = 6 columns, matching the six cells of each data row.
        TableC.ColSpan = 2;
        TableC.InnerHtml = "<P class=\"tdbg\"  align=\"center\">小计</P>";
        TableR.Controls.Add(TableC);
        TableC = new HtmlTableCell();
        TableC.ColSpan = 2;
        // Unlike the last cell, this sum is shown without number formatting.
        TableC.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + zTmje.ToString() + "</P>";
        TableR.Controls.Add(TableC);
        TableC = new HtmlTableCell();
        TableC.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + zTmWin.ToString() + "</P>";
        TableR.Controls.Add(TableC);

        TableC = new HtmlTableCell();
        TableC.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + zTmWin.ToString("#,###.00") + "</P>";
        TableR.Controls.Add(TableC);



        TableR.Attributes.Add("class", "m_rig_re");
        TableA.Rows.Add(TableR);
    }
    /// <summary>
    /// Adds one total row over all rows of the view for the session's CoNo, not just the current
    /// page. Its own catches handle its errors, so they don't reach Page_Load's handlers.
    /// </summary>
    private void ImageSum()                           /// 统计总数
    {
        try
        {
            HtmlTableRow TableR;
            HtmlTableCell TableC;
            string SumQuery = "";
             switch (mGT)
            {
                case "tm":
                    // An aggregate with no GROUP BY, so the query yields one row even when nothing
                    // matches, with NULL sums.
                    SumQuery = "SELECT  count(*) as rcount, sum(tmje) as tmjesum, sum(tmwinje) as tmwinjesum FROM V_TmWinManageSum_SpuerA WHERE    CoNo=?   ";
                    break;
                case "d3":
                    SumQuery = "SELECT  count(*) as rcount, sum(tmje) as tmjesum, sum(tmwinje) as tmwinjesum FROM V_D3WinManageSum_SpuerA WHERE    CoNo=?   ";
                    break;
                case "p3":
                    SumQuery = "SELECT  count(*) as rcount, sum(tmje) as tmjesum, sum(tmwinje) as tmwinjesum FROM V_P3WinManageSum_SpuerA WHERE    CoNo=?   ";
                    break;
                default:
                    return;
            }

            OleDbCommand SumComm = new OleDbCommand(SumQuery, myConnection);
            SumComm.Parameters.AddWithValue("?", Convert.ToString(Session["CoNo"]));
            OleDbDataReader SumReader = SumComm.ExecuteReader();
            // The aggregate query returns a single row, so exactly one total row is added.
            while (SumReader.Read())
            {
                TableC = new HtmlTableCell();
                TableR = new HtmlTableRow();
                TableC.ColSpan = 2;
                TableC.InnerHtml = "<P   class=\"tdbg\" align=\"center\">总计</P>";
                TableR.Controls.Add(TableC);


                TableC = new HtmlTableCell();
                TableC.ColSpan = 2;
                TableC.InnerHtml = "<P   class=\"tdbg\" align=\"right\">" + SumReader["tmjesum"].ToString() + "</P>";
                TableR.Controls.Add(TableC);
                TableC = new HtmlTableCell();
                TableC.InnerHtml = "<P   class=\"tdbg\" align=\"right\">" + SumReader["tmwinjesum"].ToString() + "</P>";
                TableR.Controls.Add(TableC);


                TableC = new HtmlTableCell();
                double ZWin = 0;
                // A NULL sum reads as an empty string; it is shown as 0, formatted ".00", instead
                // of letting double.Parse throw.
                if ("" != SumReader["tmwinjesum"].ToString())
                {
                    ZWin = double.Parse(SumReader["tmwinjesum"].ToString());
                }
                TableC.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + ZWin.ToString("#,###.00") + "</P>";

                TableR.Controls.Add(TableC);
                TableR.Attributes.Add("class", "m_rig_to");
                TableA.Rows.Add(TableR);              
            }
            SumReader.Close();
        }
        catch (OleDbException exc)
        {
            Response.Write("<script>alert('提示信息！ " + exc.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception exc)
        {
            Response.Write("<script>alert('错误信息！ " + exc.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }

    /// <summary>
    /// Runs after Page_Load has rebuilt TableA on the postback, so the posted checkbox states sit
    /// on the recreated rows. If Page_Load returned before creating myConnection, Open throws and
    /// the general catch shows an alert.
    /// </summary>
    protected void ButDelete_Click(object sender, EventArgs e)
    {
        try
        {
            myConnection.Open();
            if (DataDelete() == false) { myConnection.Close(); return; }
            myConnection.Close();
          }
        catch (OleDbException exc)
        {
            Response.Write("<script>alert('提示信息！ " + exc.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception exc)
        {
            Response.Write("<script>alert('错误信息！ " + exc.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }

    /// <summary>
    /// Clears and refills the positional parameters in statement order: CoNo first for the leading
    /// CoNo=?, then one value per "tmdateno = ?" in the order they were appended. Clearing first
    /// lets one command object be reused for all three statements.
    /// </summary>
    private void SetChipParameters(OleDbCommand OleDbCommobj, ArrayList ChipnoValues)
    {
        OleDbCommobj.Parameters.Clear();
        OleDbCommobj.Parameters.AddWithValue("?", Convert.ToString(Session["CoNo"]));
        foreach (object ChipnoValue in ChipnoValues)
        {
            OleDbCommobj.Parameters.AddWithValue("?", Convert.ToString(ChipnoValue));
        }
    }

    /// <summary>
    /// Collects the tmDateNo keys of checked rows and removes those rows from TableA. In one
    /// transaction it then copies the matching rows from the game's Win table into its ChipCopy
    /// table and deletes them from WinManage and Win. It returns false after an alert on failure,
    /// and true otherwise, including when nothing is checked.
    /// </summary>
    private bool DataDelete()
    {

        try
        {
            string Chipnoquery = "";
            ArrayList ChipnoValues = new ArrayList();
            HtmlTableRow TableR;
            HtmlTableCell TableC;
            // Four rows of TableA hold no checkbox: the two before index 2, plus the subtotal and
            // total rows appended last.
            int tableallrows = TableA.Rows.Count - 4;
            int tablerows = 2;
            int tablecols = 0;
            for (int i = 0; i < tableallrows; i++)
            {
                // Controls.Count drops by one on every removal, so this bound shrinks along with
                // the rows left to scan.
                if (tablecols < TableA.Controls.Count - 4)                    /// 消除 Controls 超出界限异常
                {
                    // A removed row shifts the next row into the same index, so tablecols advances
                    // only past unchecked rows; with rows at 2 to 4 and row 3 checked, the scan
                    // reads index 2, then 3, then 3 again, which now holds the former row 4.
                    TableR = (HtmlTableRow)TableA.Controls[tablecols + tablerows];
                    TableC = (HtmlTableCell)TableR.Controls[0];
                    CheckBox TableCheckbox = (CheckBox)TableC.Controls[0];
                    if (TableCheckbox.Checked == true)
                    {
                        // Builds "tmdateno = ? or tmdateno = ?" with one marker per checked row;
                        // the values go in ChipnoValues in the same order.
                        if (Chipnoquery == "")
                        { Chipnoquery = Chipnoquery + "  tmdateno = ?"; }
                        else
                        { Chipnoquery = Chipnoquery + " or  tmdateno  = ?"; }
                        ChipnoValues.Add(TableCheckbox.ID);
                        TableA.Rows.Remove(TableR);
                    }
                    else
                    {
                        tablecols += 1;
                    }
                }
            }
            string OleDbSQLComm = "";
            // When nothing is checked, the database work is skipped and the method still returns
            // true.
            if (Chipnoquery != "")
            {
                OleDbTransaction OleSqlTran = null;
                try
                {
                    // All three statements share this transaction, so an OleDbException in any of
                    // them rolls back the earlier ones.
                    OleSqlTran = myConnection.BeginTransaction(IsolationLevel.ReadUncommitted);
                    OleDbCommand OleDbCommobj = new OleDbCommand();
                    OleDbCommobj.Transaction = OleSqlTran;
                    OleDbCommobj.Connection = myConnection;
               


                    switch (mGT)
                    {
                        case "tm":
                          // Copies the selected rows into TmChipCopy, with sysid going into
                          // tmSysNo; this must run before the delete from tmWin below, which
                          // removes the source rows.
                          OleDbSQLComm = "INSERT INTO TmChipCopy ( tmSysNo, tmDateNo, TmTypeId, tmnouser, tmno, tmnoValue, tmnoMemo, tmje, TmTypePl, TmTypePla, TmTypeFs,  UserId, userDate, ManageId, ManageDate, ManageOver, ManageDelete, CoNo, IpAddress, validate, randomNo, RateMoney, UserLevel, PercentNumD, PercentNumC, PercentNumB, PercentNumA ) SELECT sysid, tmDateNo, TmTypeId, tmnouser, tmno, tmnoValue, tmnoMemo, tmje, TmTypePl, TmTypePla, TmTypeFs, UserId, userDate, ManageId, ManageDate, ManageOver, ManageDelete, CoNo, IpAddress, validate, randomNo, RateMoney, UserLevel, PercentNumD, PercentNumC, PercentNumB, PercentNumA FROM tmWin WHERE CoNo=? and (" + Chipnoquery + ")";
                            break;
                        case "d3":
                             OleDbSQLComm = "INSERT INTO D3ChipCopy ( tmSysNo, tmDateNo, TmTypeId, tmnouser, tmno, tmnoValue, tmnoMemo, tmje, TmTypePl, TmTypePla, TmTypeFs,  UserId, userDate, ManageId, ManageDate, ManageOver, ManageDelete, CoNo, IpAddress, validate, randomNo, RateMoney, UserLevel, PercentNumD, PercentNumC, PercentNumB, PercentNumA ) SELECT sysid, tmDateNo, TmTypeId, tmnouser, tmno, tmnoValue, tmnoMemo, tmje, TmTypePl, TmTypePla, TmTypeFs, UserId, userDate, ManageId, ManageDate, ManageOver, ManageDelete, CoNo, IpAddress, validate, randomNo, RateMoney, UserLevel, PercentNumD, PercentNumC, PercentNumB, PercentNumA FROM d3Win WHERE CoNo=? and (" + Chipnoquery + ")";
                            break;
                        case "p3":
                             OleDbSQLComm = "INSERT INTO P3ChipCopy ( tmSysNo, tmDateNo, TmTypeId, tmnouser, tmno, tmnoValue, tmnoMemo, tmje, TmTypePl, TmTypePla, TmTypeFs,  UserId, userDate, ManageId, ManageDate, ManageOver, ManageDelete, CoNo, IpAddress, validate, randomNo, RateMoney, UserLevel, PercentNumD, PercentNumC, PercentNumB, PercentNumA ) SELECT sysid, tmDateNo, TmTypeId, tmnouser, tmno, tmnoValue, tmnoMemo, tmje, TmTypePl, TmTypePla, TmTypeFs, UserId, userDate, ManageId, ManageDate, ManageOver, ManageDelete, CoNo, IpAddress, validate, randomNo, RateMoney, UserLevel, PercentNumD, PercentNumC, PercentNumB, PercentNumA FROM p3Win WHERE CoNo=? and (" + Chipnoquery + ")";
                            break;
                    }
                    OleDbCommobj.CommandText = OleDbSQLComm;
                    SetChipParameters(OleDbCommobj, ChipnoValues);
                    OleDbCommobj.ExecuteNonQuery();


                    switch (mGT)
                    {
                        case "tm":
                             // Each statement puts CoNo=? before the tmdateno markers, matching
                             // the order used by SetChipParameters.
                             OleDbSQLComm = "Delete  From tmWinManage where  CoNo=? and (" + Chipnoquery + ")";
                            break;
                        case "d3":
                            OleDbSQLComm = "Delete  From d3WinManage where  CoNo=? and (" + Chipnoquery + ")";
                            break;
                        case "p3":
                             OleDbSQLComm = "Delete  From p3WinManage where  CoNo=? and (" + Chipnoquery + ")";
                            break;
                    }
                    
                    OleDbCommobj.CommandText = OleDbSQLComm;
                    SetChipParameters(OleDbCommobj, ChipnoValues);
                    OleDbCommobj.ExecuteNonQuery();

                    switch (mGT)
                    {
                        case "tm":
                             OleDbSQLComm = "Delete  From tmWin where  CoNo=? and (" + Chipnoquery + ")";
                            break;
                        case "d3":
                            OleDbSQLComm = "Delete  From d3Win where  CoNo=? and (" + Chipnoquery + ")";
                            break;
                        case "p3":
                            OleDbSQLComm = "Delete  From p3Win where  CoNo=? and (" + Chipnoquery + ")";
                            break;
                    }
                   
                    OleDbCommobj.CommandText = OleDbSQLComm;
                    SetChipParameters(OleDbCommobj, ChipnoValues);
                    OleDbCommobj.ExecuteNonQuery();

                    // Commits only after all three statements have succeeded.
                    OleSqlTran.Commit();
                }
                catch (OleDbException exc)
                {
                    OleSqlTran.Rollback();
                    Response.Write("<script>alert('提示信息！ " + exc.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
                    return false;
                }
            }
            return true;
        }
        catch (OleDbException exc)
        {
            Response.Write("<script>alert('提示信息！ " + exc.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            return false;
        }
        catch (Exception exc)
        {
            Response.Write("<script>alert('错误信息！ " + exc.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            return false;
        }
    }

}
