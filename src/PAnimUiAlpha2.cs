/*
 * Fades an AnimatedAlpha target to endAlpha after an optional delay, with startValueApplyType
 * choosing when it first snaps to startAlpha. Play drops any earlier tween and reaches
 * PlayAnimation directly or through a DOTween delayed call, and both run in unscaled time. m_used
 * remembers that the Once snap has been done. A zero easeTime skips the snap and sets endAlpha at
 * once.
 */
using DG.Tweening;
using UnityEngine;

public class PAnimUiAlpha2 : PAnim
{
    public float easeTime = 0.5f;
    public Ease ease = Ease.Linear;
    public eStartValueApplyType startValueApplyType = eStartValueApplyType.Once;
    public float delay;

    public float startAlpha;
    public float endAlpha = 1;

    bool m_used = false;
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

            // Loop snaps on every tweened play. Once snaps only on the first, so later plays fade
            // from the current alpha. Any other value never snaps.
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

            // Reads target.alpha after the optional snap, so the fade starts at startAlpha
            // whenever a snap happened.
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
