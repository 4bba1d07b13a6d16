/// <summary>
/// Maps a difficulty to a score multiplier: Normal gives 1.5, Hard gives 2.0, and every other
/// difficulty value gives 1.0.
/// </summary>
public class GameValue
{
    public static float DifficultyToScoreFactor(Difficulty _difficulty)
    {
        float factor = 1;
        switch(_difficulty)
        {
            case Difficulty.Normal:
                factor = 1.5f;
                break;

            case Difficulty.Hard:
                factor = 2.0f;
                break;

            default:
                factor = 1.0f;
                break;
        }

        return factor;
    }
}
