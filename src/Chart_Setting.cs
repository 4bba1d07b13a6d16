using System.Collections.Generic;
using UnityEngine;

public class Chart_Setting
{
	/// <summary>
	/// Keyed by name, so a duplicate name throws.
	/// </summary>
	public static Dictionary<string, Chart_Setting_Data> dicData = new Dictionary<string, Chart_Setting_Data>();

	public List<Chart_Setting_Data> listInfo;

	public static void ReadChart()
	{
		if(dicData.Count != 0) return;
		
		TextAsset txt = Resources.Load<TextAsset>("Chart/setting");
		Chart_Setting chartData = JsonUtility.FromJson<Chart_Setting>("{\"listInfo\":"+txt.text+"}");

		foreach(Chart_Setting_Data data in chartData.listInfo)
		{
			dicData.Add(data.name, data);
		}
	}

    /// <summary>
    /// Parsed on every call with the invariant culture, whatever the device locale. A missing name
    /// throws KeyNotFoundException, and a non-numeric value throws FormatException.
    /// </summary>
    internal static float GetFloat(string _name)
    {
        return float.Parse(dicData[_name].value, System.Globalization.CultureInfo.InvariantCulture);
    }

    public static int GetInt(string _name)
    {
        return int.Parse(dicData[_name].value, System.Globalization.CultureInfo.InvariantCulture);
    }
}

[System.Serializable]
public class Chart_Setting_Data
{
	public int id;
	public string name;
	public string value;
}
