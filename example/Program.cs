/*
 * Sets where PlayerPrefs are kept and starts the game through GameHost.Start. It then reads
 * standard input one line at a time, echoes each command and passes it to GameHost's Tree, Click,
 * Type, Key or Wait. It stops on quit, at the end of input, or once the engine asks to quit.
 */
using System;
using UnityEngine;

// Starts the game as Unity does, then reads commands from standard input:
//   tree [path] | click <path> | type <path> <text> | key <KeyCode> | wait <seconds> | quit
public static class Program
{
    public static void Main(string[] args)
    {
        // PlayerPrefs are kept from one start to the next beside data/, as Unity's player keeps them.
        EngineHost.PrefsPath = System.IO.Path.Combine(EngineHost.DataPath, "..", "PlayerPrefs.json");
        GameHost.Start();
        string line;
        // The quit request is checked before each read, and a null from ReadLine means input has
        // ended.
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without being echoed.
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            // At most three parts, so the text for type keeps its spaces: "type A/B my name" gives
            // parts[2] = "my name".
            string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string arg = parts.Length > 1 ? parts[1] : null;
            switch (parts[0])
            {
                case "tree":
                    Console.Write(GameHost.Tree(arg));
                    break;
                case "click":
                    // A missing path short-circuits to the same message, which then ends with
                    // nothing after "at".
                    if (arg == null || !GameHost.Click(arg))
                        Console.WriteLine("no active object at " + arg);
                    break;
                case "type":
                    if (arg == null || !GameHost.Type(arg, parts.Length > 2 ? parts[2] : string.Empty))
                        Console.WriteLine("no input at " + arg);
                    break;
                case "key":
                    KeyCode key;
                    if (Enum.TryParse(arg, out key))
                        GameHost.Key(key);
                    else
                        Console.WriteLine("no key " + arg);
                    break;
                case "wait":
                    float seconds;
                    // A missing or unreadable number waits one second; the invariant culture makes
                    // "0.5" parse the same on every locale.
                    GameHost.Wait(float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds) ? seconds : 1f);
                    break;
                case "quit":
                    return;
                default:
                    Console.WriteLine("commands: tree [path], click <path>, type <path> <text>, key <KeyCode>, wait <seconds>, quit");
                    break;
            }
        }
    }
}
