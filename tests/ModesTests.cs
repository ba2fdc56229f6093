// The four other modes, unlocked and played from the home screen through the host's commands.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using ZendaRa.StrategyGameKit;

public class ModesTests
{
    static FightSceneManager Fight => FightSceneManager.instance;
    static DataUnion Union => GameData.Instance.dataUnion;
    static ProfileData Profile => GameData.Instance.profileData;

    // Unlocks every mode, restarts on the same data and clicks the mode's button.
    static void Mode(string mode, string wait = "3")
    {
        Play.Home();
        Profile.CurrUnlockMode = 4;
        Play.Home(Environment.GetEnvironmentVariable("GAME_DATA_DIR"));
        // The duel's opponent always aims true.
        GameData.Instance.npcDataDictionary["1"].precision = 100;
        Play.Do($"click {mode}/Button", "wait " + wait);
    }

    // Touches, holds, then drags along the low (or high, arc 1) arc that takes an arrow of the
    // charged speed (rate units a second of hold, as of the drag's frame) from the bow to the
    // target, and releases.
    static void Lob(Vector3 target, string hold, float rate, int arc = -1)
    {
        Attacks bow = Fight.mainCharacter.Attacks;
        CharacterPartController parts = Fight.mainCharacter.characterPartController;
        Play.Do("touch " + Pixel(parts.rightArm.position, 0), "wait " + hold);
        float v = Mathf.Min(bow.attackTimer + Time.deltaTime, bow.attackTime) * rate, g = 9.81f, a = 0.5f;
        for (int i = 0; i < 9; i++)
        {
            Vector3 d = target - parts.weaponShoot.position - 2 * new Vector3(Mathf.Cos(a), Mathf.Sin(a));
            a = Mathf.Atan((v * v + arc * Mathf.Sqrt(v * v * v * v - g * (g * d.x * d.x + 2 * d.y * v * v))) / (g * d.x));
        }
        Play.Do("drag " + Pixel(parts.rightArm.position, a), "release");
    }

    // The screen point "x y" on the line from the arm at angle a: 3 units out, or at the screen's
    // centre if that is farther.
    static string Pixel(Vector3 arm, float a)
    {
        Camera cam = Camera.main;
        Vector3 p = arm + new Vector3(Mathf.Cos(a), Mathf.Sin(a)) * Mathf.Max(3, (cam.transform.position.x - arm.x) / Mathf.Cos(a));
        Vector3 d = (p - cam.transform.position) / cam.orthographicSize;
        return $"{(int)((d.x / cam.aspect + 1) * Screen.width / 2)} {(int)((d.y + 1) * Screen.height / 2)}";
    }

    static bool Shown(string path) => Host.Find<Transform>(path) != null;

    // The heart icons of a side (PlayerLife or EnemyLife) that the host's screen lists.
    static int Hearts(string side) => Host.Screen().Split('\n').Count(l => l.StartsWith("image") && l.Contains("/Mode5/" + side + "/"));

    [Fact]
    public void MoveTargetRidesAndAHitScoresAndSpeedsUp()
    {
        Mode("Move");
        Assert.Equal("0  0  1", Play.Text("LongWall(Clone)/skeleton/Canvas/Text"));
        Assert.Equal("2.50", Play.Text("FightSceneView/LengthText"));
        Assert.Equal("Speed:", Play.Text("LengthText/Length"));
        Assert.Equal(-5, Fight.enemyCharacter.transform.position.y);
        FightTests.ShootAt(Fight.apple.transform.position);
        Play.Do("wait 2");
        Assert.Equal(15, Profile.Coin);
        Assert.Equal(1, Profile.MaxMoveStageNum);
        Assert.Equal("2", Play.Text("FightSceneView/LevelText"));
        Assert.Equal("0  0  2", Play.Text("LongWall(Clone)/skeleton/Canvas/Text"));
        Assert.Equal("2.75", Play.Text("FightSceneView/LengthText"));
        float low = 0, high = -5;
        for (int frame = 0; frame < 225; frame++)
        {
            Play.Do("wait 0.02");
            low = Mathf.Min(low, Fight.enemyCharacter.transform.position.y);
            high = Mathf.Max(high, Fight.enemyCharacter.transform.position.y);
        }
        Assert.Equal(-5, low);
        Assert.Equal(0, high);
        Assert.Equal(Fight.enemyCharacter.transform.position.y + 4.85f, Fight.apple.transform.position.y, 3);
    }

