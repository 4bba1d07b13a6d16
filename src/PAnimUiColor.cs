/*
 * Blends a UIWidget's color toward endColor, starting from whatever color it holds when the fade
 * starts, after an optional delay; both run in unscaled time. PlayAnimation stores the current
 * color in mLastColor and drives a 0 to 1 value into OnChangedColor, which lerps between the two.
 * A zero easeTime calls OnChangedColor(1), which gives exactly endColor.
 */
using UnityEngine;
using DG.Tweening;

public class PAnimUiColor : PAnim {

    public float easeTime = 0.5f;
    public Ease ease = Ease.Linear;
    public float delay;
    public Color endColor = Color.white;

    public UIWidget target;

    Color mLastColor = Color.white;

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

    public override void FillTargetByCommonTarget()
    {
        PAnim_CommonTarget common = GetComponent<PAnim_CommonTarget>();
        if (common != null && common.target != null)
        {
            target = common.target.GetComponent<UIWidget>();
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
            OnChangedColor(1);
        }
        else
        {
            KillTwn();

            // The color is captured after any delay, so the blend starts from the color at that
            // moment.
            mLastColor = target.color;

            mTwn = DOVirtual.Float(0, 1, easeTime, OnChangedColor).SetUpdate(true).SetEase(ease);
        }
    }

    /// <summary>
    /// For example, fading from white to black, _t 0.25 gives grey 0.75 on each channel, with alpha
    /// staying 1.
    /// </summary>
    void OnChangedColor(float _t)
    {
        target.color = Color.Lerp(mLastColor, endColor, _t);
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
