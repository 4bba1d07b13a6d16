/*
 * Brings this object into PUiSuperBlind.ins for blindTime seconds of unscaled time, then dismisses
 * it. mActiveBlind keeps BringIn and DissMiss paired. Replaying while shown restarts the timer
 * without a second BringIn. Stop, OnDisable and the timer each dismiss at most once.
 */
using DG.Tweening;
using UnityEngine;

public class PAnimUiBlind : PAnim
{

    public float blindTime;
    bool mActiveBlind = false;
    Tween mTwn;

    public override void Play()
    {
        // A zero blindTime returns before KillTwn, so a timer that is already running is left
        // alone.
        if (blindTime == 0)
        {
            return;
        }

        KillTwn();

        ShowBlind();
        mTwn = DOVirtual.DelayedCall(blindTime, OnFinish).SetUpdate(true);

    }

    void ShowBlind()
    {
        if (mActiveBlind == false)
        {
            mActiveBlind = true;
            PUiSuperBlind.ins.BringIn(gameObject);
        }
    }

    public override void FillTargetByCommonTarget()
    {
    }
    public override void FillDelayByCommonTarget()
    {
    }

    void OnDisable()
    {
        Stop();
    }

    public override void Stop()
    {
        KillTwn();
        HideBlind();
    }

    void HideBlind()
    {
        if (mActiveBlind == true)
        {
            mActiveBlind = false;
            PUiSuperBlind.ins.DissMiss(gameObject);
        }
    }

    void OnFinish()
    {
        HideBlind();
    }

    /// <summary>
    /// override
    /// </summary>
    public override float totalTime
    {
        get
        {
            return blindTime;
        }
    }

    private void KillTwn()
    {
        PUtil.KillTween(ref mTwn);
    }






}
