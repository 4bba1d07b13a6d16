// Stand-in for DOTween (DG.Tweening.DOVirtual): a tweened float handed to a callback, and a delayed call.
using UnityEngine;

namespace DG.Tweening
{
    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            var t = new Tweener(null, duration, null, e => { if (onVirtualUpdate != null) onVirtualUpdate(Mathf.LerpUnclamped(from, to, e)); });
            DOTween.Add(t);
            return t;
        }

        // as in DOTween: a sequence of one interval and the callback, on unscaled time unless told otherwise
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence s = DOTween.Sequence();
            s.AppendInterval(delay).AppendCallback(callback);
            s.isIndependentUpdate = ignoreTimeScale;
            return s;
        }
    }
}
