/*
 * Drives the game through the Host and Play helpers to check launch, the start button, canvas
 * scaling and the home screen, with each test resetting saved data through Play.FreshData first.
 * The two time-server tests set GAME_TIME_SERVER_URL before Host.Start so that launch reads its
 * time from a local server. They clear the variable in finally so that later tests don't inherit
 * it.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using ZendaRa;

public class StartTests
{
    // Points the game at the time server's address and turns server time on, as the host's
    // --time-server does.
    static void UseServerTime(string url)
    {
        Play.FreshData();
        Environment.SetEnvironmentVariable("GAME_TIME_SERVER_URL", url);
        Program.UseTimeServer();
    }

    [Fact]
    public void LaunchTakesServerTimeAndStartButtonOpensHome()
    {
        // The server reports a time 1000 seconds in the past, and the TimeStamp check below
        // accepts 1000 to 1010 to cover that offset plus the ten waited.
        UseServerTime(TimeServerStandIn.Start(DateTime.Now.AddSeconds(-1000)));
        try
        {
            Host.Start();
            Play.Do("wait 10");
            Assert.Equal(LTLocalization.GetText("162"), Play.Text("startSceneView/describe"));
            Assert.InRange(TimeManager.Instance.TimeStamp, 1000, 1010);
            Play.Do("click startgameButton", "wait 4");
            Assert.NotNull(Host.Find<HomeSceneView>("HomeSceneView"));
            Assert.Equal("MainGame", SMSceneManager.Instance.CurrentScene);
        }
        finally
        {
            TimeServerStandIn.Stop();
            Environment.SetEnvironmentVariable("GAME_TIME_SERVER_URL", null);
        }
    }

    [Fact]
    public void SilentTimeServerShowsNetworkTipAndLeavesStartUnwired()
    {
        // Port 0 picks a free loopback port, and the listener is started but never accepts or
        // answers, so the time request gets no reply.
        var silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        UseServerTime("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/time");
        try
        {
            Host.Start();
            Play.Do("wait 21");
            Assert.Equal(LTLocalization.GetText("2"), Play.Text("startSceneView/describe"));
            Play.Do("click startgameButton", "wait 4");
            // With no server time, pressing start must not open the home view.
            Assert.Null(Host.Find<HomeSceneView>("HomeSceneView"));
        }
        finally
        {
            silent.Stop();
            Environment.SetEnvironmentVariable("GAME_TIME_SERVER_URL", null);
        }
    }

    [Fact]
    public void CanvasMatchesHeightOnScreensWiderThanTheDesignAndWidthOnTallerOnes()
    {
        Play.FreshData();
        // At 1536 by 2048 (aspect 0.75), height matching (1) is expected, and after height becomes
        // 3328 (aspect about 0.46), width matching (0) is expected.
        Screen.width = 1536;
        Screen.height = 2048;
        Host.Start();
        Play.Do("wait 1");
        Assert.Equal(1, Host.Find<UnityEngine.UI.CanvasScaler>("Canvas").matchWidthOrHeight);
        Screen.height = 3328;
        Play.Do("click startgameButton", "wait 4");
        Assert.Equal(0, Host.Find<UnityEngine.UI.CanvasScaler>("Canvas").matchWidthOrHeight);
    }

    [Fact]
    public void HomeShowsPointsAndLocksModesAboveUnlocked()
    {
        string dir = Play.FreshData();
        Play.Home(dir);
        ProfileData profile = GameData.Instance.profileData;
        profile.MaxClassicalStageNum = 2;
        profile.MaxMoveStageNum = 1;
        profile.CurrUnlockMode = 1;
        // Reloads home so the edited profile values are shown.
        Play.Home(dir);
        // The expected 3 equals MaxClassicalStageNum 2 plus MaxMoveStageNum 1.
        Assert.Equal("3", Play.Text("HomeSceneView/Rank_Text"));
        Assert.True(Host.Find<UnityEngine.UI.Button>("Modes/Move/Button").interactable);
        // With CurrUnlockMode 1, Move stays usable while Obstacle is locked and shows its points
        // requirement.
        Assert.False(Host.Find<UnityEngine.UI.Button>("Modes/Obstacle/Button").interactable);
        Assert.Equal("Get 6 points", Play.Text("Modes/Obstacle/Button/LockMask/Point"));
        Assert.Null(Play.Text("Modes/Move/Button/LockMask/Point"));
    }
}
