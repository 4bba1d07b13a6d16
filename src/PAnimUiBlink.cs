/*
 * Pulses an AnimatedAlpha target between startAlpha and endAlpha without end, after an optional
 * delay. PlayAnimation fades to endAlpha and on completion calls PlayAnimation2, which fades back
 * to startAlpha and calls PlayAnimation again. Each leg lasts easeTime in unscaled time, so with
 * easeTime 0.5 a full cycle takes one second. The cycle ends only through Stop or OnDisable.
 */
using DG.Tweening;
using UnityEngine;

public class PAnimUiBlink : PAnim
{
    public float easeTime = 0.5f;
    public Ease ease = Ease.Linear;
    public eStartValueApplyType startValueApplyType = eStartValueApplyType.Once;
    public float delay;
    public float endAlpha = 1;
    public float startAlpha;
    bool m_used = false;
    public AnimatedAlpha target;

    Tween mTwn;

    public override float totalTime
    {
        get
        {
            // Only the delay is reported, because the pulsing never completes and so adds nothing
            // more to a group length.
            return delay;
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
        // With a zero easeTime, alpha is set to endAlpha once and no cycle starts.
        if (easeTime == 0)
        {
            OnChangedAlpha(endAlpha);
        }
        else
        {
            KillTwn();

            // Every cycle re-enters this branch. In Loop mode the snap repeats each time, when
            // alpha is already at startAlpha, while in Once mode m_used is already set.
            if (startValueApplyType == eStartValueApplyType.Loop)
            {
                OnChangedAlpha(startAlpha);
            }
            else if (startValueApplyType == eStartValueApplyType.Once)
            {
                if (m_used == false)
                {
                    m_used = true;
                    OnChangedAlpha(startAlpha);
                }
            }

            mTwn = DOVirtual.Float(target.alpha, endAlpha, easeTime, OnChangedAlpha).SetUpdate(true).SetEase(ease).OnComplete(PlayAnimation2);

        }
    }

    void PlayAnimation2()
    {
        mTwn = DOVirtual.Float(target.alpha, startAlpha, easeTime, OnChangedAlpha).SetUpdate(true).SetEase(ease).OnComplete(PlayAnimation);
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
