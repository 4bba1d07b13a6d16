/*
 * Plays stage 1-1 to check how touches are judged and how the combo, dash and goal gauges move. It
 * also checks how life follows judgement, difficulty and character, and how a stage ends as a
 * clear or a time over. ToStage marks both first-stage tutorials as watched and sets the
 * difficulty before entering, so play starts at once. Halt then waits until the chain stops at a
 * touch stick, and TouchWithin touches once the next stick is close enough. Gauge reads a
 * percentage out of a screen dump.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlayTests : PlayerTest
{
    PlayManager pm { get { return PlayManager.GetInstance(PlayerType.Local); } }

    /// <summary>
    /// Reads "name: N%" from the dump, so "mGauge: 25%" gives 25. A gauge that is not found reads
    /// as 100.
    /// </summary>
    static int Gauge(string shown, string name)
    {
        var m = Regex.Match(shown, name + @": (\d+)%");
        return m.Success ? int.Parse(m.Groups[1].Value) : 100;
    }

    /// <summary>Stage 1-1 with its tutorials seen, on the difficulty given, up to the start of play.</summary>
    void ToStage(Difficulty difficulty)
    {
        ToMain();
        var disk = LocalPlayer.ins.localDisk;
        disk.SetFlag("FLAG_TUTORIAL_WATCHED1");
        disk.SetFlag("FLAG_STAGE_TUTORIAL_WATCHED1");
        disk.SetDifficulty(difficulty);
        // Two clicks on item #0 start stage 1-1, and picking the first challenge begins play.
        Run("key escape", "click UiGameStageItem#0.OnClick", "click UiGameStageItem#0.OnClick", "wait 5", "click UiStageChallengeItem#0.Btn_Select");
        Assert.True(pm.isPlaying);
    }

    /// <summary>
    /// Fails unless the chain stops at a waiting stick within 10 s.
    /// </summary>
    void Halt() { Assert.True(EngineHost.RunUntil(() => pm.waitingPack != null, 10)); }

    /// <summary>Touches once the next touch stick is at most `seconds` from being struck.</summary>
    void TouchWithin(float seconds)
    {
        // Runs frames until a next stick exists and its time to the strike is within range,
        // failing after 10 s.
        Assert.True(EngineHost.RunUntil(() => pm.FindNextTouchPack(out _, out float t) && t <= seconds, 10));
        pm.In_Touch();
    }

    [Fact]
    public void FirstStagePlaysToAClearWithTypedTapsAndADash()
    {
        ToFirstGame();
        var before = Run("show");
        Assert.Contains("Stage 1-1", before);
        // Gauge gives 100 when a gauge is missing, so this also proves the gauge is on screen.
        Assert.True(Gauge(before, "m_gauge") < 100);

        var s = Run("tap", "show");
        Assert.Contains("lbText: Perfect", s);
        // After the first Perfect the gauge reads 25%.
        Assert.Equal(25, Gauge(s, "mGauge"));
        Assert.True(Gauge(s, "mUiGaolProgressBar") > Gauge(before, "mUiGaolProgressBar"));
        Assert.Contains("mLbCombo: 2", Run("wait 2", "tap", "show"));

        // Two more taps bring the combo to 4 and fill a dash level.
        s = Run("wait 2", "tap", "wait 0.77", "tap", "show");
        Assert.Contains("mLbCombo: 4", s);
        Assert.Contains("lbDashLevel: 1", s);
        int goal = Gauge(s, "mUiGaolProgressBar");

        s = Run("click UiBtnDash.BtnDashCall", "show");
        Assert.DoesNotContain("lbDashLevel", s);
        Assert.True(Gauge(s, "mUiGaolProgressBar") > goal);
        // The dash blows 5 sticks, whose bodies are hidden. Inactive objects are included in the
        // search so they can be counted.
        var blown = pm.pipeRoot.GetComponentsInChildren<DominoStick>(true).Where(x => !x.body.gameObject.activeSelf);
        Assert.Equal(5, blown.Count());

        s = Run("wait 8", "show UiResult");
        Assert.Contains("STAGE CLEAR", s);
        Assert.Contains("Perfect 4", s);
        Assert.Contains("Dash 1", s);
    }

    [Fact]
    public void TouchIsJudgedByTimeToTheStrikeOrTimeWaited()
    {
        ToStage(Difficulty.Easy);
        var judged = new List<HitJudgeType>();
        pm.onJudged += (j, _) => judged.Add(j);

        Halt();
        // After the Good and the Miss, touches 0.2, 0.12 and 0.06 s before the strike give Bad,
        // Good and Perfect.
        EngineHost.RunFrames(3);      // waited 0.1 s
        pm.In_Touch();
        pm.In_Touch();                // the next touch stick is still far
        TouchWithin(0.2f);
        TouchWithin(0.12f);
        TouchWithin(0.06f);

        Assert.Equal(new[] { HitJudgeType.Good, HitJudgeType.Miss, HitJudgeType.Bad, HitJudgeType.Good, HitJudgeType.Perfect }, judged);
        var data = pm.playerInfo.judgeData;
        // The combo ends at 2 from the last Good and the Perfect. The first Good alone reached
        // only 1, so the max is also 2.
        Assert.Equal((1, 2, 1, 1, 2, 2), (data.perfect, data.good, data.bad, data.miss, data.combo, data.maxCombo));
        Assert.Contains("mLbCombo: 2", Run("show UiCombo"));
    }

    [Fact]
    public void JudgementWindowsReadTheSameOnACommaDecimalDevice()
    {
        var culture = CultureInfo.CurrentCulture;
        // German culture writes decimals with a comma. The same waits must still give Good and
        // Miss, so the judgement windows must be read the same under any culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            ToStage(Difficulty.Easy);
            var judged = new List<HitJudgeType>();
            pm.onJudged += (j, _) => judged.Add(j);
            Halt();
            EngineHost.RunFrames(3);
            pm.In_Touch();
            pm.In_Touch();
            Assert.Equal(new[] { HitJudgeType.Good, HitJudgeType.Miss }, judged);
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void RotationStoppedDuringADashPauseTurnsOnTheNextPlay()
    {
        ToStage(Difficulty.Easy);
        // a dash pause still held when the stage stops, then the next play and the dash's resume
        var rotation = DominoRotationManager.Ins;
        rotation.Pause();
        rotation.In_Stop();
        rotation.In_Play();
        rotation.Resume();
        // Speed must be positive both after Stop and Play with a pause still held, and after a
        // plain pause and resume.
        Assert.True(rotation.dominoStickRotSpeed > 0);
        rotation.Pause();
        rotation.Resume();
        Assert.True(rotation.dominoStickRotSpeed > 0);
    }

    [Fact]
    public void LifeFollowsJudgementDifficultyAndCharacter()
    {
        ToStage(Difficulty.Easy);
        // difficulty, character, life at the start, after a Perfect, after a Miss
        var cases = new[] { (Difficulty.Easy, 1, 100, 100, 90), (Difficulty.Normal, 1, 50, 50, 35), (Difficulty.Hard, 3, 31, 31, 14) };
        foreach (var (difficulty, character, start, perfect, miss) in cases)
        {
            if (difficulty != Difficulty.Easy)
            {
                LocalPlayer.ins.localDisk.SetDifficulty(difficulty);
                GamePlayerInfo.localPlayer.playCharacterId = character;
                // Other difficulties and characters take effect through Retry from the pause view,
                // which starts the stage again.
                Run("key escape", "click UiPause.Btn_Retry", "wait 5", "click UiStageChallengeItem#0.Btn_Select");
            }
            Halt();
            Assert.Equal(start - 2, pm.playerInfo.lifeEnergy);   // one beat of the heart timer
            pm.In_Touch();
            Assert.Equal(perfect, pm.playerInfo.lifeEnergy);
            pm.In_Touch();
            Assert.Equal(miss, pm.playerInfo.lifeEnergy);
        }
    }

    [Fact]
    public void LifeAtZeroEndsAsTimeOver()
    {
        // no taps on Hard: the heart timer drains 30 life in 15 s
        ToStage(Difficulty.Hard);
        float start = Time.time;
        Assert.True(EngineHost.RunUntil(() => !pm.isPlaying, 30));
        Assert.False(GameManager.Ins.isStageClear);
        // The range of 13 to 16 s allows for frame timing around the 15 s drain.
        Assert.InRange(Time.time - start, 13f, 16f);
        Assert.Contains("TIME OVER", Run("wait 8", "show UiResult"));

        // after a Perfect, two Misses (-20 each) end it at once
        Run("click UiResult.Btn_Retry", "wait 5", "click UiStageChallengeItem#0.Btn_Select");
        Halt();
        pm.In_Touch();
        pm.In_Touch();
        // The Perfect restores life to 30, and one Miss leaves 10 with play going on. The second
        // Miss reaches zero.
        Assert.True(pm.isPlaying);
        pm.In_Touch();
        Assert.False(pm.isPlaying);
        Assert.Contains("TIME OVER", Run("wait 8", "show UiResult"));
    }
}
