// Stands in for Unity's engine (UnityEngine), written from the project's callers: Time (a fixed step of 1/30 s of
// game time), Application, Screen (750 x 1334), SystemInfo, PlayerPrefs (a file in the data folder), Debug (the
// console; errors also to UnityHost.Errors), Input, GUI/GUILayout (a button is pressed by UnityHost.PressGui), the
// attributes the scripts carry and SendMessageOptions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public readonly string tooltip;

        public TooltipAttribute(string tooltip)
        {
            this.tooltip = tooltip;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    // AddComponent adds the required components first
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }

        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent)
        {
            m_Type1 = requiredComponent2;
        }

        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
            : this(requiredComponent, requiredComponent2)
        {
            m_Type2 = requiredComponent3;
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return (float)Engine.FrameSeconds; } }
        public static float time { get { return (float)Engine.s_time; } }
        // game time too: nothing here runs in real time
        public static float realtimeSinceStartup { get { return (float)Engine.s_time; } }
        public static int frameCount { get { return Engine.s_frame; } }
    }

    public static class Application
    {
        // UnityHost.DataPathOverride, else $FROG_DATA, else <current dir>/frog-data
        public static string persistentDataPath
        {
            get
            {
                string path = UnityHost.DataPathOverride;
                if (string.IsNullOrEmpty(path))
                    path = Environment.GetEnvironmentVariable("FROG_DATA");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Directory.GetCurrentDirectory(), "frog-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// In this stub Quit only sets UnityHost.QuitRequested and returns, unlike Unity, where a
        /// built player shuts down.
        /// </summary>
        public static void Quit()
        {
            UnityHost.QuitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width { get { return 750; } }
        public static int height { get { return 1334; } }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A fixed identifier in this stub, the same on every machine and run, unlike Unity, where
        /// it differs from device to device.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return "0f5e1d2c3b4a59687766554433221100frog"; } }
    }

    // kept in <data folder>/PlayerPrefs.json, written at each change
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;
        static string s_file;

        static Dictionary<string, string> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (s_values == null || s_file != file)
                {
                    s_file = file;
                    s_values = File.Exists(file)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file))
                        : new Dictionary<string, string>();
                }
                return s_values;
            }
        }

        internal static void Forget()
        {
            s_values = null;
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        static string Get(string key, char kind)
        {
            string v;
            return Values.TryGetValue(key, out v) && v.Length > 1 && v[0] == kind ? v.Substring(2) : null;
        }

        public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, 'i');
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string v = Get(key, 'f');
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, 's') ?? defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
                Save();
        }

        public static void Save()
        {
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"), JsonConvert.SerializeObject(Values));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message ?? "Null");
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        /// <summary>
        /// A null message prints as an empty text after "Warning: " in this stub, while Log and
        /// LogError print Null, which is what Unity logs for a null message in all three.
        /// </summary>
        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine("Error: " + text);
            UnityHost.Errors.Add(text);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            LogError(string.Format(format, args));
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
            UnityHost.Errors.Add(exception.ToString());
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Menu = 319,
    }

    // what UnityHost pressed is down for exactly one frame, the next one
    public static class Input
    {
        static bool s_clickNext, s_click;
        static HashSet<KeyCode> s_keysNext = new HashSet<KeyCode>(), s_keys = new HashSet<KeyCode>();
        internal static List<string> s_guiNext = new List<string>(), s_gui = new List<string>();

        /// <summary>
        /// Any button but 0 always gives false in this stub, unlike Unity, where 1 and 2 report the
        /// right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_click; }
        public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key); }

        internal static void Click() { s_clickNext = true; }
        internal static void PressKey(KeyCode key) { s_keysNext.Add(key); }
        internal static void PressGui(string text) { s_guiNext.Add(text); }

        internal static void BeginFrame()
        {
            s_click = s_clickNext;
            s_clickNext = false;
            HashSet<KeyCode> keys = s_keys;
            s_keys = s_keysNext;
            s_keysNext = keys;
            s_keysNext.Clear();
            List<string> gui = s_gui;
            s_gui = s_guiNext;
            s_guiNext = gui;
            s_guiNext.Clear();
        }

        internal static void EndFrame()
        {
            s_click = false;
            s_keys.Clear();
            s_gui.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            s_clickNext = false;
            s_keysNext.Clear();
            s_guiNext.Clear();
        }
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public static class GUI
    {
        public static Color color = Color.white;

        // true, in OnGUI, for the first button whose caption holds a text that UnityHost.PressGui pressed
        public static bool Button(Rect position, string text)
        {
            if (Engine.s_phase != Engine.Phase.Gui || text == null)
                return false;
            int i = Input.s_gui.FindIndex(t => text.Contains(t));
            if (i < 0)
                return false;
            Input.s_gui.RemoveAt(i);
            return true;
        }
    }

    public static class GUILayout
    {
        /// <summary>
        /// BeginArea, EndArea and Label do nothing in this stub, unlike Unity's, which place and
        /// draw the controls, so no label text is ever shown.
        /// </summary>
        public static void BeginArea(Rect screenRect)
        {
        }

        public static void EndArea()
        {
        }

        public static void Label(string text, GUIStyle style)
        {
        }
    }
}
