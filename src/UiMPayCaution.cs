/*
 * Caution popup built on UiPopup5. Its labels are refilled from Msg just before every bring-in, so
 * a language change shows on the next open. The close button dismisses it, and the other button
 * calls GameUtil.OpenMpayMarketOrMpayApp while leaving the popup open.
 */
using UnityEngine;

public class UiMPayCaution : UiPopup5
{
    public static UiMPayCaution ins { get; private set; }

    [Header("-번역")]
    public UILabel m_lbTitle;
    public UILabel m_lbDesc;

    public UILabel m_lbOK;
    public UILabel m_lbMoveWallet;

    protected override void On_Awake()
    {
        base.On_Awake();
        ins = this;
    }
    /// <summary>
    /// Uses a plain OnDestroy and clears ins only if the stored instance is still this one.
    /// </summary>
    void OnDestroy()
    {
        if (ins == this)
            ins = null;
    }

    protected override void On_BringInBefore()
    {
        base.On_BringInBefore();
        Update_Language();
    }
    private void Update_Language()
    {
        m_lbTitle.text = Msg.MPAY_CAUTION_TITLE;
        // The two description messages are joined with a line break into one label.
        m_lbDesc.text = Msg.MPAY_CAUTION_DESC1 + "\n" + Msg.MPAY_CAUTION_DESC2;

        m_lbOK.text = Msg.MPAY_CAUTION_OK;
        m_lbMoveWallet.text = Msg.MAPY_CAUTION_GO_WALLET;
    }

    public void BtnClose()
    {
        In_DissMiss();
    }
    public void Btn_OpenMpay()
    {
        GameUtil.OpenMpayMarketOrMpayApp();
    }
}
