// Stand-in for the engine (UnityEngine.Debug): writes to Console.Error only when ENGINE_LOG=1.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool developerConsoleVisible { get; set; }
        public static bool isDebugBuild { get { return false; } }
        public static void Log(object message) { Runtime.Log("Log", message); }
        public static void LogError(object message) { Runtime.Log("Error", message); }
        public static void LogError(object message, Object context) { Runtime.Log("Error", message); }
    }
}
