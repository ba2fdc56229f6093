// Stand-in for the Heyzap ad SDK: no ad network; each call prints what would be shown as an
// "[Ads] ..." line, and a rewarded video is always watched to the end.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void Start(string publisherId)
        {
            Console.WriteLine("[Ads] started, publisher id " + publisherId);
        }

        public static void ShowMediationTestSuite()
        {
            Console.WriteLine("[Ads] mediation test suite");
        }

        public static void ShowBanner(bool top)
        {
            Console.WriteLine("[Ads] banner shown at the " + (top ? "top" : "bottom"));
        }

        public static void HideBanner()
        {
            Console.WriteLine("[Ads] banner hidden");
        }

        public static void ShowInterstitial(string tag)
        {
            Console.WriteLine("[Ads] interstitial shown (" + tag + ")");
        }

        /// <summary>
        /// onFinished runs at once, as when the player watches the whole video.
        /// </summary>
        public static void ShowRewardedVideo(Action onFinished)
        {
            Console.WriteLine("[Ads] rewarded video watched");
            if (onFinished != null)
            {
                onFinished();
            }
        }
    }
}
