/*
 * Checks the character shop and the coin store: a character bought with videos or coins becomes
 * owned and equipped, and coin packs are credited only when BillingStandIn reports a completed
 * purchase. Counts are written to the profile before the shop opens, and scroll commands move
 * between characters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using ZendaRa;

public class ShopTests
{
    static ProfileData P { get { return GameData.Instance.profileData; } }
    static NPCData Npc(string id) { return GameData.Instance.npcDataDictionary[id]; }
    static bool Locked(string path) { return !Host.Find<Button>(path).interactable; }

    // Opens the shop with the profile's counts and scrolls one slot right, to character "2".
    static void ShopOnSecond(int coin, int videos)
    {
        Play.Home();
        P.Coin = coin;
        P.VideoNum = videos;
        // The counts are set before the shop opens, so its price labels and colours read them.
        Play.Do("click Shop_Button", "wait 0.5", "scroll Characters -380 0", "wait 1");
    }

    [Fact]
    public void ShopOpensOnEquippedScrollSelectsAndEquips()
    {
        Play.Home();
        Npc("3").Own = true;
        P.CurrCharacterId = "3";
        P.Coin = 300;
        Play.Do("click Shop_Button", "wait 0.5");
        // EQUIP is locked on the character already equipped.
        Assert.True(Locked("ShopView/EQUIP"));
        Play.Do("scroll Characters 400 0", "wait 1");
        Assert.Null(Host.Find<Button>("ShopView/EQUIP"));
        Assert.Equal(("3", "300"), (Play.Text("BUY_ADS/Button/Text"), Play.Text("BUY_GOLD/Button/Text")));
        // A price label is red when the count falls short, 0 videos against 3, and green when it
        // is met, 300 coins against 300.
        Assert.Equal((Color.red, Color.green), (Host.Find<Text>("BUY_ADS/Button/Text").color, Host.Find<Text>("BUY_GOLD/Button/Text").color));
        Play.Do("scroll Characters 360 0", "wait 1", "click EQUIP");
        Assert.Equal("1", P.CurrCharacterId);
        Assert.True(Locked("ShopView/EQUIP"));
        Play.Do("click Back_Button", "wait 0.5", "click Classical/Button", "wait 4");
        // Equipping character "1" changes which opponent the Classical fight places.
        Assert.Equal("opponent100(Clone)", GameData.Instance.dataUnion.enemyCharacter.name);
    }

    [Fact]
    public void VideosUnlockOrPlayRewardedAd()
    {
        ShopOnSecond(0, 2);
        Play.Do("click BUY_ADS/Button");
        // Two videos are one short of the three needed, so the first click plays a rewarded ad and
        // adds one; the second spends all three, unlocks the character and equips it.
        Assert.Equal((3, false), (P.VideoNum, Npc("2").Own));
        Play.Do("click BUY_ADS/Button");
        Assert.Equal((0, true, "2"), (P.VideoNum, Npc("2").Own, P.CurrCharacterId));
        Assert.True(Locked("ShopView/EQUIP"));
    }

    [Fact]
    public void CoinsUnlockOrOpenCoinStore()
    {
        ShopOnSecond(299, 0);
        Play.Do("click BUY_GOLD/Button");
        // 299 coins are one short of 300, so the click opens the coin store instead.
        Assert.NotNull(Host.Find<BuyCoinView>("BuyCoinView"));
        P.Coin = 300;
        Play.Do("click BuyCoinView/back", "wait 0.1", "click BUY_GOLD/Button");
        Assert.Equal((0, true, "2"), (P.Coin, Npc("2").Own, P.CurrCharacterId));
    }

    [Fact]
    public void CoinStoreShowsPacksAndCreditsOnlyPaidPurchase()
    {
        string key = Application.identifier + ".coins3";
        // The price is read while home loads, so clearing it afterwards still shows $4.99.
        BillingStandIn.Prices[key] = 4.99m;
        Play.Home();
        BillingStandIn.Prices.Clear();
        Play.Do("click CoinAndAds/Coin/BuyCoin", "wait 0.1");
        Assert.Equal(("500", "1500", "5000"), (Play.Text("BuyCoin1/Text"), Play.Text("BuyCoin2/Text"), Play.Text("BuyCoin3/Text")));
        Assert.Equal(("$0.99", "$4.99"), (Play.Text("BuyCoin1/BuyCoinButton/Text"), Play.Text("BuyCoin3/BuyCoinButton/Text")));
        Play.Do("click BuyCoin3/BuyCoinButton", "wait 0.1");
        // Starting a purchase credits nothing; only the completed purchase adds the 5000.
        Assert.Equal(0, P.Coin);
        BillingStandIn.CompletePurchaseForTest(key);
        Assert.Equal(5000, P.Coin);
        Play.Do("wait 0.5");
        Transform particle = Host.Find<Transform>("BuyCoinView/particle");
        Assert.Contains(particle.Cast<Transform>(), c => c.gameObject.activeSelf);
        Play.Do("wait 3");
        Vector3 bar = GameObject.Find("Canvas/CoinAndAds/Coin/BuyCoin").transform.position;
        // The reward particles play, and within three seconds all of them are back in the pool at
        // the bar's coin button.
        Assert.All(particle.Cast<Transform>(), c => Assert.True(c.GetComponent<PoolObject>().isPooled && c.position == bar));
        Play.Do("click BuyCoinView/back", "wait 0.1");
        Assert.Null(Host.Find<BuyCoinView>("BuyCoinView"));
    }

    [Fact]
    public void OtherProductOrClosedStoreAddsNoCoins()
    {
        Play.Home();
        Play.Do("click CoinAndAds/Coin/BuyCoin", "wait 0.1");
        // A .noads completion while the store is open, or a coin pack completed after it closes,
        // leaves the coins at 0.
        BillingStandIn.CompletePurchaseForTest(Application.identifier + ".noads");
        Play.Do("click BuyCoinView/back", "wait 0.1");
        BillingStandIn.CompletePurchaseForTest(Application.identifier + ".coins1");
        Assert.Equal(0, P.Coin);
    }
}
