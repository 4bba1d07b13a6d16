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
