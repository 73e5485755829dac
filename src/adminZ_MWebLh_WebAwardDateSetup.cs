/*
 * Lets a level "0" administrator create or edit one TmNoDate row belonging to the session's CoNo.
 * Page_Load runs on every request: it builds the shared connection, checks the login and admin
 * level, and on a first visit either pre-fills defaults or loads the row named by a numeric Id
 * query value through DataShow. ButData_Click runs after Page_Load on a postback. It normalises
 * the number, builds an insert or update from the text boxes and hour/minute selects, executes it
 * through ClsDataManage and reports the outcome with a script alert.
 */
#pragma warning disable 1591

/// <summary>
///adminZ_MWebLh_WebAwardDateSetup 类。
///</summary>
public class adminZ_MWebLh_WebAwardDateSetup : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
    
    /// <summary>
    ///form1 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
    
    /// <summary>
    ///Ttmwinno 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.TextBox Ttmwinno;
    
    /// <summary>
    ///Ttmwindate 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.TextBox Ttmwindate;
    
    /// <summary>
    ///ImageButton3 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.ImageButton ImageButton3;
    
    /// <summary>
    ///TtmwindateTH 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlSelect TtmwindateTH;
    
    /// <summary>
    ///TtmwindateTM 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlSelect TtmwindateTM;
    
    /// <summary>
    ///TtmwinName 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.TextBox TtmwinName;
    
    /// <summary>
    ///ServerDate 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlTableCell ServerDate;
    
    /// <summary>
    ///Ttmwinstart 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.TextBox Ttmwinstart;
    
    /// <summary>
    ///ImageButton1 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    
    /// <summary>
    ///TtmwinstartTH 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlSelect TtmwinstartTH;
    
    /// <summary>
    ///TtmwinstartTM 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlSelect TtmwinstartTM;
    
    /// <summary>
    ///TtmwinzmendTH 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlSelect TtmwinzmendTH;
    
    /// <summary>
    ///TtmwinzmendTM 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlSelect TtmwinzmendTM;
    
    /// <summary>
    ///TtmwinendTH 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlSelect TtmwinendTH;
    
    /// <summary>
    ///TtmwinendTM 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlSelect TtmwinendTM;
    
    /// <summary>
    ///ButData 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Button ButData;
    
    /// <summary>
    ///CmdCancel 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputButton CmdCancel;
    
    /// <summary>
    /// Created anew in each Page_Load from the application's connection string, and opened and
    /// closed within a single method by DataShow's caller and by ButData_Click; it is never held
    /// open across requests.
    /// </summary>
    private global::System.Data.OleDb.OleDbConnection myConnection;
    
    /// <summary>
    ///Profile 属性。
    ///</summary>
    /// <remarks>
    ///自动生成的属性。
    ///</remarks>
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    ///获取应用程序实例的强类型引用。
    ///</summary>
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    public adminZ_MWebLh_WebAwardDateSetup() {
    }
    
    /// <summary>
    /// Doubles single quotes so the text can sit inside a '...' SQL literal, for example O'Neil
    /// becomes O''Neil; null becomes an empty string.
    /// </summary>
    private static string SqlText(object value) {
        return value == null ? "" : value.ToString().Replace("'", "''");
    }
    
    protected void Page_Load(object sender, global::System.EventArgs e) {
        // On a postback the referrer is normally this page, so the Cancel script is not rewritten
        // to point back at itself; JavaScriptStringEncode keeps the URL valid inside the quoted
        // script, and a missing referrer becomes an empty string.
        if (Request.UrlReferrer != Request.Url) {
            CmdCancel.Attributes.Add("onclick", "document.location='" + global::System.Web.HttpUtility.JavaScriptStringEncode(global::System.Convert.ToString(Request.UrlReferrer)) + "'");
        }
        // Built before any early return or postback check because ButData_Click, which fires after
        // Page_Load, relies on this connection.
        myConnection = new global::System.Data.OleDb.OleDbConnection(Application["MySqlConn"].ToString());
        SystemItemClass systemItem = new SystemItemClass(Application["TimeZone"].ToString());
        systemItem.SqlConn = Application["MySqlConn"].ToString();
        // When verification fails the method stops here, so nothing is loaded.
        if (!systemItem.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString())) {
            return;
        }
        // Only level "0" administrators may continue. Everyone else is sent back one page by
        // script, and the request ends here, so nothing is loaded or saved.
        if (Session["AdminLevel"].ToString() != "0") {
            Response.Write("<script>history.back()</script>");
            Response.End();
        }
        string whereStr = "";
        // Only the first request fills the form; on postbacks the controls keep the values the
        // user submitted.
        if (!this.Page.IsPostBack) {
            myConnection.Open();
            try {
                string id = Request.Params["Id"];
                // With no Id the page is in create mode: the number defaults to the two-digit year
                // and the date to today, both read from the clock in the configured time zone.
                if (string.IsNullOrEmpty(id)) {
                    whereStr = "";
                    Ttmwinno.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yy");
                    Ttmwindate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd");
                } else {
                    int sysId;
                    // A non-numeric Id leaves the form empty; only the parsed integer, never the
                    // raw text, reaches the SQL filter.
                    if (int.TryParse(id, out sysId)) {
                        whereStr = "and SysId=" + sysId;
                        DataShow(whereStr);
                    }
                }
            } finally {
                myConnection.Close();
            }
        }
    }
    
    /// <summary>
    /// vWhereStr must be empty or begin with "and", because it is appended after the CoNo
    /// condition. Every returned row is copied into the controls in turn, so if several rows match,
    /// the last one's values are shown.
    /// </summary>
    private void DataShow(string vWhereStr) {
        string sql = "SELECT SysId, tmwinno, tmwindate,  tmwinName,tmwinstart,tmwinzmend, tmwinend, CoNo,TmDate,Manageid,ManageName,CoNo,WinState,ManageDate  FROM TmNoDate  where CoNo = '" + Session["CoNo"].ToString() + "' " + vWhereStr;
        global::System.Data.DataSet dataSet = new global::System.Data.DataSet();
        ClsDataManage dataManage = new ClsDataManage(Application["TimeZone"].ToString());
        dataManage.SetMyConnection = myConnection;
        dataManage.GetDataSet(this.Page, ref dataSet, sql, "v_TmNoDate");
        for (int i = 0; i < dataSet.Tables["v_TmNoDate"].Rows.Count; i++) {
            global::System.Data.DataRow row = dataSet.Tables["v_TmNoDate"].Rows[i];
            Ttmwinno.Text = row["tmwinno"].ToString();
            TtmwinName.Text = row["tmwinName"].ToString();
            // DateTime.Parse reads the column's string form in the current culture; an empty or
            // null column makes it throw. Hours and minutes go into the selects as two-digit
            // strings such as "08" and "05".
            global::System.DateTime start = global::System.DateTime.Parse(row["tmwinstart"].ToString());
            Ttmwinstart.Text = start.ToString("yyyy-MM-dd");
            TtmwinstartTH.Value = start.ToString("HH");
            TtmwinstartTM.Value = start.ToString("mm");
            global::System.DateTime end = global::System.DateTime.Parse(row["tmwinend"].ToString());
            TtmwinendTH.Value = end.ToString("HH");
            TtmwinendTM.Value = end.ToString("mm");
            // The same variable is reused for tmwinzmend; only its hour and minute are shown.
            end = global::System.DateTime.Parse(row["tmwinzmend"].ToString());
            TtmwinzmendTH.Value = end.ToString("HH");
            TtmwinzmendTM.Value = end.ToString("mm");
            // Ttmwindate is the one date shown for tmwindate, and on save it also supplies the
            // date part of tmwinzmend and tmwinend; only tmwinstart has its own date box.
            Ttmwindate.Text = global::System.DateTime.Parse(row["tmwindate"].ToString()).ToString("yyyy-MM-dd");
            TtmwindateTH.Value = global::System.DateTime.Parse(row["tmwindate"].ToString()).ToString("HH");
            TtmwindateTM.Value = global::System.DateTime.Parse(row["tmwindate"].ToString()).ToString("mm");
        }
        // The values have already been copied into the controls, so the data set is released here.
        dataSet.Clear();
        dataSet.Dispose();
    }
    
    protected void ButData_Click(object sender, global::System.EventArgs e) {
        try {
            // Non-numeric text throws FormatException before the connection opens; the general
            // catch shows it as an alert, and closing an unopened connection in finally does
            // nothing.
            int number = int.Parse(Ttmwinno.Text);
            string winNo = "";
            // Numbers shorter than four digits get the two-digit year prefixed and are padded to
            // three digits: 7 in a year ending in 24 becomes "24007". A number such as 1234 is
            // kept as entered.
            if (number.ToString().Length < 4) {
                winNo = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yy") + number.ToString("000");
            } else {
                winNo = number.ToString();
            }
            // The box shows the number as an integer, so leading zeros drop out: with year prefix
            // "05" and input 7, the SQL gets "05007" but the box shows 5007.
            Ttmwinno.Text = int.Parse(winNo).ToString();
            myConnection.Open();
            ClsDataManage dataManage = new ClsDataManage(Application["TimeZone"].ToString());
            dataManage.SetMyConnection = myConnection;
            string id = Request.Params["Id"];
            string sql = "";
            int affected;
            // No Id means insert, otherwise update. Each time value is sent as the date text, a
            // space, the hour and a colon, then the minute. WinState is set to 0 and ManageDate to
            // the database's Now() in both cases.
            if (string.IsNullOrEmpty(id)) {
                sql = "insert into TmNoDate   (tmwinno,tmwinName,tmwinstart,tmwindate,tmwinzmend,tmwinend,WinState,ManageDate,Manageid,ManageName,CoNo) values ('"
                    + winNo
                    + "','" + SqlText(TtmwinName.Text)
                    + "','" + SqlText(Ttmwinstart.Text) + " " + SqlText(TtmwinstartTH.Value) + ":" + SqlText(TtmwinstartTM.Value)
                    + "','" + SqlText(Ttmwindate.Text) + " " + SqlText(TtmwindateTH.Value) + ":" + SqlText(TtmwindateTM.Value)
                    + "','" + SqlText(Ttmwindate.Text) + " " + SqlText(TtmwinzmendTH.Value) + ":" + SqlText(TtmwinzmendTM.Value)
                    + "','" + SqlText(Ttmwindate.Text) + " " + SqlText(TtmwinendTH.Value) + ":" + SqlText(TtmwinendTM.Value)
                    + "',0, Now() ,'" + Session["AdminId"]
                    + "','" + Session["AdminName"]
                    + "' ,'" + Session["CoNo"].ToString()
                    + "' )";
            } else {
                // The update is limited to the session's CoNo as well as SysId; a non-numeric Id
                // makes int.Parse throw, which the general catch reports.
                sql = "update TmNoDate  set tmwinno ='" + winNo
                    + "',tmwinName ='" + SqlText(TtmwinName.Text)
                    + "',tmwinstart ='" + SqlText(Ttmwinstart.Text) + " " + SqlText(TtmwinstartTH.Value) + ":" + SqlText(TtmwinstartTM.Value)
                    + "',tmwindate ='" + SqlText(Ttmwindate.Text) + " " + SqlText(TtmwindateTH.Value) + ":" + SqlText(TtmwindateTM.Value)
                    + "',tmwinzmend ='" + SqlText(Ttmwindate.Text) + " " + SqlText(TtmwinzmendTH.Value) + ":" + SqlText(TtmwinzmendTM.Value)
                    + "',tmwinend ='" + SqlText(Ttmwindate.Text) + " " + SqlText(TtmwinendTH.Value) + ":" + SqlText(TtmwinendTM.Value)
                    + "' ,WinState=0,ManageDate =Now(),Manageid ='" + Session["AdminId"]
                    + "',ManageName ='" + Session["AdminName"]
                    + "' where CoNo = '" + Session["CoNo"].ToString()
                    + "' and SysId=" + int.Parse(id);
            }
            // The success alert appears only when at least one row changed; an update that matches
            // no row, such as an Id from another CoNo, shows no message.
            affected = dataManage.ExecuteDataUpdate(this.Page, sql);
            if (affected >= 1) {
                Response.Write("<script>alert('设置完成！')</script>");
            }
        } catch (global::System.Data.OleDb.OleDbException ex) {
            // Quotes and CR/LF pairs are replaced with spaces so the message stays inside the
            // single-quoted alert string; database errors and all other errors get different
            // prefixes.
            Response.Write("<script>alert('提示信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        } catch (global::System.Exception ex) {
            Response.Write("<script>alert('错误信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        } finally {
            // Runs on every path, including validation failures, so the connection is never left
            // open after the click.
            myConnection.Close();
        }
    }
}
