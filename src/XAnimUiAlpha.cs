/*
 * Fades target.alpha from startAlpha to endAlpha over easeTime after an optional delay. It uses
 * DOTween with SetUpdate(true) so the fade runs on unscaled time. Enabling the object plays the
 * fade and disabling it kills it, and Play kills any earlier tween so mTwn holds at most one.
 */
using DG.Tweening;

public class XAnimUiAlpha : XAnimBase
{
    public float delay;
    public float easeTime = 0.5f;
    public float startAlpha;
    public float endAlpha = 1f;
    public Ease ease = Ease.Linear;
    public AnimatedAlpha target;
    private Tween mTwn;

    public override float GetLength()
    {
        // For example, delay 0.2 and easeTime 0.5 give 0.7, which XAnimRoot uses as the length of
        // this part.
        return delay + easeTime;
    }

    void OnEnable()
    {
        Play();
    }

    void OnDisable()
    {
        Stop();
    }

    public void Play()
    {
        KillTwn();

        if (delay > 0f)
        {
            // The delayed call is stored in mTwn, so KillTwn can target it during the delay as
            // well as during the fade.
            mTwn = DOVirtual.DelayedCall(delay, PlayAnimation).SetUpdate(true);
        }
        else
        {
            PlayAnimation();
        }
    }

    void PlayAnimation()
    {
        // The target is switched on before fading, so an inactive target still becomes visible.
        if (target.gameObject.activeSelf == false) target.gameObject.SetActive(true);

        mTwn = DOVirtual.Float(startAlpha, endAlpha, easeTime, OnChangedAlpha).SetUpdate(true).SetEase(ease);
    }

    void OnChangedAlpha(float v)
    {
        target.alpha = v;
    }

    public void Stop()
    {
        KillTwn();
    }

    void KillTwn()
    {
        PUtil.KillTween(ref mTwn);
    }
}
