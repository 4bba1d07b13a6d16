/*
 * Plays a landing animation on a stream land piece. After Initlize hooks the pack's land events,
 * stepping on starts a per-frame check. The check triggers the animation once the stick's distance
 * to the next object exceeds the configured distance. Stepping off cancels the check, and a change
 * to normal hides the object for good.
 */
using System.Collections;
using UnityEngine;

public class StreamLandSmall : MonoBehaviour
{
    //-----------------------------------------------------
    //         Field
    //-----------------------------------------------------
    private DominoPack myPack;
    private float mActiveDist;
    private StreamLandSmall previous;
    private bool mAddedEvent;
    private bool mIsCheckLanding;
    

    //-----------------------------------------------------
    //         Component Link
    //-----------------------------------------------------
    public AnimLanding animLanding;


    //-----------------------------------------------------
    //         Function of Initlize
    //-----------------------------------------------------
    internal void Initlize(DominoPack myPack, float dist, StreamLandSmall previous)
    {
        this.myPack = myPack;
        this.mActiveDist = dist;
        this.previous = previous;
        // myPack.Land must be a DominoLand_Stream, because the result of the as-cast is used
        // directly.
        AddEvent();
    }
    private void AddEvent()
    {
        // Stops a repeated Initlize from subscribing again, which would make each handler fire
        // twice.
        if (mAddedEvent)
        {
            return;
        }
        mAddedEvent = true;
        myPack.Land.onStepOn += OnStepOn;
        myPack.Land.onStepOut += OnStepOut;
        (myPack.Land as DominoLand_Stream).onChangedNormal += OnChangedNormal;
    }


    //-----------------------------------------------------
    //         Event Functions
    //-----------------------------------------------------
    private void OnStepOn()
    {
        Start_CheckLanding();
    }
    private void Start_CheckLanding()
    {
        // Skips when the land has turned normal or a check is already running, so repeated
        // step-ons never start a second coroutine.
        if (!mIsChangedToNormal && !mIsCheckLanding)
        {
            mIsCheckLanding = true;
            StartCoroutine(CheckLandingRoutine());
        }
    }
    private IEnumerator CheckLandingRoutine()
    {
        DominoStick stick = myPack.DominoStick_unSafe;
        while (true)
        {
            if (stick.MovingDistToNextObject > mActiveDist)
            {
                Start_Landing();
                yield break;
            }
            yield return null;
        }
    }
    private void Start_Landing()
    {
        this.animLanding.StepOn();
    }
    private void OnStepOut()
    {
        // Stops any pending check and clears the flag so the next step-on can start a fresh one.
        StopAllCoroutines();
        mIsCheckLanding = false;
        animLanding.StepOut();
    }
    private bool mIsChangedToNormal;
    private void OnChangedNormal()
    {
        mIsChangedToNormal = true;
        // The flag stays set, so Start_CheckLanding will not start a coroutine on the object once
        // it is inactive.
        StopAllCoroutines();
        gameObject.SetActive(false);
    }
}
