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
}
