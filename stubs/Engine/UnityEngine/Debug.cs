// Stand-in for the engine (UnityEngine.Debug): writes to Console.Error only when ENGINE_LOG=1.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool developerConsoleVisible { get; set; }
        public static bool isDebugBuild { get { return false; } }
        public static void Log(object message) { Runtime.Log("Log", message); }
        public static void Log(object message, Object context) { Runtime.Log("Log", message); }
        public static void LogFormat(string format, params object[] args) { Runtime.Log("Log", string.Format(format, args)); }
        public static void LogWarning(object message) { Runtime.Log("Warning", message); }
        public static void LogWarning(object message, Object context) { Runtime.Log("Warning", message); }
        public static void LogWarningFormat(string format, params object[] args) { Runtime.Log("Warning", string.Format(format, args)); }
        public static void LogError(object message) { Runtime.Log("Error", message); }
        public static void LogError(object message, Object context) { Runtime.Log("Error", message); }
        public static void LogErrorFormat(string format, params object[] args) { Runtime.Log("Error", string.Format(format, args)); }
        public static void LogException(Exception exception) { Runtime.Log("Exception", exception); }
        public static void LogException(Exception exception, Object context) { Runtime.Log("Exception", exception); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void Break() { }
        public static void ClearDeveloperConsole() { }
    }
}
