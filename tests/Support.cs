using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game the way the start does, on a new data folder.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    protected GameStart start;

    protected GameTest() { NewProcess(); start = new GameStart(data); }

    /// <summary>A second start on the same data folder.</summary>
    protected void Restart() { start.Dispose(); NewProcess(); start = new GameStart(data); }

    // Each start is a new process: what the game keeps in statics for the process's life starts over,
    // and the stand-ins' switches go back to their defaults.
    static void NewProcess()
    {
        DailyReward.daily_lastGainRealDate = null;
        DailyReward.rank_lastGainRealDate = null;
        UiOption.m_versionTouch = 0;
        UnityEngine.Monetization.MonetizationStandIn.result = UnityEngine.Monetization.ShowResult.Finished;
        UnityEngine.Purchasing.StoreTestSwitch.paid = false;
        Google.GoogleSignInTestIdentity.Cancel = false;
    }

    protected string Run(params string[] lines)
    {
        string output = "";
        foreach (var line in lines) output += start.Execute(line);
        return output;
    }

    public void Dispose()
    {
        start.Dispose();
        try { Directory.Delete(data, true); } catch (IOException) { }
        // game code that threw inside a message or a coroutine fails the test
        Assert.Empty(EngineHost.Errors);
    }
}

public abstract class PlayerTest : GameTest
{
    /// <summary>From the title as a new player with a nickname, on to the Main scene.</summary>
    protected void ToMain(string nickname = "Tester")
    {
        Run("click UiTapToStart.BtnClose", "wait 5", "input UiNickName " + nickname, "click UiNickName.BtnMakeNickName", "wait 5");
        Assert.Equal("Main", EngineHost.ActiveSceneName);
    }

    /// <summary>From Main, the first stage (its tutorial page first) on to the Game scene.</summary>
    protected void ToFirstGame()
    {
        ToMain();
        Run("key escape", "click UiGameStageItem#0.OnClick", "click UiGameStageItem#0.OnClick", "click UiTutorial.BtnClose", "wait 5");
        Assert.Equal("Game", EngineHost.ActiveSceneName);
    }
}
