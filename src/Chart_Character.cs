/*
 * Loads the character chart from Resources once. The JSON array is wrapped as listInfo so
 * JsonUtility can read it. Rows are indexed by id, each row's judge_bonus_hp string is parsed into
 * a per-judgement dictionary, and the lowest and highest ids are tracked.
 */
using UnityEngine;
using System.Collections.Generic;

public class Chart_Character {
    public static Dictionary<int, Chart_Character_Data> dicData = new Dictionary<int, Chart_Character_Data>();
    public List<Chart_Character_Data> listInfo;

    /// <summary>
    /// START_ID starts at 1 and only moves lower when a smaller id appears. MAX_ID starts at 1 and
    /// only moves higher, so an empty chart leaves both at 1.
    /// </summary>
    public static int START_ID = 1;
    public static int MAX_ID = 1;

    public static void ReadChart() {
        // The guard tests only whether the dictionary has entries, so a chart with no rows is read
        // again on every call.
        if (dicData.Count != 0) return;

        TextAsset txt = Resources.Load<TextAsset>("Chart/character");
        Chart_Character chartData = JsonUtility.FromJson<Chart_Character>("{\"listInfo\":" + txt.text + "}");
        foreach (Chart_Character_Data data in chartData.listInfo) {
            // A duplicate id throws ArgumentException and stops the load partway.
            dicData.Add(data.id, data);
            data.Parse_JudgeBonusHp();
            if (data.id > Chart_Character.MAX_ID) Chart_Character.MAX_ID = data.id;
            if (data.id < Chart_Character.START_ID) Chart_Character.START_ID = data.id;
        }
    }

}

[System.Serializable]
public class Chart_Character_Data {
    public int id;
    public int name_id;
    public int shop_type;
    public int price;
    public int dash_bonus_hp;
    public int dash_bonus_score;
    public int maxcombo_bonus;
    public int desc_id;
    public string judge_bonus_hp="";
    /// <summary>
    /// JsonUtility does not fill dictionaries, so this is populated only by Parse_JudgeBonusHp.
    /// </summary>
    public Dictionary<HitJudgeType,int> dicJudgeBonusHp = new Dictionary<HitJudgeType, int>();


    internal int GetCost()
    {
        return price;
    }

    internal bool IsJemCharacter()
    {
        return shop_type == 1;
    }

    internal void Parse_JudgeBonusHp()
    {
        // It expects four comma-separated integers in the order Perfect, Good, Bad, Miss; for
        // example "3,1,0,-2" gives Perfect 3 and Miss -2. Fewer parts throw
        // IndexOutOfRangeException, and a second call throws on duplicate keys.
        string[] arrSplit = judge_bonus_hp.Split(new char[] { ','});
        dicJudgeBonusHp.Add(HitJudgeType.Perfect, int.Parse(arrSplit[0]));
        dicJudgeBonusHp.Add(HitJudgeType.Good, int.Parse(arrSplit[1]));
        dicJudgeBonusHp.Add(HitJudgeType.Bad, int.Parse(arrSplit[2]));
        dicJudgeBonusHp.Add(HitJudgeType.Miss, int.Parse(arrSplit[3]));          
    }
}
