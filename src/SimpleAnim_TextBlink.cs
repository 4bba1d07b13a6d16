/*
 * Blinks an AnimatedAlpha between 0 and 1 forever and can fade it out with a callback, in unscaled
 * time. An FSM state guards each entry point, so repeated calls in the same state do nothing. Both
 * tweens share mTwn, so starting one kills the other.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class SimpleAnim_TextBlink : MonoBehaviour
{
    FSM mFsm = new FSM();
    Tweener mTwn;
    public AnimatedAlpha animAlpha;

    Action mOnFinish;

    internal void Blink()
    {
        if (mFsm.currentState != State.PLAY)
        {
            // Resets alpha to 0 so each blink starts from dark.
            mFsm.ChangeState(State.PLAY, null);

            PUtil.KillTween(ref mTwn);

            OnChangedAlpha(0.0f);

            PlayAnimation();
        }
    }

    void PlayAnimation()
    {
        // Each half lasts 1 s and starts the other on completion, so the loop runs until the tween
        // is killed.
        mTwn = DOVirtual.Float(0.0f, 1.0f, 1f, OnChangedAlpha).SetUpdate(true).OnComplete(PlayAnimation_02).SetEase(Ease.Linear);
    }

    void PlayAnimation_02()
    {
        mTwn = DOVirtual.Float(1.0f, 0.0f, 1f, OnChangedAlpha).SetUpdate(true).OnComplete(PlayAnimation).SetEase(Ease.Linear);
    }

    void OnChangedAlpha(float _alpha)
    {
        animAlpha.alpha = _alpha;
    }

    void OnDisable()
    {
        // Sets a state that is neither PLAY nor STOP, so Blink or StopFadeOut work again after
        // re-enabling. Killing the tween here means a pending fade-out callback never runs.
        mFsm.ChangeState(State.NULL);
        StopTween();
    }

    internal void StopTween()
    {
        PUtil.KillTween(ref mTwn);
    }

    internal void StopFadeOut(Action _onFinish)
    {
        if (mFsm.currentState != State.STOP)
        {
            mFsm.ChangeState(State.STOP, null);
            mOnFinish = _onFinish;

            StopTween();

            // Fades from the current alpha, whatever point the blink reached, to 0 in 0.3 s.
            mTwn = DOVirtual.Float(animAlpha.alpha, 0.0f, 0.3f, OnChangedAlpha).SetUpdate(true).OnComplete(StopFadeOut_Finish).SetEase(Ease.Linear);
        }

    }

    void StopFadeOut_Finish()
    {
        if (mOnFinish != null)
        {
            mOnFinish();
        }
    }
}
