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
        return Mathf.CeilToInt(perfect * 2.0f);
    }

    public int GetGoodScore()
    {
        return Mathf.CeilToInt(good * 1.5f);
    }

    public int GetMaxComboScore(int _bonus)
    {
        return Mathf.CeilToInt((maxCombo + _bonus) * 10.0f);
    }

    internal int GetBadScore()
    {
        return Mathf.CeilToInt(bad * -1.0f);
    }

    public int GetMissScore()
    {
        return Mathf.CeilToInt(miss * -2.0f);
    }
}
