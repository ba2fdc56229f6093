/*
 * Serves as the single scene-wide entry point for ads, remote ad settings, Google Play sign-in,
 * leaderboards and analytics start-up. Awake publishes the instance. Start reads the plugin
 * config, builds the remote settings holder and the ads manager, subscribes to remote setting
 * updates, signs in to Play Games and starts analytics. The ad methods forward to the ads manager,
 * so they rely on Start having run. A persisted preference key turns ads off for good.
 */
using UnityEngine;
using System;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using LitJson;

namespace ZendaRa
{
    public class PluginManager : MonoBehaviour
    {
        private static PluginManager instance;
        static string ShowAdsKey = "DONT_SHOW_ADS";
        AdsManager adsManager;
        RemoteData remoteData;

        public static PluginManager Instance{
            get { return instance;}
        }

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// True once SetDontShowAds has run on this device, because PlayerPrefs persist across
        /// sessions.
        /// </summary>
        public bool AdsDisable
        {
            get {

                if(PlayerPrefs.HasKey(ShowAdsKey))
                {
                    return true;
                }
                return false;
                
            }
        }

        public RemoteData RemoteData
        {
            get{ return remoteData; }
        }

        void Start()
        {
            var config = ZendaRaData.Instance.pluginManagerConfig;
            remoteData = new RemoteData ();
            adsManager = new AdsManager (config.heyzapPublisherId, config);

            // Until the first update arrives the holder keeps its own initial values; after that,
            // missing keys fall back to a rate of 100 and a shown banner.
            RemoteSettings.Updated += () =>
            {
                remoteData.adsStartRate = RemoteSettings.GetInt("adsStartRate", 100);
                remoteData.adsMiddleRate = RemoteSettings.GetInt("adsMiddleRate", 100);
                remoteData.adsEndRate = RemoteSettings.GetInt("adsEndRate", 100);
                remoteData.showBanner = RemoteSettings.GetBool("showBanner", true);
            };

            PlayGamesClientConfiguration playGamesConfig = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();
            PlayGamesPlatform.InitializeInstance(playGamesConfig);
            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.Activate();

            Social.localUser.Authenticate((bool success) => {
                if (success)
                {
                    Debug.Log("You've successfully logged in");
                }
                else
                {
                    Debug.Log("Login failed for some reason");
                }
            });

            Umeng.Analytics.StartWithAppKeyAndChannelId(config.umengAppKey, config.umengPlatform);

            if (config.showHeyzapTestsuit)
            {
                Heyzap.HeyzapAds.ShowMediationTestSuite ();
            }
        }

        public void RequestInterstitial (AdsPosition position)
        {
            // Interstitials and banners are suppressed once ads are disabled; hiding the banner
            // and showing reward ads below are not gated.
            if (!AdsDisable) 
            {
                adsManager.RequestInterstitial (position);
            }
        }

        public void ShowBanner (bool top)
        {
            if (!AdsDisable && remoteData.showBanner)
            {
                adsManager.ShowBanner (top);
            }
        }

        public void HideBanner ()
        {
            adsManager.HideBanner ();
        }

        public void ShowRewardAds (Action cb)
        {
            adsManager.ShowRewardAds (cb);
        }

        public void SetDontShowAds () {
            // Any value works here because AdsDisable only tests whether the key exists; the
            // banner is hidden at once so the change takes effect without waiting.
            PlayerPrefs.SetInt(ShowAdsKey, 0);
            HideBanner();
        }

        //排行榜显示
        public void ShowLeaderBoard()
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(ZendaRaData.Instance.pluginManagerConfig.androidLeaderBoardKey);
        }

        public void SubmitScore(int score)
        {
            string leaderBoardKey = ZendaRaData.Instance.pluginManagerConfig.androidLeaderBoardKey;
            // Scores from a user who is not signed in are dropped with no callback or log.
            if(Social.localUser.authenticated)
            {
                Social.ReportScore(score,leaderBoardKey, (bool success) => {
                    if(success) {
                        Debug.Log("Update Score Success");
                    }
                    else {
                        Debug.Log("Update Score Fail");
                    }
                });
            }
        }

        public void LogEvent(string category, string action, string lebel, long value)
        {
        }

        public void BuyProduct(string id)
        {
            XJIAPManager.Instance.BuyProduct(id);
        }

    }

}
