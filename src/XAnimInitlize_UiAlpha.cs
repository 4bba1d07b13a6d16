/*
 * Sets the target's alpha to a fixed value each time the component is enabled. Its length is zero
 * because nothing animates over time.
 */
using DG.Tweening;

using UnityEngine;

public class XAnimInitlize_UiAlpha : XAnimBase {
    public AnimatedAlpha target;
    public float alpha = 1;

    public override float GetLength() {
        return 0;
    }

    void OnEnable() {
        Play();
    }

    public void Play() {
        target.alpha = alpha;
    }
}
