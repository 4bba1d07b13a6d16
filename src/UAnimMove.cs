/*
 * Snaps target to startPos and moves it to endPos in local space over easeTime, in unscaled time,
 * after the chained totalDelay.
 */
using DG.Tweening;
using UnityEngine;

public class UAnimMove : UAnimBase
{
    public Ease ease = Ease.OutExpo;
    public Vector3 startPos;
    public Vector3 endPos;
    public Transform target;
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

        // The snap happens after the delay, so the target keeps its old position while waiting.
        target.localPosition = startPos;
        mTwn = target.DOLocalMove(endPos, easeTime, false).SetUpdate(true).SetRelative(false).SetEase(ease);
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
