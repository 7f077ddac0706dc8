using System;
using System.Collections.Generic;
using System.Linq;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

public class AdsTests : SceneTest, IDisposable
{
    /// <summary>
    /// Same order as the columns of Shown, so an index found there picks the network's name.
    /// </summary>
    static readonly string[] names = { "admob", "unity", "facebook", "chartboost" };
    int rewards;

    public AdsTests() => AdsNetwork.IncentiveAdReward += Reward;

    public void Dispose() => AdsNetwork.IncentiveAdReward -= Reward;

    void Reward() => rewards++;

    /// <summary>
    /// The platform is set before the object is built, and one frame passes before the object is
    /// returned.
    /// </summary>
    static AdsNetwork Ads(RuntimePlatform platform = RuntimePlatform.Android)
    {
        Application.platform = platform;
        Host.SetField(typeof(AdsNetwork), "fbInterstitialLoaded", false);
        var ads = Host.Make<AdsNetwork>("Ads");
        Host.Frame();
        return ads;
    }

    /// <summary>
    /// With the default two frames the store is ready for purchases; the last test passes one frame
    /// to buy before that.
    /// </summary>
    static Purchaser Shop(int frames = 2)
    {
        Host.SetField(typeof(Purchaser), "iStoreController", null);
        Host.SetField(typeof(Purchaser), "iExtensionProvider", null);
        var shop = Host.Make<Purchaser>("Purchaser");
        for (int i = 0; i < frames; i++) Host.Frame();
        return shop;
    }

    /// <summary>
    /// Four counts in the order of names. The admob column adds interstitial and rewarded-video
    /// showings together, so either kind of admob ad counts there.
    /// </summary>
    static int[] Shown() => new[] { InterstitialAd.shown + RewardBasedVideoAd.shown, Advertisement.shown, AudienceNetwork.InterstitialAd.shown, Chartboost.shown };

    // One call per word of order; the network that served is then left without fill.
    static string Serve(Action<string> show, string priority, string order)
    {
        var served = new List<string>();
        foreach (var _ in order.Split(' '))
        {
            var before = Shown();
            show(priority);
            // Index of the first column that grew during this call, or -1 when none did. For
            // example, before {1,0,1,0} and after {1,1,1,0} gives 1, which is unity.
            int i = Array.IndexOf(Shown().Zip(before, (a, b) => a > b).ToArray(), true);
            // Only the first three columns have a fill flag to set here; a Chartboost showing sets
            // none.
            if (i == 0) InterstitialAd.noFill = RewardBasedVideoAd.noFill = true;
            if (i == 1) Advertisement.noFill = true;
            if (i == 2) AudienceNetwork.InterstitialAd.noFill = true;
            Host.Frame();
            served.Add(i < 0 ? "none" : names[i]);
        }
        return string.Join(" ", served);
    }

    [Fact]
    public void StartOnAndroidSetsItsIdsAndLoadsEveryNetwork()
    {
        Ads();
        AdsNetwork.ShowNonIncentiveAd("admob");
        AdsNetwork.ShowNonIncentiveAd("facebook");
        Assert.Equal("YOUR_ADMOB_APP_ID", MobileAds.appId);
        Assert.Equal("YOUR_UNITY_GAME_ID", Advertisement.gameId);
        Assert.True(BannerView.last.loaded);
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
        Assert.Equal(new[] { 1, 0, 1, 0 }, Shown());
        Assert.True(Chartboost.hasInterstitial(CBLocation.HomeScreen) && Chartboost.hasRewardedVideo(CBLocation.HomeScreen));
        Assert.NotNull(Chartboost.didCompleteRewardedVideo);
    }

