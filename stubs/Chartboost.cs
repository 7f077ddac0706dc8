// Stand-in for the Chartboost SDK. A cached ad is ready unless a test leaves the network without
// fill (noFill); showing it uses it up, and a rewarded video reports completion on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation HomeScreen = new CBLocation();
    }

    public static class Chartboost
    {
        public static bool noFill;
        public static int shown;
        public static Action<CBLocation, int> didCompleteRewardedVideo;
        static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>(), rewardedVideos = new HashSet<CBLocation>();

        public static void cacheInterstitial(CBLocation location)
        {
            if (!noFill) interstitials.Add(location);
        }

        public static bool hasInterstitial(CBLocation location) => interstitials.Contains(location);

        public static void showInterstitial(CBLocation location)
        {
            if (interstitials.Remove(location)) shown++;
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            if (!noFill) rewardedVideos.Add(location);
        }

        public static bool hasRewardedVideo(CBLocation location) => rewardedVideos.Contains(location);

        public static void showRewardedVideo(CBLocation location)
        {
            if (!rewardedVideos.Remove(location)) return;
            shown++;
            Host.later.Add(() => didCompleteRewardedVideo?.Invoke(location, 1));
        }

        internal static void Reset()
        {
            noFill = false;
            shown = 0;
            didCompleteRewardedVideo = null;
            interstitials.Clear();
            rewardedVideos.Clear();
        }
    }
}
