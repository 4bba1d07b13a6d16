/*
 * After an optional delay, enables or disables every target Collider2D. It starts on enable and
 * kills the pending call on disable.
 */
using DG.Tweening;


using UnityEngine;

/// <summary>
/// PUtil.KillTween(ref mTwn);
/// </summary>
public class XAnimCollider2D : XAnimBase {
    public float delay = 0;
    public bool colliderEnable = true;

    public Collider2D[] targets;

    private Tween mTwn;

    /// <summary>
    /// The switch is instant, so the delay alone is the length.
    /// </summary>
    public override float GetLength() {
        return delay;
    }

    void OnEnable() {
        Play();
    }

    void OnDisable() {
        Stop();
    }

    public void Play() {
        KillTwn();
        if(delay > 0) {
            // The delay runs on unscaled time because of SetUpdate(true). A delay of 0 or less
            // applies immediately.
            mTwn = DOVirtual.DelayedCall(delay, PlayAnimation).SetUpdate(true);
        } else {
            PlayAnimation();
        }
    }

    void PlayAnimation() {
        for (int i = 0; i < targets.Length; i++) {
            targets[i].enabled = colliderEnable;
        }
    }

    public void Stop() {
        KillTwn();
    }

    void KillTwn() {
        PUtil.KillTween(ref mTwn);
    }
}
