// Stand-in for Unity's UnityEngine.Resources, TextAsset and JsonUtility: data read from the Resources folder beside the
// running assembly, with Unity's field rules through Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        static Dictionary<string, Type> types;
        static int seen;

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        // A ScriptableObject is <path>.json; a TextAsset <path>.json or .txt; a GameObject a prefab template (see Prefab);
        // any other asset (Sprite, AudioClip, Texture2D...) a blank placeholder named after the path. Missing data: null.
        public static Object Load(string path, Type type)
        {
            bool prefab = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            var key = (path, prefab ? typeof(GameObject) : type);
            if (!cache.TryGetValue(key, out Object o) || o == null)
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path), name = Path.GetFileName(path);
                if (prefab) o = Prefab(file, name);
                else if (typeof(ScriptableObject).IsAssignableFrom(type))
                {
                    if (File.Exists(file + ".json"))
                    {
                        o = ScriptableObject.CreateInstance(type);
                        JsonConvert.PopulateObject(File.ReadAllText(file + ".json"), o, JsonUtility.settings);
                    }
                }
                else if (type == typeof(TextAsset)) o = Text(file);
                else o = (Object)Activator.CreateInstance(type, true);
                if (o == null) return prefab && type == typeof(Object) ? Text(file) : null;
                o.name = name;
                cache[key] = o;
            }
            return type == typeof(Object) || type == typeof(GameObject) || !prefab ? o : ((GameObject)o).GetComponent(type);
        }

        static TextAsset Text(string file)
        {
            string f = new[] { file + ".json", file + ".txt" }.FirstOrDefault(File.Exists);
            return f == null ? null : new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(file) };
        }

        // A prefab is an inactive template kept out of the scene, carrying the component type named like the prefab and
        // those listed one a line in <path>.prefab as "Type" or "Type key=value ..." (values: see Set); "tag=X",
        // "layer=X" and "active=false" set the tag, layer and active state; ">Child" (or ">Parent/Child") starts a child
        // that the lines after it describe, up to the next ">" or a "<" that goes back to the root ("<Path" to that part).
        // Fill runs once all is made.
        static GameObject Prefab(string file, string name)
        {
            Type type = TypeByName(name);
            string[] lines = File.Exists(file + ".prefab") ? File.ReadAllLines(file + ".prefab") : new string[0];
            if (type == null && lines.Length == 0) return null;
            List<GameObject> saved = Engine.created;
            Engine.created = null;
            GameObject go = new GameObject(name) { template = true }, cur = go;
            if (type != null) go.Add(type);
            foreach (string line in lines.Select(l => l.Trim()).Where(l => l != ""))
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                int i = line.LastIndexOf('/');
                if (line[0] == '<') cur = line == "<" ? go : go.transform.Find(line.Substring(1)).gameObject;
                else if (line[0] == '>')
                {
                    cur = new GameObject(line.Substring(Math.Max(i, 0) + 1));
                    cur.transform.SetParent(i < 0 ? go.transform : go.transform.Find(line.Substring(1, i - 1)), false);
                }
                else if (line.StartsWith("tag=")) cur.tag = line.Substring(4);
                else if (line.StartsWith("layer=")) cur.layer = LayerMask.NameToLayer(line.Substring(6));
                else if (line.StartsWith("active=")) cur.active = bool.Parse(line.Substring(7));
                else if (TypeByName(words[0]) is Type t)
                {
                    Component c = cur.GetComponent(t) ?? cur.Add(t);
                    foreach (string w in words.Skip(1)) Set(go, c, w.Split('=')[0], w.Substring(w.IndexOf('=') + 1));
                }
                else Debug.LogWarning("Prefab " + name + ": no component type " + words[0]);
            }
            Engine.Fill(go);
            Engine.created = saved;
            return go;
        }

        // Sets a component's serialized field from prefab text: a number, true/false, a string, an enum's name, a JSON list
        // without spaces (a list of phases), a LayerMask's layer names "A[,B...]", or for an object of the prefab itself (or
        // an array or list of them) its path from the root, "Child/Part[,Path...]".
        static void Set(GameObject root, Component c, string key, string text)
        {
            FieldInfo f = Engine.Fields(c.GetType()).FirstOrDefault(x => x.Name == key && Engine.Serialized(x));
            if (f == null)
            {
                Debug.LogWarning("Prefab " + c.name + ": " + c.GetType().Name + " has no field " + key);
                return;
            }
            Type t = f.FieldType, e = t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : t;
            object v = typeof(Component).IsAssignableFrom(e) || e == typeof(GameObject) ? Refs(root, e, text.Split(','), t)
                : t == typeof(LayerMask) ? (LayerMask)text.Split(',').Sum(n => 1 << LayerMask.NameToLayer(n))
                : text[0] == '[' ? JsonConvert.DeserializeObject(text, t, JsonUtility.settings)
                : t.IsEnum ? Enum.Parse(t, text)
                : Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
            f.SetValue(c, v);
        }

        static object Refs(GameObject root, Type e, string[] paths, Type t)
        {
            Array found = Array.CreateInstance(e, paths.Length);
            for (int i = 0; i < paths.Length; i++)
            {
                Transform part = root.transform.Find(paths[i]);
                found.SetValue(e == typeof(GameObject) ? part.gameObject : part.GetComponent(e), i);
            }
            return t.IsArray ? found : t != e ? Activator.CreateInstance(t, new object[] { found }) : found.GetValue(0);
        }

        // Component types by short and full name, from the assemblies that build on the stand-in (reread when more load).
        static Type TypeByName(string name)
        {
            Assembly[] all = AppDomain.CurrentDomain.GetAssemblies();
            if (types == null || seen != all.Length)
            {
                seen = all.Length;
                types = new Dictionary<string, Type>();
                foreach (Assembly a in all.Where(a => a == typeof(Object).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "Stubs")))
                    foreach (Type t in a.GetTypes().Where(x => typeof(Component).IsAssignableFrom(x) && !x.IsAbstract && !x.ContainsGenericParameters))
                    {
                        types.TryAdd(t.Name, t);
                        types.TryAdd(t.FullName, t);
                    }
            }
            return types.TryGetValue(name, out Type found) ? found : null;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class JsonUtility
    {
        internal static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static string ToJson(object obj, bool prettyPrint = false) => JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);

        // Unity's field rules: public and [SerializeField] fields, no properties. A field holding an engine object
        // (Sprite, prefab...) is written as its name and read back through Resources.Load of that path.
        class FieldResolver : DefaultContractResolver
        {
            static readonly JsonConverter reference = new ReferenceConverter();

            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                var list = new List<JsonProperty>();
                foreach (FieldInfo f in Engine.Fields(type).Where(Engine.Serialized))
                {
                    JsonProperty p = CreateProperty(f, memberSerialization);
                    p.Readable = p.Writable = true;
                    p.Ignored = false;
                    Type t = f.FieldType, e = t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : null;
                    if (typeof(Object).IsAssignableFrom(t)) p.Converter = reference;
                    else if (e != null && typeof(Object).IsAssignableFrom(e)) p.ItemConverter = reference;
                    list.Add(p);
                }
                return list;
            }
        }

        class ReferenceConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => writer.WriteValue(((Object)value)?.name);

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.String) return Resources.Load((string)reader.Value, objectType);
                reader.Skip();
                return null;
            }
        }
    }
}
