/// <summary>
/// Static, writable settings for the ad system: the delay before retrying after an ad fetch fails,
/// per-network placement ids, and the Unity Ads game id and test-mode flag.
/// </summary>
public static class AdConfig {

  /// <summary>
  /// 获取广告失败多少时间之后进行下一次获取
  /// </summary>
  public static float ReinitiateWaitingTime = 10f;

  //FB INTERSTITIAL ADS CONFIGS
  public static string FbInterstitialAdId_1 = "YOUR_FB_INTERSTITIAL_AD_ID_1";
  public static string FbRewardedVideoAdId_1 = "YOUR_FB_REWARDED_VIDEO_AD_ID_1";

  public static string FbInterstitialAdId_2 = "YOUR_FB_INTERSTITIAL_AD_ID_2";
  public static string FbRewardedVideoAdId_2 = "YOUR_FB_REWARDED_VIDEO_AD_ID_2";

  public static string FbInterstitialAdId_3 = "YOUR_FB_INTERSTITIAL_AD_ID_3";
  public static string FbRewardedVideoAdId_3 = "YOUR_FB_REWARDED_VIDEO_AD_ID_3";

  public static bool InAppPauseOnBackground = true;

  public static string GoogleAppId = "YOUR_GOOGLE_APP_ID";

  // Google Interstitial Ad ID
  public static string GoogleInterstitialAdId_1 = "YOUR_GOOGLE_INTERSTITIAL_AD_ID_1";
  public static string GoogleRewardedVideoAdId_1 = "YOUR_GOOGLE_REWARDED_VIDEO_AD_ID_1";

  // Google interstitial Ad ID 2
  public static string GoogleInterstitialAdId_2 = "YOUR_GOOGLE_INTERSTITIAL_AD_ID_2";
  public static string GoogleRewardedVideoAdId_2 = "";

  // Google interstitial Ad ID 3
  public static string GoogleInterstitialAdId_3 = "YOUR_GOOGLE_INTERSTITIAL_AD_ID_3";
  public static string GoogleRewardedVideoAdId_3 = "";

  /// <summary>
  /// Passed with U3dIsDebug to Advertisement.Initialize in AdStageU3D.init, as the game id and the
  /// test-mode flag.
  /// </summary>
  public static string U3dAppId = "YOUR_UNITY_ADS_GAME_ID";
  public static bool U3dIsDebug = true;

}