    /// <summary>
    /// On iPhone the expected ids are empty strings, while on other platforms they stay null.
    /// </summary>
    [Theory]
    [InlineData(RuntimePlatform.IPhonePlayer, "", true)]
    [InlineData(RuntimePlatform.LinuxPlayer, null, false)]
    public void StartLoadsWithTheIosIdsOnIPhoneAndNothingElsewhere(RuntimePlatform platform, string id, bool loads)
    {
        Ads(platform);
        Assert.Equal(id, MobileAds.appId);
        Assert.Equal(id, Advertisement.gameId);
        Assert.Equal(loads, BannerView.last != null);
        Assert.Equal(loads, RewardBasedVideoAd.Instance.IsLoaded());
        Assert.Equal(loads, Chartboost.hasInterstitial(CBLocation.HomeScreen));
    }

    [Fact]
    public void InterstitialIsShownAndReloadedAfterItCloses()
    {
        Ads();
        AdsNetwork.ShowNonIncentiveAd("admob");
        AdsNetwork.ShowNonIncentiveAd("facebook");
        // One frame passes between the two rounds, and the second round shows both networks again,
        // giving 2 in their columns.
        Host.Frame();
        AdsNetwork.ShowNonIncentiveAd("admob");
        AdsNetwork.ShowNonIncentiveAd("facebook");
        Assert.Equal(new[] { 2, 0, 2, 0 }, Shown());
    }

    /// <summary>
    /// The named network comes first, then the others in the fixed order admob, unity, facebook,
    /// chartboost; an unknown name serves nothing.
    /// </summary>
    [Theory]
    [InlineData("admob", "admob unity facebook chartboost none")]
    [InlineData("unity", "unity admob facebook chartboost none")]
    [InlineData("facebook", "facebook admob unity chartboost none")]
    [InlineData("chartboost", "chartboost admob unity facebook none")]
    [InlineData("startapp", "none")]
    public void InterstitialsTryTheNamedNetworkThenTheOthersInOrder(string priority, string order)
    {
        Ads();
        Assert.Equal(order, Serve(AdsNetwork.ShowNonIncentiveAd, priority, order));
    }

    [Fact]
    public void EachRewardedViewRaisesTheRewardOnceAfterTheAdsObjectStartsAgain()
    {
        // The first ads object is destroyed and a second one started, yet three admob views must
        // still give exactly three rewards.
        UnityEngine.Object.Destroy(Ads().gameObject);
        Ads();
        for (int i = 0; i < 3; i++)
        {
            AdsNetwork.ShowIncentiveAd("admob");
            Host.Frame();
        }
        Assert.Equal(3, RewardBasedVideoAd.shown);
        Assert.Equal(3, rewards);
        AdsNetwork.ShowIncentiveAd("chartboost");
        Host.Frame();
        // The Chartboost view also raises the reward, taking the count from 3 to 4.
        Assert.Equal((1, 4), (Chartboost.shown, rewards));
    }

    /// <summary>
    /// Facebook has no rewarded video here: it is missing from every order, and naming it serves
    /// nothing.
    /// </summary>
    [Theory]
    [InlineData("admob", "admob unity chartboost none")]
    [InlineData("unity", "unity admob chartboost none")]
    [InlineData("chartboost", "chartboost admob unity none")]
    [InlineData("facebook", "none")]
    public void RewardedVideosTryTheNamedNetworkThenTheOthersAndEachViewRewards(string priority, string order)
    {
        Ads();
        Assert.Equal(order, Serve(AdsNetwork.ShowIncentiveAd, priority, order));
        Assert.Equal(order.Split(' ').Count(n => n != "none"), rewards);
    }

    [Fact]
    public void SkippedOrFailedUnityViewRaisesNoReward()
    {
        Ads();
        // Both views still count as shown, but a skipped or failed result raises no reward.
        Advertisement.result = ShowResult.Skipped;
        AdsNetwork.ShowIncentiveAd("unity");
        Host.Frame();
        Advertisement.result = ShowResult.Failed;
        AdsNetwork.ShowIncentiveAd("unity");
        Host.Frame();
        Assert.Equal(2, Advertisement.shown);
        Assert.Equal(0, rewards);
    }

