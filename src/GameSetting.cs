/// <summary>
/// 설정 차트(Chart/setting)에서 뽑아 둔 값들. Chart_Setting.ReadChart 다음에 Initlize.
/// </summary>
public class GameSetting
{
    static string m_urlTermsOfService = "";
    static string m_urlPrivacyPolicy = "";

    public static void Initlize()
    {
        // Copies both URLs once; the getters return empty strings until this runs.
        m_urlTermsOfService = Chart_Setting.dicData["url_terms_of_service"].value;
        m_urlPrivacyPolicy = Chart_Setting.dicData["url_privacy_policy"].value;
    }

    /// <summary>
    /// Returns the cached value, so later chart changes are not seen until Initlize runs again.
    /// </summary>
    public static string GetUrlTermsOfService()
    {
        return m_urlTermsOfService;
    }

    public static string GetUrlPrivacyPolicy()
    {
        return m_urlPrivacyPolicy;
    }
}
