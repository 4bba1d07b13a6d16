// 게임 전역 상태.
public class GameInfo
{
    /// <summary>
    /// 지금 떠 있는 씬. 각 씬의 Awake 에서 바꾼다.
    /// </summary>
    public static SceneName CurrentScene { get; set; }
}
