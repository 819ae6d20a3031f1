using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh world for each test: its own save folder, then the host of stubs/Player.</summary>
public static class World
{
    public static string NewSaveFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "idiomguns-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>An empty world with its own save folder, for tests of single classes.</summary>
    public static string Empty()
    {
        string dir = NewSaveFolder();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
        EngineHost.Reset();
        return dir;
    }

    /// <summary>Starts a scene as the player does, with the given save folder (a new one if null).</summary>
    public static Host Start(string scene, string saveFolder = null)
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveFolder ?? NewSaveFolder());
        Host host = new Host();
        host.Start(scene);
        return host;
    }

    /// <summary>
    /// A returning player past the tutorial (stage 1 passed, guide done) back on the main menu: a first start
    /// makes the save, `set` changes it, quitting writes it, and a second start loads it. `save` keeps the
    /// folder for a later restart.
    /// </summary>
    public static Host Returning(Action<PlayerData> set = null, string save = null)
    {
        save = save ?? NewSaveFolder();
        Host host = Start("gameScene", save);
        Global.gPlayerData.iPassStage = 1;
        Global.gPlayerData.guideStep = 10000;
        set?.Invoke(Global.gPlayerData);
        host.Run("quit");
        host = Start("Login", save);
        host.Run("wait 1");
        return host;
    }
}
