/*
 * Holds an id and password pair in static fields and copies it to and from PlayerPrefs under two
 * fixed keys. SetIdPwRandom fills both with 8-character strings, and SaveIdPw must follow for them
 * to persist.
 */
using UnityEngine;

public class EditorHelper
{
    const string KeyId = "dk3idk2odoi2";
    const string KeyPw = "dowkdowkeeid";

    public static string id = "dev";
    public static string pw = "YOUR_DEV_PASSWORD";

    public static void SetIdPwRandom()
    {
        id = PUtil.RankdomString(8);
        pw = PUtil.RankdomString(8);
    }

    public static bool hasIdPw
    {
        get
        {
            // An empty id or password counts as missing; after LoadIdPw finds no stored key, both
            // are empty and this is false.
            if (id.Equals("") || pw.Equals(""))
                return false;
            return true;
        }
    }

    public static void LoadIdPw()
    {
        id = PlayerPrefs.GetString(KeyId, "");
        pw = PlayerPrefs.GetString(KeyPw, "");
    }

    /// <summary>
    /// Blanks only the stored prefs; the static id and pw keep their current values until LoadIdPw
    /// runs.
    /// </summary>
    public static void ClearIdPw()
    {
        PlayerPrefs.SetString(KeyId, "");
        PlayerPrefs.SetString(KeyPw, "");
        PlayerPrefs.Save();
    }

    public static void SaveIdPw()
    {
        PlayerPrefs.SetString(KeyId, id);
        PlayerPrefs.SetString(KeyPw, pw);
        PlayerPrefs.Save();
    }
}
