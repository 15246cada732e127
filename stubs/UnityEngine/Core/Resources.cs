// Engine stand-in: Resources (assets the start registered by path or prefix, else Resources/<path>.json|.txt as TextAsset) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<Object>> makers = new Dictionary<string, Func<Object>>();
        static readonly List<(string prefix, Func<string, Object> make)> prefixes = new List<(string, Func<string, Object>)>();
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        // Made on first load, as a prefab: objects made meanwhile are assets; later loads give the same object.
        public static void Register(string path, Func<Object> make) { makers[path] = make; cache.Remove(path); }

        // For every path under the prefix that has no exact registration (the longest prefix wins).
        public static void RegisterPrefix(string prefix, Func<string, Object> make)
        {
            prefixes.RemoveAll(p => p.prefix == prefix);
            prefixes.Add((prefix, make));
            cache.Clear();
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest(Load<T>(path));

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!cache.TryGetValue(path, out Object o) || o == null) o = Make(path);
            if (o != null) cache[path] = o;
            return systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }

        static Object Make(string path)
        {
            if (makers.TryGetValue(path, out Func<Object> make)) return EngineLoop.AsAsset(make);
            (string prefix, Func<string, Object> make) best = default;
            foreach (var p in prefixes) if (path.StartsWith(p.prefix) && (best.prefix is null || p.prefix.Length > best.prefix.Length)) best = p;
            if (best.make is not null) return EngineLoop.AsAsset(() => best.make(path));
            foreach (string ext in new[] { ".json", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }

        internal static void Reset() => cache.Clear();
    }
}
