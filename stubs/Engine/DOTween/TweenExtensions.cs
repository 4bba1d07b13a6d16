// Stand-in for DOTween's control extensions (DG.Tweening.TweenExtensions). As in DOTween they are safe to
// call on a null or already killed tween.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        // complete: jump to the end first (end values applied, OnComplete called)
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete) t.CompleteNow();
            DOTween.DoKill(t);
        }

        public static void Complete(this Tween t)
        {
            if (t == null || !t.active) return;
            t.CompleteNow();
        }


    }
}
