using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 출석 보상 한 칸 (한 주의 하루). day 는 뷰에 정해져 있다.
/// </summary>
public class UiDailyRewardItem : MonoBehaviour
{
    public int day = 1;

    public UILabel lbDay;
    public UILabel lbReward;
    public UISprite icon;
    /// <summary>
    /// 이미 받은 날
    /// </summary>
    public GameObject goChecked;
    /// <summary>
    /// 오늘 받을 날
    /// </summary>
    public GameObject goToday;

    /// <summary>
    /// Days before _today show as taken, _today as today's reward.
    /// </summary>
    public void SetInfo(Chart_DailyReward_Data _data, int _today)
    {
        lbDay.text = string.Format(Msg.DAILY_REWARD_DAY, day);

        // Gems show their icon when the day has any; a day with both shows both amounts.
        icon.spriteName = _data.reward_gem > 0 ? "Jem_base" : "Ui_Shop_Icon_Coins";

        var _parts = new List<string>();
        if (_data.reward_gold > 0) _parts.Add(PUtil.ToMoney(_data.reward_gold) + " " + Msg.ITEM_NAME_GOLD);
        if (_data.reward_gem > 0) _parts.Add(PUtil.ToMoney(_data.reward_gem) + " " + Msg.ITEM_NAME_GEM);
        lbReward.text = string.Join(" + ", _parts.ToArray());

        goChecked.SetActive(day < _today);
        goToday.SetActive(day == _today);
    }
}
