// Stands in for Unity's engine (UnityEngine.Resources), written from the project's callers. The assets are under
// <program folder>/Resources (the build copies src/Assets/Resources there): a TextAsset is a file whose path without
// its last extension is the asked path; a GameObject is a plain prefab file <path>.prefab (format in README.md) or
// else a placeholder named after the path's last part, holding the script of that name when there is one; a Texture
// or AudioClip is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        internal static void Clear()
        {
            s_loaded.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            Object found;
            if (s_loaded.TryGetValue(key, out found) && found != null)
                return found;
            found = Make(path, type);
            if (found != null)
                s_loaded[key] = found;
            return found;
        }

        /// <summary>
        /// This stub unloads nothing. It hands back an operation that is already done, with
        /// progress 1, and leaves the load cache as it is. Unity's call frees assets that are no
        /// longer referenced and finishes over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.m_done = true;
            op.m_progress = 1f;
            return op;
        }

        static Object Make(string path, Type type)
        {
            string last = path.Substring(path.LastIndexOf('/') + 1);
            // Asked for a plain Object, this stub finds only a text file or a .prefab file, and a
            // path with neither gives null. Unity returns whatever asset lies at the path, a
            // texture or a clip included.
            if (type == typeof(Object))
                return (Object)LoadText(path) ?? (File.Exists(PrefabFile(path)) ? LoadGameObject(path, last) : null);
            if (type == typeof(TextAsset))
                return LoadText(path);
            // A path with no asset still gives a GameObject here, where Unity's Resources.Load
            // returns null.
            if (type == typeof(GameObject))
                return LoadGameObject(path, last);
            // Any path gives a blank 64 by 64 Texture2D, even one with no file behind it, and a
            // blank AudioClip is made the same way. Unity returns null when no asset is there.
            if (typeof(Texture).IsAssignableFrom(type))
                return new Texture2D(64, 64) { name = last };
            if (type == typeof(AudioClip))
                return new AudioClip { name = last };
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = (GameObject)Load(path, typeof(GameObject));
                return Engine.FindComponent(go, type);
            }
            // Every other asset type, such as a Material, gives null here whatever files exist,
            // unlike Unity.
            return null;
        }

        static string PrefabFile(string path)
        {
            return Path.Combine(Root, path + ".prefab");
        }

        static TextAsset LoadText(string path)
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? string.Empty);
            string last = Path.GetFileName(path);
            if (!Directory.Exists(dir))
                return null;
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string f in files)
            {
                string ext = Path.GetExtension(f);
                if (Path.GetFileNameWithoutExtension(f) == last && ext != ".prefab" && ext != ".cs" && ext != ".meta")
                    return new TextAsset(File.ReadAllBytes(f)) { name = last };
            }
            return null;
        }

        static GameObject LoadGameObject(string path, string last)
        {
            GameObject root = new GameObject(last, false);
            root.m_asset = true;
            root.m_placeholder = true;
            string file = PrefabFile(path);
            if (File.Exists(file))
                PrefabLoader.Build(root, path, File.ReadAllLines(file));
            else
            {
                Type script = Engine.FindScriptType(last);
                if (script != null && typeof(MonoBehaviour).IsAssignableFrom(script))
                    Engine.AddComponent(root, script);
            }
            return root;
        }
    }

    // the plain prefab file: "PATH [: ITEM ITEM ...]" a line, ITEM "Script" or "Script(field=value; field=value)"
    internal static class PrefabLoader
    {
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static void Build(GameObject root, string path, string[] lines)
        {
            List<Action> assignments = new List<Action>();
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                int colon = line.IndexOf(':');
                string where = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                string items = colon < 0 ? string.Empty : line.Substring(colon + 1);
                bool inactive = where.StartsWith("-");
                if (inactive)
                    where = where.Substring(1).Trim();
                GameObject go = Resolve(root, where);
                if (inactive)
                    go.m_activeSelf = false;
                int i = 0;
                while (i < items.Length)
                {
                    if (char.IsWhiteSpace(items[i]))
                    {
                        i++;
                        continue;
                    }
                    int start = i;
                    while (i < items.Length && !char.IsWhiteSpace(items[i]) && items[i] != '(')
                        i++;
                    string name = items.Substring(start, i - start);
                    string args = null;
                    if (i < items.Length && items[i] == '(')
                    {
                        int close = items.IndexOf(')', i);
                        if (close < 0)
                            close = items.Length;
                        args = items.Substring(i + 1, close - i - 1);
                        i = close + 1;
                    }
                    Type type = Engine.FindScriptType(name);
                    if (type == null)
                    {
                        Debug.LogError("prefab " + path + ": no script " + name);
                        continue;
                    }
                    Component c = Engine.FindComponent(go, type) ?? Engine.AddComponent(go, type);
                    if (args == null || c == null)
                        continue;
                    foreach (string pair in args.Split(';'))
                    {
                        int eq = pair.IndexOf('=');
                        if (eq < 0)
                            continue;
                        string field = pair.Substring(0, eq).Trim();
                        string value = pair.Substring(eq + 1).Trim();
                        assignments.Add(() => Set(c, field, value, root, path));
                    }
                }
            }
            // after every line, so that a path may name an object of a later line
            foreach (Action a in assignments)
                a();
        }

        // an object by its path from the root ("." the root), missing ones made
        static GameObject Resolve(GameObject root, string where)
        {
            if (where == "." || where.Length == 0)
                return root;
            Transform t = root.transform;
            foreach (string part in where.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.m_children)
                {
                    if (c.name == part && next == null)
                        next = c;
                }
                t = next ?? Engine.NewChild(t, part);
            }
            return t.m_gameObject;
        }

        static void Set(Component c, string member, string value, GameObject root, string path)
        {
            try
            {
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    FieldInfo f = t.GetField(member, Declared);
                    if (f != null)
                    {
                        f.SetValue(c, Parse(value, f.FieldType, root));
                        return;
                    }
                    PropertyInfo p = t.GetProperty(member, Declared);
                    if (p != null && p.CanWrite)
                    {
                        p.SetValue(c, Parse(value, p.PropertyType, root));
                        return;
                    }
                }
                Debug.LogError("prefab " + path + ": " + c.GetType().Name + " has no " + member);
            }
            catch (Exception e)
            {
                Debug.LogError("prefab " + path + ": " + c.GetType().Name + "." + member + "=" + value + ": " + e.Message);
            }
        }

        static object Parse(string s, Type type, GameObject root)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (type == typeof(string))
                return s;
            if (type.IsEnum)
                return Enum.Parse(type, s, true);
            if (type == typeof(bool))
                return s == "1" || bool.Parse(s);
            if (type.IsPrimitive)
                return Convert.ChangeType(s, type, inv);
            if (type == typeof(GameObject))
                return Resolve(root, s);
            if (type == typeof(Transform))
                return Resolve(root, s).transform;
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = Resolve(root, s);
                return Engine.FindComponent(go, type) ?? Engine.AddComponent(go, type);
            }
            string[] parts = s.Split(',');
            if (type == typeof(Vector2) || type == typeof(Vector3))
            {
                float[] v = new float[3];
                for (int i = 0; i < parts.Length && i < 3; i++)
                    v[i] = float.Parse(parts[i].Trim(), inv);
                return type == typeof(Vector2) ? (object)new Vector2(v[0], v[1]) : new Vector3(v[0], v[1], v[2]);
            }
            Type e = Serialization.ElementType(type);
            if (e != null)
            {
                Array items = Array.CreateInstance(e, s.Length == 0 ? 0 : parts.Length);
                for (int i = 0; i < items.Length; i++)
                    items.SetValue(Parse(parts[i].Trim(), e, root), i);
                if (type.IsArray)
                    return items;
                System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(type);
                foreach (object item in items)
                    list.Add(item);
                return list;
            }
            throw new NotSupportedException("no value of type " + type.Name + " in a prefab file");
        }
    }
}
