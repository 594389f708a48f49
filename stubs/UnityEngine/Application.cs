// Stand-in for Unity's engine (UnityEngine): the application's paths, platform, level loading, quitting and log callbacks.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static LogCallback s_Registered;
        static readonly List<string> s_Levels = new List<string>();
        static string s_PersistentDataPath;

        public static event LogCallback logMessageReceived;

        // The editor's platform, so the game takes its desktop paths and no mobile SDK calls.
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.WindowsEditor; }
        }

        // On a local network, as a PC is: the game then checks its resources against the resource server.
        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static bool isPlaying
        {
            // Always true here; Unity gives false in the editor outside play mode.
            get { return true; }
        }

        public static int targetFrameRate { get; set; }

        // The data/ folder (see EngineHost.DataPath).
        public static string dataPath
        {
            get { return EngineHost.DataPath.Replace('\\', '/'); }
        }

        public static string streamingAssetsPath
        {
            get { return dataPath + "/StreamingAssets"; }
        }

        // A temporary folder of this process.
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-persistent-" + Environment.ProcessId).Replace('\\', '/');
                    Directory.CreateDirectory(s_PersistentDataPath);
                }
                return s_PersistentDataPath;
            }
        }

        public static string loadedLevelName { get; private set; } = string.Empty;

        // The level is loaded at the end of the frame.
        public static void LoadLevel(string name)
        {
            EngineHost.ScheduleLevel(name);
        }

        internal static int SetLoadedLevel(string name)
        {
            // Level indices follow the order in which levels are first loaded here, not the build
            // settings list that Unity numbers them by.
            int index = s_Levels.IndexOf(name);
            if (index < 0)
            {
                s_Levels.Add(name);
                index = s_Levels.Count - 1;
            }
            loadedLevelName = name;
            return index;
        }

        // Recorded in EngineHost.QuitRequested.
        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            s_Registered = handler;
        }

        internal static void Report(string condition, string stackTrace, LogType type)
        {
            LogCallback registered = s_Registered;
            LogCallback listeners = logMessageReceived;
            try
            {
                if (registered != null)
                    registered(condition, stackTrace, type);
                if (listeners != null)
                    listeners(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Exception in a log callback: " + e);
            }
        }

        internal static void Reset()
        {
            s_Registered = null;
            logMessageReceived = null;
            s_Levels.Clear();
            loadedLevelName = string.Empty;
            targetFrameRate = 0;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }
}
