// Stands in for Unity's engine (UnityEngine), written from the project's callers: the world of objects and what Unity
// does with them. The lifecycle (Awake, OnEnable, Start, Update, OnGUI, OnDisable, OnDestroy), SendMessage by
// reflection, coroutines and Invoke, Destroy at the end of the frame, Instantiate, scene loads and the placeholder
// rules (README). An exception thrown by a script is logged and the frame goes on. UnityHost drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const double FrameSeconds = 1.0 / 30.0;
        internal enum Phase { None, Update, Gui, EndOfFrame }

        internal static int s_frame;
        internal static double s_time;
        internal static Phase s_phase;
        internal static string s_activeScene = "Start";
        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_scripts = new List<MonoBehaviour>();
        static readonly List<Object> s_toDestroy = new List<Object>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<Invocation> s_invokes = new List<Invocation>();
        static readonly List<SceneLoad> s_loads = new List<SceneLoad>();
        static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
        static readonly Dictionary<string, Type> s_receivers = new Dictionary<string, Type>();
        static int s_assemblyCount;
        const int MaxFillDepth = 5;
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due;
        }

        class SceneLoad
        {
            public string name;
            public LoadSceneMode mode;
            public AsyncOperation op;
            public bool loaded;
        }

        // ---- the frame loop

        internal static void Frame()
        {
            s_frame++;
            // Time moves in fixed steps of 1/30 s per frame, so frame 3 reads 0.1 s, whereas
            // Unity's Time.time follows the real time elapsed between frames.
            s_time = s_frame * FrameSeconds;
            Input.BeginFrame();
            s_phase = Phase.Update;
            ProcessSceneLoads();
            foreach (MonoBehaviour mb in s_scripts.ToArray())
            {
                if (!mb.m_destroyed && !mb.m_started && mb.m_awoken && mb.m_enabled && mb.m_gameObject.activeInHierarchy)
                {
                    mb.m_started = true;
                    Message(mb, "Start", null, false);
                }
            }
            foreach (MonoBehaviour mb in s_scripts.ToArray())
            {
                if (!mb.m_destroyed && mb.m_started && mb.m_enabled && mb.m_gameObject.activeInHierarchy)
                    Message(mb, "Update", null, false);
            }
            RunInvokes();
            RunCoroutines(false);
            UnityHost.RaiseFrameTick();
            s_phase = Phase.Gui;
            // OnGUI is called once per frame here, whereas Unity calls it once for each GUI event,
            // layout and repaint among them, so usually several times a frame.
            foreach (MonoBehaviour mb in s_scripts.ToArray())
            {
                if (!mb.m_destroyed && mb.m_awoken && mb.m_enabled && mb.m_gameObject.activeInHierarchy)
                    Message(mb, "OnGUI", null, false);
            }
            ProcessDestroys();
            s_phase = Phase.EndOfFrame;
            RunCoroutines(true);
            ProcessDestroys();
            s_scripts.RemoveAll(mb => mb.m_destroyed);
            Input.EndFrame();
            s_phase = Phase.None;
        }

        internal static void Reset()
        {
            // OnDestroy may make new objects (a singleton asked for): those end too
            for (int pass = 0; pass < 10 && s_roots.Count > 0; pass++)
            {
                foreach (GameObject root in s_roots.ToArray())
                    DestroyTree(root);
            }
            s_roots.Clear();
            s_scripts.Clear();
            s_toDestroy.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_loads.Clear();
            s_frame = 0;
            s_time = 0;
            s_phase = Phase.None;
            s_activeScene = "Start";
        }

        internal static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in s_scripts.ToArray())
            {
                if (!mb.m_destroyed && mb.m_awoken && mb.m_gameObject.activeInHierarchy)
                    Message(mb, "OnApplicationPause", paused, true);
            }
        }

        // ---- the hierarchy

        internal static void AddRoot(GameObject go)
        {
            s_roots.Add(go);
        }

        // a child made for a placeholder (or by a prefab file): it is one too
        internal static Transform NewChild(Transform parent, string name)
        {
            GameObject p = parent.m_gameObject;
            GameObject go = new GameObject(name, false);
            go.m_asset = p.m_asset;
            go.m_placeholder = p.m_placeholder;
            go.m_fillDepth = p.m_fillDepth;
            go.transform.m_parent = parent;
            parent.m_children.Add(go.transform);
            return go.transform;
        }

        internal static void SetParent(Transform t, Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, t.m_parent))
                return;
            for (Transform p = parent; p != null; p = p.m_parent)
            {
                if (ReferenceEquals(p, t))
                {
                    Debug.LogError("Can't make '" + t.name + "' a child of itself");
                    return;
                }
            }
            Vector3 pos = t.position;
            Vector3 scale = t.lossyScale;
            bool kept = t.root.m_gameObject.m_keep;
            if (t.m_parent != null)
                t.m_parent.m_children.Remove(t);
            else
                s_roots.Remove(t.m_gameObject);
            t.m_parent = parent;
            if (parent != null)
                parent.m_children.Add(t);
            else if (!t.m_gameObject.m_asset)
            {
                s_roots.Add(t.m_gameObject);
                t.m_gameObject.m_keep = kept;
            }
            if (worldPositionStays)
            {
                t.position = pos;
                t.localScale = parent == null ? scale : Transform.Divide(scale, parent.lossyScale);
            }
            Refresh(t.m_gameObject);
        }

        internal static void CollectTree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform c in go.transform.m_children.ToArray())
                CollectTree(c.m_gameObject, all);
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
                go = ((Component)target).m_gameObject;
            if (go != null)
                go.transform.root.m_gameObject.m_keep = true;
        }

        // ---- the lifecycle

        // Awake, OnEnable and OnDisable that a change of activity calls, parents first
        internal static void Refresh(GameObject go)
        {
            if (go.m_asset)
                return;
            List<GameObject> all = new List<GameObject>();
            CollectTree(go, all);
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_components.ToArray())
                    RefreshComponent(c);
            }
        }

        internal static void RefreshComponent(Component c)
        {
            GameObject g = c.m_gameObject;
            if (c.m_destroyed || g.m_asset)
                return;
            if (!c.m_awoken && g.activeInHierarchy)
            {
                c.m_awoken = true;
                if (g.m_placeholder)
                    FillPlaceholder(c);
                Message(c, "Awake", null, false);
            }
            Behaviour b = c as Behaviour;
            if (b == null || c.m_destroyed || !c.m_awoken)
                return;
            bool on = b.m_enabled && g.activeInHierarchy;
            if (on && !b.m_enableCalled)
            {
                b.m_enableCalled = true;
                Message(b, "OnEnable", null, false);
            }
            else if (!on && b.m_enableCalled)
            {
                b.m_enableCalled = false;
                Message(b, "OnDisable", null, false);
            }
            if (!g.activeInHierarchy && c is MonoBehaviour)
                StopCoroutines((MonoBehaviour)c);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type need in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                {
                    if (need != null && FindComponent(go, need) == null)
                        AddComponent(go, need);
                }
            }
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            c.m_gameObject = go;
            go.m_components.Add(c);
            if (c is MonoBehaviour && !go.m_asset)
                s_scripts.Add((MonoBehaviour)c);
            RefreshComponent(c);
            return c;
        }

        internal static Component FindComponent(GameObject go, Type type)
        {
            foreach (Component c in go.m_components)
            {
                if (!c.m_destroyed && type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        // on a placeholder, GetComponent adds what is missing
        internal static Component GetComponent(GameObject go, Type type, bool mayAdd)
        {
            Component c = FindComponent(go, type);
            // Unity's GetComponent never adds a component and returns null when the object lacks
            // the type; only this stub's placeholders fill the gap.
            if (c == null && mayAdd && go.m_placeholder && CanAdd(type))
                c = AddComponent(go, type);
            return c;
        }

        static bool CanAdd(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters
                && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform);
        }

        internal static T[] Collect<T>(GameObject go, bool children, bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInto(go, children, includeInactive, list);
            return list.ToArray();
        }

        static void CollectInto<T>(GameObject go, bool children, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.ActiveChain)
                return;
            foreach (Component c in go.m_components)
            {
                if (!c.m_destroyed && c is T)
                    list.Add((T)(object)c);
            }
            if (children)
            {
                foreach (Transform t in go.transform.m_children)
                    CollectInto(t.m_gameObject, true, includeInactive, list);
            }
        }

        internal static T InParent<T>(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.m_parent)
            {
                if (!t.m_gameObject.ActiveChain)
                    continue;
                foreach (Component c in t.m_gameObject.m_components)
                {
                    if (!c.m_destroyed && c is T)
                        return (T)(object)c;
                }
            }
            return default(T);
        }

        internal static Object FindObjectOfType(Type type)
        {
            foreach (GameObject root in s_roots.ToArray())
            {
                List<GameObject> all = new List<GameObject>();
                CollectTree(root, all);
                foreach (GameObject g in all)
                {
                    if (!g.activeInHierarchy)
                        continue;
                    if (type.IsInstanceOfType(g))
                        return g;
                    Component c = FindComponent(g, type);
                    if (c != null)
                        return c;
                }
            }
            return null;
        }

        // ---- messages

        // the methods named so on the script's class and its bases, most derived first, private ones too
        static MethodInfo[] Methods(Type type, string name)
        {
            MethodInfo[] found;
            if (s_methods.TryGetValue((type, name), out found))
                return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                        list.Add(m);
                }
            }
            found = list.ToArray();
            s_methods[(type, name)] = found;
            return found;
        }

        // a method with one parameter that takes the value, else one without parameters (called even with a value)
        static MethodInfo Pick(MethodInfo[] ms, object value, out object[] args)
        {
            args = null;
            foreach (MethodInfo m in ms)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && value != null && Accepts(ps[0].ParameterType, ref value))
                {
                    args = new[] { value };
                    return m;
                }
            }
            foreach (MethodInfo m in ms)
            {
                if (m.GetParameters().Length == 0)
                    return m;
            }
            foreach (MethodInfo m in ms)
            {
                if (value == null && !m.GetParameters()[0].ParameterType.IsValueType)
                {
                    args = new object[] { null };
                    return m;
                }
            }
            return null;
        }

        static bool Accepts(Type p, ref object value)
        {
            if (p.IsInstanceOfType(value))
                return true;
            if (!p.IsPrimitive || !(value is IConvertible) || value is string)
                return false;
            try
            {
                value = Convert.ChangeType(value, p, System.Globalization.CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // true when the script has a method of that name
        static bool Message(Component c, string name, object value, bool withValue)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null)
                return false;
            MethodInfo[] ms = Methods(mb.GetType(), name);
            if (ms.Length == 0)
                return false;
            object[] args;
            MethodInfo m = Pick(ms, withValue ? value : null, out args);
            if (m == null)
            {
                Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name);
                return true;
            }
            Call(mb, m, args);
            return true;
        }

        static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // to every script of an active object
        internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            if (go.activeInHierarchy)
            {
                foreach (Component c in go.m_components.ToArray())
                {
                    if (!c.m_destroyed && Message(c, name, value, true))
                        received = true;
                }
            }
            // a placeholder stands for the scene's object that holds the receiver: the one script declaring it
            Type r = received || options != SendMessageOptions.RequireReceiver || !go.m_placeholder || !go.activeInHierarchy ? null : ReceiverType(name);
            // Unity only logs the missing-receiver error, whereas this stub first adds the one
            // script type declaring the method to a placeholder and sends the message there.
            if (r != null)
                received = Message(GetComponent(go, r, true), name, value, true);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // the only script type (project or stand-in) that declares a method of that name, else null
        static Type ReceiverType(string name)
        {
            Type found;
            if (s_receivers.TryGetValue(name, out found))
                return found;
            int count = 0;
            foreach (Type t in EngineTypes())
            {
                if (typeof(MonoBehaviour).IsAssignableFrom(t) && CanAdd(t) && Array.Exists(t.GetMethods(Declared), m => m.Name == name))
                {
                    found = t;
                    count++;
                }
            }
            found = count == 1 ? found : null;
            s_receivers[name] = found;
            return found;
        }

        // ---- coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (!owner.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_owner = owner;
            co.m_routine = routine;
            s_coroutines.Add(co);
            Advance(co);
            return co;
        }

        // runs the coroutine on to its next wait
        static void Advance(Coroutine co)
        {
            while (!co.m_done)
            {
                if (co.m_owner.m_destroyed)
                {
                    co.m_done = true;
                    return;
                }
                co.m_wait = null;
                bool more;
                try
                {
                    more = co.m_routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (co.m_done)
                    return;
                if (!more)
                {
                    Finish(co);
                    return;
                }
                object y = co.m_routine.Current;
                if (y is IEnumerator)
                {
                    Coroutine child = new Coroutine();
                    child.m_owner = co.m_owner;
                    child.m_routine = (IEnumerator)y;
                    s_coroutines.Add(child);
                    Advance(child);
                    y = child;
                }
                if (y is Coroutine && ((Coroutine)y).m_done)
                    continue;
                co.m_wait = y;
                co.m_waitFrame = s_frame;
                if (y is WaitForSeconds)
                    co.m_waitUntil = s_time + ((WaitForSeconds)y).m_seconds;
                if (y is WaitForEndOfFrame && s_phase != Phase.Update && s_phase != Phase.Gui)
                    co.m_waitFrame = s_frame + 1;
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.m_done = true;
            foreach (Coroutine w in s_coroutines.ToArray())
            {
                if (!w.m_done && ReferenceEquals(w.m_wait, co))
                    Advance(w);
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_done)
                    continue;
                object w = co.m_wait;
                bool ready;
                if (w is WaitForEndOfFrame)
                    ready = endOfFrame && co.m_waitFrame <= s_frame;
                else if (endOfFrame)
                    ready = false;
                else if (w is WaitForSeconds)
                    ready = s_time + 1e-6 >= co.m_waitUntil;
                else if (w is AsyncOperation)
                    ready = ((AsyncOperation)w).m_done;
                else if (w is Coroutine)
                    ready = ((Coroutine)w).m_done;
                else
                    ready = s_frame > co.m_waitFrame;
                if (ready)
                    Advance(co);
            }
            s_coroutines.RemoveAll(co => co.m_done || co.m_owner.m_destroyed);
        }

        // a deactivated object's coroutines end (a disabled script's go on)
        static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in s_coroutines)
            {
                if (ReferenceEquals(co.m_owner, mb))
                    co.m_done = true;
            }
        }

        internal static void Invoke(MonoBehaviour mb, string name, float delay)
        {
            Invocation inv = new Invocation();
            inv.target = mb;
            inv.method = name;
            inv.due = s_time + delay;
            s_invokes.Add(inv);
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in s_invokes.ToArray())
            {
                if (!inv.target.m_destroyed && s_time + 1e-6 < inv.due)
                    continue;
                s_invokes.Remove(inv);
                if (inv.target.m_destroyed)
                    continue;
                MethodInfo m = Array.Find(Methods(inv.target.GetType(), inv.method), x => x.GetParameters().Length == 0);
                if (m == null)
                    Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
                else
                    Call(inv.target, m, null);
            }
        }

        // ---- Destroy

        internal static void Destroy(Object obj)
        {
            if (obj != null && !s_toDestroy.Contains(obj))
                s_toDestroy.Add(obj);
        }

        static void ProcessDestroys()
        {
            while (s_toDestroy.Count > 0)
            {
                Object[] now = s_toDestroy.ToArray();
                s_toDestroy.Clear();
                foreach (Object o in now)
                    DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            if (obj is GameObject)
            {
                DestroyTree((GameObject)obj);
                return;
            }
            Component c = obj as Component;
            if (c is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
                return;
            }
            if (c != null)
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.m_enableCalled)
                {
                    b.m_enableCalled = false;
                    Message(b, "OnDisable", null, false);
                }
                if (c.m_awoken)
                    Message(c, "OnDestroy", null, false);
                c.m_gameObject.m_components.Remove(c);
            }
            obj.m_destroyed = true;
        }

        // OnDisable then OnDestroy over the whole tree, then it is gone
        static void DestroyTree(GameObject go)
        {
            if (go.m_destroyed)
                return;
            List<GameObject> all = new List<GameObject>();
            CollectTree(go, all);
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.m_enableCalled && !b.m_destroyed)
                    {
                        b.m_enableCalled = false;
                        Message(b, "OnDisable", null, false);
                    }
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_components.ToArray())
                {
                    if (c.m_awoken && !c.m_destroyed)
                        Message(c, "OnDestroy", null, false);
                }
            }
            Transform t = go.transform;
            if (t.m_parent != null)
                t.m_parent.m_children.Remove(t);
            else
                s_roots.Remove(go);
            foreach (GameObject g in all)
            {
                g.m_destroyed = true;
                foreach (Component c in g.m_components)
                    c.m_destroyed = true;
            }
        }

        // ---- Instantiate: the hierarchy, its scripts and their serialized fields (references inside it remapped)

        internal static Object Instantiate(Object original)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null)
                return original.CloneAsset();
            GameObject src = go ?? comp.m_gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneObjects(src, null, map);
            clone.name = src.name + "(Clone)";
            clone.transform.localPosition = src.transform.position;
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    Serialization.CopyFields(pair.Key, pair.Value, map);
            }
            s_roots.Add(clone);
            List<GameObject> all = new List<GameObject>();
            CollectTree(clone, all);
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_components)
                {
                    if (c is MonoBehaviour)
                        s_scripts.Add((MonoBehaviour)c);
                }
            }
            Refresh(clone);
            return go != null ? clone : (Object)map[comp];
        }

        static GameObject CloneObjects(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name, false);
            g.m_activeSelf = src.m_activeSelf;
            g.m_placeholder = src.m_placeholder;
            g.m_fillDepth = src.m_fillDepth;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localScale = src.transform.localScale;
            map[src] = g;
            map[src.transform] = g.transform;
            if (parent != null)
            {
                g.transform.m_parent = parent;
                parent.m_children.Add(g.transform);
            }
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed)
                    continue;
                Component n;
                try
                {
                    n = (Component)Activator.CreateInstance(c.GetType(), true);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e);
                    continue;
                }
                n.m_gameObject = g;
                if (c is Behaviour)
                    ((Behaviour)n).m_enabled = ((Behaviour)c).m_enabled;
                if (c is Collider)
                    ((Collider)n).m_enabled = ((Collider)c).m_enabled;
                g.m_components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.m_children)
                CloneObjects(child.m_gameObject, g.transform, map);
            return g;
        }

        // ---- placeholders: what a scene or prefab would hold, made when the code asks for it

        // before Awake: an empty UIGrid gets its inactive item template, and every null serialized field of a
        // GameObject, Transform or Component type a child named after it (without "m_") holding that type
        static void FillPlaceholder(Component c)
        {
            GameObject g = c.m_gameObject;
            if (c.GetType().Name == "UIGrid" && g.transform.m_children.Count == 0)
                NewChild(g.transform, "item").m_gameObject.m_activeSelf = false;
            if (g.m_fillDepth >= MaxFillDepth)
                return;
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    Type ft = f.FieldType;
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        continue;
                    if (ft != typeof(GameObject) && ft != typeof(Transform) && !CanAdd(ft))
                        continue;
                    if ((Object)f.GetValue(c) != null)
                        continue;
                    string n = f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name;
                    Transform child = null;
                    foreach (Transform ch in g.transform.m_children)
                    {
                        if (ch.name == n && child == null)
                            child = ch;
                    }
                    if (child == null)
                    {
                        child = NewChild(g.transform, n);
                        child.m_gameObject.m_fillDepth = g.m_fillDepth + 1;
                    }
                    if (ft == typeof(GameObject))
                        f.SetValue(c, child.m_gameObject);
                    else if (ft == typeof(Transform))
                        f.SetValue(c, child);
                    else
                        f.SetValue(c, GetComponent(child.m_gameObject, ft, true));
                }
            }
        }

        // every type of the loaded assemblies that use the engine (the game's and the stand-ins')
        static IEnumerable<Type> EngineTypes()
        {
            Assembly engine = typeof(Component).Assembly;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic || (asm != engine && Array.Find(asm.GetReferencedAssemblies(), a => a.Name == engine.GetName().Name) == null))
                    continue;
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null)
                        yield return t;
                }
            }
        }

        // a script type by its simple name, in any loaded assembly that uses the engine
        internal static Type FindScriptType(string name)
        {
            Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
            if (asms.Length != s_assemblyCount)
            {
                s_types.Clear();
                s_assemblyCount = asms.Length;
            }
            Type found;
            if (s_types.TryGetValue(name, out found))
                return found;
            foreach (Type t in EngineTypes())
            {
                if (t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters)
                {
                    found = t;
                    break;
                }
            }
            s_types[name] = found;
            return found;
        }

        // ---- scenes

        internal static AsyncOperation LoadScene(string name, LoadSceneMode mode, bool async)
        {
            SceneLoad l = new SceneLoad();
            l.name = name;
            l.mode = mode;
            l.op = async ? new AsyncOperation() : null;
            s_loads.Add(l);
            return l.op;
        }

        // at the start of a frame: a LoadScene is done in the next frame, an async load is ready (0.9) in the next
        // and done in a later one once allowSceneActivation is true
        static void ProcessSceneLoads()
        {
            while (s_loads.Count > 0)
            {
                SceneLoad l = s_loads[0];
                if (l.op != null)
                {
                    if (!l.loaded)
                    {
                        l.loaded = true;
                        l.op.m_progress = 0.9f;
                        return;
                    }
                    if (!l.op.allowSceneActivation)
                        return;
                }
                s_loads.RemoveAt(0);
                ActivateScene(l.name, l.mode);
                if (l.op != null)
                {
                    l.op.m_progress = 1f;
                    l.op.m_done = true;
                }
            }
        }

        // ends every object not kept by DontDestroyOnLoad, then makes "UI Root" (UIRoot) holding "<scene>" (<scene>Mgr)
        static void ActivateScene(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject root in s_roots.ToArray())
                {
                    if (!root.m_keep)
                        DestroyTree(root);
                }
            }
            s_activeScene = name;
            // No scene file is read, so the loaded scene holds only this UI Root and its manager
            // child, whereas Unity builds the objects saved in the scene.
            GameObject ui = new GameObject("UI Root");
            ui.m_activeSelf = false;
            ui.m_placeholder = true;
            Type uiRoot = FindScriptType("UIRoot");
            if (uiRoot != null)
                AddComponent(ui, uiRoot);
            Type mgr = FindScriptType(name + "Mgr");
            if (mgr != null && typeof(MonoBehaviour).IsAssignableFrom(mgr))
                AddComponent(NewChild(ui.transform, name).m_gameObject, mgr);
            ui.SetActive(true);
        }
    }
}
