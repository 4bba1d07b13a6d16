/*
 * Eases a target Transform's local scale from startSize to endSize after an optional delay,
 * snapping to startSize on every tweened play. Play drops any earlier tween and reaches
 * PlayAnimation directly or through a DOTween delayed call. The delay and the tween both use
 * unscaled time, so they run while Time.timeScale is zero. A zero easeTime sets endSize at once
 * with no tween.
 */
using DG.Tweening;
using UnityEngine;

public class PAnimLocalScale3 : PAnim
{
    public float easeTime = 0.5f;
    public Ease ease = Ease.OutQuad;
    public float delay;
    public Vector3 startSize = Vector3.zero;
    public Vector3 endSize = Vector3.one;

    public Transform target;

    Tween mTwn;

    /// <summary>
    /// PAnimRoot takes the largest of these values as a group's length.
    /// </summary>
    public override float totalTime
    {
        get
        {
            return delay + easeTime;
        }
    }

    void OnDisable()
    {
        Stop();
    }

    public override void Play()
    {
        KillTwn();
        if (delay > 0)
        {
            mTwn = DOVirtual.DelayedCall(delay, PlayAnimation).SetUpdate(true);
        }
        else
        {
            PlayAnimation();
        }
    }

    void PlayAnimation()
    {
        if (easeTime == 0)
        {
            SetLocalScale(endSize);
        }
        else
        {
            KillTwn();
            // The snap makes every replay start from the same size, because DOScale eases from
            // whatever localScale holds when it starts.
            SetLocalScale(startSize);
            mTwn = target.DOScale(endSize, easeTime).SetUpdate(true).SetEase(ease);
        }
    }

    void SetLocalScale(Vector3 _size)
    {
        target.localScale = _size;
    }


    public override void FillTargetByCommonTarget()
    {
        PAnim_CommonTarget common = GetComponent<PAnim_CommonTarget>();
        if (common != null)
        {
            this.target = common.target.transform;
        }
    }
    public override void FillDelayByCommonTarget()
    {
        PAnim_CommonTarget common = GetComponent<PAnim_CommonTarget>();
        if (common != null)
        {
            delay = common.delay;
        }
    }


    void OnChangedSize(float v)
    {
        target.localScale = new Vector3(v, v, v);
    }

    public override void Stop()
    {
        KillTwn();
    }

    private void KillTwn()
    {
        PUtil.KillTween(ref mTwn);
    }




}
