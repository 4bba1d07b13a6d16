/*
 * Switches the shared domino rotation mode according to the land under each domino the player
 * reaches. It owns a PFSM created in Awake. In_Play subscribes to the player's
 * onChangedDominoObject. Leaving PLAY, through In_Stop or the ForceOut in OnDestroy, runs
 * Out_Play, which unsubscribes. Dash and BackDash lands set their limit speeds, and any other land
 * type turns the limit off.
 */
using common;
using play;
using pstate;
using UnityEngine;

public class Runner_LandInteraction : MonoBehaviour
{

    PFSM mFsm;
    GamePlayerInfo mInfo;

    void Awake()
    {
        if (mFsm == null)
        {
            //fsm 생성
            mFsm = PFSM.Get(gameObject);
        }
    }

    void OnDestroy()
    {
        mFsm.ForceOut();
    }

    public static Runner_LandInteraction Get(GameObject go)
    {
        GameObject holder = new GameObject("Runner_LandInteraction");
        holder.transform.parent = go.transform;
        return holder.AddComponent<Runner_LandInteraction>();
    }

    public void In_Play(GamePlayerInfo info)
    {
        // The early return keeps the handler from being added twice while already playing.
        if (mFsm.currentState == State.PLAY)
            return;

        this.mInfo = info;

        mFsm.ChangeState(State.PLAY, Out_Play);

        mInfo.onChangedDominoObject += OnChangedDominoObject;
    }

    void Out_Play()
    {
        mInfo.onChangedDominoObject -= OnChangedDominoObject;
    }

    public void In_Stop()
    {
        if (mFsm.currentState == State.STOP)
            return;

        mFsm.ChangeState(State.STOP);
    }

    void OnChangedDominoObject(DominoObject domino)
    {
        // A pack without land leaves the current rotation mode as it is.
        if (domino.DominoPack.DominoLand == null)
            return;

        switch (domino.DominoPack.DominoLand.LandType)
        {
            case LandType.Dash:
                DominoRotationManager.Ins.SetSpeedForLandDash();
                break;
            case LandType.BackDash:
                DominoRotationManager.Ins.SetSpeedForLandBackDash();
                break;
            default:
                // Every other land type returns to Free mode; SetLimitOff ignores the call when
                // already Free.
                DominoRotationManager.Ins.SetLimitOff();
                break;
        }
    }
}
