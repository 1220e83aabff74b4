// Stand-in for Google Mobile Ads: the request and event types that IAdLoaderClient names, and a rewarded
// video that shows nothing and reports itself watched to the end.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class LoadAdError
    {
    }

    public class Reward
    {
    }

    public class RewardedAd
    {
        public static void Load(string adUnitId, AdRequest request, Action<RewardedAd, LoadAdError> adLoadCallback)
        {
            adLoadCallback(new RewardedAd(), null);
        }

        public void Show(Action<Reward> userRewardEarnedCallback)
        {
            userRewardEarnedCallback(new Reward());
        }
    }
}
