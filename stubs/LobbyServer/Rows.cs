// Lobby server stand-in: the rows it keeps (seeded from seed.json, saved in the start's data folder) and the game's data tables it reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Lobby
{
    public class Rows
    {
        private readonly Dictionary<string, List<JsonObject>> tables = new Dictionary<string, List<JsonObject>>();
        private readonly Dictionary<string, List<JsonObject>> refs = new Dictionary<string, List<JsonObject>>();
        private readonly string refDir, savePath;
        public readonly JsonObject Settings;
        public static readonly Random Dice = new Random();
        /// <summary>The server's clock in unix seconds; the start may point it at simulated time.</summary>
        public static Func<int> Clock = () => (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        public static int Now => Clock();
        /// <summary>The day a time falls on: days turn at 00:00 UTC+8, where the client counts down to.</summary>
        public static int Day(int time) => (time + 8 * 3600) / 86400;

        public Rows(string seedPath, string refDataDir, string savePath)
        {
            refDir = refDataDir;
            this.savePath = savePath;
            JsonObject seed = JsonNode.Parse(File.ReadAllText(seedPath)).AsObject();
            Settings = seed["Settings"] as JsonObject ?? new JsonObject();
            // The rows an earlier start saved, else the seed's.
            if (File.Exists(savePath)) seed = JsonNode.Parse(File.ReadAllText(savePath)).AsObject();
            foreach (KeyValuePair<string, JsonNode> table in seed)
                if (table.Value is JsonArray rows)
                    tables[table.Key] = rows.Select(r => Stamp(r.DeepClone().AsObject())).ToList();
        }

        // A time below zero in the seed counts back from now, so seeded rows stay recent.
        private static JsonObject Stamp(JsonObject row)
        {
            foreach (string key in row.Select(p => p.Key).ToList())
                if ((key.EndsWith("Time") || key == "Created") && I(row, key) < 0) row[key] = Now + I(row, key);
            return row;
        }

        public void Save() => File.WriteAllText(savePath, JsonSerializer.Serialize(tables));

        public IEnumerable<string> Names => tables.Keys.ToList();

        public List<JsonObject> Table(string name)
        {
            if (!tables.TryGetValue(name, out List<JsonObject> rows)) tables[name] = rows = new List<JsonObject>();
            return rows;
        }

        public IEnumerable<JsonObject> Of(string table, int userId) => Table(table).Where(r => I(r, "UserId") == userId && r.ContainsKey("UserId"));

        public JsonObject User(int id) => Table("Users").FirstOrDefault(r => I(r, "Id") == id);

        public int NextId(string table) => Table(table).Select(r => I(r, "Id")).DefaultIfEmpty(0).Max() + 1;

        public JsonObject Add(string table, JsonObject row)
        {
            if (!row.ContainsKey("Id")) row["Id"] = NextId(table);
            Table(table).Add(row);
            return row;
        }

        /// <summary>Rows of a game data table (Resources/RefData/NAME.json, {"root":[...]}); none when it is missing.</summary>
        public List<JsonObject> Ref(string name)
        {
            if (refs.TryGetValue(name, out List<JsonObject> rows)) return rows;
            string path = Path.Combine(refDir, name + ".json");
            JsonNode root = File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)) : null;
            JsonArray list = (root as JsonArray) ?? (root?["root"] as JsonArray) ?? new JsonArray();
            return refs[name] = list.OfType<JsonObject>().ToList();
        }

        public JsonObject RefRow(string name, string key, int value) => Ref(name).FirstOrDefault(r => I(r, key) == value);

        public static int I(JsonNode row, string key) => Int(row?[key]);

        public static int I(JsonNode list, int index) => list is JsonArray a && index >= 0 && index < a.Count ? Int(a[index]) : 0;

        private static int Int(JsonNode node)
        {
            if (!(node is System.Text.Json.Nodes.JsonValue v)) return 0;
            if (v.TryGetValue(out int i)) return i;
            if (v.TryGetValue(out long l)) return (int)l;
            if (v.TryGetValue(out double d)) return (int)d;
            if (v.TryGetValue(out bool b)) return b ? 1 : 0;
            return v.TryGetValue(out string s) ? N(s) : 0;
        }

        public static string S(JsonNode row, string key)
        {
            if (!(row?[key] is System.Text.Json.Nodes.JsonValue v)) return "";
            return v.TryGetValue(out string s) ? s : v.ToJsonString();
        }

        /// <summary>The leading number of a text such as "3" or "100:300".</summary>
        public static int N(string text) => int.TryParse(text.Split(':', ';', ',')[0].Trim('\'', ' '), out int i) ? i : 0;

        public static JsonObject Pick(JsonObject row, params string[] keys)
        {
            JsonObject o = new JsonObject();
            foreach (string key in keys) o[key] = row?[key]?.DeepClone();
            return o;
        }
    }
}
