/*
 * Popup that pauses game speed while open and offers an ad that makes the next player big.
 * In_BringIn sets this popup's time scaler to speed 0 before the base show, and On_DissMissEnd
 * removes that adjuster, so the pause lasts until the dismiss has fully ended. BtnSeeAds holds the
 * blind and the connecting overlay, both keyed to this popup, while the ad runs and releases both
 * in the callback.
 */
using UnityEngine;

public class UiMinigameBigger : UiPopup5
{
    public static UiMinigameBigger ins { get; private set; }

    public UILabel m_lng_title;
    public UILabel m_lng_desc;

    protected override void On_Awake()
    {
        base.On_Awake();
        ins = this;
    }
    protected override void On_Destroy()
    {
        base.On_Destroy();

        if (ins == this)
            ins = null;
    }

    protected override void On_BringInBefore()
    {
        base.On_BringInBefore();
        Update_Lng();
    }
    private void Update_Lng()
    {
        m_lng_title.text = Msg.MINIGAME_SIZEUP_TITLE;
        m_lng_desc.text = Msg.MINIGAME_SIZEUP_DESC;
    }

    public override void In_BringIn()
    {
        // The speed is set before the base bring-in, so the game is already stopped while the
        // popup animates in.
        PGameSpeed.ins.GetTimeScaler(this).SetSpeed(0);
        base.In_BringIn();
    }
    protected override void On_DissMissEnd()
    {
        base.On_DissMissEnd();

        PGameSpeed.ins.RemoveTimeAdjuster(this);
    }

    public void BtnSeeAds()
    {
        //광고보기
        PUiSuperBlind.ins.BringIn(gameObject);
        UiNetConnecting.ins.BringIn(this);
        //광고를 보고 리워드
        PUnityAds.ins.ShowAd(_resultShowAds =>
        {
            PUiSuperBlind.ins.DissMiss(gameObject);
            UiNetConnecting.ins.DissMiss(this);

            // On success the static size flag for the next player is set and the popup closes. On
            // failure the returned message is shown with a Yes-only dialog and the popup stays
            // open.
            if (_resultShowAds.isSuccess)
            {
                MiniGame1.SetNextPlayerSizeToBig(true);
                In_DissMiss();
            }
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _resultShowAds.message, AskType.Yes, null);
            }
        });
    }
    public bool IsActive()
    {
        return gameObject.activeSelf;
    }

    public void BtnCancel()
    {
        In_DissMiss();
    }
}
