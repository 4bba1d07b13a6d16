/*
 * Moves a target marker along the domino chain of one player. Initlize swaps in a fresh pointer
 * object for the given id and places the box. While in PLAY, a coroutine tracks the last object
 * that player touched. If that object is a stick, the box sits at the stick's crash point and
 * turns from the previous pack's rotation toward the next stick pack's start rotation as the stick
 * progresses. Stop or a new Play ends the coroutine through StopAllCoroutines, which is handed to
 * ChangeState.
 */
using common;
using play;
using pstate;
using System.Collections;
using UnityEngine;

public class DominoTargetBox : PFSM
{

    GameObject mPointHolder;

    PlayManager mPlayManager;

    internal void Initlize(int id, PlayManager manager, Vector3 pos, Quaternion q)
    {
        this.mPlayManager = manager;

        // Destroys the old pointer at once, so re-initializing never leaves two markers under this
        // transform.
        if (mPointHolder != null)
            DestroyImmediate(mPointHolder);

        mPointHolder = GameResources.InstantiateTargerPointer(id, transform);
        transform.position = pos;
        transform.rotation = q;
    }

    public void Play()
    {


        // Re-entering PLAY would start a second tracking coroutine, so the call is skipped.
        if (currentState == State.PLAY)
            return;

        ChangeState(State.PLAY, StopAllCoroutines);
        StartCoroutine(Co_Play());

    }

    public void Stop()
    {

        if (currentState == State.STOP)
            return;

        ChangeState(State.STOP, StopAllCoroutines);

    }
    DominoObject mLastTouch_dominoObject;

    /// <summary>
    /// 제자리에 여러개를쌓아두고 옮기는형태...
    /// 
    ///                start    end
    ///   -----      -----      -----
    ///    ゛゛        _        _-
    ///                   -----
    ///                            end
    ///                            _-
    ///                          _-
    ///                         -----
    ///               
    ///                       가 가능함...
    ///               
    /// </summary>
    /// <returns></returns>
    IEnumerator Co_Play()
    {
        GamePlayerInfo playerInfo = GamePlayerInfo.GetPlayerInfo(mPlayManager.onwer);
        Transform tn = transform;

        // Both rotations start at the box's own rotation, so it holds still until the first stick
        // change.
        Quaternion startRot = tn.rotation;
        Quaternion endRot = tn.rotation;

        while (true)
        {
            if (playerInfo.lastPlayObject != null)
            {
                DominoStick stick = playerInfo.lastPlayObject as DominoStick;
                if (stick != null)
                {
                    if (mLastTouch_dominoObject != playerInfo.lastPlayObject)
                    {
                        mLastTouch_dominoObject = playerInfo.lastPlayObject;

                        // On each new stick the old end becomes the new start. With no next stick
                        // pack, the end stays put, start equals end, and the rotation freezes.
                        startRot = endRot;

                        if (stick.DominoPack.NextPack_Stick != null)
                        {
                            endRot = stick.DominoPack.NextPack_Stick.GetDominoPackStartRotation();
                        }
                    }

                    if (playerInfo.lastPlayObject.dominoType == DominoType.Stick)
                    {
                        tn.position = stick.GetPointOfCrash();
                        // Quaternion.Lerp clamps t to 0..1; remainNextObejct 0.5 puts the box
                        // halfway between the two pack rotations.
                        tn.rotation = Quaternion.Lerp(startRot, endRot, stick.remainNextObejct);
                    }
                }


            }

            yield return null;
        }
    }
}
