/*
 * Drives one pooled message line. ShowMessage plays the error clip, places the item by its layer,
 * pops the text in with a 0.3s OutBack scale, holds it for 2s, then fades it out over 0.5s. Finish
 * then deactivates the item and calls back the owner. Every tween runs on unscaled time. LayerDown
 * moves the item with its own tween, separate from the show and hide sequence. mState stops Hide
 * from restarting a fade that is already running.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class UiSystemMessageItem : MonoBehaviour
{
    /// <summary>
    /// The SetActive(true) call at the start of ShowMessage makes Unity run Awake on first
    /// activation, so mTn is set before it is used.
    /// </summary>
    private Transform mTn;

    [Header("오디오")]
    public AudioClip clipError;

    [Header("라벨")]
    public UILabel lbText;
    public Transform tnText;
    public AnimatedAlpha animAlpha;
    private Sequence mTwn;

    private eState mState;
    private Action<UiSystemMessageItem> mOnFinish;
    private Tweener mTwnLayerMove;
    /// <summary>
    /// The layer becomes a vertical offset of layer times -LayerPositionFactor. With the default
    /// 50, layer 0 sits at y 0 and layer -2 at y 100.
    /// </summary>
    private int mShowLayer = 1;
    public float LayerPositionFactor = 50;

    private enum eState
    {
        Show,
        Hide,
    }

    private void Awake()
    {
        mTn = transform;
    }

    public void HideNowNormal()
    {
        Hide(0.5f);
    }

    public void HideNow()
    {
        Hide(0.2f);
    }

    public void Hide(float _time)
    {
        // Only the first Hide call counts. A later HideNow during the normal 0.5s fade is ignored.
        if (mState == eState.Show)
        {
            mState = eState.Hide;
            
            // Killing the show sequence stops its pending HideNowNormal from firing after a forced
            // hide.
            PUtil.KillTween(ref mTwn);
            mTwn = DOTween.Sequence();
            mTwn.Insert(0,
                DOVirtual.Float(1, 0, _time, LabelAlpha)
                .SetEase(Ease.Linear)
                .SetUpdate(true));

            // 3. 전부 끝나면 Finish를 호출합니다.
            mTwn.SetUpdate(true);
            mTwn.OnComplete(Finish);
        }
    }

    public void ShowMessage(string _msg,int _layer,Action<UiSystemMessageItem> _onFinish)
    {
        gameObject.SetActive(true);
        PSoundManager.ins.PlayOneShot(clipError);

        this.mOnFinish                      = _onFinish;
        this.mState                         = eState.Show;

        this.lbText.text                    = _msg;
        this.animAlpha.alpha                = 1;

        this.mShowLayer                     = _layer;
        this.mTn.localPosition              = LayerToPosition();
        this.tnText.localPosition           = Vector3.zero;
        // Position and scale are reset because a pooled item may still hold the last message's
        // pose. The pop-in then grows from nothing.
        this.tnText.localScale              = Vector3.zero;

        PUtil.KillTween(ref mTwn);
        mTwn                                = DOTween.Sequence();
        mTwn.Insert(0,
            tnText.DOScale(Vector3.one, 0.3f)
            .SetEase(Ease.OutBack)
            .SetUpdate(true));

        // The text stays fully visible for about 2.3s (0.3s pop plus 2.0s wait) before the 0.5s
        // fade starts.
        mTwn.AppendInterval(2.0f);

        // 3. 전부 끝나면 HideNowNormal을 호출합니다.
        mTwn.SetUpdate(true);
        mTwn.OnComplete(HideNowNormal);
    }

    private Vector3 LayerToPosition()
    {
        return new Vector3(0, mShowLayer * -LayerPositionFactor);
    }

    private void LabelAlpha(float _v)
    {
        animAlpha.alpha = _v;
    }

    public void LayerDown()
    {
        // The layer only goes down, so an item that has been moved several times keeps climbing
        // above newer ones.
        mShowLayer--;
        // The previous move tween is killed so quick successive messages do not fight. The new
        // tween always heads for the latest layer's position.
        PUtil.KillTween(ref mTwnLayerMove);
        mTwnLayerMove                       = mTn.DOLocalMove(LayerToPosition(), 0.1f)
            .SetUpdate(true)
            .SetEase(Ease.Linear);
    }

    private void Finish()
    {
        PUtil.KillTween(ref mTwn);
        // Both tweens are killed so a pooled item reused later is not moved by a stale tween.
        PUtil.KillTween(ref mTwnLayerMove);
        gameObject.SetActive(false);

        // The owner is told last, after deactivation, so the pool always receives an inactive
        // item.
        mOnFinish.Invoke(this);
    }
}
