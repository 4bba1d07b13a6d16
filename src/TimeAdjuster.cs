/// <summary>
/// One owner's share of the game speed. PGameSpeed multiplies every adjuster's speed into
/// Time.timeScale.
/// </summary>
public class TimeAdjuster
{
    public float speed { get; private set; }

    private PGameSpeed mGameSpeed;

    internal TimeAdjuster(PGameSpeed _gameSpeed)
    {
        mGameSpeed = _gameSpeed;
        speed = 1f;
    }

    public void SetSpeed(float _speed)
    {
        speed = _speed;
        mGameSpeed.UpdateTimeScale();
    }
}
