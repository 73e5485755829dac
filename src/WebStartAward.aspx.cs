  /*
   * Lets an administrator enter the seven numbers of the current draw for the operator in
   * Session["CoNo"], either one ball at a time or all seven at once, and then mark the draw
   * finished. Page_Load checks the login and admin level. On the first request it also calls
   * ImageShow, which reads the TmNoWin row into the heading, the seven text boxes, the TmNoN ball
   * counter and the trait labels. Each number link runs bA_Command, which writes its CommandName
   * into the next box and saves the boxes through SystemItemClass. TmCancel_Click undoes boxes on
   * the page only, while TmOk_Click and ButTmSub_Click close the draw. State crosses postbacks
   * through the box and counter values and through Session["CoNo"], Session["AdminId"] and
   * Session["tmwinno"]. Each handler opens the shared myConnection itself and closes it in its
   * finally block.
   */
  using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;


public partial class adminZ_MWebLh_WebStartAward : System.Web.UI.Page
{
    /// <summary>
    /// Holds 49 image paths, one per entry, filled on every request by Page_Load.
    /// </summary>
    string[] imagesball;
    /// <summary>
    /// Created per request in Page_Load and shared by every method here. ImageShow expects the
    /// caller to have opened it.
    /// </summary>
    OleDbConnection myConnection;
   

    /// <summary>
    /// Runs on every request, postbacks included. It returns early when login verification fails,
    /// so none of the later setup happens in that case.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Built from the application-wide connection string but left closed until it is opened
        // further down, or by a button handler.
        myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
        SystemItemClass WinClass = new SystemItemClass(Application["TimeZone"].ToString());
        WinClass.SqlConn = Application["MySqlConn"].ToString();
        // On failure the method returns without opening the connection. The verification call is
        // given the page and the logout URL.
        if (!WinClass.Manage_Login_Verification(Page, Application["ManageLogoutUrl"].ToString())) return;


        // Only administrators with level "0" may use this page. Others are sent back one history
        // entry, and the request ends here, before any button's handler runs.
        if (Session["AdminLevel"].ToString() != "0")
        {
            Response.Write("<script>history.back()</script>");
            Response.End();
        }
        // Every index from 0 to 48 is assigned below. An index past 48 would throw, because the
        // array has exactly 49 slots.
        imagesball = new string[49];
        imagesball[0] = "../imagesBall/r.gif";
        imagesball[1] = "../imagesBall/r.gif";
        imagesball[2] = "../imagesBall/b.gif";
        imagesball[3] = "../imagesBall/b.gif";
        imagesball[4] = "../imagesBall/g.gif";
        imagesball[5] = "../imagesBall/g.gif";

        imagesball[6] = "../imagesBall/r.gif";
        imagesball[7] = "../imagesBall/r.gif";
        imagesball[8] = "../imagesBall/b.gif";
        imagesball[9] = "../imagesBall/b.gif";
        imagesball[10] = "../imagesBall/g.gif";

        imagesball[11] = "../imagesBall/r.gif";
        imagesball[12] = "../imagesBall/r.gif";
        imagesball[13] = "../imagesBall/b.gif";
        imagesball[14] = "../imagesBall/b.gif";
        imagesball[15] = "../imagesBall/g.gif";
        imagesball[16] = "../imagesBall/g.gif";

        imagesball[17] = "../imagesBall/r.gif";
        imagesball[18] = "../imagesBall/r.gif";
        imagesball[19] = "../imagesBall/b.gif";
        imagesball[20] = "../imagesBall/g.gif";
        imagesball[21] = "../imagesBall/g.gif";

        imagesball[22] = "../imagesBall/r.gif";
        imagesball[23] = "../imagesBall/r.gif";
        imagesball[24] = "../imagesBall/b.gif";
        imagesball[25] = "../imagesBall/b.gif";
        imagesball[26] = "../imagesBall/g.gif";
        imagesball[27] = "../imagesBall/g.gif";

        imagesball[28] = "../imagesBall/r.gif";
        imagesball[29] = "../imagesBall/r.gif";
        imagesball[30] = "../imagesBall/b.gif";
        imagesball[31] = "../imagesBall/g.gif";
        imagesball[32] = "../imagesBall/g.gif";