    [Fact]
    public void ObstacleStackBlocksGrowsAndChargesForTwoSeconds()
    {
        Mode("Obstacle");
        Assert.Equal(6, Engine.All<Transform>().FindAll(t => t.name == "Obstacle(Clone)").Count);
        FightTests.Shoot(Fight.apple.transform.position, "1");
        Play.Do("wait 0.02");
        Assert.Equal(47, Union.currArrow.GetComponent<Rigidbody2D>().velocity.magnitude, 0);
        Play.Do("wait 1");
        Assert.InRange(Union.currArrow.position.x, -2, -0.2);
        Assert.Equal("Miss", Play.Text("FightSceneView/MissText"));
        // A steep lob takes the apple and falls on past the man's head.
        Lob(Fight.apple.transform.position, "0.25", 45, 1);
        Play.Do("wait 5");
        Assert.Equal(20, Profile.Coin);
        Assert.Equal("2", Play.Text("FightSceneView/LevelText"));
        Assert.Equal(7, Engine.All<Transform>().FindAll(t => t.name == "Obstacle(Clone)").Count);
        Assert.NotEqual(CharacterState.Dead, Fight.enemyCharacter.State);
        Lob(Fight.enemyCharacter.characterPartController.body.position, "0.25", 45, 1);
        Play.Do("wait 3");
        Assert.True(Shown("TitleLose/SHOOTPEOPLE"));
        Assert.Equal("20", Play.Text("Icon_Gold/CoinText"));
    }

    [Fact]
    public void EscapeRunnerTripsAtTheStoneUnlessTheAppleFallsFirst()
    {
        Mode("Escape");
        Assert.Equal("6.50", Play.Text("FightSceneView/LengthText"));
        Play.Do("wait 1");
        // Leads the runner by his run over the 0.7 s to the launch and the flight at 45 units a second.
        Vector3 at = Fight.apple.transform.position;
        float x = Fight.mainCharacter.transform.position.x;
        for (int i = 0; i < 3; i++)
            at.x = Fight.apple.transform.position.x + Union.moveSpeed * (0.7f + (at.x - x) / 45);
        FightTests.ShootAt(at);
        // The next round starts the runner where the first did, at x 9.
        for (int i = 0; i < 60 && Play.Text("FightSceneView/LevelText") != "2"; i++)
            Play.Do("wait 0.05");
        Assert.InRange(Fight.enemyCharacter.transform.position.x, 9, 9.5);
        Assert.Equal(25, Profile.Coin);
        Assert.Equal("2", Play.Text("FightSceneView/LevelText"));
        Assert.Equal("6.77", Play.Text("FightSceneView/LengthText"));
        Assert.False(Shown("GameOverView"));
        Play.Do("wait 3");
        Assert.Equal("Trip", Fight.enemyCharacter.GetComponentInChildren<Spine.Unity.SkeletonAnimation>().AnimationName);
        Assert.True(Shown("TitleLose/PEOPLEFALL"));
        Assert.Equal("25", Play.Text("Icon_Gold/CoinText"));
    }

    // Plays the player's turns, each shot at the given point (the enemy's apple by default) and
    // followed by the enemy's turn.
    static void Turns(int count, Vector3? at = null)
    {
        for (int turn = 0; turn < count; turn++)
        {
            Assert.Equal(DuelStateEnum.PlayerReady, Union.duelState.state);
            Lob(at ?? Fight.apple.transform.position, "0.6", 90);
            float aim = 0;
            for (int frame = 0; frame < 80; frame++)
            {
                Play.Do("wait 0.1");
                aim += Union.duelState.state == DuelStateEnum.EnemyReady ? 0.1f : 0;
            }
            // The enemy, left a heart, takes its aiming time anew on every turn.
            if (Fight.enemyCharacter.Heart > 0)
                Assert.InRange(aim, 1.5, 3);
        }
    }

    [Fact]
    public void DuelTurnsTakeHeartsAndTheWinPaysAndOpensTheEndScreen()
    {
        Mode("Duel", "6");
        Assert.Equal(3, Hearts("PlayerLife"));
        Assert.Equal(3, Hearts("EnemyLife"));
        Turns(1);
        Assert.Equal(2, Hearts("PlayerLife"));
        Assert.Equal(2, Hearts("EnemyLife"));
        Turns(2);
        Assert.Equal(1, Fight.mainCharacter.Heart);
        Assert.Equal(0, Fight.enemyCharacter.Heart);
        Assert.Equal(1, Hearts("PlayerLife"));
        Assert.Equal(0, Hearts("EnemyLife"));
        Assert.Equal(50, Profile.Coin);
        Play.Do("click WINButtons/Menu_Button", "wait 4");
        Assert.NotNull(Host.Find<HomeSceneView>("HomeSceneView"));
    }

    [Fact]
    public void DuelLosingAllHeartsShowsVersusLose()
    {
        Mode("Duel", "6");
        Turns(3, Fight.mainCharacter.transform.position + new Vector3(8, 0, 0));
        Assert.Equal(0, Fight.mainCharacter.Heart);
        Assert.True(Shown("TitleLose/VERSUSLOSE"));
        Assert.Equal("0", Play.Text("Icon_Gold/CoinText"));
        Assert.Equal(0, Profile.Coin);
        Play.Do("click Menu_Button_VersusMode", "wait 4");
        Assert.NotNull(Host.Find<HomeSceneView>("HomeSceneView"));
    }
}
