// Stand-in for Google Mobile Ads' GoogleMobileAds.Api MobileAds, AdRequest, Reward and AdErrorEventArgs.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// Empty here; the SDK starts itself up with this app id.
        /// </summary>
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class AdErrorEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
