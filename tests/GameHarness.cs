// Test helper: starts the game as example/ does (scene "Start", one object holding GameStart) on a fresh or kept
// save folder, and drives it through the engine stand-in's host.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class GameHarness
{
    /// <summary>
    /// The process id keeps test runs that happen at the same time out of each other's save
    /// folders.
    /// </summary>
    public static readonly string DataDir = Path.Combine(Path.GetTempPath(), "frog-tests-" + Environment.ProcessId);

    // before any test touches the game: DataSaveHelper fixes its save folder at first use
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void SetDataDir()
    {
        UnityHost.DataPathOverride = DataDir;
    }

    /// A new world; the save folder is emptied unless keepSave. The game's plain singletons and event table go too,
    /// as they would with a new process.
    public static void Fresh(bool keepSave = false)
    {
        UnityHost.Reset();
        if (!keepSave && Directory.Exists(DataDir))
            Directory.Delete(DataDir, true);
        // Clearing every Singleton<> instance field stands in for the fresh process the game
        // expects, so no test sees objects left by the one before.
        foreach (Type t in typeof(GameStart).Assembly.GetTypes())
        {
            Type b = t.BaseType;
            // Only closed Singleton<T> bases are reset. The static field exists once per T, so
            // each subclass's instance is cleared on its own, and an open generic base has no
            // field that could be set.
            if (b != null && !b.ContainsGenericParameters && b.IsGenericType && b.GetGenericTypeDefinition() == typeof(Singleton<>))
                b.GetField("m_Instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }
        ((IDictionary)typeof(EventCenter).GetField("eventDic", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
    }

    /// Starts the game and runs until the first scene after Loading is up.
    public static void Start(bool keepSave = false, int frames = 400)
    {
        Fresh(keepSave);
        new GameObject("GameStart").AddComponent<GameStart>();
        UnityHost.Step(frames);
    }

    /// Starts a game whose guide is already over: it loads into Outdoor.
    public static void StartAfterGuide(int frames = 400)
    {
        Fresh();
        // Fresh has just removed the folder, so it is made again before the setting is saved into
        // it.
        Directory.CreateDirectory(DataDir);
        // The AppSetting created next lives in this throwaway world. Start resets the host again,
        // and only the saved file carries over.
        UnityHost.Reset();
        AppSetting setting = GlobalMonoSingleton<AppSetting>.Instance;
        setting.NeedGuide = false;
        setting.Save();
        // keepSave must be true here, or Start's Fresh would delete the NeedGuide=false that was
        // just saved.
        Start(true, frames);
    }

    public static GameObject Find(string path)
    {
        return UnityHost.Find(path);
    }

    public static void Tap(string path, string method, object arg = null)
    {
        GameObject go = UnityHost.Find(path);
        if (go == null)
            throw new InvalidOperationException("no object " + path);
        // A null arg means a handler that takes no parameter. Null cannot be passed through as a
        // value.
        if (arg == null)
            go.SendMessage(method);
        else
            go.SendMessage(method, arg);
    }

    /// The GM panel (FuncTest): a double click shows it, then a button is pressed by its caption.
    public static void OpenGm()
    {
        // The clicks are one frame apart so they count as a double click. The frames after them
        // let the panel draw before a caption is pressed.
        UnityHost.Click();
        UnityHost.Step(1);
        UnityHost.Click();
        UnityHost.Step(2);
    }

    public static void Gm(string caption)
    {
        // Two frames let the pressed button's effect run before the caller checks it.
        UnityHost.PressGui(caption);
        UnityHost.Step(2);
    }

    public static void Frames(int n)
    {
        UnityHost.Step(n);
    }

    public static string Scene
    {
        get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
    }
}
