using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The on-screen debug panel: keeps the last lines printed to it and draws them over the game.
/// </summary>
public class GUIDebug : MonoBehaviour
{
    const int MaxLines = 30;

    private List<string> lines = new List<string>();

    /// <summary>
    /// The panel on this object, added when it has none.
    /// </summary>
    public static GUIDebug Get(GameObject go)
    {
        GUIDebug panel = go.GetComponent<GUIDebug>();
        if (panel == null)
        {
            panel = go.AddComponent<GUIDebug>();
        }
        return panel;
    }

    public void Print(string line)
    {
        lines.Add(line);
        if (lines.Count > MaxLines)
        {
            lines.RemoveAt(0);
        }
    }

    void OnGUI()
    {
        GUI.Label(new Rect(10, 10, Screen.width - 20, Screen.height - 20), string.Join("\n", lines.ToArray()));
    }
}
