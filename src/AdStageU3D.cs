/*
 * Adapts Unity Ads to the AdStage interface used by AdMng, mapping e_canStopAble to the "video"
 * placement and e_canNotStopAble to "rewardedVideo". init starts Unity Ads with the configured
 * game id and test flag. getAd requests nothing; it only reports through the callback whether the
 * placement is already ready. playAd keeps the caller's callback in one shared field, and
 * HandleShowResult turns the ShowResult into an EPlayResult, calls that callback and clears it.
 */
using almeza_ad;
using UnityEngine.Advertisements;
using UnityEngine;

public class AdStageU3D : AdStage {

  /// <summary>
  /// Only one play is tracked; a second playAd before the first result replaces this callback.
  /// </summary>
  private DlgPlayAd m_playAdCompleteCallback;

  public override string getStageName() {
    return "u3d_ads";
  }

  /// <summary>
  /// Always returns true; readiness is checked later per placement.
  /// </summary>
  public override bool init() {
    Advertisement.Initialize(AdConfig.U3dAppId, AdConfig.U3dIsDebug);

    AdLauncher.Instence.debugLog("U3D平台 广告 初始化完成");

    return true;
  }

  /// <summary>
  /// Any other ad type reports false.
  /// </summary>
  public override bool isPlayable(EAdType adType) {
    bool isPlay = false;

    switch (adType) {
    case EAdType.e_canStopAble:
      isPlay = Advertisement.IsReady("video");
      break;
    case EAdType.e_canNotStopAble:
      isPlay = Advertisement.IsReady("rewardedVideo");
      break;
    }

    return isPlay;
  }

  /// <summary>
  /// isNeedPlay is passed back unchanged in both outcomes, and other ad types never invoke the
  /// callback.
  /// </summary>
  public override void getAd(EAdType adType, DlgGetAd getAdCallback, bool isNeedPlay) {
    switch (adType) {
    case EAdType.e_canStopAble:
      if (Advertisement.IsReady("video")) {
        getAdCallback(true, isNeedPlay);

        AdLauncher.Instence.debugLog("U3D 插屏广告，获取成功");
      }
      else {
        getAdCallback(false, isNeedPlay);

        AdLauncher.Instence.debugLog("U3D 插屏广告，获取失败");
      }

      break;
    case EAdType.e_canNotStopAble:
      if (Advertisement.IsReady("rewardedVideo")) {
        getAdCallback(true, isNeedPlay);

        AdLauncher.Instence.debugLog("U3D 激励广告，获取成功");
      }
      else {
        getAdCallback(false, isNeedPlay);

        AdLauncher.Instence.debugLog("U3D 激励广告，获取失败");
      }

      break;
    }
  }

  public override void playAd(EAdType adType, DlgPlayAd playAdCompleteCallback) {
    switch (adType) {
    case EAdType.e_canStopAble:
      m_playAdCompleteCallback = playAdCompleteCallback;

      ShowOptions showOptions = new ShowOptions();
      showOptions.resultCallback = HandleShowResult;

      Advertisement.Show("video", showOptions);

      break;
    case EAdType.e_canNotStopAble:
      m_playAdCompleteCallback = playAdCompleteCallback;

      showOptions = new ShowOptions();
      showOptions.resultCallback = HandleShowResult;

      Advertisement.Show("rewardedVideo", showOptions);

      break;
    }
  }

  public void HandleShowResult(ShowResult result)
  {
    if (m_playAdCompleteCallback == null)
    {
      AdLauncher.Instence.debugLog("U3D 广告播放回调为空!");
      return;
    }

    switch (result)
    {
      case ShowResult.Finished:
        m_playAdCompleteCallback(EPlayResult.e_complete);

        AdLauncher.Instence.debugLog("U3D 广告，播放完成");

        break;
      case ShowResult.Skipped:
        m_playAdCompleteCallback(EPlayResult.e_skip);

        AdLauncher.Instence.debugLog("U3D 广告，播放跳过");

        break;
      case ShowResult.Failed:
        m_playAdCompleteCallback(EPlayResult.e_problem);

        AdLauncher.Instence.debugLog("U3D 广告，播放异常");

        break;
    }

    // Cleared after dispatch, so a repeated result hits the null guard above instead of notifying
    // twice.
    m_playAdCompleteCallback = null;
  }
}
