/*
 * Fades an AnimatedAlpha target from its current alpha to endAlpha with an eased tween after an
 * optional delay, both in unscaled time. Play drops any earlier tween and reaches PlayAnimation
 * directly or through a DOTween delayed call. There is no start value: each play eases from
 * wherever alpha is, and a zero easeTime sets endAlpha at once.
 */
using DG.Tweening;
using UnityEngine;

public class PAnimUiAlpha : PAnim
{
    public float easeTime = 0.5f;
    public Ease ease = Ease.Linear;
    public float delay;
    public float endAlpha = 1;
    public AnimatedAlpha target;

    Tween mTwn;

    public override float totalTime
    {
        get
        {
            return delay + easeTime;
        }
    }

    void OnDisable()
    {
        Stop();
    }

    public override void Play()
    {
        KillTwn();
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
        if (easeTime == 0)
        {
            OnChangedAlpha(endAlpha);
        }
        else
        {
            KillTwn();

            // target.alpha is read when the tween starts, after any delay, so a change made during
            // the delay becomes the start point.
            mTwn = DOVirtual.Float(target.alpha, endAlpha, easeTime, OnChangedAlpha).SetUpdate(true).SetEase(ease);
        }
    }




    public override void FillTargetByCommonTarget()
    {
        PAnim_CommonTarget common = GetComponent<PAnim_CommonTarget>();
        if (common != null)
        {
            // GetComponent returns null when the common target has no AnimatedAlpha, which leaves
            // target null.
            target = common.target.GetComponent<AnimatedAlpha>();
        }
    }
    public override void FillDelayByCommonTarget()
    {
        PAnim_CommonTarget common = GetComponent<PAnim_CommonTarget>();
        if (common != null)
        {
            delay = common.delay;
        }
    }

    void OnChangedAlpha(float v)
    {
        target.alpha = v;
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
