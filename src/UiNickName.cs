/*
 * Nickname entry popup built on UiPopup2. BtnMakeNickName first checks the input locally, then
 * sends it to the server while the blind and the connecting overlay are held for this popup. On
 * success the local player's nickname is set and the popup closes. On failure the server message
 * is shown and the popup stays open. The optional close callback runs at the end of each dismiss.
 */
using System;
using UnityEngine;

public class UiNickName : UiPopup2
{
    public static UiNickName ins { get; private set; }

    private Action mOnClosed;

    [Header("-다국어용")]
    public UILabel m_lbTitle;
    public UILabel m_lbTouchHere;

    public UILabel m_lbDesc1;
    public UILabel m_lbDesc2;

    public UIInput mInput;

    protected override void On_Awake()
    {
        base.On_Awake();
        ins = this;
    }
    protected override void On_Destroy()
    {
        base.On_Destroy();

        if (ins == this)
        {
            ins = null;
        }
    }

    public void In_BringIn(Action onClosed)
    {
        // The callback is stored only when a bring-in is allowed, so a refused call keeps the
        // previous callback.
        if(CanBringInState())
        {
            mOnClosed = onClosed;
            In_BringIn();
        }
    }

    protected override void On_BringInBefore()
    {
        base.On_BringInBefore();

        Update_Language();
    }
    private void Update_Language()
    {
        m_lbTitle.text = Msg.NICK_NAME_TITLE;
        m_lbTouchHere.text = Msg.NICK_NAME_TOUCH_HERE;

        m_lbDesc1.text = Msg.NICK_NAME_DESC1;
        m_lbDesc2.text = Msg.NICK_NAME_DESC2;
    }

    public void BtnMakeNickName()
    {
        // Checks run in order: longer than 10 characters, then empty, then special characters.
        // Each failure shows its own notice and stops. An 11-character name is rejected, while 10
        // passes.
        if (mInput.value.Length > 10)
        {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, Msg.Server_TooLongNickName, AskType.Yes, null);
            return;
        }

        if (string.IsNullOrEmpty(mInput.value))
        {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, Msg.Server_NullName, AskType.Yes, null);
            return;
        }

        if (PUtil.Letter_HasSpecialText(mInput.value))
        {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, Msg.Server_NotUseSpecialText, AskType.Yes, null);
            return;
        }

        PUiSuperBlind.ins.BringIn(gameObject);
        var _data = new SData_SetNickName();
        // The request captures the value now, and success stores _data.nick_name, so the saved
        // name is the one sent even if the input changes while waiting.
        _data.nick_name = mInput.value;

        UiNetConnecting.ins.BringIn(this);
        NetManager.Get().SetNickName_Send(_data, _result =>
        {
            PUiSuperBlind.ins.DissMiss(gameObject);
            UiNetConnecting.ins.DissMiss(this);

            if (_result.isSuccess)
            {
                LocalPlayer.ins.SetNickname( _data.nick_name);
                In_DissMiss();
            }
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, null);
            }
        });
    }
    protected override void On_CancelAndDissMiss()
    {
        base.On_CancelAndDissMiss();
    }

    protected override void On_DissMissEnd()
    {
        base.On_DissMissEnd();

        // mOnClosed is never cleared, so opening again through the plain In_BringIn() runs the
        // same callback on the next close.
        if (mOnClosed != null) mOnClosed();
    }
}
