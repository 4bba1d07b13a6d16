/*
 * Turns a target Transform's local rotation to endRotation degrees about Z, either at once or by
 * an eased tween, after an optional delay. Play drops any earlier tween, then reaches
 * PlayAnimation directly or through a DOTween delayed call. PlayAnimation captures the start
 * rotation and drives a 0 to 1 value into OnChagedRotation. SetUpdate(true) makes both the delay
 * and the tween ignore Time.timeScale.
 */
using DG.Tweening;
using UnityEngine;

public class PAnimLocalRotation : PAnim
{
    public float easeTime = 0.5f;
    public Ease ease = Ease.OutQuad;
    public float delay;
    public float endRotation;

    public Transform target;

    Quaternion mStartQ;
    Quaternion mEndQ;
    Tween mTwn;

    public override float totalTime
    {
        get
        {
            return delay + easeTime;
        }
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
        if (easeTime > 0)
        {

            mStartQ = target.localRotation;
            // X and Y are zero here, so any tilt in the start rotation is blended out over the
            // tween.
            mEndQ = Quaternion.Euler(0, 0, endRotation);
            mTwn = DOVirtual.Float(0, 1, easeTime, OnChagedRotation).SetUpdate(true).SetEase(ease);
        }
        else
        {
            target.localRotation = Quaternion.Euler(0, 0, endRotation);
        }
    }



    public override void FillTargetByCommonTarget()
    {
        PAnim_CommonTarget common = GetComponent<PAnim_CommonTarget>();
        if (common != null)
        {
            this.target = common.target.transform;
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


    /// <summary>
    /// Blends the captured start toward the end by tween progress. For example, with a start of
    /// identity and endRotation 90, progress 0.5 gives about 45 degrees.
    /// </summary>
    void OnChagedRotation(float _r)
    {
        target.localRotation = Quaternion.Lerp(mStartQ, mEndQ, _r);
    }

    public override void Stop()
    {
        KillTwn();
    }

    void OnDisable()
    {
        Stop();
    }

    private void KillTwn()
    {
        PUtil.KillTween(ref mTwn);
    }

}
