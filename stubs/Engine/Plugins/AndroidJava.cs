// Stand-in for the engine's Android Java bridge (UnityEngine.AndroidJavaObject / AndroidJavaClass).
// There is no Java here: calls do nothing and answer default(T) (0, false, null). A field read of an object
// type (GetStatic/Get, e.g. UnityPlayer.currentActivity) gives an inert object, so code that reads a field
// and then calls methods on it sees "nothing found" (null) rather than a crash.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public string className { get; private set; }

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public T GetStatic<T>(string fieldName) { return FieldValue<T>(fieldName); }

        static T FieldValue<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(fieldName);
            return default(T);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
