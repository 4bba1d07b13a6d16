using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 질문 / 알림 팝업
/// Shows a title and a text (a notice, a stage to buy, a character to buy) and answers the caller's
/// callback with the button pressed: Yes, No or Cancel. The back key and a touch on the back blind
/// answer Cancel. A question asked while another is open waits until that one is answered.
/// </summary>
public class UiAsk : UiPopup5
{
    public static UiAsk Ins { get; private set; }

    public UILabel lbTitle;
    public UILabel lbText;
    public GameObject goCost;
    public UILabel lbCost;
    public GameObject goYes;
    public GameObject goNo;
    public GameObject goCancel;

    private Action<AskResult> mOnResult;
    private Queue<Action> mPending = new Queue<Action>();

    /// <summary>
    /// Creates the instance once under PUiRoot. Call this before using Ins.
    /// </summary>
    public static void Ready()
    {
        if (Ins == null)
        {
            Ins = Instantiate(Resources.Load<GameObject>("PUi/UiAsk"), PUiRoot.Ins.Transform).GetComponent<UiAsk>();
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

    //==================
    // 질문
    //==================

    public void In_BringIn_Message(string _title, string _text, AskType _askType, Action<AskResult> _onResult)
    {
        Ask(() =>
        {
            mOnResult = _onResult;

            lbTitle.text = _title;
            lbText.text = _text;
            goCost.SetActive(false);
            SetButtons(_askType);
        });
    }

    public void In_BringIn_BuyStage(int _chapter, int _stage, Action<AskResult> _onResult)
    {
        Ask(() =>
        {
            mOnResult = _onResult;

            GameMoney cost = GameCost.GetStageOpenCost(_chapter, _stage);

            lbTitle.text = Msg.Notice;
            lbText.text = string.Format(Msg.ASK_BUY_STAGE, _chapter, _stage);
            goCost.SetActive(true);
            lbCost.text = string.Format("{0} {1}", PUtil.ToMoney(cost.cost), Msg.ITEM_NAME_GOLD);
            SetButtons(AskType.YesNoCancel);
        });
    }

    public void In_BringIn_BuyCharacter(int _characterId, Action<AskResult> _onResult)
    {
        Ask(() =>
        {
            mOnResult = _onResult;

            Chart_Character_Data data = Chart_Character.dicData[_characterId];

            lbTitle.text = Msg.Notice;
            lbText.text = Chart_Lng.Get(data.name_id);
            goCost.SetActive(true);
            lbCost.text = string.Format("{0} {1}", PUtil.ToMoney(data.GetCost()), data.IsJemCharacter() ? Msg.ITEM_NAME_GEM : Msg.ITEM_NAME_MPAY);
            SetButtons(AskType.YesNoCancel);
        });
    }

    private void Ask(Action _setContent)
    {
        if (mFsm.currentState == State.BRING_IN)
        {
            mPending.Enqueue(_setContent);
            return;
        }

        _setContent();
        In_BringIn();
    }

    private void SetButtons(AskType _askType)
    {
        goYes.SetActive(true);
        goNo.SetActive(_askType == AskType.YesNoCancel);
        goCancel.SetActive(_askType == AskType.YesNoCancel);
    }

    //==================
    // 버튼
    //==================

    public void BtnYes()
    {
        Answer(AskResult.Yes);
    }

    public void BtnNo()
    {
        Answer(AskResult.No);
    }

    public void BtnCancel()
    {
        Answer(AskResult.Cancel);
    }

    protected override void On_BackKeyToDissMiss()
    {
        base.On_BackKeyToDissMiss();
        Answer(AskResult.Cancel);
    }

    /// <summary>
    /// Closes, then answers. The callback may ask again at once; otherwise the next waiting question
    /// opens.
    /// </summary>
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

        if (mFsm.currentState != State.BRING_IN && mPending.Count > 0)
        {
            mPending.Dequeue()();
            In_BringIn();
        }
    }
}
