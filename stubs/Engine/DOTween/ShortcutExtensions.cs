// Stand-in for DOTween's shortcut extensions (DG.Tweening.ShortcutExtensions) the game calls on Transform.
// The start value is read when the tween starts (its first frame), as DOTween does.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero, to = endValue;
            Tweener t = null;
            t = new Tweener(target, duration,
                () => { from = target.localPosition; to = t.isRelative ? from + endValue : endValue; },
                e =>
                {
                    Vector3 v = Vector3.LerpUnclamped(from, to, e);
                    if (snapping) v = new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
                    target.localPosition = v;
                });
            DOTween.Add(t);
            return t;
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero, to = endValue;
            Tweener t = null;
            t = new Tweener(target, duration,
                () => { from = target.localScale; to = t.isRelative ? from + endValue : endValue; },
                e => { target.localScale = Vector3.LerpUnclamped(from, to, e); });
            DOTween.Add(t);
            return t;
        }

        // world rotation to the given euler angles; Fast takes the shortest way round each axis
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = Vector3.zero, delta = Vector3.zero;
            Tweener t = null;
            t = new Tweener(target, duration,
                () =>
                {
                    from = target.eulerAngles;
                    // WorldAxisAdd and LocalAxisAdd here only add endValue to the world euler
                    // angles and tween each axis linearly; DOTween instead turns by quaternion
                    // around world or local axes.
                    Vector3 to = t.isRelative || mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd ? from + endValue : endValue;
                    delta = to - from;
                    if (mode == RotateMode.Fast && !t.isRelative)
                        delta = new Vector3(Mathf.DeltaAngle(from.x, to.x), Mathf.DeltaAngle(from.y, to.y), Mathf.DeltaAngle(from.z, to.z));
                },
                e => { target.eulerAngles = from + delta * e; });
            DOTween.Add(t);
            return t;
        }
    }
}
