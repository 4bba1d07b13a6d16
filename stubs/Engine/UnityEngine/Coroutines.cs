// Stand-in for the engine: the coroutine scheduler and Invoke timers run by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object wait;          // what it waits on
        internal int resumeFrame;      // for null / WaitForEndOfFrame / unknown yields
        internal float resumeAt;       // for WaitForSeconds (scaled time)
        internal bool endOfFrame;
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();
        static bool inEndPhase;

        class Invocation { public MonoBehaviour owner; public string method; public float at; public float repeat; }
        static readonly List<Invocation> invokes = new List<Invocation>();

        internal static void Clear() { running.Clear(); invokes.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy || owner.destroyed)
            {
                Runtime.Log("Error", "Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine, methodName = methodName };
            co.stack.Push(routine);
            running.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(Coroutine co)
        {
            if (co == null) return;
            co.done = true;
            running.Remove(co);
        }
        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in running.Where(c => c.owner == (object)owner && c.root == routine).ToList()) Stop(co);
        }
        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (var co in running.Where(c => c.owner == (object)owner && c.methodName == methodName).ToList()) Stop(co);
        }
        internal static void StopAll(MonoBehaviour owner)
        {
            for (int i = running.Count - 1; i >= 0; i--)
                if (ReferenceEquals(running[i].owner, owner)) { running[i].done = true; running.RemoveAt(i); }
        }

        // runs the coroutine until its next wait
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0) { Stop(co); return; }
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { EngineHost.ReportError(e); Stop(co); return; }
                if (co.done) return;
                if (!moved) { co.stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y;
                co.endOfFrame = false;
                if (y is WaitForSeconds ws) co.resumeAt = Time.time + ws.seconds;
                else if (y is WaitForEndOfFrame) { co.endOfFrame = true; co.resumeFrame = inEndPhase ? Time.frameCount + 1 : Time.frameCount; }
                co.resumeFrame = y is WaitForEndOfFrame ? co.resumeFrame : Time.frameCount + 1;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            if (Time.frameCount < co.resumeFrame) return false;
            switch (co.wait)
            {
                case WaitForSeconds ws: return Time.time >= co.resumeAt;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                // WaitForFixedUpdate falls through to this case, so it resumes on the next frame
                // like a null yield; Unity resumes it after the next FixedUpdate step.
                default: return true;
            }
        }

        internal static void Run(bool endOfFrame)
        {
            inEndPhase = endOfFrame;
            foreach (var co in running.ToArray())
            {
                if (co.done || co.endOfFrame != endOfFrame) continue;
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { Stop(co); continue; }
                if (Ready(co)) Advance(co);
            }
            inEndPhase = false;
        }

        // ---- Invoke ----
        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        }
        internal static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.owner == null) { invokes.Remove(inv); continue; }
                if (Time.time < inv.at) continue;
                if (inv.repeat > 0f) inv.at += inv.repeat; else invokes.Remove(inv);
                if (inv.owner.isActiveAndEnabled || inv.repeat <= 0f) Messages.Call(inv.owner, inv.method);
            }
        }
    }

    // ---- yield instructions ----
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0f) until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < until) return true;
                until = -1f;
                return false;
            }
        }
        public override void Reset() { until = -1f; }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        public bool isDone { get { return done; } }
        /// <summary>
        /// Progress only jumps from 0 to 1 when Complete runs, while Unity reports intermediate
        /// values during loading.
        /// </summary>
        public virtual float progress { get { return done ? 1f : 0f; } }
        /// <summary>
        /// A handler added after Complete has run is never called here; Unity calls such a late
        /// handler straight away.
        /// </summary>
        public event Action<AsyncOperation> completed;
        internal void Complete() { done = true; completed?.Invoke(this); }
    }
}
