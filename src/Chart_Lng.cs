/*
 * Reads a per-language text resource of tab-separated "id, text" lines into a static id-to-string
 * map. Ready reloads only when it has never run or the current language has changed, and Get
 * returns the text or the literal "null".
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Chart_Lng
{
	private static Dictionary<int, string> m_dicLng = new Dictionary<int, string>();
	private static bool m_initlized = false;
    
	private static SystemLanguage m_lastLanguage = SystemLanguage.English;


	//언어 파일 읽기
	internal static void Ready()
	{
		if (!m_initlized || m_lastLanguage != LocalLanguage.currentLanguage)
		{
			m_initlized = true;
			m_lastLanguage = LocalLanguage.currentLanguage;

			string path = "Chart/lng_" + LocalLanguage.GetSuffixForPolicy();
			TextReader tr = new StringReader(Resources.Load<TextAsset>(path).text);

			string strIn = null;
			while (true)
			{
				strIn = tr.ReadLine();
				// Reading stops at the first empty line, so any lines after a blank one are
				// ignored.
				if (string.IsNullOrEmpty(strIn))
				{
					break;
				}
				
				string[] arrSplit = strIn.Split('\t');
				int key = int.Parse(arrSplit[0]);
				// The literal two characters backslash and n in the file become real line breaks.
				string value = arrSplit[1].Replace("\\n", "\n");
				
				// The map is never cleared, so after a language switch, ids missing from the new
				// file keep their earlier text.
				if (m_dicLng.ContainsKey(key))
				{
					m_dicLng[key] = value;
				}
				else
				{
					m_dicLng.Add(key, value);
				}
			}
			tr.Close();
		}
	}

	//언어 문자열 가져오기
	public static string Get(int _id)
	{
		if (m_dicLng.ContainsKey(_id))
		{
			return m_dicLng[_id];
		}
		return "null";
	}

}
