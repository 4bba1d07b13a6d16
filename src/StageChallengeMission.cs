/*
 * Tracks progress on one stage challenge mission. SetId loads the mission's code and target value
 * from the chart, and it must run before Start_Checking, which switches on code. Start_Checking
 * resets the counter and subscribes one handler to a gameplay event, chosen by code. Each handler
 * updates current_value and raises onChangedValue, so observers can read IsSucces and GetPersent.
 */
using UnityEngine;

public class StageChallengeMission
{
    public int id, code, value, current_value;

    /// <summary>
    /// Starts with an empty delegate so the handlers can invoke it without a null check.
    /// </summary>
    public event System.Action onChangedValue = delegate { };

    public void SetId(int _id)
    {
        id = _id;

        code = Chart_StageChallenge.dicData[id].code;
        value = Chart_StageChallenge.dicData[id].value;
    }

    public void Start_Checking()
    {
        current_value = 0;
        // An unrecognised code subscribes nothing, so current_value stays 0.
        switch (code)
        {
            case 1:
                PlayManager.GetInstance(PlayerType.Local).onJudged += OnJudged_Perfect;
                break;

            case 2:
                PlayManager.GetInstance(PlayerType.Local).onJudged += OnJudged_Good_Perfect;
                break;

            case 3:
                PlayManager.GetInstance(PlayerType.Local).onJudged += OnJudged_MaxCombo;
                break;

            case 4:
                PlayManager.GetInstance(PlayerType.Local).onDashStart += OnDashStart;
                break;

            case 5:
                GameEvent.ins.onChagedCatchCount += OnChangedCatchCount;
                break;

            case 6:
                // All-combo is pass or fail, so the target is forced to 1 whatever the chart value
                // is.
                value = 1;
                PlayManager.GetInstance(PlayerType.Local).onGameEnd += OnCheck_AllCombo;
                break;
        }
    }
    private void OnChangedCatchCount(int _coin)
    {
        // Catch count arrives as a total, so it replaces the counter instead of adding to it.
        current_value = _coin;
        onChangedValue();
    }
    private void OnJudged_Perfect(HitJudgeType _judge, DominoStick _stick)
    {
        if (HitJudgeType.Perfect == _judge)
        {
            current_value++;
            onChangedValue();
        }
    }
    private void OnCheck_AllCombo(PlayManager _pm)
    {
        if (!_pm.isTimeOver && 0 == _pm.playerInfo.judgeData.bad && 0 == _pm.playerInfo.judgeData.miss)
        {
            current_value++;
            onChangedValue();
        }
    }
    private void OnJudged_Good_Perfect(HitJudgeType _judge, DominoStick _stick)
    {
        if (HitJudgeType.Perfect == _judge || HitJudgeType.Good == _judge)
        {
            current_value++;
            onChangedValue();
        }
    }
    private void OnJudged_MaxCombo(HitJudgeType _judge, DominoStick _stick)
    {
        // Copies the player's max combo after every judgement of any type, instead of counting.
        current_value = GamePlayerInfo.localPlayer.judgeData.maxCombo;
        onChangedValue();
    }
    private void OnDashStart()
    {
        current_value++;
        onChangedValue();
    }
    internal bool IsSucces()
    {
        switch (code)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
                if (current_value >= value)
                {
                    return true;
                }
                break;
        }
        return false;
    }
    internal float GetPersent()
    {
        // Example: 30 against a target of 40 gives 0.75, and 50 against 40 is clamped to 1.
        return Mathf.Clamp01(current_value / (float)value);
    }
}
