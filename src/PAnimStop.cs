/*
 * After an optional delay in unscaled time, calls Stop on every PAnim under target, inactive ones
 * included, so it can end animations started by other components. Play drops any pending delayed
 * call before scheduling a new one. With no delay the stop happens at once.
 */
using DG.Tweening;
using UnityEngine;

public class PAnimStop : PAnim
{
    public float delay;

    public GameObject target;

    Tween mTwn;

    /// <summary>
    /// Only the delay counts, since the stop itself is instant.
    /// </summary>
    public override float totalTime
    {
        get
        {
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
            mTwn = DOVirtual.DelayedCall(delay, OnAction).SetUpdate(true);
        }
        else
        {
            OnAction();
        }

    }

    public override void FillTargetByCommonTarget()
    {
        PAnim_CommonTarget common = GetComponent<PAnim_CommonTarget>();
        if (common != null)
        {
            this.target = common.target;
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
    void OnAction()
    {
        // GetComponentsInChildren also includes components on target itself.
        PAnim[] anims = target.GetComponentsInChildren<PAnim>(true);
        foreach (PAnim item in anims)
        {
            item.Stop();
        }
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
