/*
 * Stores a chosen language in PlayerPrefs, falling back to the device's system language, and turns
 * it into the short suffix used to pick and download a language pack.
 */
using UnityEngine;
public class LocalLanguage
{
    const string Key = "asoiejfonnodjf2";

    public static SystemLanguage currentLanguage {
        get
        {
            int value = PlayerPrefs.GetInt(Key, -1);
            // -1 is the default returned when the key was never set, so it means no saved choice.
            if (-1 == value)
            {
                return Application.systemLanguage;
            }
            return (SystemLanguage)value;
        }
        set
        {
            PlayerPrefs.SetInt(Key, (int)value);
        }
    }


    //-----------------------------------------------------
    //              Policy (번들이 이렇게 되어야 한다.)
    //-----------------------------------------------------
    public static string GetSuffixForPolicy()
    {
        switch (currentLanguage)
        {
            case SystemLanguage.Korean:
                return "ko";

            case SystemLanguage.English:
                return "en";

            case SystemLanguage.Indonesian:
                return "id";

            case SystemLanguage.Thai:
                return "th";

            case SystemLanguage.Vietnamese:
                return "vi";

            case SystemLanguage.Japanese:
                return "jp";

            // All three Chinese variants share one pack suffix.
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseTraditional:
            case SystemLanguage.ChineseSimplified:
                return "cn";

            default:
                // Enlish Language
                return "en";
        }
    }

    internal static string Get_CurrentLanguagePackURL()
    {
        // Example: with Thai selected, the pack host is followed by lng_pack_android/lng_th.
        return AppSetting.PACK_URL_HOST + "lng_pack_android/" + "lng_" + GetSuffixForPolicy();
    }
}
