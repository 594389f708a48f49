using UnityEngine;

/// <summary>
/// The game's log. Print writes to the on-screen debug panel when there is one (it is where GameStart's log
/// callback sends every engine log, so it must not log again), else to the engine's log; each other method
/// writes to the engine's log with the name of the part of the game it comes from.
/// </summary>
public class Log
{
    public static void Print(object message)
    {
        if (UITool.panel != null)
        {
            UITool.panel.Print(message == null ? "Null" : message.ToString());
        }
        else
        {
            Debug.Log(message);
        }
    }

    public static void Cly(object message, string tag = "")
    {
        Write("Cly", message);
    }

    public static void Wsy(object message)
    {
        Write("Wsy", message);
    }

    public static void Fenritia(object message, string tag = "")
    {
        Write("Fenritia", message);
    }

    public static void Garnevik(object message)
    {
        Write("Garnevik", message);
    }

    public static void Fatlin(object message)
    {
        Write("Fatlin", message);
    }

    public static void Fenmetro(object message)
    {
        Write("Fenmetro", message);
    }

    private static void Write(string source, object message)
    {
        string text = message == null ? "Null" : message.ToString();
        Debug.Log("[" + source + "] " + text);
    }
}
