/*
 * Drives a shadow particle system whose start rotation follows a target transform, with states
 * kept in a PFSM added on first use. In_Initlize must run before In_Play, since it creates the
 * PFSM and caches the particle system. Leaving PLAY runs Out_Play, which stops the sync coroutine
 * and the particles.
 */
using pstate;
using System.Collections;
using UnityEngine;

public class EffectShadow : MonoBehaviour
{
    PFSM mFsm;

    ParticleSystem mShadowParticle;
    Transform mTarget;
    Transform mTn;

    public void In_Initlize(Transform target)
    {
        if (mFsm == null)
        {
            mFsm = gameObject.AddComponent<PFSM>();
        }

        // Re-entering INITLIZE returns early, so the particle system is stopped only on a real
        // state change.
        if (mFsm.currentState == State.INITLIZE)
            return;

        mFsm.ChangeState(State.INITLIZE);

        mShadowParticle = GetComponent<ParticleSystem>();
        mTarget = target;
        mTn = transform;

        mShadowParticle.Stop();
    }

    public void In_Play()
    {
        if (mFsm.currentState == State.PLAY)
            return;

        mFsm.ChangeState(State.PLAY, Out_Play);

        mShadowParticle.Play();
        StartCoroutine(Co_SyncRotation());
    }

    IEnumerator Co_SyncRotation()
    {
        while (true)
        {
            var main = mShadowParticle.main;
            // Particle rotation is in radians and opposite in sign to the transform's z: a target
            // at 90° gives -π/2.
            main.startRotation = -mTarget.rotation.eulerAngles.z * Mathf.Deg2Rad;

            yield return new WaitForEndOfFrame();
        }
    }

    void Out_Play()
    {
        StopAllCoroutines();
        mShadowParticle.Stop();
    }

    public void In_Stop()
    {
        if (mFsm.currentState == State.STOP)
            return;

        mFsm.ChangeState(State.STOP);
    }
}
