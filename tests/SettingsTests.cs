/*
 * Checks the settings screen, ads, leaderboard and home coin bar by what the game prints: Out
 * swaps the console writer while host commands run and hands back everything written, such as
 * lines tagged [Audio], [OpenURL] and [Ads]. Each Play.FreshData folder lets a test load home
 * twice and see what was kept.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using ZendaRa;

public class SettingsTests
{
    static ProfileData P { get { return GameData.Instance.profileData; } }
    static string Store { get { return "https://play.google.com/store/apps/details?id=" + Application.identifier; } }

    // What the game prints while run runs.
    static string Out(Action run)
    {
        // The old writer is put back in finally, so a failing command does not leave later output
        // captured.
        TextWriter old = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        try { run(); }
        finally { Console.SetOut(old); }
        return w.ToString();
    }

    [Fact]
    public void SettingsTogglesKeptAcrossLaunchesAndServicesOpen()
    {
        string dir = Play.FreshData();
        Play.Home(dir);
        Play.Do("click Setting_Button");
        // The first click turns sound off, so none of these clicks prints an [Audio] line; the
        // share text and the favourite page both carry the store address built from
        // Application.identifier.
        string o = Out(() => Play.Do("click SoundOnOrOff", "click MusicOnOrOff", "click MyFavourite", "click Message", "click Share"));
        Assert.DoesNotContain("[Audio]", o);
        Assert.Contains("[OpenURL] " + Store, o);
        Assert.Contains("[OpenURL] mailto:developer@example.com?", o);
        Assert.Contains("EXTRA_TEXT, \"" + Store, o);
        Assert.Contains("startActivity(android.content.Intent(android.content.Intent.ACTION_SEND))", o);
        Play.Do("click Back", "wait 0.1");
        Assert.Null(Host.Find<SettingView>("SettingView"));

        // Loading home again on the same folder keeps both toggles off, and the click that turns
        // sound back on already plays its own sound.
        Assert.DoesNotContain("[Audio]", Out(() => { Play.Home(dir); Play.Do("click Setting_Button"); }));
        SettingView view = Host.Find<SettingView>("SettingView");
        Assert.True(view.soundOff.activeSelf && view.musicOff.activeSelf);
        Assert.Contains("[Audio] play ButtonClick", Out(() => Play.Do("click SoundOnOrOff")));
        Assert.False(view.soundOff.activeSelf);
    }

    [Fact]
    public void NoAdsOnlyPaidPurchaseStopsAdsForGood()
    {
        string dir = Play.FreshData();
        Play.Home(dir);
        Play.Do("click Setting_Button");
        // An unpaid purchase is declined, so the button stays usable and ads stay on.
        Assert.Contains("declined", Out(() => Play.Do("click NoAds")));
        Assert.True(Host.Find<Button>("SettingView/NoAds").interactable);
        Assert.False(PluginManager.Instance.AdsDisable);

        string o = Out(() =>
        {
            // Once the .noads product completes, a banner request prints hidden and the
            // interstitial prints nothing; the choice is kept in PlayerPrefs and survives a reload
            // of home.
            BillingStandIn.CompletePurchaseForTest(Application.identifier + ".noads");
            PluginManager.Instance.ShowBanner(false);
            PluginManager.Instance.RequestInterstitial(AdsPosition.GameEnd);
        });
        Assert.Contains("[Ads] banner hidden", o);
        Assert.DoesNotContain("shown", o);
        Assert.False(Host.Find<Button>("SettingView/NoAds").interactable);
        Assert.True(PlayerPrefs.HasKey("DONT_SHOW_ADS"));

        Assert.DoesNotContain("shown", Out(() => { Play.Home(dir); Play.Do("click Setting_Button"); }));
        Assert.False(Host.Find<Button>("SettingView/NoAds").interactable);
    }

    [Fact]
    public void FightShowsBannerAndInterstitialsAtQuitToggleAndDefeat()
    {
        Assert.Contains("[Ads] interstitial shown (GameStart)", Out(() => Play.Home()));
        Assert.Contains("[Ads] banner shown", Out(() => Play.Do("click Classical/Button", "wait 3")));
        // Opening and closing the quit dialog shows two GameEnd interstitials; the count is the
        // number of Split pieces minus one, so "a X b X c" gives 3 - 1 = 2.
        Assert.Equal(2, Out(() => Play.Do("key Escape", "key Escape")).Split("interstitial shown (GameEnd)").Length - 1);
        // Each position has its own rate: with the end's at 0 the quit toggle shows none, the defeat still one.
        PluginManager.Instance.RemoteData.adsEndRate = 0;
        string o = Out(() => Play.Do("key Escape", "key Escape", "wait 12"));
        Assert.DoesNotContain("(GameEnd)", o);
        Assert.Contains("interstitial shown (GameMiddle)", o);
        Assert.NotNull(Host.Find<GameOverView>("GameOverView"));
        Assert.Contains("[Ads] banner hidden", Out(() => Play.Do("click Menu_Button", "wait 4")));
    }

    [Fact]
    public void DuelAndEscapeShowNoBanner()
    {
        string dir = Play.FreshData();
        Play.Home(dir);
        // The second Home rebuilds the home screen with mode 4 stored, which the Duel and Escape
        // buttons then read.
        P.CurrUnlockMode = 4;
        Play.Home(dir);
        string o = Out(() => Play.Do("click Duel/Button", "wait 3", "click Pause_Button", "click BackToMenu_Button", "wait 4", "click Escape/Button", "wait 3"));
        Assert.DoesNotContain("banner shown", o);
        Assert.Contains("banner hidden", o);
        Assert.NotNull(Host.Find<FightSceneView>("FightSceneView"));
    }

    [Fact]
    public void NewBestSubmitsSumOfFourBestsShownByRankButton()
    {
        var games = GooglePlayGames.PlayGamesPlatform.Instance;
        // Leaderboard state is reset before and after, so nothing carries over into other tests.
        games.ResetForTest();
        Play.Home();
        P.MaxMoveStageNum = 2;
        P.MaxObstacleStageNum = 3;
        P.MaxEscapeStageNum = 4;
        Play.Do("click Classical/Button", "wait 3", "key Space", "wait 2", "click Pause_Button", "click BackToMenu_Button", "wait 4");
        // The score submitted is the four bests summed, 1 + 2 + 3 + 4 = 10, with the Classical
        // best at 1 after this fight.
        Assert.Contains("[Leaderboard leaderboard_total_points] 10", Out(() => Play.Do("click Rank_Button")));
        games.ResetForTest();
    }

    [Fact]
    public void CoinBarFollowsCountsWatchesAdsAndOpensCoinStore()
    {
        Play.Home();
        P.Coin = 120;
        P.VideoNum = 2;
        Play.Do("wait 3");
        Assert.Equal(("120", "2"), (Play.Text("CoinAndAds/Coin/CoinText"), Play.Text("CoinAndAds/Ads/AdsText")));
        Play.Do("click CoinAndAds/Ads/WatchAds");
        // Watching an ad adds one video, and the bar shows the new count at once.
        Assert.Equal((3, "3"), (P.VideoNum, Play.Text("CoinAndAds/Ads/AdsText")));
        Play.Do("click CoinAndAds/Coin/BuyCoin");
        Assert.NotNull(Host.Find<BuyCoinView>("BuyCoinView"));
    }
}
