/*
 * Loads the gacha chart from Resources once. The JSON array is wrapped as listInfo for
 * JsonUtility, each row's numeric item_category is converted to eItemCategory, and rows are stored
 * by id.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Chart_Gacha
{
    public static Dictionary<int, Chart_Gacha_Data> dicData = new Dictionary<int, Chart_Gacha_Data>();
    public List<Chart_Gacha_Data> listInfo;

    public static void ReadChart()
    {
        if (dicData.Count != 0) return;

        TextAsset txt = Resources.Load<TextAsset>("Chart/gacha");
        Chart_Gacha chartData = JsonUtility.FromJson<Chart_Gacha>("{\"listInfo\":" + txt.text + "}");
        for (int i = 0; i < chartData.listInfo.Count; ++i)
        {
            // Parse runs before insertion, so every stored row already has itemCategoryE set.
            chartData.listInfo[i].Parse();
            var id = chartData.listInfo[i].id;
            dicData.Add(id, chartData.listInfo[i]);
        }
    }
}


[System.Serializable]
public class Chart_Gacha_Data
{
    public int id;
    public int name_id;
    public int rate;
    public int item_category;
    public int item_value;
    public int repeat;
    public string icon_name;
    public eItemCategory itemCategoryE { get; private set; }
    public void Parse()
    {
        // The cast is not range-checked, so a category number with no matching enum member is
        // still stored as that number.
        itemCategoryE = (eItemCategory)item_category;
    }
}
