/// <summary>
/// 미니게임에서 잡은 코인 수
/// </summary>
public class MiniGameScore
{
    public int catchCount { get; private set; }

    public void PlusCatchCount(int _n)
    {
        catchCount += _n;
        GameEvent.EventChangedCatchCount(catchCount);
    }
}
