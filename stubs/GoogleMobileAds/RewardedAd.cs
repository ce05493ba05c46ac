// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.RewardedAd: there is no ad network, so every load fails on the next frame and nothing is shown,
// unless a test's own call sets a show error: then loads succeed and each show fails with it.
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

        static string showError;
        bool loaded;

        // Test hook, not in the SDK: later loads succeed and their shows fail with this message; null brings back no ad network.
        public static void SetTestShowError(string message)
        {
            showError = message;
        }

        public RewardedAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            if (showError != null)
            {
                loaded = true;
                NextFrame.Run(() => OnAdLoaded?.Invoke(this, EventArgs.Empty));
                return;
            }
            NextFrame.Run(() => OnAdFailedToLoad?.Invoke(this, new AdErrorEventArgs { Message = "no ad network" }));
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (loaded)
            {
                NextFrame.Run(() => OnAdFailedToShow?.Invoke(this, new AdErrorEventArgs { Message = showError }));
            }
        }

        public string MediationAdapterClassName()
        {
            return null;
        }
    }
}
