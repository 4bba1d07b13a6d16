/*
 * Loads a stage's pack list from a JSON text asset under Resources, or builds one from the chapter
 * and stage numbers when the asset is missing. ParseType and ParseLand then read each token's kind
 * and its optional land.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 스테이지 도미노 배치 데이터 (Resources/Stage/stage_{chapter}_{stage}.json)
/// packs : 팩 하나에 한 줄. "종류[@땅]"
///   종류 : stick (그냥 쓰러지는 막대), touch (터치 판정 막대), minigame (미니게임 장난감), goal (마지막 장난감)
///   땅   : normal (생략), dash, backdash, stream
/// 파일이 없으면 챕터/스테이지 숫자로 만든다.
/// </summary>
[System.Serializable]
public class StageData
{
    public float spacing = 0.8f;
    public float height = 1.0f;
    public List<string> packs = new List<string>();

    public static StageData Load(int _chapter, int _stage)
    {
        TextAsset txt = Resources.Load<TextAsset>(string.Format("Stage/stage_{0}_{1}", _chapter, _stage));
        if (txt != null)
        {
            return JsonUtility.FromJson<StageData>(txt.text);
        }

        return MakeDefault(_chapter, _stage);
    }

    /// <summary>
    /// 파일이 없는 스테이지 : 챕터와 스테이지가 클수록 길고, 터치가 잦다.
    /// </summary>
    public static StageData MakeDefault(int _chapter, int _stage)
    {
        var data = new StageData();
        // Take chapter 1, stage 2: touchCount is 9. Because 1/2 is integer division and gives 0,
        // gap is max(2, 5) = 5. That makes 1 + 9 × 6 + 1 + 2 = 58 packs. From chapter 6 on, gap
        // stays at 2.
        int touchCount = 6 + _chapter + _stage;
        int gap = Mathf.Max(2, 5 - _chapter / 2);

        data.packs.Add("stick");
        for (int i = 0; i < touchCount; i++)
        {
            string land = "";
            // The checks run in order, so the first match wins. i=2 and i=6 give dash, i=5 gives
            // backdash, and i=8 gives stream. The sticks and the touch of one group share the
            // land.
            if (i % 4 == 2) land = "@dash";
            else if (i % 7 == 5) land = "@backdash";
            else if (i % 9 == 8) land = "@stream";

            for (int j = 0; j < gap; j++)
            {
                data.packs.Add("stick" + land);
            }
            data.packs.Add("touch" + land);

            // With touchCount 9 the minigame comes right after the fifth touch (i=4).
            if (i == touchCount / 2)
            {
                data.packs.Add("minigame");
            }
        }
        data.packs.Add("stick");
        data.packs.Add("goal");
        return data;
    }

    public static DominoType ParseType(string _token, out bool _isTouch, out string _toyKind)
    {
        _isTouch = false;
        _toyKind = "";
        // Kinds are lowercased, so "Touch" also matches. Any other kind, including minigame and
        // goal, becomes a Toy whose kind is that word.
        string kind = _token.Split('@')[0].Trim().ToLower();
        switch (kind)
        {
            case "touch":
                _isTouch = true;
                return DominoType.Stick;
            case "stick":
                return DominoType.Stick;
            case "empty":
                return DominoType.Empty;
            default:
                _toyKind = kind;
                return DominoType.Toy;
        }
    }

    public static LandType ParseLand(string _token)
    {
        string[] arr = _token.Split('@');
        if (arr.Length < 2)
        {
            return LandType.Normal;
        }

        // Only the part after the first '@' counts. Anything after a second '@' is ignored, and an
        // unknown land reads as Normal.
        switch (arr[1].Trim().ToLower())
        {
            case "dash": return LandType.Dash;
            case "backdash": return LandType.BackDash;
            case "stream": return LandType.Stream;
            default: return LandType.Normal;
        }
    }
}
