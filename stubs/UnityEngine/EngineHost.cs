// Stand-in for Unity's engine (UnityEngine): the part of the engine that the host program drives (not Unity API): runs frames, resets the engine, points it at the data folder, presses keys, makes placeholder objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly HashSet<Object> s_Dying = new HashSet<Object>();
        static string s_PendingLevel;
        static string s_DataPath;
        static string s_PrefsPath;

        // The folder holding Resources/ and StreamingAssets/. By default the data/ folder beside Game.csproj,
        // searched from the current directory upwards.
        public static string DataPath
        {
            get
            {
                if (s_DataPath == null)
                {
                    for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
                    {
                        if (File.Exists(Path.Combine(d.FullName, "Game.csproj")) && Directory.Exists(Path.Combine(d.FullName, "data")))
                        {
                            s_DataPath = Path.Combine(d.FullName, "data");
                            break;
                        }
                    }
                    if (s_DataPath == null)
                        s_DataPath = Path.Combine(Directory.GetCurrentDirectory(), "data");
                }
                return s_DataPath;
            }
            set { s_DataPath = value == null ? null : Path.GetFullPath(value); }
        }

        // The file that keeps PlayerPrefs from one start to the next; none (null): they are kept in memory only.
        public static string PrefsPath
        {
            get { return s_PrefsPath; }
            set { s_PrefsPath = value == null ? null : Path.GetFullPath(value); }
        }

        // The root objects of the scene, in the order they were made, for the host to walk.
        public static List<GameObject> SceneRoots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in LiveObjects())
            {
                if ((object)go.transform.m_Parent == null && !go.m_IsAsset)
                    roots.Add(go);
            }
            return roots;
        }

        // Called with the level's name when a level loads, after the old scene is gone and before OnLevelWasLoaded
        // is sent: the host makes the loaded scene's objects here.
        public static Action<string> LevelLoaded;

        // Set when the game calls Application.Quit.
        public static bool QuitRequested { get; internal set; }

        // Runs one frame: Start for new scripts, Update, due Invokes, coroutines, LateUpdate, end-of-frame
        // coroutines, then the objects destroyed in the frame and a level load asked for in it.
        public static void Step(float deltaTime)
        {
            Coroutines.s_InFrame = true;
            try
            {
                Time.Advance(deltaTime);
                Input.BeginFrame();
                s_Behaviours.RemoveAll(b => b.m_Destroyed);
                s_Objects.RemoveAll(o => o.m_Destroyed);
                MonoBehaviour[] all = s_Behaviours.ToArray();
                foreach (MonoBehaviour b in all)
                {
                    if (Runs(b) && !b.m_Started)
                    {
                        b.m_Started = true;
                        if (Messages.Call(b, "Start", null) is IEnumerator routine && Runs(b))
                            b.StartCoroutine(routine);
                    }
                }
                foreach (MonoBehaviour b in all)
                {
                    if (Runs(b) && b.m_Started)
                        Messages.Call(b, "Update", null);
                }
                Invokes.Run();
                Coroutines.Resume(false);
                foreach (MonoBehaviour b in all)
                {
                    if (Runs(b) && b.m_Started)
                        Messages.Call(b, "LateUpdate", null);
                }
                Coroutines.s_InEndOfFrame = true;
                Coroutines.Resume(true);
                Coroutines.s_InEndOfFrame = false;
                DestroyDue();
                if (s_PendingLevel != null)
                {
                    string level = s_PendingLevel;
                    s_PendingLevel = null;
                    LoadLevelNow(level);
                    DestroyDue();
                }
            }
            finally
            {
                Input.EndFrame();
                Coroutines.s_InEndOfFrame = false;
                Coroutines.s_InFrame = false;
            }
        }

        // The key is down (GetKeyDown and GetKey) during the next frame.
        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        // A root object in the scene standing in for one that is not shipped (see Transform.Find, GameObject.GetComponent).
        public static GameObject CreatePlaceholder(string name)
        {
            GameObject go = new GameObject(name);
            go.m_Placeholder = true;
            return go;
        }

        // A prefab asset (outside the scene) standing in for one that is not shipped, e.g. for a script's inspector field.
        public static GameObject CreatePlaceholderPrefab(string name)
        {
            return Resources.MakePlaceholderPrefab(name);
        }

        // Destroys every object and forgets all engine state (time, coroutines, invokes, prefs, loaded assets, input,
        // log callbacks); the prefs of a named file are read from it again at their next use.
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed && (object)go.transform.m_Parent == null)
                    DestroyNow(go);
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_PendingDestroy.Clear();
            s_Dying.Clear();
            s_PendingLevel = null;
            QuitRequested = false;
            Coroutines.s_Running.Clear();
            Invokes.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reset();
            Resources.Reset();
            Application.Reset();
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.m_Destroyed && b.m_Enabled && b.m_Awoken && b.m_GameObject.activeInHierarchy;
        }

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static void AddBehaviour(MonoBehaviour b)
        {
            s_Behaviours.Add(b);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed)
                    yield return go;
            }
        }

        internal static IEnumerable<Object> SceneObjectsOfType(Type type)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    yield return go;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c))
                        yield return c;
                }
            }
        }

        internal static Transform MakePlaceholderChild(Transform parent, string name)
        {
            GameObject go = new GameObject(name);
            go.m_Placeholder = true;
            go.layer = parent.gameObject.layer;
            go.transform.AttachTo(parent);
            return go.transform;
        }

        // Calls Awake, OnEnable and OnDisable on the scripts below go whose state no longer matches the hierarchy.
        internal static void RefreshActivation(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            Collect(go.transform, list);
            foreach (GameObject g in list)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c is MonoBehaviour b)
                        Refresh(b);
                }
            }
        }

        static void Collect(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform child in t.m_Children)
                Collect(child, list);
        }

        internal static void RefreshComponent(Component c)
        {
            if (c is MonoBehaviour b)
                Refresh(b);
        }

        static void Refresh(MonoBehaviour b)
        {
            if (b.m_Destroyed || s_Dying.Contains(b))
                return;
            bool active = b.m_GameObject.activeInHierarchy;
            if (active && !b.m_Awoken)
            {
                b.m_Awoken = true;
                Messages.Call(b, "Awake", null);
                if (b.m_Destroyed)
                    return;
                active = b.m_GameObject.activeInHierarchy;
            }
            bool run = active && b.m_Enabled && b.m_Awoken;
            if (run && !b.m_OnEnabled)
            {
                b.m_OnEnabled = true;
                Messages.Call(b, "OnEnable", null);
            }
            else if (!run && b.m_OnEnabled)
            {
                b.m_OnEnabled = false;
                Messages.Call(b, "OnDisable", null);
            }
            if (!active && !b.m_GameObject.activeInHierarchy)
                Coroutines.Stop(b, c => true);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void DestroyDue()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                List<Object> due = new List<Object>();
                foreach (KeyValuePair<Object, float> p in s_PendingDestroy)
                {
                    if (p.Value <= Time.time)
                        due.Add(p.Key);
                }
                if (due.Count == 0)
                    return;
                s_PendingDestroy.RemoveAll(p => p.Value <= Time.time);
                foreach (Object o in due)
                {
                    if (o)
                        DestroyNow(o);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed || s_Dying.Contains(obj))
                return;
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                List<GameObject> list = new List<GameObject>();
                Collect(go.transform, list);
                foreach (GameObject g in list)
                    s_Dying.Add(g);
                foreach (GameObject g in list)
                {
                    foreach (Component c in g.m_Components.ToArray())
                        Retire(c);
                }
                go.transform.AttachTo(null);
                foreach (GameObject g in list)
                {
                    g.m_Destroyed = true;
                    s_Dying.Remove(g);
                }
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (obj is Component comp)
            {
                Retire(comp);
                comp.m_GameObject.m_Components.Remove(comp);
                return;
            }
            obj.m_Destroyed = true;
        }

        // OnDisable and OnDestroy of a component that goes away; it then counts as destroyed.
        static void Retire(Component c)
        {
            if (c.m_Destroyed || s_Dying.Contains(c))
                return;
            s_Dying.Add(c);
            if (c is MonoBehaviour b)
            {
                if (b.m_OnEnabled)
                {
                    b.m_OnEnabled = false;
                    Messages.Call(b, "OnDisable", null);
                }
                if (b.m_Awoken)
                    Messages.Call(b, "OnDestroy", null);
                Coroutines.Stop(b, x => true);
                Invokes.Cancel(b, null);
            }
            c.m_Destroyed = true;
            s_Dying.Remove(c);
        }

        internal static void ScheduleLevel(string level)
        {
            s_PendingLevel = level;
        }

        // Destroys the scene's roots not kept by DontDestroyOnLoad, lets the host make the new scene's objects, then sends OnLevelWasLoaded.
        static void LoadLevelNow(string level)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (!go.m_Destroyed && (object)go.transform.m_Parent == null && !go.m_IsAsset && !go.m_KeepOnLoad)
                    DestroyNow(go);
            }
            int index = Application.SetLoadedLevel(level);
            if (LevelLoaded != null)
                LevelLoaded(level);
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
            {
                if (!b.m_Destroyed && b.m_Awoken && b.m_GameObject.activeInHierarchy)
                    Messages.Send(b, "OnLevelWasLoaded", index);
            }
        }
    }
}
