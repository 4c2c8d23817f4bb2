using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh world for each test: an empty engine, no input, and an empty save folder of its own.
/// </summary>
public abstract class World : IDisposable
{
    protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected World()
    {
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", saveDir);
        EngineLoop.Reset();
        Rewired.ReInput.Reset();
        AudioController.Reset();
        AchievementManager.unlocked.Clear();
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
    }
}
