// Stand-in for the Audience Network (Facebook) ads plugin. An ad loads at once unless a test
// leaves the network without fill (noFill); showing a loaded interstitial uses it up and closes it
// on the next frame.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public enum AdSize { BANNER_HEIGHT_50 }

    public enum AdPosition { BOTTOM }

    public class AdView
    {
        public static bool noFill;
        public static AdView onScreen;
        public GameObject owner;
        public bool disposed;
        public Action AdViewDidLoad;

        public AdView(string placementId, AdSize size) { }

        public static implicit operator bool(AdView view) => view != null && !view.disposed;

        public void Register(GameObject gameObject) => owner = gameObject;

        public void LoadAd()
        {
            // The load callback fires at once inside LoadAd, and on no fill nothing is reported,
            // whereas the SDK loads asynchronously and reports a failure through its own callback.
            if (!noFill) AdViewDidLoad?.Invoke();
        }

        public void Show(AdPosition position) => onScreen = this;

        public void Dispose()
        {
            disposed = true;
            if (onScreen == this) onScreen = null;
        }

        internal static void Reset()
        {
            noFill = InterstitialAd.noFill = false;
            onScreen = null;
            InterstitialAd.shown = 0;
        }
    }

    public class InterstitialAd
    {
        public static bool noFill;
        public static int shown;
        bool loaded;
        public Action InterstitialAdDidLoad, InterstitialAdDidClose;

        public InterstitialAd(string placementId) { }

        public void Register(GameObject gameObject) { }

        public void LoadAd()
        {
            if (noFill) return;
            loaded = true;
            InterstitialAdDidLoad?.Invoke();
        }

        public bool Show()
        {
            if (!loaded) return false;
            loaded = false;
            shown++;
            Host.later.Add(() => InterstitialAdDidClose?.Invoke());
            return true;
        }

        public void Dispose() => loaded = false;
    }
}
