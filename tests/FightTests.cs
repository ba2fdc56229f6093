// The Classical fight, played from the home screen through the host's commands.
using System.Diagnostics;
using UnityEngine;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class FightTests
{
    /// <summary>
    /// Read through the singletons on every access, so after a scene load they reach the current
    /// instances rather than earlier ones.
    /// </summary>
    static FightSceneManager Fight => FightSceneManager.instance;
    static DataUnion Union => GameData.Instance.dataUnion;
    static ProfileData Profile => GameData.Instance.profileData;

    /// <summary>
    /// Opens the Classical fight from a freshly loaded home screen; a given character id is stored
    /// before the click so the fight is built with it, and null keeps the profile's current one.
    /// </summary>
    static void Classical(string characterId = null)
    {
        Play.Home();
        if (characterId != null)
            Profile.CurrCharacterId = characterId;
        Play.Do("click Classical/Button", "wait 3");
    }

    // Touches on the line from the right arm to the world point, holds, drags a pixel and releases.
    internal static void Shoot(Vector3 at, string hold = "0.6")
    {
        Camera cam = Camera.main;
        Vector3 arm = Fight.mainCharacter.characterPartController.rightArm.position;
        // Slides along the arm-to-target line to the point level with the camera's x and makes it
        // camera-relative, so p.x is 0: with the arm at x -9, the camera at 0 and a target at 9,
        // the factor is 0.5. The target's x must differ from the arm's.
        Vector3 p = arm + (at - arm) * ((cam.transform.position.x - arm.x) / (at.x - arm.x)) - cam.transform.position;
        // The orthographic view spans orthographicSize above and below the centre, so p.y 0 maps
        // to half the screen height and p.y equal to orthographicSize maps to the top.
        int x = Screen.width / 2, y = (int)((p.y / cam.orthographicSize + 1) * Screen.height / 2);
        // A longer hold gives more power: the tests below see a 0.2 hold launch at 18 to 24 and
        // the default at 45.
        Play.Do($"touch {x} {y}", "wait " + hold, $"drag {x} {y + 1}", "release");
    }

    // Aims above the target by the drop of a full-power arrow (45 units a second).
    internal static void ShootAt(Vector3 target)
    {
        // Flight time counts all 45 as horizontal speed from the character's x; 4.9 t² is half of
        // gravity 9.8 times t², so a target 16 ahead gives t about 0.356 and an aim about 0.62
        // higher.
        float t = (target.x - Fight.mainCharacter.transform.position.x) / 45;
        Shoot(target + Vector3.up * 4.9f * t * t);
    }

    static bool Shown(string path) => Host.Find<Transform>(path) != null;

    [Fact]
    public void ClassicalPlacesPlayerOpponentAppleWallAndOverlay()
    {
        Classical("3");
        Assert.Equal(new Vector3(-9, -5, 0), Fight.mainCharacter.transform.position);
        Assert.Equal("opponent102(Clone)", Fight.enemyCharacter.name);
        Assert.Equal(new Vector3(7, -5, 0), Fight.enemyCharacter.transform.position);
        Assert.Equal(-0.15f, Fight.apple.transform.position.y, 3);
        Assert.NotNull(Host.Find<BoxCollider2D>("Wall(Clone)"));
        Assert.Equal("1", Play.Text("FightSceneView/LevelText"));
        // 16 FT is the gap from the player at x -9 to the opponent at 7.
        Assert.Equal("16 FT", Play.Text("FightSceneView/LengthText"));
        Assert.Equal("Distance:", Play.Text("LengthText/Length"));
        Assert.False(Shown("FightSceneView/Mode5"));
    }

    [Fact]
    public void HoldGrowsPowerAndArrowFliesUnderGravity()
    {
        Classical();
        Shoot(new Vector3(0, -8, 0), "0.2");
        // The short wait lets the arrow spawn and take its velocity before currArrow is read.
        Play.Do("wait 0.02");
        float weak = Union.currArrow.GetComponent<Rigidbody2D>().velocity.magnitude;
        Play.Do("wait 2");
        Shoot(new Vector3(0, 0, 0));
        Play.Do("wait 0.02");
        Rigidbody2D arrow = Union.currArrow.GetComponent<Rigidbody2D>();
        Vector2 v = arrow.velocity;
        Assert.InRange(weak, 18, 24);
        Assert.Equal(45, v.magnitude, 0);
        Assert.True(v.x > 0 && v.y > 0);
        Play.Do("wait 0.25");
        // Over 0.25 seconds, gravity near 9.8 takes about 2.45 off the vertical speed, while the
        // horizontal part stays the same.
        Assert.InRange(v.y - arrow.velocity.y, 2.3, 2.8);
        Assert.Equal(v.x, arrow.velocity.x, 3);
    }

    [Fact]
    public void HittingAppleRewardsAdvancesAndUnlocksMove()
    {
        Classical();
        // The gap to where each round moves the player, 1.25 farther a round, rounded half to even.
        string[] gaps = { "17 FT", "18 FT", "20 FT" };
        for (int round = 0; round < 3; round++)
        {
            ShootAt(Fight.apple.transform.position);
            Play.Do("wait 2");
            // The player moves to x -10.25, -11.5 and -12.75, which are 17.25, 18.5 and 19.75 from
            // the opponent at 7, shown as 17, 18 and 20.
            Assert.Equal(gaps[round], Play.Text("FightSceneView/LengthText"));
        }
        // Each hit pays ten more than the last, and currCoinReward holds the sum.
        Assert.Equal(10 + 20 + 30, Profile.Coin);
        Assert.Equal(60, Union.currCoinReward);
        Assert.Equal("4", Play.Text("FightSceneView/LevelText"));
        Assert.Equal(3, Profile.MaxClassicalStageNum);
        Assert.Equal(1, Profile.CurrUnlockMode);
        Assert.Equal(-9 - 3 * 1.25f, Fight.mainCharacter.transform.position.x, 3);
        Assert.NotNull(Fight.apple);
        Assert.Null(Play.Text("FightSceneView/MissText"));
    }

    [Fact]
    public void MissShowsMissForThreeSecondsAndGivesTheShotBack()
    {
        Classical();
        Shoot(new Vector3(0, -8, 0));
        Play.Do("wait 1");
        Assert.Equal("Miss", Play.Text("FightSceneView/MissText"));
        Assert.True(Union.isPlayerStart);
        // By 3.5 seconds the text is gone, and the next hit still reaches level 2, so a miss costs
        // no round.
        Play.Do("wait 2.5");
        Assert.Null(Play.Text("FightSceneView/MissText"));
        ShootAt(Fight.apple.transform.position);
        Play.Do("wait 2");
        Assert.Equal("2", Play.Text("FightSceneView/LevelText"));
    }

    [Fact]
    public void HittingThePersonKillsHimAndShowsShootPeopleWithCoins()
    {
        Classical();
        ShootAt(Fight.apple.transform.position);
        Play.Do("wait 2");
        // An arrow and its damage box aimed at the Opponent target type hit the other side too.
        AttackDataConfig config = StrategyGameData.Instance.attackDataConfig;
        config.projectileDataList.ForEach(p => p.targetType = TargetType.Opponent);
        config.damageBoxDataList[0].targetType = TargetType.Opponent;
        ShootAt(Fight.enemyCharacter.transform.position + Vector3.up * 1.6f);
        Play.Do("wait 1");
        Assert.Equal(CharacterState.Dead, Fight.enemyCharacter.State);
        Assert.True(Shown("TitleLose/SHOOTPEOPLE"));
        Assert.False(Shown("TitleLose/EATAPPLE"));
        // The 10 coins are the first round's apple reward, from the hit made before the opponent
        // was shot.
        Assert.Equal("10", Play.Text("Icon_Gold/CoinText"));
    }

    [Fact]
    public void DefeatScreenContinuesRestartsOrGoesHome()
    {
        Classical();
        ShootAt(Fight.apple.transform.position);
        // Twelve seconds after the hit, the round has run on to the defeat screen with the
        // EATAPPLE title.
        Play.Do("wait 12");
        Assert.True(Shown("TitleLose/EATAPPLE"));
        Assert.Equal("10", Play.Text("Icon_Gold/CoinText"));
        // Continue keeps the fight at level 2 with an apple in place; Restart later drops to level
        // 1 and clears the reward.
        Play.Do("click Continue_Button", "wait 0.5");
        Assert.Null(Host.Find<GameOverView>("GameOverView"));
        Assert.Equal("2", Play.Text("FightSceneView/LevelText"));
        Assert.NotNull(Fight.apple);
        Play.Do("wait 11", "click Restart_Button", "wait 0.5");
        Assert.Equal("1", Play.Text("FightSceneView/LevelText"));
        Assert.Equal(0, Union.currCoinReward);
        Play.Do("wait 11", "click Menu_Button", "wait 4");
        Assert.NotNull(Host.Find<HomeSceneView>("HomeSceneView"));
    }

    [Fact]
    public void PauseStopsTimeUntilContinueAndBackToMenuGoesHome()
    {
        Classical();
        // With timeScale 0, the defeat view, which came after twelve seconds unpaused, does not
        // appear within twenty.
        Play.Do("click Pause_Button", "wait 20");
        Assert.Equal(0, Time.timeScale);
        Assert.Null(Host.Find<GameOverView>("GameOverView"));
        Play.Do("click Continue_Button");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Host.Find<PauseView>("PauseView"));
        Play.Do("click Pause_Button", "click BackToMenu_Button", "wait 4");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Host.Find<HomeSceneView>("HomeSceneView"));
    }

    [Fact]
    public void EscapeOpensQuitDialogThatClosesOrEndsTheProgram()
    {
        Classical();
        Play.Do("key Escape");
        Assert.Equal(LTLocalization.GetText("67"), Play.Text("QuitGameView/Image/Image/Text"));
        Assert.Equal(LTLocalization.GetText("92"), Play.Text("QuitGameView/confirm/Text"));
        Assert.Equal(LTLocalization.GetText("49"), Play.Text("QuitGameView/cancel/Text"));
        Play.Do("key Escape");
        Assert.Null(QuitGameView.Instance);
        Play.Do("click Pause_Button", "click BackToMenu_Button", "wait 4", "key Escape");
        Assert.NotNull(QuitGameView.Instance);
        Play.Do("click cancel");
        Assert.Null(QuitGameView.Instance);

        // Confirm ends the program, so it runs in a child dotnet process started from the host
        // assembly, with GAME_DATA_DIR set to its own fresh data folder.
        var run = new ProcessStartInfo("dotnet", typeof(Host).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
        run.Environment["GAME_DATA_DIR"] = Play.FreshData();
        using Process game = Process.Start(run);
        // Commands go in one per line, and the program echoes each as a line starting "> ", so a
        // missing "> screen" shows nothing ran after confirm.
        game.StandardInput.Write("wait 1\nclick startgameButton\nwait 4\nkey Escape\nclick confirm\nscreen\n");
        game.StandardInput.Close();
        // Reading all output before WaitForExit keeps a full output pipe from stalling the child.
        string output = game.StandardOutput.ReadToEnd();
        game.WaitForExit();
        Assert.Contains("> click confirm", output);
        Assert.DoesNotContain("> screen", output);
    }
}
