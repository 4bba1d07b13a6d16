/*
 * After an optional delay, sets every target GameObject active or inactive. It starts on enable
 * and kills the pending call on disable.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// PUtil.KillTween(ref mTwn);
/// </summary>
public class XAnimActive : XAnimBase {
    public float delay = 0;
    public bool gameObjectEnable = true;

    public GameObject[] targets;

    private Tween mTwn;

    /// <summary>
    /// The change itself is instant, so the delay alone is the length.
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
        // Kills any pending call, so repeated Play calls do not stack.
        KillTwn();
        if(delay > 0) {
            // SetUpdate(true) makes the delay count unscaled time.
            mTwn = DOVirtual.DelayedCall(delay, PlayAnimation).SetUpdate(true);
        } else {
            PlayAnimation();
        }
    }

    void PlayAnimation() {
        for (int i = 0; i < targets.Length; i++) {
            targets[i].SetActive(gameObjectEnable);
        }
    }

    public void Stop() {
        KillTwn();
    }

    void KillTwn() {
        PUtil.KillTween(ref mTwn);
    }
}
