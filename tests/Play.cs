// Test helper: each test starts the game afresh with its own data folder.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // A new, empty data folder for PlayerPrefs and the profile.
    public static string FreshData()
    {
        string dir = Path.Combine(Path.GetTempPath(), "archery-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        Engine.Reset();
        Engine.DataFolder = dir;
        return dir;
    }

    // Loads a data asset and runs its Init, as ZendaRaFramework does for gameDataToLoad.
    public static T Load<T>(string path) where T : ZendaRa.XJScriptableObject
    {
        T asset = Resources.Load<T>(path);
        asset.Init();
        return asset;
    }
}
