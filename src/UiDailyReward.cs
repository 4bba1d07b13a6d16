using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 출석(일일) 보상 팝업. 스테이지 선택에 들어와서 오늘 아직 안 받았으면 MainScene 이 서버 확인(cmd205)
/// 후에 연다. 마지막 확인 결과의 주/일과 보상 차트를 보여주고, 받기 버튼이 수령(cmd206)을 보낸다.
/// </summary>
public class UiDailyReward : UiPopup5
{
    public static UiDailyReward ins { get; private set; }

    public UILabel m_lbWeek;
    public UILabel m_lbToday;

    List<UiDailyRewardItem> m_items = new List<UiDailyRewardItem>();

    protected override void On_Awake()
    {
        base.On_Awake();
        ins = this;

        m_items.AddRange(m_body.GetComponentsInChildren<UiDailyRewardItem>(true));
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
        var _check = NetManager.last_rdata_daily_reward_check;

        m_lbWeek.text = string.Format(Msg.DAILY_REWARD_WEEK, _check.week);
        m_lbToday.text = string.Format(Msg.DAILY_REWARD_DAY, _check.day);

        for (int i = 0; i < m_items.Count; i++)
        {
            m_items[i].SetInfo(GetChartData(_check.week, m_items[i].day), _check.day);
        }
    }

    /// <summary>
    /// The chart may hold fewer weeks than the player has reached: the weeks then repeat, so week 3
    /// of a two-week chart reads week 1.
    /// </summary>
    static Chart_DailyReward_Data GetChartData(int _week, int _day)
    {
        int _maxWeek = 1;
        foreach (var item in Chart_DailyReward.dicData.Values)
        {
            if (item.week > _maxWeek) _maxWeek = item.week;
        }
        int _chartWeek = (_week - 1) % _maxWeek + 1;

        foreach (var item in Chart_DailyReward.dicData.Values)
        {
            if (item.week == _chartWeek && item.day == _day)
            {
                return item;
            }
        }
        return new Chart_DailyReward_Data();
    }

    public void Btn_Gain()
    {
        PUi.ins.PlayAudioClick();

        PUiSuperBlind.ins.BringIn(gameObject);
        UiNetConnecting.ins.BringIn(this);

        NetManager.Get().DailyReward_Gain_Send(Gain_Result);
    }

    void Gain_Result(PResult _result)
    {
        PUiSuperBlind.ins.DissMiss(gameObject);
        UiNetConnecting.ins.DissMiss(this);

        if (!_result.isSuccess)
        {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, null);
            return;
        }

        var d = _result.extraData as RData_DailyReward_Gain;

        LocalPlayer.ins.wallet.PlusMoney(d.reward_gem_int, d.reward_gold_int);

        // 받은 날 기록: 오늘은 다시 열리지 않는다
        DailyReward.UpdateGainDay_Daily();

        In_DissMiss();

        // Both kinds can come on one day (gold and gems): the window shows each.
        var _gold = GetItemData.Get(eItemCategory.Gold, 0, d.reward_gold_int);
        var _gem = GetItemData.Get(eItemCategory.Gem, 0, d.reward_gem_int);
        if (d.reward_gem_int > 0 && d.reward_gold_int > 0)
        {
            UiGetItem.ins.In_BringIn(_gem, GameDesc.ItemGet_Reward(_gold) + "\n" + GameDesc.ItemGet_Reward(_gem), null);
        }
        else if (d.reward_gem_int > 0)
        {
            UiGetItem.ins.In_BringIn(_gem, GameDesc.ItemGet_Reward(_gem), null);
        }
        else
        {
            UiGetItem.ins.In_BringIn(_gold, GameDesc.ItemGet_Reward(_gold), null);
        }
    }
}
