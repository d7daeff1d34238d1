// Stands in for Unity's engine (UnityEngine): the host side that Unity's player would be. The start (example/) and
// the tests drive the game through it: a fresh world, frames of the fixed-step loop, the player's hands (click, GUI
// button, key, pause) and eyes (Find, Dump, Errors). See README.md, "The start".
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class UnityHost
    {
        // every Debug.LogError / LogException and exception caught from a script, in order
        public static readonly List<string> Errors = new List<string>();

        // when set, Application.persistentDataPath (else $FROG_DATA, else <current dir>/frog-data)
        public static string DataPathOverride;

        // set by Application.Quit
        public static bool QuitRequested { get; set; }

        // the text of a component for Dump (UILabel text, ...): set by the NGUI stand-in
        public static Func<Component, string> DescribeComponent;

        // raised once each frame, after the Updates, coroutines and Invokes (the stand-ins' tweens and answers)
        public static event Action FrameTick;

        // a fresh world: every object gone, time 0, input and Errors cleared, active scene "Start"
        public static void Reset()
        {
            Engine.Reset();
            Input.Clear();
            Resources.Clear();
            PlayerPrefs.Forget();
            QuitRequested = false;
            Errors.Clear();
        }

        // frames of 1/30 s of game time
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
                Engine.Frame();
        }

        // Input.GetMouseButtonDown(0) is true in the next frame
        public static void Click() { Input.Click(); }

        // in the next frame the OnGUI button whose caption holds text returns true
        public static void PressGui(string text) { Input.PressGui(text); }

        // Input.GetKeyDown(key) is true in the next frame
        public static void PressKey(KeyCode key) { Input.PressKey(key); }

        // OnApplicationPause(paused) to every script
        public static void Pause(bool paused) { Engine.Pause(paused); }

        // an object by its names from its root joined by '/' (inactive ones too), null if none
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            foreach (GameObject root in Engine.s_roots)
            {
                GameObject found = Find(root, names, 0);
                if (found != null)
                    return found;
            }
            return null;
        }

        static GameObject Find(GameObject go, string[] names, int at)
        {
            if (go.name != names[at])
                return null;
            if (at == names.Length - 1)
                return go;
            foreach (Transform child in go.transform.m_children)
            {
                GameObject found = Find(child.m_gameObject, names, at + 1);
                if (found != null)
                    return found;
            }
            return null;
        }

        // the active objects under path (all when null), one a line: "<path>  [Script, ...]  <texts>"
        public static string Dump(string path = null)
        {
            StringBuilder sb = new StringBuilder();
            if (path == null)
            {
                foreach (GameObject root in Engine.s_roots.ToArray())
                    Dump(root, root.name, sb);
            }
            else
            {
                GameObject go = Find(path);
                if (go == null)
                    return "no object: " + path;
                Dump(go, path, sb);
            }
            return sb.ToString().TrimEnd('\n');
        }

        static void Dump(GameObject go, string path, StringBuilder sb)
        {
            if (!go.activeInHierarchy)
                return;
            List<string> names = new List<string>();
            List<string> texts = new List<string>();
            foreach (Component c in go.m_components)
            {
                if (c is Transform || c.m_destroyed)
                    continue;
                names.Add(c.GetType().Name);
                string text = DescribeComponent != null ? DescribeComponent(c) : null;
                if (text == null)
                    text = TextureNames(c);
                if (!string.IsNullOrEmpty(text))
                    texts.Add(text);
            }
            sb.Append(path).Append("  [").Append(string.Join(", ", names)).Append(']');
            if (texts.Count > 0)
                sb.Append("  ").Append(string.Join(" ", texts));
            sb.Append('\n');
            foreach (Transform child in go.transform.m_children.ToArray())
                Dump(child.m_gameObject, path + "/" + child.name, sb);
        }

        // the names of the textures a script holds in its serialized fields
        static string TextureNames(Component c)
        {
            List<string> list = new List<string>();
            foreach (FieldInfo f in Serialization.Fields(c.GetType()))
            {
                Texture tex = f.GetValue(c) as Texture;
                if (tex != null)
                    list.Add(tex.name);
            }
            return list.Count > 0 ? string.Join(" ", list) : null;
        }

        internal static void RaiseFrameTick()
        {
            if (FrameTick == null)
                return;
            foreach (Action a in FrameTick.GetInvocationList())
            {
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
