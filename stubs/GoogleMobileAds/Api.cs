// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api). No ad service: a request loads a video at once,
// nothing goes over a network. Not the SDK.
using System;

namespace GoogleMobileAds.Api
{
    public class MobileAds
    {
        /// <summary>
        /// Does nothing in this stub, whereas the SDK initializes itself with the given app ID.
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

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd instance;
        private bool loaded;

        public static RewardBasedVideoAd Instance
        {
            get { return instance ?? (instance = new RewardBasedVideoAd()); }
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Ignores both the request and the ad unit ID, and raises OnAdLoaded before returning,
        /// where the SDK raises it later or raises OnAdFailedToLoad.
        /// </summary>
        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
            if (OnAdLoaded != null)
                OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// Plays a loaded video through to its reward and close; none is loaded afterwards.
        /// </summary>
        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            if (OnAdOpening != null)
                OnAdOpening(this, EventArgs.Empty);
            if (OnAdStarted != null)
                OnAdStarted(this, EventArgs.Empty);
            if (OnAdRewarded != null)
                OnAdRewarded(this, new Reward());
            if (OnAdClosed != null)
                OnAdClosed(this, EventArgs.Empty);
        }
    }
}
