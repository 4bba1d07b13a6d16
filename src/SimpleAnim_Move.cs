/*
 * Moves a transform from startLocalPos to endLocalPos over easeTime after an optional delay, in
 * unscaled time. It plays on enable when startWithActive is set and is killed on disable. mTwn
 * holds either the pending delay call or the move, so Stop cancels whichever is running.
 */
using DG.Tweening;
using UnityEngine;

public class SimpleAnim_Move : SimpleAnim
{
    public Ease ease = Ease.OutQuad;
    public Vector3 startLocalPos;
    public Vector3 endLocalPos;
    public Transform target;

    Tween mTwn;

    void OnDisable()
    {
        KillTwn();
    }
    void OnEnable()
    {
        if (startWithActive)
        {
            Play();
        }
    }

    public override void Play()
    {
        if (target == null)
        {
            target = transform;
        }

        KillTwn();

        // The jump to the start position happens before the delay, so the target waits at the
        // start.
        target.localPosition = startLocalPos;

        if (delay > 0.0f)
        {
            // The third argument and SetUpdate(true) make the delay ignore Time.timeScale.
            mTwn = DOVirtual.DelayedCall(delay, PlayAnimation, true).SetUpdate(true);
        }
        else
        {
            PlayAnimation();
        }
    }

    void PlayAnimation()
    {
        if (target.gameObject.activeSelf == false)
        {
            target.gameObject.SetActive(true);
        }

        mTwn = target.DOLocalMove(endLocalPos, easeTime, false)
            .SetUpdate(true)
            .SetRelative(false)
            .SetEase(ease)
            .OnComplete(OnComplete);
    }

    void OnComplete()
    {
        if (endWithInActive)
        {
            // Deactivates this object, not target. That fires OnDisable, which kills the finished
            // tween.
            gameObject.SetActive(false);
        }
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
