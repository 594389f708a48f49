// Stand-in for Unity's engine (UnityEngine): log messages to the console and to the callbacks registered with Application.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message, LogType.Log, null);
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning, null);
        }

        public static void LogWarning(object message, Object context)
        {
            // The context object is ignored here; Unity uses it to select that object in the
            // editor.
            Write(message, LogType.Warning, null);
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error, null);
        }

        public static void LogException(Exception exception)
        {
            Write(exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace);
        }

        static void Write(object message, LogType type, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            string prefix = type == LogType.Log ? "" : type + ": ";
            if (type == LogType.Log)
                Console.Out.WriteLine(text);
            else
                Console.Error.WriteLine(prefix + text + (stackTrace == null ? "" : Environment.NewLine + stackTrace));
            Application.Report(text, stackTrace ?? string.Empty, type);
        }
    }

    public enum LogType
    {
        Error = 0,
        Warning = 2,
        Log = 3,
        Exception = 4
    }
}
