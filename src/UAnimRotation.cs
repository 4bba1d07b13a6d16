/*
 * Rotates target around its local z axis from startRotation to endRotation (degrees) over
 * easeTime, after the chained totalDelay, in unscaled time.
 */
using DG.Tweening;
using UnityEngine;

public class UAnimRotation : UAnimBase
{
    public Ease ease = Ease.OutQuad;
    public float startRotation;
    public float endRotation;
    public Transform target;
    public bool startWithActive = true;

    Tween mTwn;

    public override void Play()
    {
        KillTwn();
        if (totalDelay > 0.0f)
        {
            mTwn = DOVirtual.DelayedCall(totalDelay, PlayAnimation, true).SetUpdate(true);
        }
        else
        {
            PlayAnimation();
        }
    }

    void PlayAnimation()
    {
        if (startWithActive == true && target.gameObject.activeSelf == false)
        {
            target.gameObject.SetActive(true);
        }

        target.localRotation = Quaternion.Euler(0.0f, 0.0f, startRotation);
        // Tweens the angle as a plain float and builds each rotation from it. So 0 to 360 makes a
        // full turn, while a quaternion tween between those ends would not move.
        mTwn = DOVirtual.Float(startRotation, endRotation, easeTime, OnChangedRotation).SetUpdate(true).SetEase(ease);
    }

    void OnChangedRotation(float v)
    {
        target.localRotation = Quaternion.Euler(0.0f, 0.0f, v);
    }

    public override void Stop()
    {
        KillTwn();
    }

    void KillTwn()
    {
        PUtil.KillTween(ref mTwn);
    }
}
