// Stand-in for Unity's UnityEngine.Debug: one line per message on Console.Out ("[log] ...",
// "[warn] ...", "[error] ..."), silent while Host.Quiet is set.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string kind, object message)
        {
            if (!Host.Quiet) Console.Out.WriteLine(kind + (message == null ? "Null" : message.ToString()));
        }

        public static void Log(object message) { Write("[log] ", message); }
        public static void LogWarning(object message) { Write("[warn] ", message); }
        public static void LogError(object message) { Write("[error] ", message); }
        public static void LogError(object message, Object context) { Write("[error] ", message); }
    }
}
