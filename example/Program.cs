using System;
using System.Globalization;
using StandIn;
using UnityEngine;

/// <summary>
/// The start: registers the four scenes, loads the one named (default: scene 0), then runs one command a line
/// from standard input until "quit" or the end of input, and saves PlayerPrefs on the way out.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        int scene = args.Length > 0 ? Engine.SceneIndex(args[0]) : 0;
        if (scene < 0)
        {
            Console.WriteLine("no scene " + args[0]);
            return;
        }
        Engine.Load(scene);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try { Run(line.Trim()); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Engine.Print("bad command: " + line);
            }
        }
        PlayerPrefs.Save();
    }

    static void Run(string line)
    {
        string[] w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "frames": Engine.Frames(int.Parse(w[1])); break;
            case "wait": Engine.Wait(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
            case "click": Engine.Click(); break;
            case "mouse" when w[1] == "down": Engine.MouseDown(float.Parse(w[2], CultureInfo.InvariantCulture)); break;
            case "mouse" when w[1] == "move": Engine.MouseMove(float.Parse(w[2], CultureInfo.InvariantCulture)); break;
            case "mouse" when w[1] == "up": Engine.MouseUp(); break;
            case "key": Engine.Key(Enum.Parse<KeyCode>(w[1])); break;
            case "press": Engine.Press(w[1]); break;
            case "send":
                string[] rest = w.Length > 2 ? w[2].Split(' ', 2) : new string[] { null };
                string arg = rest.Length > 1 ? rest[1].Trim() : null;
                if (arg != null && arg.Length > 1 && arg.StartsWith('"') && arg.EndsWith('"')) arg = arg.Substring(1, arg.Length - 2);
                Engine.Send(w[1], rest[0], arg);
                break;
            case "show": Engine.Show(); break;
            case "where": Engine.Where(w[1]); break;
            case "prefs": Engine.Prefs(); break;
            default: Engine.Print("unknown command: " + line); break;
        }
    }
}
