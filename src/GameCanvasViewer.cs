/*
 * Shows the stage-clear screen for playTime real seconds, then calls Play's callback once; Skip
 * ends it early, and Stop hides it without calling back. Entering PLAY registers StopAllCoroutines
 * as the out action, so leaving PLAY through Finish or Stop cancels the pending timer.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 스테이지 성공 뒤의 끝 장면 (STAGE CLEAR). 터치로 건너뛸 수 있다 (UiTouchToSkip → Skip).
/// </summary>
public class GameCanvasViewer : MonoBehaviour
{
    public static GameCanvasViewer ins { get; private set; }

    public Transform body;
    public UILabel lbTitle;
    public float playTime = 3f;

    FSM mFsm = new FSM();
    Action mOnFinish;

    void Awake()
    {
        ins = this;
        body.gameObject.SetActive(true);
        // Starts hidden until Play activates it.
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void Play(Action _onFinish)
    {
        if (mFsm.currentState == State.PLAY)
        {
            return;
        }
        mFsm.ChangeState(State.PLAY, StopAllCoroutines);

        mOnFinish = _onFinish;

        gameObject.SetActive(true);
        // STAGE CLEAR
        lbTitle.text = Chart_Lng.Get(300);

        UiTouchToSkip.ins.In_BringIn();

        StartCoroutine(Co_Play());
    }

    IEnumerator Co_Play()
    {
        // The wait is unscaled, so the timer still runs when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(playTime);
        Finish();
    }

    public void Skip()
    {
        if (mFsm.currentState == State.PLAY)
        {
            Finish();
        }
    }

    void Finish()
    {
        mFsm.ChangeState(State.SUCCESS, null);

        // The field is cleared before the callback runs, so the callback fires only once, even if
        // it starts another Play.
        var onFinish = mOnFinish;
        mOnFinish = null;
        if (onFinish != null)
        {
            onFinish();
        }
    }

    public void Stop()
    {
        if (mFsm.currentState == State.STOP)
        {
            return;
        }
        mFsm.ChangeState(State.STOP);
        mOnFinish = null;
        gameObject.SetActive(false);
    }
}
