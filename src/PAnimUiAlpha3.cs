/*
 * Fades an AnimatedAlpha target from startAlpha to endAlpha after an optional delay, snapping to
 * startAlpha on every tweened play. Play drops any earlier tween and reaches PlayAnimation
 * directly or through a DOTween delayed call, and both use unscaled time. A zero easeTime sets
 * endAlpha with no tween.
 */
using DG.Tweening;
using UnityEngine;

public class PAnimUiAlpha3 : PAnim
{
    public float easeTime = 0.5f;
    public Ease ease = Ease.Linear;
    public float delay;

    public float startAlpha;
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
        // This is an exact float compare, so only a true zero skips the tween.
        if (easeTime == 0)
        {
            OnChangedAlpha(endAlpha);
        }
        else
        {
            KillTwn();
            OnChangedAlpha(startAlpha);
            // Starts from target.alpha read just after the snap, so every replay fades over the
            // same range. For example, with startAlpha 0, endAlpha 1 and easeTime 0.5, alpha
            // climbs from 0 to 1 in half a second.
            mTwn = DOVirtual.Float(target.alpha, endAlpha, easeTime, OnChangedAlpha).SetUpdate(true).SetEase(ease);
        }
    }




    public override void FillTargetByCommonTarget()
    {
        PAnim_CommonTarget common = GetComponent<PAnim_CommonTarget>();
        if (common != null)
        {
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
