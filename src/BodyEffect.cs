/*
 * Grows the runner to bigScale while its dash gauge is full and shrinks it back to 1 otherwise,
 * tweening over 0.3 seconds. In_Initlize subscribes to the player info's onDashChanged. Both
 * In_Initlize and OnDestroy first unsubscribe from the previous info, so reinitializing does not
 * stack handlers.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 달리는애의 몸 효과 : 대시가 가득 차면 (피버) 몸이 커지고, 아니면 보통 크기.
/// </summary>
public class BodyEffect : MonoBehaviour
{
    FSM mFsm = new FSM();
    Runner mRunner;
    GamePlayerInfo mInfo;
    Tweener mTwn;

    public float bigScale = 1.3f;

    public void In_Initlize(Runner _runner)
    {
        RevEvent();

        mRunner = _runner;
        mInfo = _runner.playerInfo;

        mInfo.onDashChanged += OnDashChanged;

        In_Normal();
    }

    void RevEvent()
    {
        if (mInfo != null)
        {
            mInfo.onDashChanged -= OnDashChanged;
            mInfo = null;
        }
    }

    void OnDestroy()
    {
        RevEvent();
        PUtil.KillTween(ref mTwn);
    }

    void OnDashChanged(GamePlayerInfo _info)
    {
        if (_info.isMaxDash)
        {
            In_Big();
        }
        else
        {
            In_Normal();
        }
    }

    void In_Big()
    {
        // A repeated full-dash event does not restart the tween that is already running.
        if (mFsm.currentState == State.BODY_EFFECT_BIG)
        {
            return;
        }
        mFsm.ChangeState(State.BODY_EFFECT_BIG);
        ScaleTo(bigScale);
    }

    void In_Normal()
    {
        if (mFsm.currentState == State.BODY_EFFECT_NORMAL)
        {
            return;
        }
        mFsm.ChangeState(State.BODY_EFFECT_NORMAL);
        ScaleTo(1f);
    }

    void ScaleTo(float _scale)
    {
        PUtil.KillTween(ref mTwn);
        // z stays 1 while only x and y scale. Killing the old tween first stops two scale tweens
        // fighting.
        mTwn = mRunner.transform.DOScale(new Vector3(_scale, _scale, 1f), 0.3f);
    }
}
