// Stand-in for the engine (Unity): assets read from the Resources folder beside the program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>Text read from a .txt, .json or .xml file.</summary>
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Reads Resources/ in the output folder: .prefab placeholders, silent .wav clips, blank .png textures, text files.</summary>
    public static class Resources
    {
        static Dictionary<string, List<string>> index;
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        /// <summary>The asset of that type at the path (no extension), or null.</summary>
        public static Object Load(string path, Type type) =>
            (Index().TryGetValue(Key(path), out var files) ? files : new List<string>())
                .Select(Asset).FirstOrDefault(type.IsInstanceOfType);

        /// <summary>Every asset of that type in the folder and below.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var prefix = Key(path);
            if (prefix != "") prefix += "/";
            return Index().Where(kv => kv.Key.StartsWith(prefix)).OrderBy(kv => kv.Key, StringComparer.Ordinal)
                .SelectMany(kv => kv.Value).Select(Asset).OfType<T>().ToArray();
        }

        static string Key(string path) => (path ?? "").Replace('\\', '/').Trim('/').ToLowerInvariant();

        static Dictionary<string, List<string>> Index()
        {
            if (index != null) return index;
            index = new Dictionary<string, List<string>>();
            var root = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (!Directory.Exists(root)) return index;
            foreach (var file in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                var rel = Path.GetRelativePath(root, file);
                var key = Key(Path.Combine(Path.GetDirectoryName(rel), Path.GetFileNameWithoutExtension(rel)));
                if (!index.TryGetValue(key, out var list)) index[key] = list = new List<string>();
                list.Add(file);
            }
            return index;
        }

        /// <summary>The asset a file holds, read once.</summary>
        static Object Asset(string file)
        {
            if (loaded.TryGetValue(file, out var asset)) return asset;
            var name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                // Unity stores prefabs in its own serialized format. These files are placeholder
                // text that Prefab.Read builds into objects.
                case ".prefab": asset = Prefab.Read(File.ReadAllLines(file)); break;
                case ".wav": asset = new AudioClip { length = WavLength(File.ReadAllBytes(file)) }; break;
                case ".png":
                    var png = File.ReadAllBytes(file);
                    asset = new Texture2D(BigEndian(png, 16), BigEndian(png, 20));
                    break;
                case ".txt": case ".json": case ".xml": asset = new TextAsset { text = File.ReadAllText(file) }; break;
                default: return null;
            }
            asset.name = name;
            return loaded[file] = asset;
        }

        /// <summary>
        /// Reads a big-endian int at that offset, or 0 if the file is too short. At offsets 16 and
        /// 20 of a PNG these are the IHDR width and height, so the texture gets the file's size but
        /// no pixels, unlike Unity, which imports the image.
        /// </summary>
        static int BigEndian(byte[] b, int at) => b.Length < at + 4 ? 0 : b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];

        /// <summary>Seconds of sound: the data chunk's size over the format's bytes per second.</summary>
        static float WavLength(byte[] b)
        {
            int byteRate = 0;
            for (int at = 12; at + 8 <= b.Length;)
            {
                var id = Encoding.ASCII.GetString(b, at, 4);
                int size = BitConverter.ToInt32(b, at + 4);
                if (id == "fmt ") byteRate = BitConverter.ToInt32(b, at + 16);
                if (id == "data") return byteRate > 0 ? (float)size / byteRate : 0f;
                at += 8 + size + (size & 1);
            }
            return 0f;
        }
    }

    /// <summary>Builds a prefab asset (a game object outside the scene) from its placeholder text.</summary>
    static class Prefab
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Read(string[] lines)
        {
            var objects = new Dictionary<string, GameObject>();
            var sets = new List<(string target, string value)>();
            foreach (var raw in lines)
            {
                var line = raw.Split(" #")[0].Trim();
                if (line == "" || line.StartsWith("#")) continue;
                int eq = line.IndexOf('=');
                if (eq >= 0) { sets.Add((line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim())); continue; }
                var parts = line.Split(':', 2);
                var g = At(objects, parts[0].Trim());
                if (parts.Length > 1)
                    foreach (var typeName in parts[1].Split(',').Select(s => s.Trim()).Where(s => s != ""))
                        if (g.GetComponent(TypeOf(typeName)) == null) g.AddComponent(TypeOf(typeName));
            }
            foreach (var (target, value) in sets)
            {
                int field = target.LastIndexOf('.'), comp = target.LastIndexOf('.', field - 1);
                var g = At(objects, target.Substring(0, comp));
                var compName = target.Substring(comp + 1, field - comp - 1);
                var member = target.Substring(field + 1);
                if (compName == "GameObject" && member == "active") { g.SetActive(bool.Parse(value)); continue; }
                object owner = compName == "GameObject" ? g : g.GetComponent(TypeOf(compName)) ?? g.AddComponent(TypeOf(compName));
                Set(owner, member, value, objects);
            }
            return objects.Values.FirstOrDefault();
        }

        /// <summary>The object at a path such as Root/Child/Sub, created with its parents as needed.</summary>
        static GameObject At(Dictionary<string, GameObject> objects, string path)
        {
            if (objects.TryGetValue(path, out var g)) return g;
            int slash = path.LastIndexOf('/');
            g = new GameObject(path.Substring(slash + 1), true);
            if (slash >= 0) g.transform.SetParent(At(objects, path.Substring(0, slash)).transform, false);
            return objects[path] = g;
        }

        static Type TypeOf(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); } })
                .FirstOrDefault(x => typeof(Component).IsAssignableFrom(x) && (x.Name == name || x.FullName == name))
                ?? throw new InvalidOperationException("Prefab names an unknown component: " + name);
            return types[name] = t;
        }

        static void Set(object owner, string member, string value, Dictionary<string, GameObject> objects)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (var t = owner.GetType(); t != null; t = t.BaseType)
            {
                if (t.GetField(member, all | BindingFlags.DeclaredOnly) is FieldInfo f) { f.SetValue(owner, Parse(f.FieldType, value, objects)); return; }
                if (t.GetProperty(member, all | BindingFlags.DeclaredOnly) is PropertyInfo p && p.GetSetMethod(true) != null)
                { p.SetValue(owner, Parse(p.PropertyType, value, objects)); return; }
            }
            throw new InvalidOperationException($"Prefab sets an unknown member: {owner.GetType().Name}.{member}");
        }

        /// <summary>A value written as the placeholder format says, converted to the member's type.</summary>
        static object Parse(Type type, string value, Dictionary<string, GameObject> objects)
        {
            var inv = CultureInfo.InvariantCulture;
            if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var elem = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = value == "" ? new string[0] : value.Split(';').Select(s => s.Trim()).ToArray();
                var arr = Array.CreateInstance(elem, items.Length);
                for (int i = 0; i < items.Length; i++) arr.SetValue(Parse(elem, items[i], objects), i);
                return type.IsArray ? arr : Activator.CreateInstance(type, arr);
            }
            if (value.StartsWith("@"))
            {
                if (!objects.TryGetValue(value.Substring(1), out var g)) throw new InvalidOperationException("Prefab refers to an unknown object: " + value);
                return type == typeof(GameObject) ? g : (object)g.GetComponent(type);
            }
            if (type == typeof(string)) return value;
            if (typeof(Object).IsAssignableFrom(type)) return value == "null" ? null : Resources.Load(value, type);
            if (type.IsEnum) return Enum.Parse(type, value);
            if (type == typeof(bool)) return bool.Parse(value);
            var n = value.Split(',').Select(s => float.Parse(s, inv)).ToArray();
            if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
            if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
            if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
            if (type == typeof(Quaternion)) return Quaternion.Euler(n[0], n[1], n[2]);
            return Convert.ChangeType(value, type, inv);
        }
    }
}
