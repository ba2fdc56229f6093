/*
 * Sets every profile field in one data load, resets the engine and reloads from the same data
 * folder, then checks that each value came back.
 */
using UnityEngine;
using Xunit;
using ZendaRa.StrategyGameKit;

public class ProfileTests
{
    [Fact]
    public void ProfileSurvivesRestart()
    {
        string dir = Play.FreshData();
        Play.Load<StrategyGameData>("Data/StrategyGameData");
        ProfileData profile = Play.Load<GameData>("Data/GameData").profileData;
        int goldEvents = 0, adsEvents = 0;
        profile.goldRefreshEvent += () => goldEvents++;
        profile.adsRefreshEvent += () => adsEvents++;
        profile.Coin = 250;
        profile.VideoNum = 3;
        profile.MaxClassicalStageNum = 4;
        profile.MaxMoveStageNum = 2;
        profile.MaxObstacleStageNum = 1;
        profile.MaxEscapeStageNum = 5;
        profile.CurrUnlockMode = 2;
        profile.CurrCharacterId = "2";
        profile.CurrWeaponId = "1";
        profile.IsBuyAds = true;
        GameData.Instance.npcDataDictionary["3"].Own = true;
        // Across all those setters, the gold and ads refresh events each fire exactly once.
        Assert.Equal((1, 1), (goldEvents, adsEvents));

        // The reset drops the loaded data, and pointing DataFolder at the same folder makes the
        // second load read what the first one wrote.
        Engine.Reset();
        Engine.DataFolder = dir;
        Play.Load<StrategyGameData>("Data/StrategyGameData");
        GameData data = Play.Load<GameData>("Data/GameData");
        profile = data.profileData;
        Assert.Equal((250, 3, 2), (profile.Coin, profile.VideoNum, profile.CurrUnlockMode));
        Assert.Equal((4, 2, 1, 5), (profile.MaxClassicalStageNum, profile.MaxMoveStageNum, profile.MaxObstacleStageNum, profile.MaxEscapeStageNum));
        Assert.Equal(("2", "1", true), (profile.CurrCharacterId, profile.CurrWeaponId, profile.IsBuyAds));
        Assert.True(data.npcDataDictionary["3"].Own);
        // Character "2" also reads as owned, though only "3" was set directly.
        Assert.True(data.npcDataDictionary["2"].Own);
    }
}
