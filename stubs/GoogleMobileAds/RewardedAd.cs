// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.RewardedAd: there is no ad network, so every load fails on the next frame and nothing is shown.
using System;

namespace GoogleMobileAds.Api
{
    public class RewardedAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdErrorEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<AdErrorEventArgs> OnAdFailedToShow;
        public event EventHandler<Reward> OnUserEarnedReward;
        public event EventHandler<EventArgs> OnAdClosed;

        public RewardedAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            NextFrame.Run(() => OnAdFailedToLoad?.Invoke(this, new AdErrorEventArgs { Message = "no ad network" }));
        }

        public bool IsLoaded()
        {
            return false;
        }

        public void Show()
        {
        }

        public string MediationAdapterClassName()
        {
            return null;
        }
    }
}
