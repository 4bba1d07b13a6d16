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

    protected GameTest() { start = new GameStart(data); }

    /// <summary>A second start on the same data folder.</summary>
    protected void Restart() { start.Dispose(); start = new GameStart(data); }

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
