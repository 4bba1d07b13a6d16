using System;
using UnityEngine;

/// <summary>
/// 상태 머신 (컴포넌트)
/// An FSM on a GameObject: the same states and out actions, kept by the FSM it holds.
/// </summary>
public class PFSM : MonoBehaviour
{
    private readonly FSM mFsm = new FSM();

    public State currentState
    {
        get
        {
            return mFsm.currentState;
        }
    }

    public State preState
    {
        get
        {
            return mFsm.preState;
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
        mFsm.ChangeState(_next);
    }

    public void ChangeState(State _next, Action _onOut)
    {
        mFsm.ChangeState(_next, _onOut);
    }

    public void ForceOut()
    {
        mFsm.ForceOut();
    }
}
