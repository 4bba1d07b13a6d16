/*
 * Loads the stage challenge chart from Resources once, stores rows by id, and records the highest
 * id in LAST_ID. GetTutorialMission filters the loaded rows.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Chart_StageChallenge
{
	public static Dictionary<int, Chart_StageChallenge_Data> dicData = new Dictionary<int, Chart_StageChallenge_Data>();
	public static int LAST_ID { get; private set; }
	public List<Chart_StageChallenge_Data> listInfo;

	public static void ReadChart()
	{
		if (dicData.Count != 0) return;

		TextAsset txt = Resources.Load<TextAsset>("Chart/chart_stage_challenge");
		// LAST_ID is reset before the scan, so it ends as the largest id read, or 0 for an empty
		// chart.
		LAST_ID = 0;
		Chart_StageChallenge chartData = JsonUtility.FromJson<Chart_StageChallenge>("{\"listInfo\":" + txt.text + "}");
		for (int i = 0; i < chartData.listInfo.Count; ++i)
		{
			var id = chartData.listInfo[i].id;
			dicData.Add(id, chartData.listInfo[i]);
			if (LAST_ID < id) LAST_ID = id;
		}

	}


	//튜토리얼만 가져온다.
	public static List<Chart_StageChallenge_Data> GetTutorialMission()
	{
		// A new list is built on each call, in dictionary enumeration order, so callers may change
		// it freely.
		List<Chart_StageChallenge_Data> retlist = new List<Chart_StageChallenge_Data>();

		foreach (KeyValuePair<int, Chart_StageChallenge_Data> item in dicData)
		{
			if (item.Value.IsTutorial())
			{
				retlist.Add(item.Value);
			}

		}
		return retlist;
	}
}


[System.Serializable]
public class Chart_StageChallenge_Data
{
	public int id;
	public int code;
	public int value;
	public int reward_coin;
	public int difficulty;
	public int tutorial;
	public bool IsTutorial()
	{
		return tutorial == 1;
	}
}
