/*
 * Static app settings in one place: app identity, store and policy links, analytics and social
 * ids, ad network ids for live and test use, and links to other apps for cross-promotion. The
 * class has no instance data, so every member is read through the class name.
 */
using UnityEngine;

public class ProductData

{

	// Give your Company Name. And the Name of your Game.
	private const string CompanyName = "ElroDor";
	/// <summary>
	/// Identity strings: product name, bundle id and version. CompanyName is private, so it is
	/// readable only inside this class.
	/// </summary>
	public const string ProductName = "MultiAdsPlugin";

	public const string BundleId = "com.Dralavex.MultiAds";

	public const string BundleVersion = "1.0.0";

	/// <summary>
	/// The version code is stored as text and must be converted before it can be used as a number.
	/// </summary>
	public const string BundleVersionCode = "1";

	 

	//More Games link
	public const string LinkMoreGames = "https://play.google.com/store/apps/developer?id=ElroDor%20Action%20Free%20Fun%20Games&hl=en";

	//Rate-Us link
	public const string LinkRateUs = "https://play.google.com/store/apps/details?id=com.Dralavex.MultiAds";

	//Privacy policy link
	public const string LinkPrivacyPolicy = "https://policy.example/privacy";

	// Google Analistics
	public const string GoogleAnalyticsAndroidTrackingId = "YOUR_GOOGLE_ANALYTICS_TRACKING_ID"; // Android Analytics ID  


	//Facebook App ID 
	public const string FacebookAppId = "YOUR_FACEBOOK_APP_ID";

	// Admob
	public const string AdmobAppId = "";
	/// <summary>
	/// Live ad unit ids, one per ad format.
	/// </summary>
	public const string AdmobBannerId = "";
	public const string AdmobInterstitialId = "";
	public const string AdmobRewardedVideoId = "";
	public const string AdmobNativeAdvancedId = "";
	public const string AdmobNativeExpressSmallTemplateId = "";
	public const string AdmobNativeExpressLargeTemplateId = "";



	// Heyzap

	public const string HeyzapPublisherId = "YOUR_HEYZAP_PUBLISHER_ID";

	// Unity
	public const string UnityId = "";

	//Adcolony id 


	public static string AdcolonyAppIdTest = "YOUR_ADCOLONY_APP_ID";
	/// <summary>
	/// These three are static fields rather than const, so unlike the rest of the class they can be
	/// reassigned while the game runs.
	/// </summary>
	public static string AdcolonyInterstitialZoneIdTest = "YOUR_ADCOLONY_INTERSTITIAL_ZONE_ID";
	public static string AdcolonyCurrencyZoneIdTest = "YOUR_ADCOLONY_CURRENCY_ZONE_ID"; 



	//Cousin Advertsment Link 

	public const string Advert1 = "https://play.google.com/store/apps/details?id=com.dralavex.ModernForceWarShootingAction";
	/// <summary>
	/// Store pages of other apps for cross-promotion.
	/// </summary>
	public const string Advert2 = "https://play.google.com/store/apps/details?id=com.dralavex.elite.frontline.commando.assassin.shooter";

	// Admob test ids
	public const string AdmobAppIdTest = "YOUR_ADMOB_APP_ID_TEST";
	/// <summary>
	/// Test counterparts of the live ad ids, with the same names plus a Test suffix.
	/// </summary>
	public const string AdmobBannerIdTest = "YOUR_ADMOB_BANNER_ID_TEST";
	public const string AdmobInterstitialIdTest = "YOUR_ADMOB_INTERSTITIAL_ID_TEST";
	public const string AdmobRewardedVideoIdTest = "YOUR_ADMOB_REWARDED_VIDEO_ID_TEST";
	public const string AdmobNativeAdvancedIdTest = "YOUR_ADMOB_NATIVE_ADVANCED_ID_TEST";
	public const string AdmobNativeExpressSmallTemplateIdTest = "YOUR_ADMOB_NATIVE_EXPRESS_SMALL_ID_TEST";
	public const string AdmobNativeExpressLargeTemplateIdTest = "YOUR_ADMOB_NATIVE_EXPRESS_LARGE_ID_TEST";
	// Chartboost
	public const string ChartboostAppIdTest = "";
	public const string ChartboostAppSignatureTest = "";
	// Heyzap

	public const string HeyzapPublisherIdTest = "YOUR_HEYZAP_PUBLISHER_ID_TEST";
    /// <summary>
    /// A second publisher id kept alongside the test one.
    /// </summary>
    public const string HeyzapPublWelveto = "YOUR_HEYZAP_PUBLISHER_ID_ALT";
	// Startapp
	public const string StartappAppIdTest = "YOUR_STARTAPP_APP_ID";

	// Unity
	public const string UnityIdTest = "YOUR_UNITY_ADS_GAME_ID";

	// Vungle
	public const string VungleIdTest = "Not Used";
}
