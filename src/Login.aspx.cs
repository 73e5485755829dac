// Stand-in sign-in page: nothing in the site signs anyone in, so this plain page checks the account
// table ManageUser and fills the session values that the pages read.
using System;
using System.Data.OleDb;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class adminZ_Login : System.Web.UI.Page
{
    protected TextBox TxtAdminId;
    protected TextBox TxtPassword;
    protected Label LabMessage;

    protected void ButLogin_Click(object sender, EventArgs e)
    {
        OleDbConnection myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
        // The two ? marks bind by position, so the account id must be added before the password;
        // the names passed to AddWithValue play no part in matching.
        OleDbCommand myCommand = new OleDbCommand("SELECT AdminId, AdminName, AdminLevel, AdminHelper, CoNo, class_id, ChipList FROM ManageUser WHERE AdminId=? and AdminPassword=?", myConnection);
        myCommand.Parameters.AddWithValue("@AdminId", TxtAdminId.Text);
        myCommand.Parameters.AddWithValue("@AdminPassword", TxtPassword.Text);
        myConnection.Open();
        OleDbDataReader myReader = myCommand.ExecuteReader();
        // The row's columns are copied while the reader is still open, and the failure branch
        // waits until reader and connection are closed, so both are closed before the message or
        // the redirect.
        bool vFound = myReader.Read();
        if (vFound)
        {
            foreach (String vKey in new String[] { "AdminId", "AdminName", "AdminLevel", "AdminHelper", "CoNo", "class_id", "ChipList" })
            {
                // Every column is stored as a string, which is why the redirect below compares
                // AdminLevel with the text "0".
                Session[vKey] = myReader[vKey].ToString();
            }
        }
        myReader.Close();
        myConnection.Close();
        if (!vFound)
        {
            LabMessage.Text = "帐号或密码错误！";
            return;
        }
        // Level "0" goes to the draw setup page and any other level to the report; passing false
        // lets the response finish without aborting the request thread.
        Response.Redirect(Session["AdminLevel"].ToString() == "0" ? "WebAwardDateSetup.aspx" : "ztoday_data_Super.aspx?ctype=ZH&wtype=ZH", false);
    }
}
