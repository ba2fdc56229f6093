using System;
using Heyzap;
using Random = UnityEngine.Random;

namespace ZendaRa
{
    /// <summary>
    /// Ads through the Heyzap SDK; PluginManager decides whether they may show.
    /// </summary>
    public class AdsManager
    {
        public AdsManager(string publisherId, PluginManagerConfig config)
        {
            HeyzapAds.Start(publisherId);
        }

        /// <summary>
        /// Shows an interstitial with the remote rate of that position, e.g. a rate of 30 shows
        /// one in about 30 of 100 requests.
        /// </summary>
        public void RequestInterstitial(AdsPosition position)
        {
            RemoteData remoteData = PluginManager.Instance.RemoteData;
            int rate = remoteData.adsStartRate;
            switch (position)
            {
                case AdsPosition.GameMiddle:
                    rate = remoteData.adsMiddleRate;
                    break;
                case AdsPosition.GameEnd:
                    rate = remoteData.adsEndRate;
                    break;
            }

            if (Random.Range(0, 100) < rate)
            {
                HeyzapAds.ShowInterstitial(position.ToString());
            }
        }

        public void ShowBanner(bool top)
        {
            HeyzapAds.ShowBanner(top);
        }

        public void HideBanner()
        {
            HeyzapAds.HideBanner();
        }

        /// <summary>
        /// cb runs when the video has been watched to the end.
        /// </summary>
        public void ShowRewardAds(Action cb)
        {
            HeyzapAds.ShowRewardedVideo(cb);
        }
    }
}
