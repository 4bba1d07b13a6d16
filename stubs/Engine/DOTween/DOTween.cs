// Stand-in for DOTween (DG.Tweening.DOTween): the tween list, Sequence(), KillAll(), SetTweensCapacity().
// Tweens are advanced by a hidden DontDestroyOnLoad object (DOTweenRunner), made with the first tween.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;

        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenRunner runner;

        internal static void Add(Tween t)
        {
            EnsureRunner();
            tweens.Add(t);
        }

        static void EnsureRunner()
        {
            if (runner != null) return;
            var go = new GameObject("[DOTween]");
            go.hideFlags = HideFlags.HideAndDontSave;
            Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<DOTweenRunner>();
        }

        // called by the runner each frame
        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || t.sequenceParent != null) continue;
                t.Step(t.isIndependentUpdate ? unscaledDeltaTime : deltaTime);
            }
            tweens.RemoveAll(t => !t.active || t.sequenceParent != null);
        }

        // the runner went away with the world it was made in (the host reset it): its tweens end with it
        internal static void RunnerDestroyed(DOTweenRunner r)
        {
            if (runner != r) return;
            runner = null;
            foreach (var t in tweens.ToArray()) if (t.active) t.active = false;
            tweens.Clear();
        }

        internal static void DoKill(Tween t)
        {
            if (t == null || !t.active) return;
            t.active = false;
            t.isPlaying = false;
            if (t is Sequence s) s.KillNested();
        }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            Add(s);
            return s;
        }

        public static int KillAll() { return KillAll(false); }
        public static int KillAll(bool complete)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || t.sequenceParent != null) continue;
                if (complete) t.CompleteNow();
                DoKill(t);
                n++;
            }
            return n;
        }

        // DOTween pre-allocates its pools here; the stand-in has none
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity) { }
    }

    // the hidden object that advances the tweens each frame
    internal sealed class DOTweenRunner : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime); }
        void OnDestroy() { DOTween.RunnerDestroyed(this); }
    }
}
