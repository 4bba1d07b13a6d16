// Stand-in for the engine's small namespaces: UnityEngine.Analytics, UnityEngine.Assertions, UnityEngine.Rendering, UnityEngine.UI.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class Analytics
    {
        // events are only recorded, for the host to look at
        public static readonly List<string> sentEvents = new List<string>();
        /// <summary>
        /// Both overloads always return Ok and send nothing, while Unity's can report results such
        /// as NotInitialized or AnalyticsDisabled.
        /// </summary>
        public static AnalyticsResult CustomEvent(string customEventName) { sentEvents.Add(customEventName); return AnalyticsResult.Ok; }
        /// <summary>
        /// eventData is ignored: only the event name is kept.
        /// </summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) { sentEvents.Add(customEventName); return AnalyticsResult.Ok; }
    }
}

namespace UnityEngine.Assertions
{
    public class AssertionException : Exception { public AssertionException(string message, string userMessage) : base(message + " " + userMessage) { } }

    // as in the engine, the calls are compiled only with UNITY_ASSERTIONS
    public static class Assert
    {
        public static bool raiseExceptions = false;
        [Conditional("UNITY_ASSERTIONS")] public static void AreEqual<T>(T expected, T actual) { AreEqual(expected, actual, null); }
        [Conditional("UNITY_ASSERTIONS")]
        public static void AreEqual<T>(T expected, T actual, string message)
        {
            if (!EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are not equal. Expected: " + expected + " == " + actual, message);
        }
        [Conditional("UNITY_ASSERTIONS")] public static void IsTrue(bool condition) { if (!condition) Fail("Value was False", null); }
        [Conditional("UNITY_ASSERTIONS")] public static void IsTrue(bool condition, string message) { if (!condition) Fail("Value was False", message); }
        [Conditional("UNITY_ASSERTIONS")] public static void IsNull(object value) { if (value != null) Fail("Value was not Null", null); }
        static void Fail(string message, string userMessage)
        {
            if (raiseExceptions) throw new AssertionException(message, userMessage);
            Debug.LogError(message + " " + userMessage);
        }
    }
}

namespace UnityEngine.Rendering
{
    /// <summary>
    /// Empty in this stub, unlike Unity's SortingGroup, which has sortingLayerName and
    /// sortingOrder.
    /// </summary>
    public class SortingGroup : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    // the game imports UnityEngine.UI but draws its screens with NGUI; only what a caller names lives here
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }
}
