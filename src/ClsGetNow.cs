using System;

/// <summary>
/// 应用程序时区的当前时间
/// </summary>
public class ClsGetNow
{
    /// <summary>
    /// 取得时区的当前时间
    /// </summary>
    /// <param name="vTimeZone">时区名称，如 Asia/Shanghai</param>
    public static DateTime GetNowTimeZone(String vTimeZone)
    {
        return TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, vTimeZone);
    }
}
