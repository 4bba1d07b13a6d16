// Stand-in for the engine (UnityEngine.MonoBehaviour): coroutines and Invoke on the stand-in's frame driver.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Lacks StopCoroutine and Invoke, which Unity's MonoBehaviour has.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var r = Messages.Call(this, methodName, value) as IEnumerator;
            return r == null ? null : Coroutines.Start(this, r, methodName);
        }
        public void StopAllCoroutines() { Coroutines.StopAll(this); }


    }
}
