// Stand-in for DOTween's settings extensions (DG.Tweening.TweenSettingsExtensions): SetEase, SetUpdate,
// SetRelative, SetLoops, OnComplete and the Sequence builders (Append, Insert, AppendInterval, AppendCallback,
// InsertCallback). Like DOTween, a tween put in a sequence stops running on its own: the sequence drives it.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.easeType = ease;
            return t;
        }

        // true: runs on unscaled time (ignores Time.timeScale)
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null) t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        // the end value is taken as an offset from the start value
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            if (t != null && !t.startupDone) t.isRelative = isRelative;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && !t.startupDone) { t.loops = loops; t.loopType = loopType; }
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            return s.Insert(s.duration, t);
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            if (s == null || t == null || !s.active || !t.active || t.sequenceParent != null) return s;
            t.sequenceParent = s;
            s.Add(atPosition, t, null);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s != null && s.active) s.duration += interval;
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            return s.InsertCallback(s.duration, callback);
        }

        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            if (s != null && s.active && callback != null) s.Add(atPosition, null, callback);
            return s;
        }
    }
}
