using System;

/// <summary>
/// 상태 머신 (일반 클래스)
/// A new FSM starts at State.NULL. ChangeState runs the out action given with the previous state,
/// then switches; the out action given now runs when this state is left.
/// </summary>
public class FSM
{
    public State currentState { get; private set; }
    public State preState { get; private set; }

    private Action mOnOut;

    public FSM()
    {
        currentState = State.NULL;
        preState = State.NULL;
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

        preState = currentState;
        currentState = _next;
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
