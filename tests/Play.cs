// Test helper: each test starts the game afresh with its own data folder and drives it through
// the host's commands.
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

    // Runs the host's commands, one a line.
    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Command(command);
        }
    }

    // Starts the game on the data folder given (a new one by default) and goes to the home screen.
    public static void Home(string dataDir = null)
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir ?? FreshData());
        Host.Start();
        Do("wait 1", "click startgameButton", "wait 4");
    }

    // The text of the active Text whose path ends with the given path.
    public static string Text(string path)
    {
        return Host.Find<UnityEngine.UI.Text>(path)?.text;
    }
}
