/*
 * Eases a target Transform's local scale to endSize after an optional delay, with
 * startValueApplyType choosing when it first snaps to startSize. Play drops any earlier tween and
 * reaches PlayAnimation directly or through a DOTween delayed call. Both the delay and the tween
 * run in unscaled time. m_used keeps the Once snap from repeating.
 */
using DG.Tweening;
using UnityEngine;

public class PAnimLocalScale : PAnim
{
    public float easeTime = 0.5f;
    public Ease ease = Ease.Linear;
    public eStartValueApplyType startValueApplyType = eStartValueApplyType.Once;
    public float delay;
    public Vector3 startSize = Vector3.zero;
    public Vector3 endSize = Vector3.one;

    public Transform target;

    bool m_used = false;
    Tween mTwn;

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
        // A zero easeTime jumps straight to endSize and does not mark m_used.
        if (easeTime == 0)
        {
            SetLocalScale(endSize);
        }
        else
        {
            // When this is reached through the delayed call, mTwn still holds that call, so it is
            // passed to KillTwn before the scale tween replaces it.
            KillTwn();

            // Loop snaps to startSize on every play. Once snaps only on the first tweened play, so
            // later plays ease from the current scale. Any other value never snaps.
            if (startValueApplyType == eStartValueApplyType.Loop)
            {
                SetLocalScale(startSize);
            }
            else if (startValueApplyType == eStartValueApplyType.Once)
            {
                if (m_used == false)
                {
                    m_used = true;
                    SetLocalScale(startSize);
                }
            }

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
