using UnityEngine;

/// <summary>
/// 체력 타이머 : 놀이 중에는 정해진 간격마다 체력이 줄어든다. 체력이 다 떨어지면 시간 초과.
/// 미니게임 동안은 Pause, 끝나면 In_Stop.
/// </summary>
public class HeartTimer : MonoBehaviour
{
    FSM mFsm = new FSM();

    PlayManager mManager;
    float mInterval = 1f;
    float mDamage = 1f;
    float mTime;

    internal void Initlize(PlayManager _manager, float _interval, float _damage)
    {
        mManager = _manager;
        mInterval = Mathf.Max(0.01f, _interval);
        mDamage = _damage;
        mTime = 0;
    }

    internal void In_Play()
    {
        if (mFsm.currentState == State.NULL || mFsm.currentState == State.WAITING)
        {
            mFsm.ChangeState(State.PLAY);
        }
    }

    public void Pause()
    {
        if (mFsm.currentState == State.PLAY)
        {
            mFsm.ChangeState(State.WAITING);
        }
    }

    public void Resume()
    {
        if (mFsm.currentState == State.WAITING)
        {
            mFsm.ChangeState(State.PLAY);
        }
    }

    /// <summary>
    /// 완전히 멈춤 (다시 시작하지 않는다)
    /// </summary>
    public void In_Stop()
    {
        mFsm.ChangeState(State.STOP);
    }

    void Update()
    {
        if (mFsm.currentState != State.PLAY)
        {
            return;
        }

        mTime += Time.deltaTime;
        while (mTime >= mInterval && mFsm.currentState == State.PLAY)
        {
            mTime -= mInterval;
            mManager.OnHeartTimer(mDamage);
        }
    }
}
