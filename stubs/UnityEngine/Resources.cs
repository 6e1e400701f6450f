// The engine's stand-in (UnityEngine): Resources and assets, PlayerPrefs, Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    // Assets come from the folder Resources.Folder (default: Resources beside the build output).
    // A text asset is <path>.txt, a texture <path>.png (its content unread). A prefab is <path>.prefab,
    // listing its component types one a line, or a child, its component and field values
    // (`Rewards2/bg UIGameButtonMessage index=1`); a GameObject with no file is a blank placeholder
    // named after the last part of the path.
    public static class Resources
    {
        // Stand-in setting (not engine API): where the assets are. Kept by EngineLoop.Reset.
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        // Stand-in hook (not engine API): a public field of the component set from FIELD=VALUE, as a
        // prefab or a scene holds it (the prefab files here and the Player's add).
        public static void SetField(Component c, string word)
        {
            string[] kv = word.Split(new[] { '=' }, 2);
            System.Reflection.FieldInfo f = c.GetType().GetField(kv[0]);
            f.SetValue(c, Convert.ChangeType(kv[1], f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
        }

        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static Object Load(string path) { return Load(path, null); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(Folder, path);
            string last = path.Substring(path.LastIndexOf('/') + 1);
            if (systemTypeInstance == typeof(TextAsset) || systemTypeInstance == null && File.Exists(file + ".txt"))
                return File.Exists(file + ".txt") ? new TextAsset(File.ReadAllBytes(file + ".txt")) { name = last } : null;
            if (systemTypeInstance == null && File.Exists(file + ".png")) return new Texture { name = last };
            if (systemTypeInstance == null || systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object))
                return Prefab(path, file, last);
            Object blank = (Object)Activator.CreateInstance(systemTypeInstance, true);
            blank.name = last;
            return blank;
        }

        static GameObject Prefab(string path, string file, string last)
        {
            GameObject g;
            if (prefabs.TryGetValue(path, out g)) return g;
            g = new GameObject(last, true, true);
            g.placeholder = true;
            if (File.Exists(file + ".prefab"))
            {
                g.prefabComponents = new List<Type>();
                bool namesChildren = false;
                foreach (string line in File.ReadAllLines(file + ".prefab"))
                {
                    string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (w.Length == 1) g.prefabComponents.Add(FindType(w[0]));
                    if (w.Length < 2) continue;
                    // CHILD TYPE [FIELD=VALUE...]: a child's component as the prefab held it
                    namesChildren = true;
                    Component c = g.transform.Find(w[0]).gameObject.AddWithoutAwake(FindType(w[1]));
                    for (int i = 2; i < w.Length; i++) SetField(c, w[i]);
                }
                // a prefab that names children is a view: what it doesn't list is made on first lookup
                g.placeholder = namesChildren;
            }
            prefabs[path] = g;
            return g;
        }

        static Type FindType(string name)
        {
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name);
                if (t != null) return t;
            }
            throw new TypeLoadException("No component type " + name);
        }

        internal static void Reset() { prefabs.Clear(); }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_bytes;

        public TextAsset() : this(new byte[0]) { }

        internal TextAsset(byte[] bytes) { m_bytes = bytes; }

        public byte[] bytes { get { return m_bytes; } }

        public string text { get { return new StreamReader(new MemoryStream(m_bytes), Encoding.UTF8, true).ReadToEnd(); } }
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    // In memory; when the stand-in setting FilePath names a file, loaded from it and saved to it on every change.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string filePath;

        // Stand-in setting (not engine API). Setting it loads the file, if it exists.
        public static string FilePath
        {
            get { return filePath; }
            set
            {
                filePath = value;
                values.Clear();
                if (value == null || !File.Exists(value)) return;
                foreach (KeyValuePair<string, JsonElement> p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(value)))
                    values[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString();
            }
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; Save(); }

        public static void SetString(string key, string value) { values[key] = value; Save(); }

        public static void DeleteKey(string key) { values.Remove(key); Save(); }

        public static void Save()
        {
            if (filePath != null) File.WriteAllText(filePath, JsonSerializer.Serialize(values));
        }

        internal static void Reset()
        {
            filePath = null;
            values.Clear();
        }
    }

    // Log lines go to standard output.
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }
}
