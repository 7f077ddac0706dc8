// Stand-in for the Google Mobile Ads (AdMob) plugin. An ad loads at once unless a test leaves the
// network without fill (noFill); showing a loaded ad uses it up and closes it on the next frame,
// a rewarded one rewarding first.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string appId;

        public static void Initialize(string appId) => MobileAds.appId = appId;

        internal static void Reset()
        {
            appId = null;
            BannerView.last = null;
            InterstitialAd.noFill = RewardBasedVideoAd.noFill = false;
            InterstitialAd.shown = RewardBasedVideoAd.shown = 0;
            RewardBasedVideoAd.Instance = new RewardBasedVideoAd();
        }
    }

    public enum AdSize { SmartBanner }

    public enum AdPosition { Top }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs
    {
        /// <summary>
        /// Every reward is a fixed one coin, whereas a real reward comes from the ad unit's
        /// settings.
        /// </summary>
        public string Type = "coins";
        public double Amount = 1;
    }

    public class BannerView
    {
        public static BannerView last;
        public bool loaded, destroyed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition adPosition) => last = this;

        public void LoadAd(AdRequest request) => loaded = true;
        public void Destroy() => destroyed = true;
    }

    public class InterstitialAd
    {
        public static bool noFill;
        public static int shown;
        bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { }

        /// <summary>
        /// Loading succeeds or fails at once and raises no load or failure event, whereas the
        /// plugin loads asynchronously and raises OnAdLoaded or OnAdFailedToLoad.
        /// </summary>
        public void LoadAd(AdRequest request) => loaded = !noFill;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            shown++;
            Host.later.Add(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public static bool noFill;
        public static int shown;
        bool loaded;

        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId) => loaded = !noFill;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            shown++;
            Host.later.Add(() =>
            {
                OnAdRewarded?.Invoke(this, new Reward());
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}
