/*
 * Copies four appSettings entries into Application state once, when the application starts, under
 * the same keys, so pages read them from there; a key missing from configuration stores null.
 */
using System;
using System.Configuration;
using System.Web;

namespace ASP
{
    /// <summary>
    /// 应用程序类：启动时将站点设置载入 Application
    /// </summary>
    public class global_asax : HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            foreach (String vKey in new String[] { "MySqlConn", "TimeZone", "ManageLogoutUrl", "MyShowPageRowNumber" })
            {
                Application[vKey] = ConfigurationManager.AppSettings[vKey];
            }
        }
    }
}
