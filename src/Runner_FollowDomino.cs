/*
 * Makes the runner follow the point where the last-played domino stick is crashing. It eases
 * toward that point and the stick's pack start rotation each frame through Runner.SetTRS in loose
 * mode. When that player has no last-played object, or it is not a stick, the runner goes idle and
 * the coroutine ends. The state change hands StopAllCoroutines to the runner's FSM as the state's
 * companion.
 */
using play;
using pstate;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Runner_FollowDomino : MonoBehaviour {


    void OnDestroy()
    {
        // Forces the runner's FSM out of its current state when this helper goes away; mRunner
        // comes from Initlize.
        mRunner.fsm.ForceOut();
    }

    Transform target;
    Runner mRunner;

    public static Runner_FollowDomino Get(GameObject go)
    {
        GameObject holder = new GameObject("Runner_FollowDomino");
        holder.transform.parent = go.transform;
        return holder.AddComponent<Runner_FollowDomino>();
    }

    public void Initlize(Runner runner)
    {
        mRunner = runner;
        target = mRunner.transform;
    }

    DominoObject mLastTouch_dominoObject;

    public void In_FollowDomino()
    {
        // Already following, so a second coroutine is not started.
        if (mRunner.fsm.currentState == State.RUNNER_FOLLOW_HIT_POINT)
            return;

        mRunner.fsm.ChangeState(State.RUNNER_FOLLOW_HIT_POINT, StopAllCoroutines);

        StartCoroutine(Co_Play());
    }

    IEnumerator Co_Play()
    {
        // Player info is fetched once by the runner's owner, but lastPlayObject is read fresh
        // every frame.
        GamePlayerInfo playerInfo = GamePlayerInfo.GetPlayerInfo(mRunner.onwer);
        Transform tn = mRunner.transform;

        while (true)
        {
            if (playerInfo.lastPlayObject != null)
            {
                if (mLastTouch_dominoObject != playerInfo.lastPlayObject)
                {
                    mLastTouch_dominoObject = playerInfo.lastPlayObject;
                }

                if (playerInfo.lastPlayObject.dominoType == DominoType.Stick)
                {
                    DominoStick stick = playerInfo.lastPlayObject as DominoStick; 

                    Runner.SetTRS(tn, stick.GetPointOfCrash(), stick.GetDominoPackStartRotation(), false);
                }
                else
                {
                    // Switching to idle and breaking out ends following as soon as the chain
                    // reaches a non-stick.
                    mRunner.In_Idle();
                    yield break;
                }
            }
            else
            {
                mRunner.In_Idle();
                yield break;
            }

            yield return null;
        }
    }
}
