/*
 * Rank reward popup. On_BringInBefore fills the labels from the last rank reward check stored by
 * NetManager, so that check must already have arrived. Btn_Gain blocks input with the super blind
 * and the connecting indicator, then sends the claim. Gain_Result lifts both blocks and shows the
 * server message on failure. On success it records the day, closes the popup, adds the reward to
 * the wallet and shows the item window.
 */
using UnityEngine;

/// <summary>
/// 랭킹 보상 팝업. 랭킹 메뉴 진입 후 보상 확인(cmd203)에서 보상이 있으면 MainScene 이 연다.
/// 받기 버튼이 서버에 수령(cmd204)을 보내고, 지갑에 넣고, 오늘 받은 날로 기록한다.
/// </summary>
public class UiRankReward : UiPopup5
{
    public static UiRankReward ins { get; private set; }

    public UILabel m_lbRank;
    public UILabel m_lbScore;
    public UILabel m_lbReward;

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

    protected override void On_BringInBefore()
    {
        base.On_BringInBefore();
        UpdateDisplay();
    }

    void UpdateDisplay()
    {
        var _check = NetManager.last_rdata_rank_reward_check;

        m_lbRank.text = _check.GetRankByMode(Const.MODE_STAGE);
        // Score and gold arrive as strings, and int.Parse throws if a value is not numeric.
        m_lbScore.text = PUtil.ToMoney(int.Parse(_check.GetScore_ByMode(Const.MODE_STAGE)));
        m_lbReward.text = PUtil.ToMoney(int.Parse(_check.GetGoldByMode(Const.MODE_STAGE)));
    }

    public void Btn_Gain()
    {
        PUi.ins.PlayAudioClick();

        PUiSuperBlind.ins.BringIn(gameObject);
        UiNetConnecting.ins.BringIn(this);

        NetManager.Get().Rank_Reward_Gain_Send(Const.MODE_STAGE, Gain_Result);
    }

    void Gain_Result(PResult _result)
    {
        // The same owners passed in Btn_Gain release the blocks here, and this happens before the
        // success check, so a failed claim also unblocks the screen.
        PUiSuperBlind.ins.DissMiss(gameObject);
        UiNetConnecting.ins.DissMiss(this);

        if (!_result.isSuccess)
        {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, null);
            return;
        }

        var _gain = _result.extraData as RData_Rank_Reward_Gain;

        // 받은 날 기록: 오늘은 다시 열리지 않는다
        DailyReward.UpdateGainDay_Rank();

        In_DissMiss();

        // The wallet receives the category and amount from the claim response, not the gold shown
        // from the earlier check.
        LocalPlayer.ins.wallet.PlusMoney(_gain.GetRewardCategory(), _gain.GetRewardValue());

        var _gameItem = GetItemData.Get(_gain.GetRewardCategory(), 0, _gain.GetRewardValue());
        UiGetItem.ins.In_BringIn(_gameItem, GameDesc.ItemGet_Reward(_gameItem), null);
    }
}
