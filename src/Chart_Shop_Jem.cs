/*
 * Loads the gem shop chart from Resources once, indexed by id. It can also look up a product's gem
 * value by its market id.
 */
using System.Collections.Generic;
using UnityEngine;



public class Chart_Shop_Jem
{

    public static Dictionary<int, Chart_Shop_Jem_Data> dicData = new Dictionary<int, Chart_Shop_Jem_Data>();
    public List<Chart_Shop_Jem_Data> listInfo;

    /// <summary>
    /// An unknown product id gives "0".
    /// </summary>
    public static string GetValueStringByProductId(string _productId) {
        return GetValueByProductId(_productId).ToString();
    }

    /// <summary>
    /// This is a linear scan over all rows that returns the value of the first row whose market_id
    /// matches, or 0 when none match.
    /// </summary>
    public static int GetValueByProductId(string _productId) {
        foreach (KeyValuePair<int,Chart_Shop_Jem_Data> item in dicData) {
            if (item.Value.market_id.Equals(_productId)) {
                return item.Value.value;
            }
        }
        return 0;
    }

    /// <summary>
    /// The JSON array is wrapped as listInfo for JsonUtility, and a duplicate id throws
    /// ArgumentException.
    /// </summary>
    public static void ReadChart()
    {
        
        if (dicData.Count != 0) return;
        

        TextAsset txt = Resources.Load<TextAsset>("Chart/chart_shop_jem");
        Chart_Shop_Jem chartData = JsonUtility.FromJson<Chart_Shop_Jem>("{\"listInfo\":" + txt.text + "}");
        for (int i = 0; i < chartData.listInfo.Count; ++i)
        {
            
            var id = chartData.listInfo[i].id;
            dicData.Add(id, chartData.listInfo[i]);
        }
    }


}


[System.Serializable]
public class Chart_Shop_Jem_Data
{
    public int id;
    public string name = "";
    public int value;
    public string market_id;
    public int cost;
    public int is_ads;
    public int is_hot;
    /// <summary>
    /// Only the value 1 counts as set, here and in IsHot.
    /// </summary>
    internal bool IsAds()
    {
        return is_ads == 1;
    }
    internal bool IsHot()
    {
        return is_hot == 1;
    }

}
