// Stand-in for the engine (UnityEngine.Application, Screen, SystemInfo and their enums).
using System;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7, Danish = 8,
        Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15, Greek = 16, Hebrew = 17,
        Hungarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25,
        Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29, Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33,
        Spanish = 34, Swedish = 35, Thai = 36, Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40,
        ChineseTraditional = 41, Unknown = 42
    }

    public static class Application
    {
        internal static string dataFolder = Path.Combine(Path.GetTempPath(), "engine-data");
        internal static bool quitRequested;
        internal static string lastUrl;

        public static string persistentDataPath { get { return dataFolder; } }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Here Quit only sets a flag, whereas Unity closes the player.
        /// </summary>
        public static void Quit() { quitRequested = true; }
        public static void OpenURL(string url) { lastUrl = url; Runtime.Log("OpenURL", url); }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }


    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 720 by 1280 here, whereas Unity reports the real display.
        /// </summary>
        public static int width { get; } = 720;
        public static int height { get; } = 1280;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }


    public static class SystemInfo
    {
        public static string deviceModel { get { return "StandIn Device"; } }
        public static float batteryLevel { get { return 1f; } }
    }
}
