/*
 * Tallies judgment counts and the current combo, keeping the highest combo reached in maxCombo.
 * Each score getter multiplies one tally by its own constant factor and rounds up to an int.
 */
using UnityEngine;

public class GameJudgeData
{
    public int perfect;
    public int good;
    public int bad;
    public int miss;
    public int maxCombo;
    private int mCombo;

    public int combo
    {
        get
        {
            return mCombo;
        }
        // Raising combo past maxCombo also raises maxCombo. Dropping combo back to 0 leaves
        // maxCombo unchanged, so the peak survives combo breaks until ResetData.
        set
        {
            mCombo = value;
            if (maxCombo < mCombo)
            {
                maxCombo = mCombo;
            }
        }
    }
    internal void ResetData()
    {
        perfect = 0;
        good = 0;
        bad = 0;
        miss = 0;
        maxCombo = 0;

        combo = 0;
    }

    public int GetPerfectScore()
    {
        return Mathf.CeilToInt(perfect * Const.SCORE_PERFECT_FACTOR);
    }

    public int GetGoodScore()
    {
        return Mathf.CeilToInt(good * Const.SCORE_GOOD_FACTOR);
    }

    public int GetMaxComboScore(int _bonus)
    {
        // The bonus is added before scaling: maxCombo 20 with _bonus 5 gives 25 ×
        // SCORE_MAXCOMBO_FACTOR, rounded up.
        return Mathf.CeilToInt((maxCombo + _bonus) * Const.SCORE_MAXCOMBO_FACTOR);
    }

    internal int GetBadScore()
    {
        return Mathf.CeilToInt(bad * Const.SCORE_BAD_FACTOR);
    }

    public int GetMissScore()
    {
        return Mathf.CeilToInt(miss * Const.SCORE_MISS_FACTOR);
    }
}
