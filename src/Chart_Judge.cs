/*
 * Loads the judgement chart from Resources once, keyed by HitJudgeType, and looks up the heart
 * value for a judgement at a given difficulty.
 */
using UnityEngine;
using System.Collections.Generic;

public class Chart_Judge
{
	public static Dictionary<HitJudgeType, Chart_Judege_Data> dicData = new Dictionary<HitJudgeType, Chart_Judege_Data>();
	public List<Chart_Judege_Data> listInfo;

	public static void ReadChart()
	{
		if(dicData.Count != 0) return;
		
		TextAsset txt = Resources.Load<TextAsset>("Chart/judge");
		Chart_Judge chartData = JsonUtility.FromJson<Chart_Judge>("{\"listInfo\":"+txt.text+"}");

		foreach(Chart_Judege_Data data in chartData.listInfo)
		{
			dicData.Add(data.id, data);
		}
	}

    /// <summary>
    /// A difficulty not covered by the switch falls back to heartEasy. A judgement type missing
    /// from the chart throws KeyNotFoundException.
    /// </summary>
    internal static int JudgeToHeart(HitJudgeType type,Difficulty difficulty)
    {
        switch(difficulty)
        {
            case Difficulty.Easy:return dicData[type].heartEasy;
            case Difficulty.Normal: return dicData[type].heartNormal;
            case Difficulty.Hard: return dicData[type].heartHard;
        }
        return dicData[type].heartEasy;
    }
}

[System.Serializable]
public class Chart_Judege_Data
{
    /// <summary>
    /// JsonUtility reads an enum field from its integer value, so chart ids must match HitJudgeType
    /// numbers.
    /// </summary>
    public HitJudgeType id;
    public string name = "";
    public int score = 1;
    public int heartEasy = 1;
    public int heartNormal = 1;
    public int heartHard = 1;
}
