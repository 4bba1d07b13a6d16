/*
 * Loads every shared chart in one call, with Chart_Setting read before GameSetting.Initlize. Each
 * shown ReadChart returns early once its data is present, so calling this again is cheap.
 */
using UnityEngine;

// 차트 관련.
public class Chart_Manager {
    public static void IntilizeCommon()
    {
        Chart_Setting.ReadChart();
        GameSetting.Initlize();

        Chart_Gacha.ReadChart();
        Chart_Judge.ReadChart();
        Chart_Character.ReadChart();
        Chart_Shop_Jem.ReadChart();
        Chart_DailyReward.ReadChart();
        Chart_StageChallenge.ReadChart();
    }
}
