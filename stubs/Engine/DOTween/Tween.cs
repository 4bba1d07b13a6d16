// Stand-in for DOTween (DG.Tweening.Tween, Tweener, Sequence): tweens that run on the engine stand-in's frames.
// A tween plays from the frame it is made: the hidden runner (DOTweenRunner) advances it each Update by
// Time.deltaTime, or by Time.unscaledDeltaTime after SetUpdate(true). It applies its eased value, calls
// OnComplete at the end and is then killed (auto-kill); SetLoops makes it start over (Restart) or run back (Yoyo)
// that many times, or endlessly for -1, before it completes. A tween whose target object is destroyed is killed.
// Exceptions inside a tween are reported to the engine host; a tween whose setter throws is killed (DOTween's
// safe mode does the same).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal object target;
        internal bool active = true;          // false once killed
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool isIndependentUpdate;
        internal bool autoKill = true;
        internal bool isRelative;
        internal Ease easeType;
        internal float duration;
        internal float position;              // 0..duration
        internal bool startupDone;
        internal Sequence sequenceParent;     // set while nested in a sequence (the sequence drives it)
        internal TweenCallback onComplete;
        internal int loops = 1;               // -1: endless
        internal LoopType loopType;
        internal int completedLoops;
        internal bool backwards;              // a Yoyo loop running back

        internal Tween() { }

        internal bool TargetDestroyed
        {
            get { var o = target as UnityEngine.Object; return !ReferenceEquals(o, null) && o == null; }
        }

        internal virtual void DoStartup() { }
        // moves to pos (0..duration) and applies; false if the tween must be killed
        internal abstract bool GotoPos(float pos);

        // one frame of a top-level tween
        internal void Step(float dt)
        {
            if (!active || !isPlaying || isComplete) return;
            if (TargetDestroyed) { DOTween.DoKill(this); return; }
            if (!startupDone)
            {
                startupDone = true;
                if (!Safe(DoStartup)) { DOTween.DoKill(this); return; }
            }
            float to = Math.Min(position + dt, duration);
            if (!GotoPos(to)) { DOTween.DoKill(this); return; }
            if (!active || position < duration) return;
            if (loops >= 0 && ++completedLoops >= loops) { DoComplete(); return; }
            position = 0f;
            if (loopType == LoopType.Yoyo) backwards = !backwards;
        }

        internal void DoComplete()
        {
            if (!active || isComplete) return;
            isComplete = true;
            isPlaying = false;
            Callback(onComplete);
            if (autoKill && sequenceParent == null) DOTween.DoKill(this);
        }

        // jumps to the end (DOTween's Complete): applies the end value and calls OnComplete
        internal void CompleteNow()
        {
            if (!active || isComplete) return;
            if (!startupDone) { startupDone = true; if (!Safe(DoStartup)) { DOTween.DoKill(this); return; } }
            if (!GotoPos(duration)) { DOTween.DoKill(this); return; }
            DoComplete();
        }

        internal static bool Safe(Action a)
        {
            try { a(); return true; }
            catch (Exception e) { EngineHost.ReportError(e); return false; }
        }
        internal static void Callback(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { EngineHost.ReportError(e); }
        }
    }

    public class Tweener : Tween
    {
        internal Action onStartup;        // reads the start value from the target
        internal Action<float> onApply;   // applies the eased progress (0..1, may overshoot)

        internal Tweener(object target, float duration, Action onStartup, Action<float> onApply)
        {
            this.target = target;
            this.duration = Math.Max(0f, duration);
            this.onStartup = onStartup;
            this.onApply = onApply;
            easeType = DOTween.defaultEaseType;
        }

        internal override void DoStartup() { if (onStartup != null) onStartup(); }

        internal override bool GotoPos(float pos)
        {
            position = pos;
            if (onApply == null) return true;
            float t = duration <= 0f ? 1f : pos / duration;
            if (backwards) t = 1f - t;
            float e = EaseCurves.Evaluate(easeType, t);
            return Safe(() => onApply(e));
        }
    }

    public sealed class Sequence : Tween
    {
        internal sealed class Item
        {
            internal float at;
            internal Tween tween;
            internal TweenCallback callback;
            internal bool fired;
        }

        internal readonly List<Item> items = new List<Item>();

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        internal void Add(float at, Tween t, TweenCallback cb)
        {
            var item = new Item { at = Math.Max(0f, at), tween = t, callback = cb };
            // sorted by start time; equal times keep the order they were added in
            int i = items.Count;
            while (i > 0 && items[i - 1].at > item.at) i--;
            items.Insert(i, item);
            float end = item.at + (t != null ? t.duration : 0f);
            if (end > duration) duration = end;
        }

        internal override bool GotoPos(float pos)
        {
            position = pos;
            foreach (var item in items.ToArray())
            {
                if (!active) return true;
                if (pos < item.at && !(pos >= duration)) continue;
                if (item.callback != null)
                {
                    if (!item.fired) { item.fired = true; Callback(item.callback); }
                    continue;
                }
                Tween t = item.tween;
                if (!t.active || t.isComplete) continue;
                if (t.TargetDestroyed) { DOTween.DoKill(t); continue; }
                if (!t.startupDone)
                {
                    t.startupDone = true;
                    if (!Safe(t.DoStartup)) { DOTween.DoKill(t); continue; }
                }
                float local = Math.Min(Math.Max(pos - item.at, 0f), t.duration);
                if (!t.GotoPos(local)) { DOTween.DoKill(t); continue; }
                if (local >= t.duration) t.DoComplete();
            }
            return true;
        }

        internal void KillNested()
        {
            foreach (var item in items)
                if (item.tween != null && item.tween.active) DOTween.DoKill(item.tween);
        }
    }
}
