using System;
using UnityEngine;

/// <summary>
/// 상태 머신 (컴포넌트)
/// The same as FSM on a GameObject. A new PFSM starts at State.NULL. ChangeState runs the out
/// action given with the previous state, then switches.
/// </summary>
public class PFSM : MonoBehaviour
{
    private State mCurrentState = State.NULL;
    private State mPreState = State.NULL;
    private Action mOnOut;

    public State currentState
    {
        get
        {
            return mCurrentState;
        }
    }

    public State preState
    {
        get
        {
            return mPreState;
        }
    }

    /// <summary>
    /// Gets the PFSM on the object, or adds one.
    /// </summary>
    public static PFSM Get(GameObject _go)
    {
        PFSM fsm = _go.GetComponent<PFSM>();
        if (fsm == null)
        {
            fsm = _go.AddComponent<PFSM>();
        }
        return fsm;
    }

    public void ChangeState(State _next)
    {
        ChangeState(_next, null);
    }

    public void ChangeState(State _next, Action _onOut)
    {
        // 이전 상태의 종료 처리
        Action onOut = mOnOut;
        mOnOut = null;
        if (onOut != null)
        {
            onOut();
        }

        mPreState = mCurrentState;
        mCurrentState = _next;
        mOnOut = _onOut;
    }

    /// <summary>
    /// Runs the current state's out action and leaves it for State.ForceOut.
    /// </summary>
    public void ForceOut()
    {
        ChangeState(State.ForceOut, null);
    }
}
