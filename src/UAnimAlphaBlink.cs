/*
 * Like UAnimAlpha, but the fade bounces between startAlpha and endAlpha forever. Only Stop or
 * another Play ends it, and Stop leaves the alpha wherever it was.
 */
using DG.Tweening;

public class UAnimAlphaBlink : UAnimBase
{
    public float startAlpha;
    public float endAlpha = 1.0f;
    public Ease ease = Ease.Linear;
    public AnimatedAlpha target;
    public bool startWithActive = true;
    Tween mTwn;

    public override void Play()
    {
        KillTwn();
        if (totalDelay > 0.0f)
        {
            mTwn = DOVirtual.DelayedCall(totalDelay, PlayAnimation, true).SetUpdate(true);
        }
        else
        {
            PlayAnimation();
        }
    }
    void PlayAnimation()
    {
        if (startWithActive == true && target.gameObject.activeSelf == false)
        {
            target.gameObject.SetActive(true);
        }

        OnChangedAlpha(startAlpha);

        // -1 loops forever, and Yoyo makes each loop run back the other way, so one full swing
        // takes 2 × easeTime.
        mTwn = DOVirtual.Float(startAlpha, endAlpha, easeTime, OnChangedAlpha).SetUpdate(true).SetEase(ease).SetLoops(-1, LoopType.Yoyo);
    }

    void OnChangedAlpha(float v)
    {
        target.alpha = v;
    }

    public override void Stop()
    {
        KillTwn();
    }

    void KillTwn()
    {
        PUtil.KillTween(ref mTwn);
    }
}
