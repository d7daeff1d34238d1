// The start: does Unity's part for the game. It makes the first scene ("Start") with one object holding
// GameStart, runs the frame loop and reads the player's commands, one a line, from standard input.
// Usage: dotnet run --project example [-- --data DIR]   (DIR: where the game saves; else $FROG_DATA)
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data")
                UnityHost.DataPathOverride = args[i + 1];
        }
        UnityHost.Reset();
        new GameObject("GameStart").AddComponent<GameStart>();

        string line;
        while (!UnityHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line.Substring(0, sp);
            string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            switch (cmd)
            {
                case "frames":
                    int n = int.Parse(rest);
                    for (int f = 0; f < n && !UnityHost.QuitRequested; f++)
                        UnityHost.Step();
                    break;
                case "tap": Tap(rest); break;
                case "click": UnityHost.Click(); break;
                case "gui": UnityHost.PressGui(rest); break;
                case "key": UnityHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
                case "pause": UnityHost.Pause(true); break;
                case "resume": UnityHost.Pause(false); break;
                case "dump": Console.WriteLine(UnityHost.Dump(rest.Length == 0 ? null : rest)); break;
                case "quit": return 0;
                default: Console.WriteLine("unknown command: " + cmd); break;
            }
        }
        return 0;
    }

    // PATH may hold spaces ("UI Root/..."): the longest leading words that name an object are the path.
    static void Tap(string rest)
    {
        string[] words = rest.Split(' ');
        for (int k = words.Length - 1; k >= 1; k--)
        {
            GameObject go = UnityHost.Find(string.Join(" ", words, 0, k));
            if (go == null)
                continue;
            string method = words[k];
            if (k + 1 >= words.Length)
            {
                go.SendMessage(method);
                return;
            }
            go.SendMessage(method, ParseArg(string.Join(" ", words, k + 1, words.Length - k - 1)));
            return;
        }
        Console.WriteLine("no object: " + rest);
    }

    static object ParseArg(string text)
    {
        int i;
        float f;
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
            return i;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
            return f;
        if (text == "true" || text == "false")
            return text == "true";
        return text;
    }
}
