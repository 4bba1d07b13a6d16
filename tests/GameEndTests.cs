/*
 * Plays stage 1-1 to its result and beyond, checking the tutorial step, the coins paid through the
 * test server, a chosen challenge's reward, the mini-game, pause, and a reward send that fails and
 * is retried. The helpers build on each other. ClearFirstStage enters the first game and uses
 * TapThrough until the result shows, and Replay goes from that result back into the stage, so
 * tests call them in that order. Gold and command counts are read from the server's record of the
 * player named Tester, who has 1000 gold before any reward.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Stage challenge, mini-game, pause, game end and result, in-game tutorials.
public class GameEndTests : PlayerTest
{
    static PlayManager Pm { get { return PlayManager.GetInstance(PlayerType.Local); } }
    /// <summary>
    /// False both when no result screen exists and when it exists but is hidden.
    /// </summary>
    static bool ResultShown() { return UiResult.Ins != null && UiResult.Ins.gameObject.activeSelf; }
    GameServer.StandInPlayer Player() { return start.server.FindPlayerByNickname("Tester"); }
    /// <summary>
    /// Counts how often the server got the given command, so a resend after a failure shows as 2.
    /// </summary>
    int Sent(string cmd) { return start.server.ReceivedCommands.Count(c => c == cmd); }

    /// <summary>Taps each touch stick the moment the chain waits on it (a Perfect), until <paramref name="until"/>.</summary>
    void TapThrough(Func<bool> until)
    {
        // A tap is due when a stick is waiting and either touch is unlocked or the tutorial's
        // input prompt is showing, since tutorial steps hold the touch lock.
        Func<bool> tapNow = () => Pm.waitingPack != null && (!Pm.touchLock.isLock || UiTutoInput.ins.gameObject.activeSelf);
        // Runs at most 40 rounds. Each round runs the engine up to 60 s until the goal is met or a
        // tap is due.
        for (int i = 0; i < 40 && !until(); i++)
        {
            // No tap is sent once the goal has arrived, so nothing lands on the screen that
            // follows.
            if (EngineHost.RunUntil(() => until() || tapNow(), 60f) && !until()) Run("tap");
        }
        Assert.True(until());
        // Waits for the input blocker to lift, otherwise the next clicks would come back as
        // blocked.
        EngineHost.RunUntil(() => !PUiSuperBlind.ins.isBlock, 5f);
    }

    /// <summary>Stage 1-1 with its tutorial, cleared with Perfects, up to the result.</summary>
    void ClearFirstStage()
    {
        ToFirstGame();
        // The tutorial prompt's own button counts as the first Perfect, which is why TapThrough
        // starts after it.
        Run("click UiTutoInput.Btn_Click");
        TapThrough(ResultShown);
    }

    /// <summary>After a result: take the coins and play stage 1-1 again (no tutorial now: the challenge list).</summary>
    void Replay()
    {
        // GainCoin takes the reward, the back key closes the item window it opens, and Retry
        // reloads the stage.
        Run("click UiResult.Btn_GainCoin", "key escape", "click UiResult.Btn_Retry", "wait 5");
    }

    [Fact]
    public void First_stage_runs_its_tutorial_and_finishing_it_opens_the_next()
    {
        ToFirstGame();
        Assert.Contains("UiTutoMessage", Run("show"));
        // The step is 0 before the clear and becomes 1 after it.
        Assert.Equal(0, LocalPlayer.ins.localDisk.GetTutorialStep());

        Run("click UiTutoInput.Btn_Click");
        Assert.Equal(1, GamePlayerInfo.localPlayer.judgeData.perfect);
        TapThrough(ResultShown);
        Assert.Equal(1, LocalPlayer.ins.localDisk.GetTutorialStep());

        // stage 1-2, locked behind the tutorial until now, starts from Main with its own tutorial
        Run("click UiResult.Btn_GainCoin", "key escape", "click UiResult.Btn_Home", "wait 5");
        // The first click on a stage item shows its info and the second starts it.
        Run("click UiGameStageItem#1.OnClick", "click UiGameStageItem#1.OnClick", "wait 5");
        var show = Run("show");
        Assert.Contains("Stage 1-2", show);
        Assert.Contains("UiTutoMessage", show);
    }

    [Fact]
    public void A_clear_plays_the_end_view_and_the_result_pays_once()
    {
        ToFirstGame();
        Run("click UiTutoInput.Btn_Click");
        // Stops at the skip prompt of the end view, so the result must still be hidden at this
        // point.
        TapThrough(() => UiTouchToSkip.ins.gameObject.activeSelf);
        Assert.False(ResultShown());
        Run("click UiTouchToSkip.BtnSkip");
        var result = Run("show UiResult");
        Assert.Contains("lbTitle: STAGE CLEAR", result);
        Assert.Contains("Perfect 4", result);
        // The total of 10 is the clear's pay, which turns the starting 1000 into the 1010 below.
        Assert.Contains("lbGoldTotal: " + Chart_Lng.Get(312) + " 10", result);
        int score = GamePlayerInfo.localPlayer.totalScore;

        Run("click UiResult.Btn_GainCoin");
        Assert.Contains("Reward: 10 Gold.", Run("show UiGetItem"));
        // A second GainCoin must not pay again: there is still only one cmd201, and the gold stays
        // at 1010.
        Run("click UiResult.Btn_GainCoin");
        Assert.Equal(1, Sent("cmd201"));
        Assert.Equal(1010, Player().Gold);
        // The run's total score becomes the stage 1-1 score on the server.
        Assert.Equal(score, Player().GetStage(1, 1).Score);

        Run("click UiResult.Btn_Home", "wait 5");   // the item window left open
        Assert.Equal("Main", EngineHost.ActiveSceneName);
        Assert.Contains("lbGold: 1,010", Run("show UiTopMoney"));
        Assert.Contains("UiExit", Run("key escape", "key escape", "show"));   // the daily reward, then no stale close action of the game
    }

    [Fact]
    public void A_chosen_challenge_pays_when_met_and_nothing_on_a_time_over()
    {
        ClearFirstStage();
        LocalPlayer.ins.localDisk.SetDifficulty(Difficulty.Normal);   // the reward paid is the one listed, on any difficulty
        Replay();
        var list = Run("show UiStageChallenge");
        Assert.Contains("m_lng_btn_challenge", list);
        // The back key does not leave the challenge list. It asks for a pick instead, and a second
        // press closes only that question.
        Run("key escape");
        Assert.Contains("Please pick a challenge.", Run("show UiAsk"));
        Run("key escape");
        Assert.True(UiStageChallenge.ins.IsActive());

        StageChallenge.ins.Get_MissionForSelect(0).SetId(1);   // the tutorial mission: 3 Perfects
        Run("click UiStageChallengeItem.Btn_Select");
        Assert.Contains("(0/3)", Run("show UiStageChallengeSimple"));
        TapThrough(ResultShown);
        var result = Run("show UiResult");
        // The challenge adds 30 to the clear's 10, for a total of 40. The earlier clear already
        // paid 10, hence 1000 + 10 + 40 gold.
        Assert.Contains(Chart_Lng.Get(311) + " 30", result);
        Assert.Contains(Chart_Lng.Get(312) + " 40", result);
        Run("click UiResult.Btn_GainCoin");
        Assert.Equal(1000 + 10 + 40, Player().Gold);

        // the same mission, no taps: the life runs out
        Run("key escape", "click UiResult.Btn_Retry", "wait 5");
        StageChallenge.ins.Get_MissionForSelect(0).SetId(1);
        Run("click UiStageChallengeItem.Btn_Select");
        // With no taps, life drains until the game-over view appears, within 120 s of engine time.
        Assert.True(EngineHost.RunUntil(() => UiGameOver.ins.gameObject.activeSelf, 120f));
        TapThrough(ResultShown);
        result = Run("show UiResult");
        Assert.Contains("lbTitle: TIME OVER", result);
        Assert.Contains(Chart_Lng.Get(311) + " 0", result);
        // A time over still pays the clear's 10, while the unmet challenge pays 0.
        Assert.Contains(Chart_Lng.Get(312) + " 10", result);
        Run("click UiResult.Btn_GainCoin");
        // After a failure, the menu shows and no next-stage button is offered.
        Assert.True(UiResult.Ins.goMenu.activeSelf);
        Assert.False(UiResult.Ins.btnNextStage.activeSelf);
    }

    [Fact]
    public void The_mini_game_offers_a_bigger_player_and_its_coins_count_in_the_result()
    {
        ClearFirstStage();
        // Calls the game manager's next-stage method with 1 and 5, jumping straight to stage 1-5.
        Run("click UiResult.Btn_GainCoin", "key escape", "click GameManager.In_NextStage 1 5", "wait 5");
        Assert.Contains("Stage 1-5", Run("show UiStage"));
        Run("click UiStageChallengeItem.Btn_Select");
        TapThrough(() => UiMinigameBigger.ins.IsActive());
        Assert.Contains("UiMinigameBigger", Run("show"));

        Run("click UiMinigameBigger.BtnSeeAds");
        // Watching the ad doubles the mini-game player's scale.
        Assert.Equal(2f, MiniGame_Player.ins.transform.localScale.x);
        Assert.True(UiMiniGameCoinGet.ins.gameObject.activeSelf);
        // Twelve taps 0.4 s apart during the coin catch. Only a count above zero is required, not
        // an exact number.
        for (int i = 0; i < 12; i++) Run("tap", "wait 0.4");
        Assert.True(EngineHost.RunUntil(() => !UiMiniGameCoinGet.ins.gameObject.activeSelf, 30f));
        int caught = MiniGame1.ins.minigameScore.catchCount;
        Assert.True(caught > 0);

        TapThrough(ResultShown);
        Assert.Contains(Chart_Lng.Get(310) + " " + caught, Run("show UiResult"));
        int total = GamePlayerInfo.localPlayer.gold_total;
        // The total is 10 for the clear, plus one per caught coin, plus the collected challenge
        // reward. For example, 5 caught with 30 collected gives 45.
        Assert.Equal(10 + caught + StageChallenge.ins.Get_Collected_Reward(), total);
        Run("click UiResult.Btn_GainCoin");
        // The base is 1010 because the first clear's 10 was already taken.
        Assert.Equal(1010 + total, Player().Gold);
    }

    [Fact]
    public void Pause_stops_the_play_and_answers_continue_retry_and_home()
    {
        ClearFirstStage();
        Replay();
        // Two seconds into play, the test calls pause directly on the game manager.
        Run("click UiStageChallengeItem.Btn_Select", "wait 2", "click GameManager.PauseGame");
        Assert.Contains("UiPause", Run("show"));
        float life = GamePlayerInfo.localPlayer.lifeEnergy;
        // Life must not change while paused, even across 5 s of engine time.
        Run("wait 5");
        Assert.Equal(life, GamePlayerInfo.localPlayer.lifeEnergy);

        Run("click UiPause.Btn_Continue", "wait 5");
        // After Continue, the heart timer drains life again.
        Assert.True(GamePlayerInfo.localPlayer.lifeEnergy < life);

        // The back key opens the pause view here, and Retry and Home are reached through it.
        Run("key escape", "click UiPause.Btn_Retry", "wait 5");
        // Retry goes back to the challenge list, not straight into play.
        Assert.True(UiStageChallenge.ins.IsActive());
        Run("click UiStageChallengeItem.Btn_Select", "key escape", "click UiPause.Btn_Home", "wait 5");
        Assert.Equal("Main", EngineHost.ActiveSceneName);
    }

    [Fact]
    public void The_ad_doubles_the_coins_and_a_failed_send_is_asked_again()
    {
        ClearFirstStage();
        // The next cmd201 fails with this message. The message appears in the question window and
        // the gold stays at 1000.
        start.server.FailNext("cmd201", "Server busy");
        Run("click UiResult.Btn_GainCoinWithAds");
        Assert.Contains("Server busy", Run("show UiAsk"));
        Assert.Equal(1000, Player().Gold);

        // Yes sends again, making two cmd201 in all. The ad doubles the 10 to 20, so the gold
        // becomes 1020.
        Run("click UiAsk.BtnYes", "wait 2");
        Assert.Equal(2, Sent("cmd201"));
        Assert.Equal(1020, Player().Gold);
        Assert.Contains("Reward: 20 Gold.", Run("show UiGetItem"));
        // The local wallet matches the server after the retry.
        Assert.Equal(1020, (int)LocalPlayer.ins.wallet.gold);
    }
}
