using DG.Tweening;
using UnityEngine;

/// <summary>
/// Fades the SpriteRenderer on this object to alpha 1 (FadeIn) or 0 (FadeOut) over the given
/// seconds.
/// </summary>
public class AnimSpriteAlpha : MonoBehaviour
{
    SpriteRenderer spriteRenderer;

    Tween mTwn;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void OnDisable()
    {
        PUtil.KillTween(ref mTwn);
    }

    public void FadeIn(float _time)
    {
        Fade(1, _time);
    }

    public void FadeOut(float _time)
    {
        Fade(0, _time);
    }

    void Fade(float _to, float _time)
    {
        PUtil.KillTween(ref mTwn);
        mTwn = DOVirtual.Float(spriteRenderer.color.a, _to, _time, OnChangedAlpha);
    }

    void OnChangedAlpha(float _v)
    {
        spriteRenderer.color = PUtil.ChangeAlpha(spriteRenderer.color, _v);
    }
}
