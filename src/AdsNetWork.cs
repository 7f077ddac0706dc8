/*
 * Loads and shows ads from AdMob, Unity Advertisements, Audience Network and Chartboost, only on
 * Android and iOS. Awake copies the running platform's IDs into static fields. Start then
 * initializes AdMob and loads its banner, interstitial and rewarded video, initializes Unity Ads,
 * loads the Audience Network interstitial and caches Chartboost ads. The static ShowNonIncentiveAd
 * and ShowIncentiveAd take a priority string naming the network tried first, then fall back
 * through the others. Every completed rewarded view raises IncentiveAdReward, and closed AdMob and
 * Audience Network ads reload themselves.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using AudienceNetwork;
using UnityEngine.Advertisements;
using GoogleMobileAds;
using ChartboostSDK;

public class AdsNetwork : MonoBehaviour {

	public delegate void AdReward();
	/// <summary>
	/// Raised by all three reward handlers. Because the event is static, a subscriber stays
	/// referenced until it removes its own handler.
	/// </summary>
	public static event AdReward IncentiveAdReward;
	/// <summary>
	/// These statics are filled only by Awake on Android or iOS; on other platforms they keep their
	/// prior values, null at first.
	/// </summary>
	private static string admobAppId;
	private static string admobBannerId;
	private static string admobInterstitialId;
	private static string admobRewardedVideolId;

	private static string unityGameId;

	private string fbBannerId;
	private static string fbInterstitialId;

	private static BannerView bannerView;
	private static GoogleMobileAds.Api.InterstitialAd admobInterstitial;
	private static RewardBasedVideoAd admobRewardedVideo;

	private AdView adView;
	private static AudienceNetwork.InterstitialAd fbInterstitial;
	/// <summary>
	/// Set true by the load callback and cleared after each show in ShowNonIncentiveAd. It serves
	/// as the ready check for the Audience Network interstitial.
	/// </summary>
	private static bool fbInterstitialLoaded = false;

	#region Set AD Network IDs
	string admobAppId_Android = "YOUR_ADMOB_APP_ID";
	string admobBannerId_Android = "YOUR_ADMOB_BANNER_ID";
	string admobInterstitialId_Android = "YOUR_ADMOB_INTERSTITIAL_ID";
	string admobRewardedVideolId_Android = "";

	string admobAppId_iOS = "";
	string admobBannerId_iOS = "";
	string admobInterstitialId_iOS = "";
	string admobRewardedVideolId_iOS = "";

	string fbBannerId_Android = "";
	string fbInterstitialId_Android = "YOUR_FB_INTERSTITIAL_ID";

	string fbBannerId_iOS = "";
	string fbInterstitialId_iOS = "";

	static string unityGameId_Android = "YOUR_UNITY_GAME_ID";
	static string unityGameId_iOS = "";
	#endregion

	/// <summary>
	/// Awake runs before Start, so the IDs are in place before any load call.
	/// </summary>
	private void Awake () {
		if (Application.platform == RuntimePlatform.Android) {

			//AdMob
			admobAppId = admobAppId_Android;
			admobBannerId = admobBannerId_Android;
			admobInterstitialId = admobInterstitialId_Android;
			admobRewardedVideolId = admobRewardedVideolId_Android;

			//Unity
			unityGameId = unityGameId_Android;

			//FB
			fbBannerId = fbBannerId_Android;
			fbInterstitialId = fbInterstitialId_Android;

		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			//AdMob
			admobAppId = admobAppId_iOS;
			admobBannerId = admobBannerId_iOS;
			admobInterstitialId = admobInterstitialId_iOS;
			admobRewardedVideolId = admobRewardedVideolId_iOS;

			//Unity
			unityGameId = unityGameId_iOS;

			//FB
			fbBannerId = fbBannerId_iOS;
			fbInterstitialId = fbInterstitialId_iOS;
		}
	}

	private void Start() {
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			// AdMob must be initialized before its banner, interstitial and rewarded video are
			// loaded.
			InitializeAdmob();
			LoadBannerAd("admob");
			LoadAdmobInterstitial();
			LoadAdmobRewardedVideo();

			InitializeUnityAdvertisement();

			LoadFBInterstitial();

			CacheChartboostInterstitial();
			CacheChartboostRewardedVideo();
			SetupChartboostDelegate();
		}
	}

	private void InitializeAdmob() {
		MobileAds.Initialize(admobAppId);
	}

	void LoadAdmobBanner() {
		//Create a banner
		if (PlayerPrefs.GetString("RemoveAds", "No").Equals("No")) {
			bannerView = new BannerView(admobBannerId, GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Top);

			//Create an ad request
			AdRequest request = new AdRequest.Builder().Build();

			//Load the banner
			bannerView.LoadAd(request);
		}

	}

	/// <summary>
	/// bannerView is null unless LoadAdmobBanner created one, for example when "RemoveAds" is set;
	/// calling Destroy on null then throws.
	/// </summary>
	public static void DestroyAdmobBanner() {
		bannerView.Destroy();
	}

	/// <summary>
	/// Each call creates a new interstitial and subscribes the close handler to it, so a fresh ad
	/// loads after every close.
	/// </summary>
	private void LoadAdmobInterstitial() {
		// Initialize an InterstitialAd.
		admobInterstitial = new GoogleMobileAds.Api.InterstitialAd(admobInterstitialId);

		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();

		// Load the interstitial with the request.
		admobInterstitial.LoadAd(request);

		admobInterstitial.OnAdClosed += HandleAdmobInterstitialOnAdClosed;
	}

	private void HandleAdmobInterstitialOnAdClosed(object sender, System.EventArgs args) {
		LoadAdmobInterstitial();
	}

	/// <summary>
	/// Reloads after every close; each handler is removed before it is added so the shared
	/// rewarded instance holds it once and every view rewards once.
	/// </summary>
	private void LoadAdmobRewardedVideo() {
		//Create Admob rewarded video view
		admobRewardedVideo = RewardBasedVideoAd.Instance;

		//Create an ad request
		AdRequest request = new AdRequest.Builder().Build();

		//Load the Admob rewarded video
		admobRewardedVideo.LoadAd(request, admobRewardedVideolId);

		// Removing before adding keeps one subscription on the shared RewardBasedVideoAd.Instance,
		// however many reloads happen.
		admobRewardedVideo.OnAdRewarded -= HandleAdmobVideoOnAdRewarded;
		admobRewardedVideo.OnAdRewarded += HandleAdmobVideoOnAdRewarded;
		admobRewardedVideo.OnAdClosed -= HandleAdmobRewardedVideoOnAdClosed;
		admobRewardedVideo.OnAdClosed += HandleAdmobRewardedVideoOnAdClosed;
	}

	private void HandleAdmobRewardedVideoOnAdClosed(object sender, System.EventArgs args) {
		LoadAdmobRewardedVideo();
	}

	private void InitializeUnityAdvertisement() {
		if (Advertisement.isSupported) {
			// The false argument turns test mode off. Initialization runs only where the platform
			// supports Unity Ads.
			Advertisement.Initialize(unityGameId, false);
		}
	}


	/// <summary>
	/// Disposes any previous view before creating a new one; the banner is shown at the bottom only
	/// after its load callback fires.
	/// </summary>
	public void LoadFBBanner() {
		if (adView) {
			adView.Dispose();
		}

		//Create FB banner view
		adView = new AdView(fbBannerId, AudienceNetwork.AdSize.BANNER_HEIGHT_50);
		adView.Register(gameObject);

		//Set delegates for events

		adView.AdViewDidLoad = (delegate () {
			adView.Show(AudienceNetwork.AdPosition.BOTTOM);
		});

		//Load the banner
		adView.LoadAd();
	}

	/// <summary>
	/// On each close the old interstitial is disposed and this method runs again.
	/// fbInterstitialLoaded turns true only when the new ad finishes loading.
	/// </summary>
	private void LoadFBInterstitial() {
		fbInterstitial = new AudienceNetwork.InterstitialAd(fbInterstitialId);

		//Register for delegate
		fbInterstitial.Register(gameObject);

		//Set delegate for invalidate and close event
		fbInterstitial.InterstitialAdDidLoad = (delegate () {
			fbInterstitialLoaded = true;
		});

		fbInterstitial.InterstitialAdDidClose = (delegate () {
			if (fbInterstitial != null) {
				fbInterstitial.Dispose();
			}

			//Load new
			LoadFBInterstitial();
		});

		fbInterstitial.LoadAd();
	}

	private void CacheChartboostInterstitial() {
		// Every Chartboost cache, check and show call uses the HomeScreen location.
		Chartboost.cacheInterstitial(CBLocation.HomeScreen);
	}

	private void CacheChartboostRewardedVideo() {
		Chartboost.cacheRewardedVideo(CBLocation.HomeScreen);
	}

	private void SetupChartboostDelegate() {
		// Remove-then-add keeps a single subscription even if several instances run Start.
		Chartboost.didCompleteRewardedVideo -= HandleChartboostVideoReward;
		Chartboost.didCompleteRewardedVideo += HandleChartboostVideoReward;
	}

	/// <summary>
	/// Only "admob" and "facebook" load anything; any other priority loads no banner.
	/// </summary>
	private void LoadBannerAd(string priority) {
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if (PlayerPrefs.GetString("RemoveAds", "No").Equals("No")) {
				if (priority.Equals("admob")) {
					LoadAdmobBanner();
				}
				else if (priority.Equals("facebook")) {
					LoadFBBanner();
				}
			}
		}
	}

	/// <summary>
	/// Shows at most one interstitial, trying the named network first. For example, "unity" with
	/// Unity not ready but AdMob loaded shows AdMob. An unknown priority, or "RemoveAds" other than
	/// "No", shows nothing.
	/// </summary>
	public static void ShowNonIncentiveAd(string priority) {
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if (PlayerPrefs.GetString("RemoveAds", "No").Equals("No")) {
				if (priority.Equals("admob")) {
					if (admobInterstitial.IsLoaded()) {
						admobInterstitial.Show();
					}
					else if (Advertisement.IsReady()) {
						Advertisement.Show();
					}
					else if (fbInterstitialLoaded) {
						fbInterstitial.Show();
						// The flag is cleared right after Show so a shown interstitial is not
						// shown again. The close callback then loads a new one.
						fbInterstitialLoaded = false;
					}
					else if (Chartboost.hasInterstitial(CBLocation.HomeScreen)) {
						Chartboost.showInterstitial(CBLocation.HomeScreen);
					}
				}
				else if (priority.Equals("unity")) {
					if (Advertisement.IsReady()) {
						Advertisement.Show();
					}
					else if (admobInterstitial.IsLoaded()) {
						admobInterstitial.Show();
					}
					else if (fbInterstitialLoaded) {
						fbInterstitial.Show();
						fbInterstitialLoaded = false;
					}
					else if (Chartboost.hasInterstitial(CBLocation.HomeScreen)) {
						Chartboost.showInterstitial(CBLocation.HomeScreen);
					}
				}
				else if (priority.Equals("facebook")) {
					if (fbInterstitialLoaded) {
						fbInterstitial.Show();
						fbInterstitialLoaded = false;
					}
					else if (admobInterstitial.IsLoaded()) {
						admobInterstitial.Show();
					}
					else if (Advertisement.IsReady()) {
						Advertisement.Show();
					}
					else if (Chartboost.hasInterstitial(CBLocation.HomeScreen)) {
						Chartboost.showInterstitial(CBLocation.HomeScreen);
					}
				}
				else if (priority.Equals("chartboost")) {
					if (Chartboost.hasInterstitial(CBLocation.HomeScreen)) {
						Chartboost.showInterstitial(CBLocation.HomeScreen);
					}
					else if (admobInterstitial.IsLoaded()) {
						admobInterstitial.Show();
					}
					else if (Advertisement.IsReady()) {
						Advertisement.Show();
					}
					else if (fbInterstitialLoaded) {
						fbInterstitial.Show();
						fbInterstitialLoaded = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Ignores "RemoveAds" and uses AdMob, Unity and Chartboost only, so "facebook" or any other
	/// value shows nothing. The reward arrives later through the handlers below.
	/// </summary>
	public static void ShowIncentiveAd(string priority) {
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if (priority.Equals("admob")) {
				if (admobRewardedVideo.IsLoaded()) {
					admobRewardedVideo.Show();
				}
				else if (Advertisement.IsReady("rewardedVideo")) {
					// Unity rewarded ads use the "rewardedVideo" placement and report their result
					// to HandleUnityAdvertisementReward.
					ShowOptions options = new ShowOptions
					{
						resultCallback = new System.Action<ShowResult>(HandleUnityAdvertisementReward)
					};
					Advertisement.Show("rewardedVideo", options);
				}
				else if (Chartboost.hasRewardedVideo(CBLocation.HomeScreen)) {
					Chartboost.showRewardedVideo(CBLocation.HomeScreen);
				}
			}

			if (priority.Equals("unity")) {
				if (Advertisement.IsReady("rewardedVideo")) {
					ShowOptions options = new ShowOptions
					{
						resultCallback = new System.Action<ShowResult>(HandleUnityAdvertisementReward)
					};
					Advertisement.Show("rewardedVideo", options);
				}
				else if (admobRewardedVideo.IsLoaded()) {
					admobRewardedVideo.Show();
				}
				else if (Chartboost.hasRewardedVideo(CBLocation.HomeScreen)) {
					Chartboost.showRewardedVideo(CBLocation.HomeScreen);
				}
			}
			else if (priority.Equals("chartboost")) {
				if (Chartboost.hasRewardedVideo(CBLocation.HomeScreen)) {
					Chartboost.showRewardedVideo(CBLocation.HomeScreen);
				}
				else if (admobRewardedVideo.IsLoaded()) {
					admobRewardedVideo.Show();
				}
				else if (Advertisement.IsReady("rewardedVideo")) {
					ShowOptions options = new ShowOptions
					{
						resultCallback = new System.Action<ShowResult>(HandleUnityAdvertisementReward)
					};
					Advertisement.Show("rewardedVideo", options);
				}
			}
		}
	}

	/// <summary>
	/// Logs the reward's type and amount, then raises IncentiveAdReward, which passes no amount to
	/// its subscribers.
	/// </summary>
	private static void HandleAdmobVideoOnAdRewarded(object sender, Reward args) {
		string type = args.Type;
		double amount = args.Amount;
		MonoBehaviour.print(
		"HandleRewardBasedVideoRewarded event received for "
		+ amount.ToString() + " " + type);

		if (IncentiveAdReward != null) {
			IncentiveAdReward();
		}
	}

	private static void HandleUnityAdvertisementReward(ShowResult showResult) {
		// Only a Finished result rewards; Skipped and Failed give nothing.
		if (showResult == ShowResult.Finished) {
			if (IncentiveAdReward != null) {
				IncentiveAdReward();
			}
		}
	}

	/// <summary>
	/// The location and reward arguments are ignored; each completion raises the event once.
	/// </summary>
	private static void HandleChartboostVideoReward(CBLocation location, int reward) {
		if (IncentiveAdReward != null) {
			IncentiveAdReward();
		}
	}
}
