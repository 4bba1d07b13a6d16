// Stand-in for the engine (UnityEngine.PlayerPrefs): kept in PlayerPrefs.json under the host's data folder, saved on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class PlayerPrefsException : Exception { public PlayerPrefsException(string message) : base(message) { } }

    /// <summary>
    /// Has no SetFloat, GetFloat or DeleteAll, which Unity's PlayerPrefs has, though LoadFile can
    /// still read float values from the file.
    /// </summary>
    public static class PlayerPrefs
    {
        // value kinds as Unity keeps them: int, float or string
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void LoadFile()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            using (var doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
            {
                foreach (var p in doc.RootElement.EnumerateObject())
                {
                    var kind = p.Value.GetProperty("t").GetString();
                    var v = p.Value.GetProperty("v");
                    if (kind == "i") values[p.Name] = v.GetInt32();
                    else if (kind == "f") values[p.Name] = v.GetSingle();
                    else values[p.Name] = v.GetString();
                }
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            using (var ms = new MemoryStream())
            {
                using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
                {
                    w.WriteStartObject();
                    foreach (var kv in values)
                    {
                        w.WriteStartObject(kv.Key);
                        if (kv.Value is int i) { w.WriteString("t", "i"); w.WriteNumber("v", i); }
                        else if (kv.Value is float f) { w.WriteString("t", "f"); w.WriteNumber("v", f); }
                        else { w.WriteString("t", "s"); w.WriteString("v", (string)kv.Value); }
                        w.WriteEndObject();
                    }
                    w.WriteEndObject();
                }
                File.WriteAllBytes(FilePath, ms.ToArray());
            }
        }

        /// <summary>
        /// The file is rewritten on each set, while Unity writes only on Save or when the
        /// application quits.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetString(string key, string value) { values[key] = value ?? ""; Save(); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (values.Remove(key)) Save(); }
    }
}
