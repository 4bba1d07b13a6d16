/// <summary>
/// 게임 안의 가격들. 값은 설정 차트에서 읽는다.
/// </summary>
public class GameCost
{
    /// <summary>
    /// 잠긴 스테이지를 여는 골드. chapter * stage_open_cost_chapter + stage * stage_open_cost_stage
    /// 예) 기본값 100, 10 이면 1-3 은 130 골드.
    /// </summary>
    public static GameMoney GetStageOpenCost(int _chapter, int _stage)
    {
        GameMoney money = new GameMoney();
        money.moneyType = MoneyType.Gold;
        money.cost = _chapter * Chart_Setting.GetInt("stage_open_cost_chapter")
            + _stage * Chart_Setting.GetInt("stage_open_cost_stage");
        return money;
    }
}
