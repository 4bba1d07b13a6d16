/*
 * Plays a short red-flash style overlay on damage: a child sprite fades in over 0.15 s, fades out
 * over 0.15 s, then is hidden again. The singleton is registered in Awake. The sprite is found
 * among the children, including inactive ones, and starts hidden.
 */
using UnityEngine;
using DG.Tweening;

public class DamagedCameraEffect : MonoBehaviour 
{

    public static DamagedCameraEffect ins { get; private set; }

    void Awake()
    {
        ins = this;

        mySpriteRenderer = GetComponentInChildren<SpriteRenderer>(true);
        goEffect = mySpriteRenderer.gameObject;
        goEffect.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this) ins = null;
        PUtil.KillTween(ref mTwn);
    }

    SpriteRenderer mySpriteRenderer;
    GameObject goEffect;

    Tweener mTwn;
    public void Flash()
    {
        // Killing the running tween lets a new hit restart the flash from alpha 0 instead of
        // stacking two fades.
        PUtil.KillTween(ref mTwn);
        goEffect.SetActive(true);

        mySpriteRenderer.color = PUtil.ChangeAlpha(mySpriteRenderer.color, 0);

        mTwn = DOVirtual.Float(0, 1, 0.15f, OnChangedAlpha)
            .SetEase(Ease.Linear)
            .OnComplete(FadeOut);
    }

    void FadeOut()
    {
        // The fade-out is stored in mTwn, so a Flash during this phase also cancels it.
        mTwn = DOVirtual.Float(1, 0, 0.15f, OnChangedAlpha)
            .SetEase(Ease.Linear)
            .OnComplete(FinishFlash);
    }

    void OnChangedAlpha(float a)
    {
        mySpriteRenderer.color = PUtil.ChangeAlpha(mySpriteRenderer.color, a);
    }

    void FinishFlash()
    {
        goEffect.SetActive(false);
    }
}
