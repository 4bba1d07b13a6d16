/*
 * Collects build-wide settings in one static class: package and market identifiers, a keystore
 * path, server and language-pack base addresses, version numbers, store links, and the key names
 * used for stored user data.
 */
using UnityEngine;

public class AppSetting
{
    //download variables
    public const string PACKAGE_NAME = "cylalix.games.domidomi";
    public const string MARKET_NAME = "google";
    /// <summary>
    /// This cannot be const because Application.dataPath is only known at runtime, so it is
    /// evaluated when the class is first initialized.
    /// </summary>
    public static string KEYSTORE_PATH = Application.dataPath + "/../_keyStore/domidomi.keystore";
    /// <summary>
    /// Game server, wallet (MPay) server and language pack host addresses.
    /// </summary>
    public static string SERVER_URL = "http://127.0.0.1:8080/";
    public static string MPAY_SERVER_URL = "http://127.0.0.1:8080/mpay/";
    public static string PACK_URL_HOST = "http://203.0.113.10/files-domi/";
    public const string BUNDLE_VERSION = "1.0.10";
    public const int VERSION_CODE = 11;
    public const int TUTORIAL_DOWNLOAD_VERSION = 302;

    public static string MARKET_MECON_WALLET = "market://details?id=wallet.meconcash.app.meconcashwallet";
    public static string MARKET_DOMIDOMI = "market://details?id=cylalix.games.domidomi";

    /// <summary>
    /// The suffix is joined to each key name below at compile time, so changing it gives every key
    /// a new name.
    /// </summary>
    public const string EXTRA_KEY = "205";

    public const string KEY_USER_CODE = "domidomi_user_code" + EXTRA_KEY;
    public const string KEY_SNS_KIND = "domidomi_sns_kind" + EXTRA_KEY;
    public const string KEY_SNS_KEY = "domidomi_sns_key" + EXTRA_KEY;
}
