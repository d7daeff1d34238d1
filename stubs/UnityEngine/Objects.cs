// Stands in for Unity's engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour, written from the
// project's callers. The lifecycle, messages and placeholders behind them are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        internal bool m_destroyed;
        int m_id = ++s_nextId;
        string m_name = string.Empty;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public int GetInstanceID() { return m_id; }

        // Unity's null: a destroyed object compares equal to null
        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.m_destroyed;
            bool bn = (object)b == null || b.m_destroyed;
            // Two different destroyed objects compare equal here, while Unity compares them by
            // instance ID, so there only the same object equals itself; in both, a destroyed
            // object still equals null.
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }

        public override string ToString() { return m_destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

        // a destroyed object ends at the end of the frame
        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target) { Engine.DontDestroyOnLoad(target); }

        public static Object Instantiate(Object original) { return Engine.Instantiate(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original); }

        public static Object FindObjectOfType(Type type) { return Engine.FindObjectOfType(type); }
        public static T FindObjectOfType<T>() where T : Object { return (T)Engine.FindObjectOfType(typeof(T)); }

        internal virtual Object CloneAsset()
        {
            Object o = (Object)MemberwiseClone();
            o.m_id = ++s_nextId;
            return o;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_asset;          // a loaded prefab: never awake, in no scene
        internal bool m_placeholder;    // stands for content a scene or prefab would hold (README, "The stand-ins")
        internal bool m_keep;           // a root kept by DontDestroyOnLoad
        internal int m_fillDepth;       // how many placeholder fields deep it was made
        readonly Transform m_transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool sceneRoot)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (sceneRoot)
                Engine.AddRoot(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy { get { return !m_asset && !m_destroyed && ActiveChain; } }

        // active itself and through its parents (assets too)
        internal bool ActiveChain
        {
            get { return m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.m_gameObject.ActiveChain); }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
                return;
            m_activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T)); }
        public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }

        public T GetComponent<T>() { return (T)(object)Engine.GetComponent(this, typeof(T), true); }
        public Component GetComponent(Type type) { return Engine.GetComponent(this, type, true); }
        public T[] GetComponents<T>() { return Engine.Collect<T>(this, false, true); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return First(Engine.Collect<T>(this, true, includeInactive)); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Engine.Collect<T>(this, true, includeInactive); }
        public T GetComponentInParent<T>() { return Engine.InParent<T>(this); }

        public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { Engine.SendMessage(this, methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.SendMessage(this, methodName, value, options); }

        internal static T First<T>(T[] all) { return all.Length > 0 ? all[0] : default(T); }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool m_awoken;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        internal bool m_enableCalled;   // OnEnable ran and OnDisable not yet

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                if (m_gameObject != null)
                    Engine.RefreshComponent(this);
            }
        }

        public bool isActiveAndEnabled { get { return m_enabled && m_gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
    }
}
