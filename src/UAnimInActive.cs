/*
 * Deactivates target once the chained totalDelay has passed. Stop cancels a pending deactivation.
 */
using DG.Tweening;
using UnityEngine;

public class UAnimInActive : UAnimBase
{
    public GameObject target;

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
        target.SetActive(false);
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
