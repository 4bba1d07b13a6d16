// The start: the engine's part and no more. It starts the server stand-in, points the game's server
// settings at it, registers what each scene holds, loads Title and carries out typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Lets typed console commands drive the game. The constructor brings up the engine host and the
/// local server, points AppSetting's server URLs at that server, and registers a spawner for each
/// scene listed in Scenes. It then loads Title. Execute parses one command and acts on the objects
/// that are active in the hierarchy. Find resolves a "Type", "Type#n" or "Type@Name" spec to a
/// component. Show prints the topmost Ui screens with their labels and gauges.
/// </summary>
public class GameStart : IDisposable
{
    // What each scene holds: the scene objects its scripts look up, by name and component.
    static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>
    {
        ["Title"] = new[] { "PUiRoot", "PUiCam", "PGameCam", "TitleScene", "UiLogo", "UiTapToStart", "UiTitleProcessing", "UiNickName" },
        ["Main"] = new[] { "PUiRoot", "PUiCam", "PGameCam", "MainScene", "UiBottomMene", "UiDeviceStaus", "UiTopMoney",
            "UiCategoryGuide", "UiStageInfo", "UiGameStagePack", "UiStageArrow", "UiCharacterSelect", "UiShop", "UiRank",
            "UiOption", "UiGacha", "UiDailyReward", "UiRankReward", "UiSelectLangue", "UiMPayCaution", "UiCharacterInfoSimple",
            "UiGameMode" },
        ["Game"] = new[] { "PUiRoot", "PUiCam", "PGameCam", "GameManager", "DominoRotationManager", "DominoCameraZoom",
            "GameEffect", "BGMBox", "GuideBlinkIntegratedManagement", "StageChallenge", "MiniGame1", "GameCanvasViewer",
            "DamagedCameraEffect", "CameraImageEffect", "UiCombo", "UiLife", "UiSystemMessage", "UiGoal", "UiBtnDash",
            "UiStage", "UiBtnOption", "UiDeviceStaus", "UiStageChallenge", "UiStageChallengeSimple", "UiPause",
            "UiGameOver", "UiTouchToSkip", "UiMinigameBigger", "UiMiniGameCoinGet", "UiResult", "UiGachaGuide",
            "UiTutoArrow", "UiTutoFocus", "UiTutoInput", "UiTutoMessage", "UiTutoTouch" },
    };

    public readonly GameServer.StandInServer server;
    /// <summary>
    /// Each scene entry is resolved as a type name in this assembly. ScreenOf also counts a
    /// component as a screen only if its type comes from here.
    /// </summary>
    static readonly Assembly game = typeof(TitleScene).Assembly;

    public GameStart(string dataFolder, SystemLanguage language = SystemLanguage.English)
    {
        EngineHost.Init(dataFolder);
        EngineHost.SetSystemLanguage(language);
        // The server is given EngineHost.ResourcesPath, so it is built after EngineHost.Init has
        // run.
        server = new GameServer.StandInServer(dataFolder, EngineHost.ResourcesPath);
        server.Start();
        // The URLs are written before any scene loads, so Title's scripts already see them when
        // they first reach the server.
        AppSetting.SERVER_URL = server.Url;
        AppSetting.MPAY_SERVER_URL = server.MpayUrl;
        AppSetting.PACK_URL_HOST = server.PackUrlHost;
        foreach (var scene in Scenes)
        {
            var names = scene.Value;
            // The lambda runs each time the scene is loaded. It spawns one object per name, in
            // list order. GetType(name, true) throws if a name has no matching type.
            EngineHost.RegisterScene(scene.Key, () =>
            {
                foreach (var name in names) EngineHost.Spawn(name, game.GetType(name, true));
            });
        }
        EngineHost.LoadScene("Title");
        // Title gets five seconds of engine time before the constructor returns.
        EngineHost.RunSeconds(5f);
    }

    public void Dispose() { server.Stop(); }

