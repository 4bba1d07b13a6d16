/*
 * Runs the runner's dash along a chain of dominoes. In_Dash pauses the shared rotation speed and
 * switches it to Limit mode. It then snaps the runner to the pack and starts a DominoRider, at
 * once or after a short appear sequence when the body is shown. The rider reports each domino it
 * passes to OnDominoChanged. That handler hits the pack by dash, may vibrate, and reports broken
 * sticks with the current move count. It calls OnDashFinish once the count is reached on a stick
 * that is not stream-touching, or when it reaches a non-stick. OnDashFinish stops the rider and
 * hides the runner. It resumes the rotation speed, hits the next pack and invokes the caller's
 * callback.
 */
using common;
using play;
using pstate;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Runner_Dash : MonoBehaviour
{
    Transform mTarget;
    Runner mRunner;

    GameObject appearEffect;
    public AudioClip clipDash;

    /// <summary>
    /// Puts the component on a new child object under go rather than on go itself.
    /// </summary>
    public static Runner_Dash Get(GameObject go)
    {
        GameObject holder = new GameObject("Runner_Dash");
        holder.transform.parent = go.transform;
        return holder.AddComponent<Runner_Dash>();
    }

    public void Initlize(Runner runner)
    {
        // Added once and reused across repeated Initlize calls.
        if(dominoRider == null)
            dominoRider = gameObject.AddComponent<DominoRider>();

        mRunner = runner;
        mTarget = runner.transform;

        Initlize_Vibrator();
        LoadEffect();
        LoadDashSound();
    }

    void LoadEffect()
    {
        appearEffect = Resources.Load<GameObject>("Effect/explosion_cartoon_1");
    }

    void LoadDashSound()
    {
        clipDash = null;

        // The name is "dash_" plus the id padded to two digits: id 7 loads "audio_ch/dash_07".
        // Resources.Load gives null when no clip has that path.
        string audioName = GetDashAudioName(mRunner.playerInfo.playCharacterId);

        if (audioName == null)
            return;

        audioName = "audio_ch/" + audioName;
        clipDash = Resources.Load<AudioClip>(audioName);
    }

    string GetDashAudioName(int _id)
    {
        return "dash_" + _id.ToString("00");
    }



    int mMoveCount = 0;
    int mDashCount = 0;
    Action<DominoPack> mOnDashFinish;
    Action<DominoStick, int> mOnBrakeStickByDash;
    bool mShowBodyInDash;

    public DominoRider dominoRider;

    public void In_Dash(DominoPack pack, bool _showBody, int count, Action<DominoStick, int> onBrakeStickByDash, Action<DominoPack> onDashFinish)
    {
        // A dash already in progress is not restarted.
        if (mRunner.fsm.currentState == State.RUNNER_DASH)
            return;

        // Matched by the Resume in OnDashFinish.
        DominoRotationManager.Ins.Pause();
        DominoRotationManager.Ins.SetSpeedForDash();

        mShowBodyInDash = _showBody;

        // Out_Play goes with the state, stopping the coroutine and the rider when RUNNER_DASH
        // ends.
        mRunner.fsm.ChangeState(State.RUNNER_DASH, Out_Play);

        mOnBrakeStickByDash = onBrakeStickByDash;

        // Starts at 1 because the first pack counts as a move before the rider reports anything.
        mMoveCount = 1;
        mDashCount = count;
        mOnDashFinish = onDashFinish;

        if (pack.dominoObject.dominoType == DominoType.Stick)
        {
            DominoStick stick = pack.DominoStick_unSafe;

            stick.BlowAway_ByDash();
            if (stick.IsTouchDomino)
            {
                // The first stick's break is reported with a move count of 1.
                Event_BrakeStick(stick);
            }
        }

        MoveRunnerToDashStart(pack);

        if (mShowBodyInDash)
        {
            StartCoroutine(Co_Dash_ShowEvent(pack));
        }
        else
        {
                dominoRider.In_Play(true, 10f, pack.dominoObject, mRunner.transform, OnDominoChanged); 
        }
    }

    void PlayDashAudio()
    {
        PSoundManager.ins.PlayOneShot(clipDash);
    }

    IEnumerator Co_Dash_ShowEvent(DominoPack _pack)
    {
        // The camera tracker is held during the 0.2 s appear delay and resumed once the rider
        // starts.
        PGameCam.Ins.dominoObjectTracker.Pause();

        PlayEffect(mRunner.Position, mRunner.transform.rotation);

        yield return new WaitForSeconds(0.2f);

        mRunner.body.gameObject.SetActive(true);
        PlayDashMotion();
        PlayDashAudio();

        _pack.DominoStick_unSafe.BLowAwayAll();

        dominoRider.In_Play(true, 10f, _pack.dominoObject, mRunner.transform, OnDominoChanged);

        PGameCam.Ins.dominoObjectTracker.Resume();
    }

    void MoveRunnerToDashStart(DominoPack _pack)
    {
        mRunner.transform.position = _pack.dominoObject.GetHitBottom();
        mRunner.transform.rotation = _pack.GetPackRotation();
    }

    void PlayEffect(Vector3 _pos, Quaternion _rot)
    {
        GameObject effect = GameObject.Instantiate(appearEffect.gameObject);
        SimpleOneShotEffect oneShot = effect.GetComponent<SimpleOneShotEffect>();
        oneShot.Play(_pos, _rot);
    }

    void PlayDashMotion()
    {
        mRunner.anim.MotionAttack();
    }

    void Out_Play()
    {
        StopAllCoroutines();

        if (mShowBodyInDash)
        {
            PlayEffect(mRunner.Position, mRunner.transform.rotation);
            mRunner.body.gameObject.SetActive(false);
        }

        dominoRider.In_Stop();
    }

    void OnDashFinish(DominoPack pack)
    {
        dominoRider.In_Stop();

        if (mShowBodyInDash)
            HideDashMotion();

        // In_Hide moves the runner out of RUNNER_DASH, so the Out_Play registered in In_Dash comes
        // into play.
        mRunner.In_Hide();

        DominoRotationManager.Ins.Resume();

        // After a stick, the next pack is hit to carry the chain on; any other kind of domino has
        // its own pack hit.
        if (pack.dominoObject.dominoType == DominoType.Stick)
            pack.NextPack.HitManual();
        else
            pack.HitManual();

        if (mOnDashFinish != null)
            mOnDashFinish(pack);
    }

    void HideDashMotion()
    {
        mRunner.anim.MotionHide();
    }

    void OnDominoChanged(DominoObject domino)
    {
        DominoStick stick = null;
        DominoPack pack = null;

        // With count 3, In_Dash starts at 1, so the second rider report reaches 3. The dash ends
        // there unless the stick is stream-touching.
        mMoveCount++;

        stick = domino as DominoStick;
        pack = domino.DominoPack;

        if (stick != null)
        {
            pack.HitByDash();

            if (LocalPlayer.ins.localDisk.IsVibrationOn())
            {
                PlayVibrator();
            }

            if (stick.IsTouchDomino)
            {
                Event_BrakeStick(stick);
            }

            if (!stick.IsStreamTouch && mMoveCount >= mDashCount)
            {
                OnDashFinish(pack);
            }
        }
        else
        {
            // Anything that is not a stick ends the dash at once, whatever the count.
            OnDashFinish(pack);
        }
    }

    AndroidJavaObject m_nativeVibe;

    void Initlize_Vibrator()
    {
        if(m_nativeVibe == null)
        {
            ToolShed.Android.OS.VibrationEffect vibe = ToolShed.Android.OS.VibrationEffect.CreateOneShot(500, 200);
            m_nativeVibe = ToolShed.Android.OS.VibrationEffect.CreateNativeObject(vibe);
        }
    }

    void PlayVibrator()
    {
        ToolShed.Android.OS.Vibrator.Vibrate(100, -1);
    }
    
    void Event_BrakeStick(DominoStick stick)
    {
        if (mOnBrakeStickByDash != null)
        {
            // Passes the current move count so the caller can tell which step of the dash broke
            // the stick.
            mOnBrakeStickByDash(stick, mMoveCount);
        }
    }
}
