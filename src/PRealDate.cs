using System;

// 실제 날짜(기기 시계) 도우미.
public class PRealDate
{
    /// <summary>
    /// 오늘 날짜를 "yyMMdd" 로. 예) 2024-03-07 -> "240307"
    /// </summary>
    public static string ToYYMMDD()
    {
        return DateTime.Now.ToString("yyMMdd");
    }
}
