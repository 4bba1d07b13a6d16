/*
 * Loads the daily reward chart from Resources once. The JSON array is wrapped as listInfo for
 * JsonUtility, and each row is indexed by id in the static dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class Chart_DailyReward
{
    public static Dictionary<int, Chart_DailyReward_Data> dicData = new Dictionary<int, Chart_DailyReward_Data>();
    public List<Chart_DailyReward_Data> listInfo;

    public static void ReadChart()
    {
        if (dicData.Count != 0) return;

        TextAsset txt = Resources.Load<TextAsset>("Chart/chart_daily_reward");
        Chart_DailyReward chartData = JsonUtility.FromJson<Chart_DailyReward>("{\"listInfo\":" + txt.text + "}");

        foreach (Chart_DailyReward_Data data in chartData.listInfo)
        {
            // A repeated id throws ArgumentException, leaving the rows before it loaded.
            dicData.Add(data.id, data);
        }
    }
}

[System.Serializable]
public class Chart_DailyReward_Data
{
    public int id = 1;
    public string name = "";
    public int week = 1;
    public int day = 1;
    public int reward_gold;
    public int reward_gem;
}
