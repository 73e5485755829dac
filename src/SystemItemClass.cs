/*
 * Keeps the time zone used to stamp administrator edits and offers a session check plus the writes
 * that record a draw. WinNoOpen_Single and WinNoAllOpen_Tm both pass their values to SaveOpenDraw,
 * which updates the company's open period (WinState 0) with seven numbers, any extra columns, the
 * admin id and a timestamp. WinNoOpen_Success then marks a period, chosen by its number, as
 * finished. Each write runs on a connection that the caller must already have opened.
 */
using System;
using System.Data.OleDb;
using System.Web.UI;

/// <summary>
/// 后台公用：登录验证与开奖号码保存
/// </summary>
public class SystemItemClass
{
    private String mTimeZone;

    public SystemItemClass(String vTimeZone)
    {
        mTimeZone = vTimeZone;
    }

    /// <summary>
    /// 数据库连接字符串
    /// </summary>
    public String SqlConn { get; set; }

    /// <summary>
    /// 后台登录验证：未登录时转到登录地址并返回 false
    /// </summary>
    public bool Manage_Login_Verification(Page vPage, String vLogoutUrl)
    {
        // Only the presence of AdminId is checked, not its level; Redirect with false does not end
        // the request, so a caller has to stop on its own when this returns false.
        if (vPage.Session["AdminId"] == null)
        {
            vPage.Response.Redirect(vLogoutUrl, false);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 保存已输入的号码（未输入为 "0"）到公司当前未开奖的一期
    /// </summary>
    public void WinNoOpen_Single(String b1, String b2, String b3, String b4, String b5, String b6, String b7, String vGameType, String vCoNo, String vAdminId, OleDbConnection vConn)
    {
        SaveOpenDraw("", new object[] { }, new String[] { b1, b2, b3, b4, b5, b6, b7 }, vCoNo, vAdminId, vConn);
    }

    /// <summary>
    /// 保存七个号码（b7 为特号）及特号与总和的大小、单双，该期仍为未完成（WinState 0）
    /// </summary>
    public bool WinNoAllOpen_Tm(String b1, String b2, String b3, String b4, String b5, String b6, String b7, String vCoNo, String vAdminId, OleDbConnection vConn)
    {
        String[] vBalls = { b1, b2, b3, b4, b5, b6, b7 };
        int vSum = 0;
        foreach (String vBall in vBalls)
        {
            // int.Parse throws on a blank or non-numeric number, so nothing is saved unless all
            // seven parse.
            vSum += int.Parse(vBall);
        }
        int vTm = int.Parse(b7);
        // Digit sum of the special number: 38 gives 3 + 8 = 11, which is odd, so its digit-sum
        // trait below is "dr".
        int vDigitSum = vTm / 10 + vTm % 10;
        // Six values in the order of the six extra ? marks: the total, then the special number's
        // size (25 and up "da"), parity and digit-sum parity, where 49 gives "he" for all three,
        // then the total's size (175 and up "da") and parity. Balls 1 to 7 give 28, "xa", "dr",
        // "dr", "xa", "sa".
        object[] vTraits = {
            vSum,
            vTm == 49 ? "he" : (vTm >= 25 ? "da" : "xa"),
            vTm == 49 ? "he" : (vTm % 2 == 1 ? "dr" : "sa"),
            vTm == 49 ? "he" : (vDigitSum % 2 == 1 ? "dr" : "sa"),
            vSum >= 175 ? "da" : "xa",
            vSum % 2 == 1 ? "dr" : "sa" };
        // True only when the company had an open period to take the update.
        return SaveOpenDraw(",TmZmSum=?,TmZmDa=?,TmZmXa=?,TmZmHeda=?,TmZmSumda=?,TmZmSumxa=?", vTraits, vBalls, vCoNo, vAdminId, vConn) > 0;
    }

    /// <summary>
    /// 该期开奖完成（WinState 1）
    /// </summary>
    public bool WinNoOpen_Success(bool vAuto, int vWinType, String vTmWinNo, String vGameType, String vCoNo, String vAdminId, OleDbConnection vConn)
    {
        // The period is picked by company and number rather than by WinState, so a period already
        // finished also matches; true when a row changed.
        OleDbCommand vCommand = new OleDbCommand("update TmNoDate set WinState=1,Manageid=?,ManageDate=? where CoNo=? and tmwinno=?", vConn);
        vCommand.Parameters.AddWithValue("@Manageid", vAdminId);
        vCommand.Parameters.AddWithValue("@ManageDate", ManageDate());
        vCommand.Parameters.AddWithValue("@CoNo", vCoNo);
        vCommand.Parameters.AddWithValue("@tmwinno", vTmWinNo);
        return vCommand.ExecuteNonQuery() > 0;
    }

    private String ManageDate()
    {
        // This text form sorts lexically in time order; an unknown time-zone id makes the
        // conversion throw.
        return ClsGetNow.GetNowTimeZone(mTimeZone).ToString("yyyy-MM-dd HH:mm:ss");
    }

    // 公司当前一期（TmNoWin）未开奖时写入号码及 vSetSql 的其它字段，返回影响的行数
    private int SaveOpenDraw(String vSetSql, object[] vSetValues, String[] vBalls, String vCoNo, String vAdminId, OleDbConnection vConn)
    {
        // vSetSql must start with a comma and hold one ? per entry of vSetValues, because every ?
        // binds by position: seven numbers, the extra values, admin, time, then company. A company
        // with no open period in TmNoWin updates nothing and 0 is returned.
        OleDbCommand vCommand = new OleDbCommand("update TmNoDate set TmZma=?,TmZmb=?,TmZmc=?,TmZmd=?,TmZme=?,TmZmf=?,TmZm=?" + vSetSql
            + ",Manageid=?,ManageDate=? where SysId in (select SysId from TmNoWin where CoNo=? and WinState=0)", vConn);
        foreach (String vBall in vBalls)
        {
            vCommand.Parameters.AddWithValue("@ball", vBall);
        }
        foreach (object vValue in vSetValues)
        {
            vCommand.Parameters.AddWithValue("@value", vValue);
        }
        vCommand.Parameters.AddWithValue("@Manageid", vAdminId);
        vCommand.Parameters.AddWithValue("@ManageDate", ManageDate());
        vCommand.Parameters.AddWithValue("@CoNo", vCoNo);
        return vCommand.ExecuteNonQuery();
    }
}