        imagesball[33] = "../imagesBall/r.gif";
        imagesball[34] = "../imagesBall/r.gif";
        imagesball[35] = "../imagesBall/b.gif";
        imagesball[36] = "../imagesBall/b.gif";
        imagesball[37] = "../imagesBall/g.gif";
        imagesball[38] = "../imagesBall/g.gif";


        imagesball[39] = "../imagesBall/r.gif";
        imagesball[40] = "../imagesBall/b.gif";
        imagesball[41] = "../imagesBall/b.gif";
        imagesball[42] = "../imagesBall/g.gif";
        imagesball[43] = "../imagesBall/g.gif";

        imagesball[44] = "../imagesBall/r.gif";
        imagesball[45] = "../imagesBall/r.gif";
        imagesball[46] = "../imagesBall/b.gif";
        imagesball[47] = "../imagesBall/b.gif";
        imagesball[48] = "../imagesBall/g.gif";

        // The page is filled only on the first request, so postbacks keep their box values and
        // counter from view state. Button handlers run after Page_Load has closed this connection,
        // which is why each handler reopens it.
        myConnection.Open();
        try
        {
            if (!Page.IsPostBack)
            {
                ImageShow();
            }
        }
        finally
        {
            myConnection.Close();
        }
    }

    #region Web Form Designer generated code
    /// <summary>
    /// InitializeComponent runs before base.OnInit, so all 49 number links are already routed to
    /// bA_Command before any postback events are raised.
    /// </summary>
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: This call is required by the ASP.NET Web Form Designer.
        //
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        LinkButton11.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton21.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton31.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton41.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);

        LinkButton2.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton12.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton22.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton32.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton42.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton3.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton13.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton23.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton33.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton43.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton4.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton14.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton24.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton34.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton44.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton5.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton15.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton25.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton35.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton45.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton6.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton16.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton26.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton36.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton46.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton7.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton17.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton27.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton37.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton47.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton8.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton18.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton28.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton38.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton48.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton9.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton19.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton29.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton39.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton49.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton10.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton20.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton30.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton40.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);
        LinkButton1.Command += new System.Web.UI.WebControls.CommandEventHandler(this.bA_Command);

    }
    #endregion

    /// <summary>
    /// Fills the heading, the seven boxes, the ball counter and the derived-trait labels from
    /// TmNoWin for the operator in Session["CoNo"]. If several rows match, the last one read wins.
    /// If none match, the controls keep their current values.
    /// </summary>
    private void ImageShow()
    {
        // The ? placeholder is positional under OleDb, so the "@CoNo" name on the added parameter
        // is ignored and only its order matters.
        OleDbCommand cmdtemp = new OleDbCommand("SELECT   sysid, tmwinno, tmwindate, tmwinName,  tmwinmemo, tmwinstart, tmwinend, CoNo, TmZma, TmZmb, TmZmc, TmZmd, TmZme, TmZmf, TmZm, TmZmSum, TmZmDa, TmZmXa, TmZmHeda,TmZmSumda, TmZmSumxa, TmDate,Manageid, ManageName, ManageDate,WinState   " +
               "FROM TmNoWin where CoNo = ? ", myConnection);
        cmdtemp.Parameters.AddWithValue("@CoNo", Session["CoNo"].ToString());

        // The reader runs on myConnection, which must already be open. Page_Load, bA_Command and
        // ButTmSub_Click each open it before calling here.
        OleDbDataReader mydata = cmdtemp.ExecuteReader();
        while (mydata.Read())
        {
            // WinState "0" means the draw is still open for entry. "1" means the numbers are
            // complete. Any other value means prizes have been calculated. In both closed states
            // the entry and confirm buttons are hidden.
            // The confirm and submit handlers finish the draw under this number.
            Session["tmwinno"] = mydata["tmwinno"].ToString();
            if (mydata["WinState"].ToString() == "0")
            {
                // The heading is written into the first control of Table1's first row, which must
                // be an HtmlTableCell or the cast throws.
                HtmlTableCell cellA = (HtmlTableCell)Table1.Rows[0].Controls[0];
                cellA.InnerHtml = "<P align=\"center\">现在开奖第" + mydata["tmwinno"].ToString() + "期彩球号码</P>";
            }
            else
            {
                HtmlTableCell cellA = (HtmlTableCell)Table1.Rows[0].Controls[0];
                if (mydata["WinState"].ToString() == "1")
                    cellA.InnerHtml = "<P align=\"center\">现在开奖第" + mydata["tmwinno"].ToString() + "期彩球号码-已开奖完成</P>";
                else
                    cellA.InnerHtml = "<P align=\"center\">现在开奖第" + mydata["tmwinno"].ToString() + "期彩球号码-计算奖金已完成，请设置下一期开奖信息！</P>";
                TmCancel.Visible = false;
                TmOk.Visible = false;
            }
            // Stored values are copied as text. Unentered positions come back as "0", which the
            // counter loop below skips.
            TextBox1.Text = mydata["TmZma"].ToString();
            TextBox2.Text = mydata["TmZmb"].ToString();
            TextBox3.Text = mydata["TmZmc"].ToString();
            TextBox4.Text = mydata["TmZmd"].ToString();
            TextBox5.Text = mydata["TmZme"].ToString();
            TextBox6.Text = mydata["TmZmf"].ToString();
            TextBox7.Text = mydata["TmZm"].ToString();
            // The ball counter goes on after the last box saved with a ball; a box not yet
            // entered is saved as "0".
            int nn = 0;
            // The counter becomes the highest box number holding a non-empty, non-"0" value. For
            // example, boxes "12","5","0","0","0","0","0" give nn = 2, so the next ball goes into
            // TextBox3. Boxes "0","7","0",… also give 2.
            for (int Box = 1; Box <= 7; Box++)
            {
                TextBox TempText = (TextBox)FindControl("TextBox" + Box.ToString());
                if (TempText.Text != "" && TempText.Text != "0") nn = Box;
            }
            TmNoN.Text = nn.ToString();



            TmSum.Text = mydata["TmZmSum"].ToString();
            // Each stored code is shown as a Chinese label (小 small, 大 big, 和 tie). A code that
            // matches no case leaves the label with its previous text.
            switch (mydata["TmZmDa"].ToString())
            {
                case "xa":
                    TmZmDa.Text = "小";
                    break;
                case "da":
                    TmZmDa.Text = "大";
                    break;
                case "he":
                    TmZmDa.Text = "和";
                    break;
            }
            // 单 means odd and 双 means even, with 和 as a tie. The sum-based switches further down
            // have no tie case.
            switch (mydata["TmZmXa"].ToString())
            {
                case "dr":
                    TmZmXa.Text = "单";
                    break;
                case "sa":
                    TmZmXa.Text = "双";
                    break;
                case "he":
                    TmZmXa.Text = "和";
                    break;
            }
            switch (mydata["TmZmHeda"].ToString())
            {
                case "dr":
                    TmZmHeda.Text = "单";
                    break;
                case "sa":
                    TmZmHeda.Text = "双";
                    break;
                case "he":
                    TmZmHeda.Text = "和";
                    break;
            }
            switch (mydata["TmZmSumda"].ToString())
            {
                case "xa":
                    TmZmSumda.Text = "小";
                    break;
                case "da":
                    TmZmSumda.Text = "大";
                    break;
            }
            switch (mydata["TmZmSumxa"].ToString())
            {
                case "dr":
                    TmZmSumxa.Text = "单";
                    break;
                case "sa":
                    TmZmSumxa.Text = "双";
                    break;
            }
        }
        // The reader is closed here. The connection itself stays open for the caller to close.
        mydata.Close();
        mydata.Dispose();
    }

    /// <summary>
    /// Runs for every number link. The clicked link's CommandName becomes the next ball's value,
    /// and the boxes are saved after each click.
    /// </summary>
    private void bA_Command(object sender, CommandEventArgs e)
    {
        try
        {
            // TmCancel is hidden whenever the draw is no longer open. That setting carries over
            // postbacks in view state, so clicks on a closed draw change nothing.
            if (!TmCancel.Visible)
                return;

            // A non-numeric counter makes int.Parse throw, which the general catch reports. For
            // example, a counter of "3" gives nn = 4, and the ball goes into TextBox4.
            int nn = int.Parse(TmNoN.Text) + 1;
            if (nn > 7) return;
            TmNoN.Text = nn.ToString();


            // FindControl finds the boxes by ID only while they sit directly in the page's naming
            // container.
            TextBox tempText = (TextBox)FindControl("TextBox" + TmNoN.Text);

            tempText.Text = e.CommandName;

            // Empty boxes are sent as "0", which ImageShow later treats as not entered.
            string tempB1 = "0";
            string tempB2 = "0";
            string tempB3 = "0";
            string tempB4 = "0";
            string tempB5 = "0";
            string tempB6 = "0";
            string tempB7 = "0";
            if (TextBox1.Text != "")
                tempB1 = TextBox1.Text;
            if (TextBox2.Text != "")
                tempB2 = TextBox2.Text;
            if (TextBox3.Text != "")
                tempB3 = TextBox3.Text;
            if (TextBox4.Text != "")
                tempB4 = TextBox4.Text;
            if (TextBox5.Text != "")
                tempB5 = TextBox5.Text;
            if (TextBox6.Text != "")
                tempB6 = TextBox6.Text;
            if (TextBox7.Text != "")
                tempB7 = TextBox7.Text;

            myConnection.Open();

            // The seventh ball triggers the full save. Balls one to six are saved through
            // WinNoOpen_Single, whose result is ignored.
            if (nn == 7)
            {
                SystemItemClass WinNoClass = new SystemItemClass(Application["TimeZone"].ToString());
                if (WinNoClass.WinNoAllOpen_Tm(tempB1, tempB2, tempB3, tempB4, tempB5, tempB6, tempB7, Session["CoNo"].ToString(), Session["AdminId"].ToString(), myConnection))
                {
                    // Rereading after a successful full save refreshes the heading, counter and
                    // labels from the stored row.
                    ImageShow();
                    // Only tempB7 is placed in the script, encoded so that quotes in it cannot end
                    // the JavaScript string.
                    Response.Write("<script>alert('开奖结果完成！ 特号为：" + HttpUtility.JavaScriptStringEncode(tempB7) + "\\r 请点《完成》可进行计算派奖')</script>");
                }
            }
            else
            {
                SystemItemClass WinNoClass = new SystemItemClass(Application["TimeZone"].ToString());
                WinNoClass.WinNoOpen_Single(tempB1, tempB2, tempB3, tempB4, tempB5, tempB6, tempB7, "tm", Session["CoNo"].ToString(), Session["AdminId"].ToString(), myConnection);
            }
        }
        catch (OleDbException ex)
        {
            // Apostrophes and CRLF pairs become spaces so the database message cannot end the
            // alert's quoted string.
            Response.Write("<script>alert('提示信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
        finally
        {
            // Also reached when the counter check returns before Open. Closing an unopened
            // OleDbConnection does not throw.
            myConnection.Close();
        }

    }


    /// <summary>
    /// Changes only the text boxes and counter on the page, with no database call. A counter of "3"
    /// clears TextBox3 and leaves "2". At 0, all seven boxes are cleared.
    /// </summary>
    protected void TmCancel_Click(object sender, System.EventArgs e)
    {
        TextBox TempText;
        int nn = int.Parse(TmNoN.Text);
        if (nn > 0)
        {
            TextBox tempText = (TextBox)FindControl("TextBox" + TmNoN.Text);
            tempText.Text = "";
            nn--;
            TmNoN.Text = nn.ToString();
        }
        else
        {
            for (int Cancel = 1; Cancel <= 7; Cancel++)
            {

                TempText = (TextBox)FindControl("TextBox" + Cancel.ToString());
                TempText.Text = "";
            }
        }

    }
    /// <summary>
    /// Checks the page boxes, but passes only the draw number to WinNoOpen_Success. The stored
    /// numbers are therefore those saved by earlier clicks on the number links.
    /// </summary>
    protected void TmOk_Click(object sender, System.EventArgs e)
    {

        try
        {
            int OKc;
            TextBox TempText;

            // All seven boxes must be non-empty whole numbers from 1 to 49. "50" is rejected with
            // an alert, and "ab" makes int.Parse throw into the general catch.
            for (OKc = 1; OKc <= 7; OKc++)
            {
                TempText = (TextBox)FindControl("TextBox" + OKc.ToString());
                if (TempText.Text == "")
                {
                    Response.Write("<script>alert('错误！\\r 开奖结果不能有存在空！')</script>");
                    return;
                }
                else
                {
                    int tempz = int.Parse(TempText.Text);
                    if (tempz < 1 || tempz > 49)
                    {
                        Response.Write("<script>alert('错误！\\r 开奖结果存在非法数字应在1至49之间！')</script>");
                        return;
                    }
                }
            }
            // The connection opens only after every box passes, so a rejected entry never touches
            // the database.
            myConnection.Open();
            SystemItemClass WinNoClass = new SystemItemClass(Application["TimeZone"].ToString());
            // Session["tmwinno"] is set only by ImageShow. If it is missing, ToString throws and
            // the general catch reports it.
            if (WinNoClass.WinNoOpen_Success(false, 0, Session["tmwinno"].ToString(), "tm", Session["CoNo"].ToString(), Session["AdminId"].ToString(), myConnection))
            {
                // Hiding both buttons also blocks later number-link clicks, which check
                // TmCancel.Visible.
                TmCancel.Visible = false;
                TmOk.Visible = false;
                Response.Write("<script>alert('开奖结果完成！可以进行计算派奖！')</script>");
            }
        }
        
        catch (OleDbException ex)
        {
            Response.Write("<script>alert('提示信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
        finally
        {
            myConnection.Close();
        }

    }
    /// <summary>
    /// Takes all seven numbers from the SelTm controls and both saves and closes the draw in one
    /// postback, without the range check that TmOk_Click applies.
    /// </summary>
    protected void ButTmSub_Click(object sender, System.EventArgs e)
    {
        try
        {
            string temb1 = "0";
            string temb2 = "0";
            string temb3 = "0";
            string temb4 = "0";
            string temb5 = "0";
            string temb6 = "0";
            string temb7 = "0";
            // The first empty selection returns silently, with no alert and before the connection
            // is opened.
            if (SelTm1.Value != "")
                temb1 = SelTm1.Value;
            else
                return;
            if (SelTm2.Value != "")
                temb2 = SelTm2.Value;
            else
                return;
            if (SelTm3.Value != "")
                temb3 = SelTm3.Value;
            else
                return;
            if (SelTm4.Value != "")
                temb4 = SelTm4.Value;
            else
                return;
            if (SelTm5.Value != "")
                temb5 = SelTm5.Value;
            else
                return;
            if (SelTm6.Value != "")
                temb6 = SelTm6.Value;
            else
                return;
            if (SelTm7.Value != "")
                temb7 = SelTm7.Value;
            else
                return;
            myConnection.Open();
            SystemItemClass WinNoClass = new SystemItemClass(Application["TimeZone"].ToString());
            // The draw is marked finished only when the save stored the numbers, which it does
            // while the draw is still open.
            if (WinNoClass.WinNoAllOpen_Tm(temb1, temb2, temb3, temb4, temb5, temb6, temb7, Session["CoNo"].ToString(), Session["AdminId"].ToString(), myConnection)
                && WinNoClass.WinNoOpen_Success(false, 0, Session["tmwinno"].ToString(), "tm", Session["CoNo"].ToString(), Session["AdminId"].ToString(), myConnection))
            {
                // The data is reread before the buttons are hidden, so the page shows the numbers
                // as they were stored.
                ImageShow();
                TmCancel.Visible = false;
                TmOk.Visible = false;
                Response.Write("<script>alert('开奖结果完成！可以进行计算派奖！')</script>");
            }
        }
        catch (OleDbException ex)
        {
            // Handled like the other handlers: apostrophes and CRLF pairs are replaced before the
            // message is placed in the alert.
            Response.Write("<script>alert('提示信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
        finally
        {
            // Runs on the silent early returns as well, when the connection was never opened.
            myConnection.Close();
        }

    }
    
}
