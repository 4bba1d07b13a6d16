using System;

/// <summary>
/// 화면들이 구독하는 게임 이벤트. ins 는 처음부터 하나 있다.
/// 값을 바꾸는 쪽은 static Event... 함수로 알린다.
/// </summary>
public class GameEvent
{
    public static GameEvent ins { get; private set; } = new GameEvent();

    // 재화
    public event Action<int> onChangedPlayerGold;
    public event Action<int> onChangedPlayerJem;

    // 난이도
    public event Action<Difficulty> onChangedDifficulty;

    // 스테이지 선택 화면에서 고른 스테이지 (chapter, stage)
    public event Action<int, int> on_ui_selectedStage;

    // MPay 지갑
    public event Action on_mpay_login;
    public event Action<string> on_mpay_changed_balance;

    // 미니게임 코인 잡은 수
    public event Action<int> onChagedCatchCount;

    public static void EventChangedPlayerGold(int _gold)
    {
        if (ins.onChangedPlayerGold != null) ins.onChangedPlayerGold(_gold);
    }

    public static void EventChangedPlayerJem(int _jem)
    {
        if (ins.onChangedPlayerJem != null) ins.onChangedPlayerJem(_jem);
    }

    public static void EventChangedDifficulty(Difficulty _difficulty)
    {
        if (ins.onChangedDifficulty != null) ins.onChangedDifficulty(_difficulty);
    }

    public static void Event_Ui_SelectedStage(int _chapter, int _stage)
    {
        if (ins.on_ui_selectedStage != null) ins.on_ui_selectedStage(_chapter, _stage);
    }

    public static void Event_Mpay_Login()
    {
        if (ins.on_mpay_login != null) ins.on_mpay_login();
    }

    public static void Event_Mpay_ChangedBalance(string _balance)
    {
        if (ins.on_mpay_changed_balance != null) ins.on_mpay_changed_balance(_balance);
    }

    public static void EventChangedCatchCount(int _count)
    {
        if (ins.onChagedCatchCount != null) ins.onChagedCatchCount(_count);
    }
}
