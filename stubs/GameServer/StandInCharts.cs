// Stand-in for the game's server: reads the game's charts (Resources/Chart/*.json, bare JSON arrays)
// that the server's tables mirror (characters, gem packs, daily rewards, gacha).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public class StandInCharts
    {
        readonly string mResourcesFolder;
        // the charts do not change while the server runs: each file is read once
        readonly Dictionary<string, List<ChartRow>> mRead = new Dictionary<string, List<ChartRow>>();

        public StandInCharts(string resourcesFolder)
        {
            mResourcesFolder = resourcesFolder ?? "";
        }

        /// <summary>The rows of Chart/&lt;name&gt;.json; empty when the file is missing.</summary>
        public List<ChartRow> Read(string name)
        {
            List<ChartRow> rows;
            lock (mRead)
            {
                if (!mRead.TryGetValue(name, out rows)) mRead[name] = rows = ReadFile(name);
            }
            return rows;
        }

        List<ChartRow> ReadFile(string name)
        {
            var rows = new List<ChartRow>();
            var path = Path.Combine(mResourcesFolder, "Chart", name + ".json");
            if (!File.Exists(path)) return rows;
            using (var doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (var e in doc.RootElement.EnumerateArray())
                {
                    var row = new ChartRow();
                    foreach (var p in e.EnumerateObject())
                        row.values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>The value of a row of Chart/setting.json by its name.</summary>
        public int Setting(string name)
        {
            return Read("setting").First(x => x.Str("name") == name).Int("value");
        }
    }

    public class ChartRow
    {
        internal readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public string Str(string field)
        {
            string v;
            return values.TryGetValue(field, out v) ? v : "";
        }

        public int Int(string field)
        {
            int r;
            var s = Str(field);
            if (int.TryParse(s, out r)) return r;
            double d;
            if (double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d)) return (int)d;
            return 0;
        }
    }
}
