/*
 * Fades an AnimatedAlpha from startAlpha to endAlpha, starting on enable when startWithActive is
 * set. Play snaps to startAlpha at once, then after an optional delay activates the alpha object
 * and tweens in unscaled time. On completion, this object deactivates if endWithInActive is set.
 */
using DG.Tweening;
using UnityEngine;

public class SimpleAnim_Alpha : SimpleAnim
{
    public float startAlpha;
    public float endAlpha = 1;
    public Ease ease = Ease.OutQuad;
    public AnimatedAlpha animAlpha;


    Tween mTwn;

    void OnEnable()
    {
        if (startWithActive)
        {
            Play();
        }
    }

    public override void Play()
    {
        KillTwn();

        // The snap happens before the delay, so the start value shows while waiting.
        OnChangedAlpha(startAlpha);

        if (delay > 0)
        {
            mTwn = DOVirtual.DelayedCall(delay, PlayAnimation).SetUpdate(true);
        }
        else
        {
            PlayAnimation();
        }
    }

    void PlayAnimation()
    {
        if (animAlpha.gameObject.activeSelf == false)
        {
            animAlpha.gameObject.SetActive(true);
        }
        mTwn = DOVirtual.Float(startAlpha, endAlpha, easeTime, OnChangedAlpha).SetUpdate(true).SetEase(ease).OnComplete(OnComplete);
    }
    void OnComplete()
    {
        if(endWithInActive)
        {
            gameObject.SetActive(false);
        }
    }

    void OnChangedAlpha(float v)
    {
        animAlpha.alpha = v;
    }



    public override void Stop()
    {
        KillTwn();
    }

    private void KillTwn()
    {
        PUtil.KillTween(ref mTwn);
    }



}
