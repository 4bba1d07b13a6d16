using DG.Tweening;
using System;
using UnityEngine;

public class PAnimator : MonoBehaviour {
    public Animator anim;
    private float mLastMotionTime;
    private string mLastMostion = "";

    void Awake() {
        FindAnimator();
    }

    void FindAnimator() {
        if (anim == null) {
            anim = transform.GetComponentInChildren<Animator>();
        }
    }

    internal void MotionAttack() {
        SetMotion("attack");
    }

    internal void MotionDash() {
        SetMotion("dash");
    }

    internal void MotionWalking() {
        SetMotion("walking");
    }

    /// <summary>
    /// A second trigger in the same frame first clears the previous trigger and then sets the new
    /// one. Repeating the same name in one frame is ignored.
    /// </summary>
    public void SetMotion(string _motion) {

        if (mLastMotionTime == Time.time) {
            if (mLastMostion.Equals(_motion)) {
                return;
            }

            anim.ResetTrigger(mLastMostion);
        }

        mLastMostion = _motion;
        anim.SetTrigger(_motion);
        mLastMotionTime = Time.time;
    }

    internal void MotionHide() {
        SetMotion("hide");
    }

    /// <summary>
    /// Returns the length of the controller clip whose name matches exactly, or 0 when no clip
    /// matches.
    /// </summary>
    internal float GetLength(string _name) {
        AnimationClip[] arClip = anim.runtimeAnimatorController.animationClips;
        foreach (var value in arClip) {
            if (value.name.Equals(_name)) {
                return value.length;
            }
        }
        return 0;
    }
}