    /// <summary>Carries out one typed command and returns what it prints.</summary>
    public string Execute(string line)
    {
        var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return "";
        var rest = parts.Length > 1 ? parts[1] : "";
        switch (parts[0])
        {
            case "show": return Show(rest.Trim());
            // The seconds are parsed with the invariant culture, so "0.5" works in any locale. A
            // malformed number throws, and Program prints the error.
            case "wait": EngineHost.RunSeconds(float.Parse(rest, CultureInfo.InvariantCulture)); return "";
            case "tap":
                if (Blocked()) return "blocked";
                // The tap goes to the screen centre. Two frames are run so the touch is handled
                // before control returns.
                EngineHost.Tap(new Vector2(Screen.width / 2f, Screen.height / 2f));
                EngineHost.RunFrames(2);
                return "";
            case "key":
                // The key name is matched without regard to case, so "escape" gives
                // KeyCode.Escape.
                EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest.Trim(), true));
                EngineHost.RunSeconds(1f);
                return "";
            case "input":
                {
                    // "input UiNickName Some Name" splits once: io[0] is the spec and io[1] is
                    // "Some Name", spaces kept. With no value the field is set to "". Inactive
                    // children are searched too.
                    var io = rest.Split(' ', 2);
                    var input = Find(io[0]).GetComponentInChildren<UIInput>(true);
                    input.value = io.Length > 1 ? io[1] : "";
                    return "";
                }
            case "click": return Click(rest);
            default: return "unknown command: " + parts[0];
        }
    }

    static bool Blocked() { return PUiSuperBlind.ins != null && PUiSuperBlind.ins.isBlock; }

    // click Type.Method [args], Type#2.Method (the third of several), Type@Name.Method (the one on object Name)
    string Click(string rest)
    {
        if (Blocked()) return "blocked";
        var words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The last dot separates the spec from the method, so "UiShop#1.OnBuy 3" gives spec
        // "UiShop#1", method "OnBuy" and one argument "3".
        int dot = words[0].LastIndexOf('.');
        var target = Find(words[0].Substring(0, dot));
        var methodName = words[0].Substring(dot + 1);
        var args = words.Skip(1).ToArray();
        // The method is picked by name and argument count only, among public and non-public
        // instance methods. The first match GetMethods returns wins.
        var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
        if (method == null) throw new ArgumentException("no method " + methodName + " with " + args.Length + " arguments on " + target.GetType().Name);
        var values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
        // An exception thrown inside the method arrives wrapped by reflection, which is why
        // Program prints the InnerException message.
        method.Invoke(target, values);
        EngineHost.RunSeconds(1.5f);
        return "";
    }

    static object Convert(string text, Type type)
    {
        // Enums are parsed without regard to case. Unity object parameters take a Find spec.
        // Anything else goes through ChangeType with the invariant culture, for example "1.5"
        // becomes a float 1.5.
        if (type.IsEnum) return Enum.Parse(type, text, true);
        if (typeof(UnityEngine.Object).IsAssignableFrom(type)) return Find(text);
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static Component Find(string spec)
    {
        string typeName = spec, objectName = null;
        int index = 0;
        int at = spec.IndexOf('@'), hash = spec.IndexOf('#');
        // The @ form is checked first, so in "A@B#1" the object name is "B#1". Both marks must
        // come after at least one character, or the whole spec is taken as the type name.
        if (at > 0) { typeName = spec.Substring(0, at); objectName = spec.Substring(at + 1); }
        else if (hash > 0) { typeName = spec.Substring(0, hash); index = int.Parse(spec.Substring(hash + 1)); }
        // The match is on the short type name, over every component of the active objects, in the
        // order AllObjects yields them.
        var found = Active().SelectMany(go => go.GetComponents<Component>())
            .Where(c => c.GetType().Name == typeName && (objectName == null || c.gameObject.name == objectName))
            .ToList();
        // "UiShop#2" needs at least three matches. Fewer throws, and so does "@Name" when no
        // object has that name.
        if (found.Count <= index) throw new ArgumentException("no active " + spec);
        return found[index];
    }

    /// <summary>
    /// activeInHierarchy also drops objects whose parent is inactive.
    /// </summary>
    static IEnumerable<GameObject> Active() { return EngineHost.AllObjects().Where(go => go.activeInHierarchy); }

    /// <summary>The active screens and their labels; with a screen's type, all its labels, else the first few.</summary>
    public static string Show(string only = "")
    {
        var text = new StringBuilder();
        text.AppendLine("scene " + EngineHost.ActiveSceneName);
        foreach (var go in Active())
        {
            var screen = ScreenOf(go);
            // A screen is listed only if no ancestor is also a screen, so nested screens are shown
            // within their outermost one. A non-empty only keeps screens of that type name.
            if (screen == null || HasScreenAbove(go.transform.parent) || (only != "" && screen.GetType().Name != only)) continue;
            // The "@name" suffix matches Find's syntax, so the printed line can be pasted into
            // click.
            text.AppendLine(screen.GetType().Name + (go.name != screen.GetType().Name ? "@" + go.name : ""));
            var labels = go.GetComponentsInChildren<UILabel>().Where(l => !string.IsNullOrEmpty(l.text)).ToList();
            // Without a filter only 12 labels print. Newlines become " / " so each label stays on
            // one line.
            foreach (var label in labels.Take(only == "" ? 12 : labels.Count)) text.AppendLine("  " + label.name + ": " + label.text.Replace("\n", " / "));
            foreach (var gauge in go.GetComponentsInChildren<UISprite>().Where(g => g.fillAmount < 1f))
                text.AppendLine("  " + gauge.name + ": " + Mathf.RoundToInt(gauge.fillAmount * 100f) + "%");
            // With 15 labels, this prints "… 3 more" plus the command that shows them all.
            if (only == "" && labels.Count > 12) text.AppendLine("  … " + (labels.Count - 12) + " more (show " + screen.GetType().Name + ")");
        }
        return text.ToString();
    }

    /// <summary>
    /// This walks up the parents until one has a screen component or the root is passed.
    /// </summary>
    static bool HasScreenAbove(Transform t) { return t != null && (ScreenOf(t.gameObject) != null || HasScreenAbove(t.parent)); }
    static Component ScreenOf(GameObject go)
    {
        if (go == null) return null;
        // Only a MonoBehaviour whose type is in the game assembly and whose name starts with "Ui"
        // counts.
        return go.GetComponents<MonoBehaviour>().FirstOrDefault(m => m.GetType().Assembly == game && m.GetType().Name.StartsWith("Ui"));
    }
}
