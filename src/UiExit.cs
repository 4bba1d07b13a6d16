using System;
using UnityEngine;

/// <summary>
/// 게임 종료 확인 팝업
/// Answers the caller with Yes or No from its buttons; the back key and a touch on the back blind
/// answer Cancel.
/// </summary>
public class UiExit : UiPopup5
{
    public static UiExit Ins { get; private set; }

    public UILabel lbText;

    private Action<AskResult> mOnResult;

    /// <summary>
    /// Creates the instance once under PUiRoot. Call this before using Ins.
    /// </summary>
    public static void Ready()
    {
        if (Ins == null)
        {
            Ins = Instantiate(Resources.Load<GameObject>("PUi/UiExit"), PUiRoot.Ins.Transform).GetComponent<UiExit>();
        }
    }

    protected override void On_Awake()
    {
        base.On_Awake();
        // 뒤로가기는 Cancel 로 답하고 닫는다
        isBackKeyToDissMiss = false;
    }

    protected override void On_Destroy()
    {
        base.On_Destroy();
        if (Ins == this)
        {
            Ins = null;
        }
    }

    public void In_BringIn(Action<AskResult> _onResult)
    {
        if (mFsm.currentState == State.BRING_IN)
        {
            return;
        }

        mOnResult = _onResult;
        lbText.text = Msg.EXIT_ASK;
        base.In_BringIn();
    }

    public void BtnYes()
    {
        Answer(AskResult.Yes);
    }

    public void BtnNo()
    {
        Answer(AskResult.No);
    }

    protected override void On_BackKeyToDissMiss()
    {
        base.On_BackKeyToDissMiss();
        Answer(AskResult.Cancel);
    }

    private void Answer(AskResult _result)
    {
        if (mFsm.currentState != State.BRING_IN)
        {
            return;
        }

        Action<AskResult> onResult = mOnResult;
        mOnResult = null;

        In_DissMiss();

        if (onResult != null)
        {
            onResult(_result);
        }
    }
}