    [Fact]
    public void FacebookBannerShowsOnceLoadedReplacingTheLastAndAdmobBannerIsDestroyed()
    {
        var ads = Ads();
        // Each load replaces the banner on screen and disposes the one before it; with no fill,
        // nothing stays on screen.
        ads.LoadFBBanner();
        var first = AudienceNetwork.AdView.onScreen;
        Assert.Same(ads.gameObject, first.owner);
        ads.LoadFBBanner();
        Assert.True(first.disposed);
        Assert.NotNull(AudienceNetwork.AdView.onScreen);
        Assert.NotSame(first, AudienceNetwork.AdView.onScreen);
        AudienceNetwork.AdView.noFill = true;
        ads.LoadFBBanner();
        Assert.Null(AudienceNetwork.AdView.onScreen);
        AdsNetwork.DestroyAdmobBanner();
        Assert.True(BannerView.last.destroyed);
    }

    [Fact]
    public void BackShowsTheExitAdWhenOneIsReadyElseQuits()
    {
        Host.Make<StartAppBackPlugin>("Back");
        Host.Frame();
        // The first release shows the exit ad without quitting; at the second release the count
        // stays 1 and the app quits.
        Host.Release(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(1, StartApp.StartAppWrapper.shown);
        Assert.False(Application.quit);
        Host.Release(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(1, StartApp.StartAppWrapper.shown);
        Assert.True(Application.quit);
    }

    [Theory]
    [InlineData("az.goldpack1", "Gold", 500)]
    [InlineData("az.goldpack2", "Gold", 1500)]
    [InlineData("az.goldpack3", "Gold", 3000)]
    [InlineData("az.cashpack1", "Cash", 5000)]
    [InlineData("az.cashpack2", "Cash", 15000)]
    [InlineData("az.cashpack3", "Cash", 30000)]
    public void PackAddsItsAmountOnlyWhenPaid(string id, string key, int amount)
    {
        // Both currencies start at 7, so only the pack's own currency may change: az.goldpack2
        // ends with Gold 1507 and Cash 7.
        PlayerPrefs.SetInt("Gold", 7);
        PlayerPrefs.SetInt("Cash", 7);
        var shop = Shop();
        shop.BuyConsumable(id);
        Assert.Equal(7, PlayerPrefs.GetInt(key));
        // The first purchase is unpaid and grants nothing; only the purchase after this call is
        // paid.
        UnityPurchasing.PayNextPurchaseInTest();
        shop.BuyConsumable(id);
        Assert.Equal(7 + amount, PlayerPrefs.GetInt(key));
        Assert.Equal(7, PlayerPrefs.GetInt(key == "Gold" ? "Cash" : "Gold"));
    }

    [Fact]
    public void PaidRemoveAdsStopsBannerAndInterstitials()
    {
        var shop = Shop();
        shop.BuyNonConsumable("shg.removeads");
        Assert.Equal("No", PlayerPrefs.GetString("RemoveAds", "No"));
        UnityPurchasing.PayNextPurchaseInTest();
        shop.BuyNonConsumable("shg.removeads");
        Assert.Equal("Yes", PlayerPrefs.GetString("RemoveAds"));
        // Ads built after the paid removal show no banner and none of the four networks, though a
        // Chartboost interstitial is still cached.
        Ads();
        foreach (var name in names) AdsNetwork.ShowNonIncentiveAd(name);
        Assert.Null(BannerView.last);
        Assert.Equal(new[] { 0, 0, 0, 0 }, Shown());
        Assert.True(Chartboost.hasInterstitial(CBLocation.HomeScreen));
    }

    [Fact]
    public void PurchaseGrantsNothingBeforeTheStoreIsReadyOrForAnUnknownProduct()
    {
        // After one frame the store is not ready; after the next frame az.goldpack4 is not a known
        // product.
        var shop = Shop(1);
        UnityPurchasing.PayNextPurchaseInTest();
        shop.BuyConsumable("az.goldpack1");
        Host.Frame();
        shop.BuyConsumable("az.goldpack4");
        Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
        // Neither purchase reached the store, so the payment is still waiting.
        shop.BuyConsumable("az.goldpack1");
        Assert.Equal(500, PlayerPrefs.GetInt("Gold"));
    }
}
