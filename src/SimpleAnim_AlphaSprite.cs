/*
 * Fades a SpriteRenderer's alpha from startAlpha to endAlpha, starting on enable when
 * startWithActive is set. mIsPlaying makes Play ignore calls while a fade runs, and it is cleared
 * by completion or by Stop. The tween has no SetUpdate(true), so it follows Time.timeScale.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SimpleAnim_AlphaSprite : SimpleAnim
{
    public float startAlpha;
    public float endAlpha = 1;
    public Ease ease = Ease.OutQuad;
    public SpriteRenderer animAlpha;
    bool mFirst = true;
    bool mIsPlaying = false;

    Tweener mTwn;

    void Reset()
    {
        if(animAlpha == null)
        {
            animAlpha = GetComponent<SpriteRenderer>();
        }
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
        if(mIsPlaying)
        {
            return;
        }

        // This is set before SetActive(true), whose OnEnable can call Play again; the flag makes
        // that nested call return at once.
        mIsPlaying = true;

        if (gameObject.activeSelf == false)
        {
            gameObject.SetActive(true);
        }
        KillTwn();

        // Only the first play snaps here, though every tween still starts from startAlpha.
        if(mFirst)
        {
            mFirst = false;
            OnChangedAlpha(startAlpha);
        }

        mTwn = DOVirtual.Float(startAlpha, endAlpha, easeTime, OnChangedAlpha).SetEase(ease).OnComplete(OnComplete);
    }

    void OnComplete()
    {
        mIsPlaying = false;

        if (endWithInActive)
        {
            gameObject.SetActive(false);
        }
    }

    void OnChangedAlpha(float v)
    {
        animAlpha.color = PUtil.ChangeAlpha(animAlpha.color, v);
    }



    public override void Stop()
    {
        KillTwn();
        mIsPlaying = false;
    }

    private void KillTwn()
    {
        PUtil.KillTween(ref mTwn);
    }



}
