/*
 * Keeps the last login's user code, SNS kind and SNS key in static fields mirrored to PlayerPrefs.
 * LoadFromLocal reads them, SaveLocal writes and flushes them, and Clear resets both the fields
 * and the stored keys. A user code of "-1" means there is no user.
 */
using UnityEngine;

/// <summary>
/// 마지막으로 로그인한 계정 (유저 코드, SNS 종류와 키). PlayerPrefs 에 남겨 다음 시작에 같은 계정으로 로그인한다.
/// </summary>
public class BackupLoginInfo
{
    public static string userCode = "-1";
    public static string snsKind = "";
    public static string snsKey = "";

    public static bool hasLoginInfo
    {
        get
        {
            // snsKind is not checked here. A stored user code with an empty key still counts as
            // having no login.
            return !string.IsNullOrEmpty(userCode) && userCode != "-1" && !string.IsNullOrEmpty(snsKey);
        }
    }

    public static void LoadFromLocal()
    {
        userCode = PlayerPrefs.GetString(AppSetting.KEY_USER_CODE, "-1");
        snsKind = PlayerPrefs.GetString(AppSetting.KEY_SNS_KIND, "");
        snsKey = PlayerPrefs.GetString(AppSetting.KEY_SNS_KEY, "");
    }

    public static void SaveLocal()
    {
        PlayerPrefs.SetString(AppSetting.KEY_USER_CODE, userCode);
        PlayerPrefs.SetString(AppSetting.KEY_SNS_KIND, snsKind);
        PlayerPrefs.SetString(AppSetting.KEY_SNS_KEY, snsKey);
        // Save flushes to storage right away instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }

    public static void Clear()
    {
        userCode = "-1";
        snsKind = "";
        snsKey = "";

        PlayerPrefs.DeleteKey(AppSetting.KEY_USER_CODE);
        PlayerPrefs.DeleteKey(AppSetting.KEY_SNS_KIND);
        PlayerPrefs.DeleteKey(AppSetting.KEY_SNS_KEY);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 남아 있는 정보가 이 SNS 계정의 것인가
    /// </summary>
    public static bool IsSameInfo(string _snsKind, string _snsKey)
    {
        return snsKind == _snsKind && snsKey == _snsKey;
    }
}
