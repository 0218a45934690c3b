/*
 * Scene singleton that drives two ad slots through AdMng: an interstitial slot of type
 * e_canStopAble and a rewarded slot of type e_canNotStopAble. Start registers a Unity Ads stage
 * and begins fetching both. The failure callback handed to startGetAd starts a coroutine that
 * waits AdConfig.ReinitiateWaitingTime seconds and calls startGetAd again with itself, so fetching
 * repeats each time AdMng invokes it. Play requests store the caller's delegate and give AdMng a
 * private handler, which maps EPlayResult to EAdFinishState, calls the stored delegate once and
 * clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using almeza_ad;

public class AdLauncher : MonoBehaviour {

  public Text m_log_text;

  public static AdLauncher Instence { get; private set; }

  /// <summary>
  /// Caller's delegate for the pending interstitial play. It is set just before playAd and cleared
  /// after the first result, so any later result reaches no one.
  /// </summary>
  private DlgPlayAdsResult m_playAdsCanStopCb;

  private DlgPlayAdsResult m_playAdsCanNotStopCb;

  private void getAdFailFinallyCallback_canStop() {
    StartCoroutine(delayStartGetAdCanStop());
  }

  private void getAdFailFinallyCallback_canNotStop() {
    StartCoroutine(delayGetNextAdCanNotStop());
  }

  /// <summary>
  /// Passes the same failure callback again, which keeps the wait-and-retry cycle going.
  /// </summary>
  private IEnumerator delayStartGetAdCanStop() {
    yield return new WaitForSeconds(AdConfig.ReinitiateWaitingTime);

    AdMng.Instence.startGetAd(EAdType.e_canStopAble, false, null, getAdFailFinallyCallback_canStop);
  }

  private IEnumerator delayGetNextAdCanNotStop() {
    yield return new WaitForSeconds(AdConfig.ReinitiateWaitingTime);

    AdMng.Instence.startGetAd(EAdType.e_canNotStopAble, false, null, getAdFailFinallyCallback_canNotStop);
  }

  private void canStopAdsPlayCallback(EPlayResult playRes) {
    switch (playRes) {
    // Skipped and finished interstitials both report e_complete to the caller; only the rewarded
    // slot reports e_skip separately.
    case EPlayResult.e_complete:
    case EPlayResult.e_skip:
      debugLog("插屏广告 正常播放");

      if (m_playAdsCanStopCb != null) {
        m_playAdsCanStopCb(EAdFinishState.e_complete);
        m_playAdsCanStopCb = null;
      }

      break;
    case EPlayResult.e_problem:
      debugLog("插屏广告 播放有问题");

      if (m_playAdsCanStopCb != null) {
        m_playAdsCanStopCb(EAdFinishState.e_problem);
        m_playAdsCanStopCb = null;
      }

      break;
    }
  }

  private void canNotStopAdsPlayCallback(EPlayResult playRes) {
    switch (playRes) {
    case EPlayResult.e_complete:
      debugLog("激励广告 完成播放");

      if (m_playAdsCanNotStopCb != null) {
        m_playAdsCanNotStopCb(EAdFinishState.e_complete);
        m_playAdsCanNotStopCb = null;
      }

      break;
    case EPlayResult.e_skip:
      debugLog("激励广告 跳过播放");

      if (m_playAdsCanNotStopCb != null) {
        m_playAdsCanNotStopCb(EAdFinishState.e_skip);
        m_playAdsCanNotStopCb = null;
      }

      break;
    case EPlayResult.e_problem:
      debugLog("激励广告 播放有问题");

      if (m_playAdsCanNotStopCb != null) {
        m_playAdsCanNotStopCb(EAdFinishState.e_problem);
        m_playAdsCanNotStopCb = null;
      }

      break;
    }
  }

  /// <summary>
  /// The first instance wins; a later one only logs an error and leaves Instence pointing at the
  /// first.
  /// </summary>
  private void Awake() {
    if (Instence != null) {
      Debug.LogError("AdLauncher Instence != null");
      return;
    }

    Instence = this;
  }

  /// <summary>
  /// The stage is created on a new GameObject and registered with AdMng before either fetch starts,
  /// so the fetches have a stage to use.
  /// </summary>
  private void Start() {
    AdStageU3D adStage = new GameObject().AddComponent<AdStageU3D>();

    AdMng.Instence.appendAdInst(adStage);

    AdMng.Instence.startGetAd(EAdType.e_canStopAble, false, null, getAdFailFinallyCallback_canStop);
    AdMng.Instence.startGetAd(EAdType.e_canNotStopAble, false, null, getAdFailFinallyCallback_canNotStop);
  }

  private void Update() {
  }

  /// <summary>
  /// Writes to the console and, when a Text is assigned, replaces that label's text with the latest
  /// message.
  /// </summary>
  public void debugLog(string str) {
    Debug.Log(str);

    if (m_log_text != null) {
      m_log_text.text = str;
    }
  }

  /// <summary>
  /// A fetch starts only when the slot has nothing playable, so a ready ad is not requested twice.
  /// </summary>
  public void getAdsCanStop() {
    if (!AdMng.Instence.isPlayable(EAdType.e_canStopAble)) {
      AdMng.Instence.startGetAd(EAdType.e_canStopAble, false, null, getAdFailFinallyCallback_canStop);
    }
    else {
      debugLog("广告系统中 目前已存在插屏广告，无需获取");
    }
  }

  public void getAdsCanNotStop() {
    if (!AdMng.Instence.isPlayable(EAdType.e_canNotStopAble)) {
      AdMng.Instence.startGetAd(EAdType.e_canNotStopAble, false, null, getAdFailFinallyCallback_canNotStop);
    }
    else {
      debugLog("广告系统中 目前已存在激励广告，无需获取");
    }
  }

  public void playAdsCanStop(DlgPlayAdsResult callback) {
    // With no network and a non-null callback, this reports e_notnetwork and returns without
    // calling AdMng.
    if (Application.internetReachability == NetworkReachability.NotReachable && callback != null) {
      callback(EAdFinishState.e_notnetwork);
      return;
    }

    if (AdMng.Instence.isPlayable(EAdType.e_canStopAble)) {
      // Stored before playAd, so the result handler can find it even if AdMng reports the result
      // during the call.
      m_playAdsCanStopCb = callback;

      AdMng.Instence.playAd(EAdType.e_canStopAble, canStopAdsPlayCallback);
    }
    else {
      debugLog("广告系统中 目前没有插屏广告");

      if (callback != null) {
        callback(EAdFinishState.e_notads);
      }
    }
  }

  public void playAdsCanNotStop(DlgPlayAdsResult callback) {
    if (Application.internetReachability == NetworkReachability.NotReachable && callback != null) {
      callback(EAdFinishState.e_notnetwork);
      return;
    }

    if (AdMng.Instence.isPlayable(EAdType.e_canNotStopAble)) {
      m_playAdsCanNotStopCb = callback;

      AdMng.Instence.playAd(EAdType.e_canNotStopAble, canNotStopAdsPlayCallback);
    }
    else {
      debugLog("广告系统中 目前没有激励广告");

      if (callback != null) {
        callback(EAdFinishState.e_notads);
      }
    }
  }
}
