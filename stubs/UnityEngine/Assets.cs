// Stand-in for the Unity engine's asset loading (Resources) and Instantiate: written from what the
// scripts call, not Unity's code. Prefabs are small JSON files read here; pictures are blank.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Loads from the Resources folder beside the program: "path.json" is a prefab (a GameObject),
    /// "path.png" a blank Texture or Sprite named after the file, any other file a TextAsset.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load<Object>(path); }

        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            if (!cache.TryGetValue(key, out Object asset))
            {
                asset = Read(path, typeof(T));
                cache[key] = asset;
            }
            return asset as T;
        }

        static Object Read(string path, Type type)
        {
            string file = Path.Combine(root, path);
            string name = Path.GetFileName(path);
            if (type != typeof(TextAsset) && File.Exists(file + ".json")) return Prefab.Read(name, File.ReadAllText(file + ".json"));
            if (File.Exists(file + ".png"))
            {
                byte[] png = File.ReadAllBytes(file + ".png");
                // Only the width and height fields of the PNG header are read, so the result is a
                // blank texture of that size, where Unity would decode the pixels too. A file
                // shorter than the header gives 0 for both.
                Texture texture = new Texture { name = name, width = BigEndian(png, 16), height = BigEndian(png, 20) };
                if (type == typeof(Sprite)) return new Sprite { name = name, texture = texture };
                return texture;
            }
            string[] found = Directory.Exists(Path.GetDirectoryName(file)) ? Directory.GetFiles(Path.GetDirectoryName(file), name + ".*") : new string[0];
            return found.Length == 0 ? null : new TextAsset { name = name, text = File.ReadAllText(found[0]) };
        }

        static int BigEndian(byte[] b, int at) { return b.Length < at + 4 ? 0 : b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }
    }

    /// <summary>
    /// A prefab file: {"name", "components": {"Type": {"member": value}}, "children": [...]}. Values
    /// are numbers, strings and booleans; a string given to an object member is a path in the
    /// prefab ("" for its root), or the name of a new blank Material.
    /// </summary>
    static class Prefab
    {
        public static GameObject Read(string name, string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                GameObject root = Host.NewAsset(name);
                List<KeyValuePair<Component, JsonElement>> members = new List<KeyValuePair<Component, JsonElement>>();
                Build(root, doc.RootElement, members);
                foreach (KeyValuePair<Component, JsonElement> m in members)
                    foreach (JsonProperty p in m.Value.EnumerateObject()) Assign(m.Key, p.Name, p.Value, root);
                return root;
            }
        }

        static void Build(GameObject g, JsonElement e, List<KeyValuePair<Component, JsonElement>> members)
        {
            if (e.TryGetProperty("name", out JsonElement n)) g.name = n.GetString();
            if (e.TryGetProperty("components", out JsonElement cs))
                foreach (JsonProperty c in cs.EnumerateObject())
                    members.Add(new KeyValuePair<Component, JsonElement>(g.AddComponent(TypeNamed(c.Name)), c.Value));
            if (e.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement child in children.EnumerateArray())
                {
                    GameObject c = new GameObject();
                    c.transform.SetParent(g.transform, false);
                    Build(c, child, members);
                }
            }
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static Type TypeNamed(string name)
        {
            if (!types.TryGetValue(name, out Type t))
            {
                t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(SafeTypes)
                    .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
                types[name] = t ?? throw new ArgumentException("No component type " + name);
            }
            return t;
        }

        static IEnumerable<Type> SafeTypes(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        static void Assign(Component c, string member, JsonElement e, GameObject root)
        {
            Type type = c.GetType();
            FieldInfo f = type.GetField(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            PropertyInfo p = f == null ? type.GetProperty(member) : null;
            if (f == null && p == null) throw new ArgumentException(type.Name + " has no member " + member);
            Type memberType = f?.FieldType ?? p.PropertyType;
            object value = Value(e, memberType, root);
            if (f != null) f.SetValue(c, value); else p.SetValue(c, value);
        }

        static object Value(JsonElement e, Type type, GameObject root)
        {
            if (type == typeof(string)) return e.GetString();
            if (type == typeof(bool)) return e.GetBoolean();
            if (type.IsPrimitive) return Convert.ChangeType(e.GetDouble(), type);
            if (type == typeof(Material)) return new Material { name = e.GetString() };
            if (typeof(Object).IsAssignableFrom(type))
            {
                string path = e.GetString();
                Transform t = path.Length == 0 ? root.transform : root.transform.Find(path);
                if (t == null) throw new ArgumentException("No object " + path + " in prefab " + root.name);
                return type == typeof(GameObject) ? (object)t.gameObject : t.gameObject.GetComponent(type);
            }
            throw new ArgumentException("Cannot read a " + type.Name + " from a prefab");
        }
    }

    /// <summary>
    /// Instantiate: copies the whole hierarchy, each component field by field; a field or event
    /// listener that points into the original's hierarchy points at the copy.
    /// </summary>
    static class Cloner
    {
        public static Object Clone(Object original)
        {
            // A cloned material keeps the original's name, where Unity's Instantiate appends
            // "(Clone)" to the name of every clone.
            if (original is Material m) return new Material(m);
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> copies = new List<Component>();
            GameObject copy = Copy(source, map, copies);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            foreach (Component c in copies) CopyFields(c, map);
            if (copy.activeInHierarchy) Host.ActivationChanged(copy, false);
            return map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map, List<Component> copies)
        {
            GameObject g = new GameObject(source.name) { layer = source.layer };
            g.selfActive = source.selfActive;
            if (source.transform is RectTransform) g.MakeRectTransform();
            g.transform.CopyPose(source.transform);
            map[source] = g;
            map[source.transform] = g.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.owner = g;
                g.components.Add(n);
                map[c] = n;
                copies.Add(c);
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = Copy(child.gameObject, map, copies);
                childCopy.transform.parentTransform = g.transform;
                g.transform.children.Add(childCopy.transform);
            }
            return g;
        }

        static void CopyFields(Component source, Dictionary<Object, Object> map)
        {
            Component target = (Component)map[source];
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) f.SetValue(target, Map(f.GetValue(source), map));
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Events.UnityEventBase e:
                    return e.CloneWith(d => d.Target is Object o && map.TryGetValue(o, out Object m) ? Delegate.CreateDelegate(d.GetType(), m, d.Method) : d);
                case Array a:
                    Array array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(Map(array.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    IList copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(Map(item, map));
                    return copy;
                default:
                    return value;
            }
        }
    }
}
