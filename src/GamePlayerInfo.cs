/*
 * Holds one player's state for a single game: life, dash gauge and dash count, judgment tallies,
 * the last played domino object and the end-of-game gold and score. MakeLocalPlayer creates the
 * local player and registers it by PlayerType for GetPlayerInfo. SetGameResultData folds the
 * judgment scores, the character's combo and dash bonuses and the collected gold into totalScore,
 * scaled by a difficulty factor. Every event starts with a no-op handler, so raising one never
 * needs a null check.
 */
using I2.Loc;
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GamePlayerInfo
{
    public DominoObject lastDominoObject_stickOrToy;
    public static GamePlayerInfo localPlayer { get; private set; }

    public event Action<DominoObject> onChangedDominoObject = (DominoObject obj) => { };
    DominoObject mLastPlayObject;

    static Dictionary<PlayerType, GamePlayerInfo> mDicPlayerInfo = new Dictionary<PlayerType, GamePlayerInfo>();

    public static void MakeLocalPlayer()
    {
        localPlayer = new GamePlayerInfo();
        // localPlayer is replaced before Add runs, so a second call swaps in a fresh instance and
        // then throws because Local is already registered.
        mDicPlayerInfo.Add(PlayerType.Local, localPlayer);
    }

    public static GamePlayerInfo GetPlayerInfo(PlayerType type)
    {
        // Throws KeyNotFoundException for a type that was never registered.
        return mDicPlayerInfo[type];
    }


    public int playCharacterId = 1;
    public float lifeEnergy;
    float m_lifeEnergyMax;
    public int mDashCount;
    public int mDashEnergy;
    public GameJudgeData judgeData = new GameJudgeData();
    public GameLock lockDashGauge = new GameLock();

    public PlayManager playerManager;

    int m_dashUsedCount;

    public DominoObject lastPlayObject
    {
        get
        {
            return mLastPlayObject;
        }

        set
        {
            // The event fires on every assignment, including when the same object is assigned
            // again.
            mLastPlayObject = value;
            onChangedDominoObject(mLastPlayObject);
        }
    }

    internal float gaugeDash
    {
        get
        {
            // Returns the gauge as a fraction, for example 50 becomes 0.5.
            return mDashEnergy / 100.0f;
        }
    }

    internal bool isMaxDash
    {
        get
        {
            return mDashCount >= Const.DASH_MAX;
        }
    }

    public event System.Action<GamePlayerInfo> onDashChanged = (GamePlayerInfo obj) => { };
    public event System.Action<GamePlayerInfo> onChangedDashValue = (GamePlayerInfo obj) => { };

    public int totalScore
    {
        get; private set;
    }

    public int gold_total
    {
        get;private set;
    }

    public int gold_chapter
    {
        get;private set;
    }

    public int gold_miniGame
    {
        get;private set;
    }

    public int gold_stageChallenge
    {
        get;private set;
    }

    public int GetGold_NoChallenge()
    {
        // Returns the total gold without the stage challenge reward, never below 0.
        return Math.Max(gold_total - gold_stageChallenge, 0);
    }

    public void SetGameResultData(
        Difficulty _difficulty,
        int _gold_base,
        int _gold_miniGame, 
        int _gold_stageChallenge
        )
    {
        totalScore = 0;
        gold_chapter = _gold_base;
        gold_miniGame = _gold_miniGame;
        gold_stageChallenge = _gold_stageChallenge;
        // gold_total is also added into the score below, so collected gold raises totalScore.
        gold_total = gold_chapter + gold_miniGame + gold_stageChallenge;

        var defficultyScoreFactor = GameValue.DifficultyToScoreFactor(_difficulty);
        var perfectScore = judgeData.GetPerfectScore();
        var goodScore = judgeData.GetGoodScore();
        var badScore = judgeData.GetBadScore();
        var missScore = judgeData.GetMissScore();
        var maxcombo_bonus = Chart_Character.dicData[playCharacterId].maxcombo_bonus;
        var maxComboScore = judgeData.GetMaxComboScore(maxcombo_bonus);
        var dashScore = m_dashUsedCount * Chart_Character.dicData[playCharacterId].dash_bonus_score;

        // Every judgment score is added as-is, so the sign of its constant factor decides whether
        // it raises or lowers the sum. A negative product is clamped to 0 before rounding up.
        float finalScore =
            perfectScore +
            goodScore +
            badScore +
            missScore +
            maxComboScore +
            dashScore+ 
            gold_total
            ;

        finalScore *= defficultyScoreFactor;

        totalScore = Mathf.CeilToInt(Math.Max(0f, finalScore));
    }

    public int dashEnergy
    {
        get
        {
            return mDashEnergy;
        }
        set
        {
            // While the gauge is locked, the assignment is dropped entirely and onChangedDashValue
            // does not fire.
            if (lockDashGauge.isLock)
            {
                return;
            }

            mDashEnergy = value;

            if (mDashEnergy >= 100)
            {
                // Only one 100 carries per assignment: 130 becomes count + 1 with 30 left over.
                // The dashCount setter also clamps the count to DASH_MAX and raises onDashChanged.
                dashCount++;
                mDashEnergy -= 100;

                if (dashCount > Const.DASH_MAX)
                {
                    dashCount = Const.DASH_MAX;
                }
            }

            onChangedDashValue(this);
        }
    }

    public int dashCount
    {
        get
        {
            return mDashCount;
        }
        set
        {
            mDashCount = value;
            if(mDashCount > Const.DASH_MAX)
            {
                mDashCount = Const.DASH_MAX;
            }
            onDashChanged(this);
        }
    }

    public void UseDashPower()
    {
        // The count is cleared first. If the gauge is locked, the energy reset that follows is
        // ignored.
        this.dashCount = 0;
        this.dashEnergy = 0;
    }

    public float lifePersent
    {
        get
        {
            return lifeEnergy/ m_lifeEnergyMax;
        }
    }

    public void ChangeLife(float v)
    {
        lifeEnergy += v;
        // Keeps lifeEnergy within 0 and the maximum set by SetLife.
        if (lifeEnergy < 0)
        {
            lifeEnergy = 0;
        }
        else if(lifeEnergy > m_lifeEnergyMax)
        {
            lifeEnergy = m_lifeEnergyMax;
        }
    }
    
    public bool IsLifeZero()
    {
        return lifeEnergy <= 0;
    }
    internal void SetLife(float _life, Difficulty _defficulty)
    {
        lifeEnergy = _life;
        // The maximum keeps the full value while the starting life is cut by difficulty and
        // rounded up. For example, 10 on Hard starts at 3, so lifePersent begins at 0.3. Any other
        // difficulty starts at full life.
        m_lifeEnergyMax = _life;
        switch (_defficulty)
        {
            case Difficulty.Normal:
                lifeEnergy = Mathf.CeilToInt(lifeEnergy * 0.5f);
                break;
            case Difficulty.Hard:
                lifeEnergy = Mathf.CeilToInt(lifeEnergy * 0.3f);
                break;

        }
    }

    internal void SetDashUsedCount(int _v)
    {
        // This count is multiplied by the character's dash_bonus_score in SetGameResultData.
        m_dashUsedCount = _v;
    }

    public void PlusDashUsedCount(int _n)
    {
        m_dashUsedCount += _n;
    }

    public int GetDashUsedCount()
    {
        return m_dashUsedCount;
    }
}
