using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using UnityEngine;

// Does Unity's part for the game: loads the start scene (its root objects, as placeholders for the art it
// holds, and GameStart with its inspector fields) and each scene the game loads (Scenes), runs the frames, and
// carries out what a player does.
public static class GameHost
{
    public const float FrameTime = 1f / 30f;

    public static GameStart Start()
    {
        EngineHost.Reset();
        EngineHost.LevelLoaded = Scenes.Load;
        GameObject uiRoot = EngineHost.CreatePlaceholder("UI_Root");
        uiRoot.AddComponent<UIRoot>();
        uiRoot.AddComponent<AudioSource>();
        Scenes.Embattle(uiRoot);
        Scenes.Guild(uiRoot);
        Scenes.HiddenParts(uiRoot);
        GameObject container = EngineHost.CreatePlaceholder("Main");
        container.AddComponent<AudioSource>();
        container.SetActive(false);
        GameStart start = container.AddComponent<GameStart>();
        start.LoginPrefabNormal = EngineHost.CreatePlaceholderPrefab("LoginPrefabNormal");
        start.LoginPrefabForSuger = EngineHost.CreatePlaceholderPrefab("LoginPrefabForSuger");
        container.SetActive(true);
        Wait(0.5f);
        return start;
    }

    // Runs frames for the given seconds, in real time too, so that answers from the network arrive.
    public static void Wait(float seconds)
    {
        int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime));
        for (int i = 0; i < frames; i++)
        {
            EngineHost.Step(FrameTime);
            Thread.Sleep((int)(FrameTime * 1000));
        }
    }

    // The active object at a path of names from a root ("UI_Root/Center/Login"), or, where no root starts
    // the path, the first active object whose path ends with it.
    public static GameObject Find(string path)
    {
        string[] names = path.Trim('/').Split('/');
        foreach (GameObject root in EngineHost.SceneRoots())
        {
            if (root.activeSelf && root.name == names[0])
            {
                GameObject found = Walk(root.transform, names, 1);
                if (found != null)
                    return found;
            }
        }
        foreach (GameObject root in EngineHost.SceneRoots())
        {
            GameObject found = Search(root.transform, names);
            if (found != null)
                return found;
        }
        return null;
    }

    static GameObject Walk(Transform t, string[] names, int index)
    {
        if (index == names.Length)
            return t.gameObject;
        foreach (Transform child in t)
        {
            if (child.gameObject.activeSelf && child.name == names[index])
            {
                GameObject found = Walk(child, names, index + 1);
                if (found != null)
                    return found;
            }
        }
        return null;
    }

    static GameObject Search(Transform t, string[] names)
    {
        if (!t.gameObject.activeSelf)
            return null;
        if (t.name == names[0])
        {
            GameObject found = Walk(t, names, 1);
            if (found != null)
                return found;
        }
        foreach (Transform child in t)
        {
            GameObject found = Search(child, names);
            if (found != null)
                return found;
        }
        return null;
    }

    // The active hierarchy below path (or the whole scene), a line an object, with each label's text and
    // each input's and toggle's value.
    public static string Tree(string path = null)
    {
        StringBuilder sb = new StringBuilder();
        if (string.IsNullOrEmpty(path))
        {
            foreach (GameObject root in EngineHost.SceneRoots())
            {
                if (root.activeSelf)
                    Print(root.transform, 0, sb);
            }
        }
        else
        {
            GameObject go = Find(path);
            if (go == null)
                return "no active object at " + path + "\n";
            Print(go.transform, 0, sb);
        }
        return sb.ToString();
    }

    static void Print(Transform t, int depth, StringBuilder sb)
    {
        sb.Append(' ', depth * 2).Append(t.name);
        foreach (Component c in t.gameObject.GetComponents<Component>())
        {
            if (c is UILabel label && !string.IsNullOrEmpty(label.text))
                sb.Append("  label=\"").Append(label.text.Replace("\n", "\\n")).Append('"');
            else if (c is UIInput input)
                sb.Append("  input=\"").Append(input.value).Append('"');
            else if (c is UIToggle toggle)
                sb.Append("  toggle=").Append(toggle.value ? "on" : "off");
        }
        sb.Append('\n');
        foreach (Transform child in t)
        {
            if (child.gameObject.activeSelf)
                Print(child, depth + 1, sb);
        }
    }

    public static bool Click(string path)
    {
        GameObject go = Find(path);
        if (go == null)
            return false;
        UICamera.Notify(go, "OnClick", null);
        Wait(0.2f);
        return true;
    }

    public static bool Type(string path, string text)
    {
        GameObject go = Find(path);
        UIInput input = go == null ? null : go.GetComponent<UIInput>();
        if (input == null)
            return false;
        input.value = text;
        Wait(0.1f);
        return true;
    }

    public static void Key(KeyCode key)
    {
        EngineHost.PressKey(key);
        Wait(0.1f);
    }
}
