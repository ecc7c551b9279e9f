/*
 * Wraps the AnyThink ads SDK for a Unity game. ATSDKManager initializes the SDK and owns one
 * helper per ad format, and each helper registers itself as the SDK listener for its format and
 * starts a first load in its constructor. Interstitials and rewarded videos each have two
 * placements, a Heigh one and a regular one, and show calls try the Heigh placement first before
 * falling back to the regular one. SDK callbacks reach back through ATSDKManager.Get to run the
 * reward and close actions that callers queued before showing. Init must run before any load or
 * show call, because it creates the helpers these methods use.
 */
using System.Collections;
using System.Collections.Generic;
using AnyThinkAds.Api;
using AnyThinkAds.Common;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using static UnityEngine.EventSystems.EventTrigger;

public class ATSDKManager : UnityDoDesSingle<ATSDKManager>
{
    public interstitialScenes interstitial;
    public nativeScenes nativeScenes;
    public vidoeScenes vidoeScenes;
    public splashScenes splashScenes;
    public NativeBannerScene nativeBannerScene;

    /// <summary>
    /// Collects callers' reward callbacks; rewardAwardFun runs them once and then sets this to
    /// null.
    /// </summary>
    public System.Action rewardAwardAction;
    /// <summary>
    /// Actions to run on the next interstitial close; ShowInterstitial's Heigh branch adds to it,
    /// and InterstitialCloseFun runs them and then clears it.
    /// </summary>
    public System.Action InterstitialCloseAction;

    /// <summary>
    /// Each helper constructor sets itself as the SDK listener and begins loading, so creating the
    /// helpers here starts the first loads. The splash helper stays null until the first ShowSplash
    /// call. Debug logging is always switched on.
    /// </summary>
    public void Init()
    {
        ATSDKAPI.initSDK("YOUR_ANYTHINK_APP_ID", "YOUR_ANYTHINK_APP_KEY");
        ATSDKAPI.setLogDebug(true);
        interstitial = new interstitialScenes();
        nativeScenes = new nativeScenes();
        vidoeScenes = new vidoeScenes();
        nativeBannerScene = new NativeBannerScene();
    }

    public void LoadHeighInterstitialAd()
    {
        // Skips the request when a Heigh interstitial is already cached, so repeated calls do not
        // load again.
        if (interstitial.isHeighReady())
        {
            return;
        }
        interstitial.loadHeighInterstitialAd();
    }
    public void LoadHeighRewardVideoAd()
    {
        if (vidoeScenes.isHeighReady())
        {
            return;
        }
        vidoeScenes.loadHeighVideo();
    }

    /// <summary>
    /// Returns true when a video was shown, and the Heigh placement wins when both are ready. The
    /// callback is queued only when a show happens. When neither placement is ready, the callback
    /// is dropped, a tooltip is shown and only the regular placement is reloaded.
    /// </summary>
    public bool ShowRewardVideoAd(System.Action action = null)
    {
        if (vidoeScenes.isHeighReady())
        {
            rewardAwardAction += action;
            vidoeScenes.showHeighVideo();
            return true;
        }
        else if (vidoeScenes.isReady())
        {
            rewardAwardAction += action;
            vidoeScenes.showVideo();
            return true;
        }
        Tooltip.ShowTooltip("广告未加载完成");
        vidoeScenes.loadVideo();
        return false;
    }
    /// <summary>
    /// Called from vidoeScenes.onReward. After a 0.5 second delay it runs every queued reward
    /// callback once and clears them, so a callback added for one show does not fire again on a
    /// later reward.
    /// </summary>
    public void rewardAwardFun()
    {
        StartCoroutine(delayAction(() =>
        {
            rewardAwardAction?.Invoke();
            rewardAwardAction = null;
        }));
    }
    IEnumerator delayAction(System.Action action)
    {
        // WaitForSeconds counts scaled time, so this wait does not finish while Time.timeScale is
        // 0.
        yield return new WaitForSeconds(0.5f);
        action();
    }
    public void  ShowSplash()
    {
        // Created here on first use because Init does not create the splash helper.
        if (splashScenes == null)
        {
            splashScenes = new splashScenes();
        }
        splashScenes.ShowSplash();
    }
    /// <summary>
    /// interstitialScenes calls this on every interstitial close, for either placement. It runs the
    /// queued actions and then clears them, so each action runs once.
    /// </summary>
    public void InterstitialCloseFun()
    {
        InterstitialCloseAction?.Invoke();
        InterstitialCloseAction = null;
    }
    /// <summary>
    /// isopenFee is only passed on for logging. When neither placement is ready, nothing is shown
    /// and only the regular placement starts loading.
    /// </summary>
    public void ShowInterstitial(bool isopenFee = false)
    {
        if (interstitial.isHeighReady())
        {
            interstitial.showHeighInterstitialAd(isopenFee);
            // Queues the Heigh reload for the close callback, because onInterstitialAdClose
            // reloads only the regular placement itself.
            InterstitialCloseAction += () =>
            {
                interstitial.loadHeighInterstitialAd();
            };
            return;
        }
        else if (interstitial.isReady())
        {
            interstitial.showInterstitialAd(isopenFee);
        }
        else
        {
            interstitial.loadInterstitialAd();
        }
    }
}

/// <summary>
/// Bottom banner for one placement. The constructor registers it as the banner listener and starts
/// a load; showAd and removeAd are left for other code to call.
/// </summary>
public class NativeBannerScene : ATBannerAdListener
{
    private static string mPlacementId_native_all = "YOUR_BANNER_PLACEMENT_ID";

    public NativeBannerScene()
    {
        ATBannerAd.Instance.setListener(this);
        loadAd();
    }

    public void loadAd()
    {
        Debug.Log("NativeBannerScene::loadAd");
        Dictionary<string, object> localExtra = new Dictionary<string, object>();

        // Requests a banner as wide as the screen and a tenth as tall. With integer division, a
        // 1080x1920 screen gives 1080x192.
        ATSize size = new ATSize(Screen.width, Screen.height / 10, true);
        localExtra.Add(ATBannerAdLoadingExtra.kATBannerAdLoadingExtraBannerAdSizeStruct, size);

        ATBannerAd.Instance.loadBannerAd(mPlacementId_native_all, localExtra);
    }

    public void showAd()
    {
        Debug.Log("NativeBannerScene::showAd");
        Debug.Log("Screen Width : " + Screen.width + ", Screen dpi: " + Screen.dpi);
        ATBannerAd.Instance.showBannerAd(mPlacementId_native_all, ATBannerAdLoadingExtra.kATBannerAdShowingPisitionBottom);
    }

    public void removeAd()
    {
        Debug.Log("NativeBannerScene::removeAd");
        ATBannerAd.Instance.cleanBannerAd(mPlacementId_native_all);
    }

    public void adReady()
    {
        Debug.Log("Developer NativeBannerScene::adReady:" + (ATNativeBannerAd.Instance.adReady(mPlacementId_native_all) ? "yes" : "no"));
    }
    public void onAdLoad(string placementId)
    {
    }

    /// <summary>
    /// Failures are only logged, and nothing here retries the load.
    /// </summary>
    public void onAdLoadFail(string placementId, string code, string message)
    {
        Debug.Log("Developer NativeBannerScene--" + code + "---" + message);
    }

    public void onAdImpress(string placementId, ATCallbackInfo callbackInfo)
    {
    }

    public void onAdClick(string placementId, ATCallbackInfo callbackInfo)
    {
    }

    public void onAdAutoRefresh(string placementId, ATCallbackInfo callbackInfo)
    {
    }

    public void onAdAutoRefreshFail(string placementId, string code, string message)
    {

    }

    public void onAdClose(string placementId)
    {


    }
    public void onAdCloseButtonTapped(string placementId, ATCallbackInfo callbackInfo)
    {
    }
}
public class splashScenes
    {

    /// <summary>
    /// Works only on Android through JNI. It builds the plugin's Java object, reads
    /// UnityPlayer.currentActivity and passes that activity to the plugin's ShowSpl method.
    /// </summary>
    public void ShowSplash()
    {
        AndroidJavaObject spls = new AndroidJavaObject("com.anythinkUnity.ATSplashUnityPlugins");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        Debug.Log("开始开");
        spls.Call("ShowSpl", currentActivity);
    }
}
/// <summary>
/// A regular and a Heigh interstitial placement share one SDK listener, and callbacks tell them
/// apart by placementId. Only the regular placement loads at construction; the Heigh one waits for
/// LoadHeighInterstitialAd or a reload after a Heigh close.
/// </summary>
public class interstitialScenes : ATInterstitialAdListener
{
    private static string mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";
    private static string mPlacementId_interstitial_heigh = "YOUR_HEIGH_INTERSTITIAL_PLACEMENT_ID";

    public interstitialScenes()
    {
        ATInterstitialAd.Instance.setListener(this);
        loadInterstitialAd();
    }

    public void loadInterstitialAd()
    {
        Debug.Log("interstitialScenes::loadInterstitialAd");
        ATInterstitialAd.Instance.loadInterstitialAd(mPlacementId_interstitial_all);
    }

    public void loadHeighInterstitialAd()
    {
        Debug.Log("interstitialScenes::loadHeighInterstitialAd");
        ATInterstitialAd.Instance.loadInterstitialAd(mPlacementId_interstitial_heigh);
    }

    public bool isReady()
    {
        return ATInterstitialAd.Instance.hasInterstitialAdReady(mPlacementId_interstitial_all);
    }

    public bool isHeighReady()
    {
        return ATInterstitialAd.Instance.hasInterstitialAdReady(mPlacementId_interstitial_heigh);
    }

    public void showInterstitialAd(bool isopenFee)
    {
        Debug.Log("interstitialScenes::showInterstitialAd " + isopenFee);
        ATInterstitialAd.Instance.showInterstitialAd(mPlacementId_interstitial_all);
    }

    public void showHeighInterstitialAd(bool isopenFee)
    {
        Debug.Log("interstitialScenes::showHeighInterstitialAd " + isopenFee);
        ATInterstitialAd.Instance.showInterstitialAd(mPlacementId_interstitial_heigh);
    }

    public void onInterstitialAdLoad(string placementId)
    {
        Debug.Log("Developer onInterstitialAdLoad------" + placementId);
    }

    public void onInterstitialAdShow(string placementId, ATCallbackInfo callbackInfo)
    {
    }

    /// <summary>
    /// 普通插屏关闭后加载下一个；高价插屏由 InterstitialCloseFun 里的回调重新加载
    /// </summary>
    public void onInterstitialAdClose(string placementId, ATCallbackInfo callbackInfo)
    {
        if (placementId == mPlacementId_interstitial_all)
        {
            loadInterstitialAd();
        }
        // Runs after every close, so callers' close actions fire for both placements.
        ATSDKManager.Get.InterstitialCloseFun();
    }
}
/// <summary>
/// A regular and a Heigh rewarded video placement share one listener and are told apart by
/// placementId. Only the regular one loads at construction; the Heigh one waits for
/// LoadHeighRewardVideoAd or a Heigh close.
/// </summary>
public class vidoeScenes : ATRewardedVideoListener
{
    private static string mPlacementId_rewardvideo_all = "YOUR_REWARDVIDEO_PLACEMENT_ID";
    private static string mPlacementId_rewardvideo_heigh = "YOUR_HEIGH_REWARDVIDEO_PLACEMENT_ID";

    public vidoeScenes()
    {
        ATRewardedVideo.Instance.setListener(this);
        loadVideo();
    }

    public void loadVideo()
    {
        Debug.Log("vidoeScenes::loadVideo");
        ATRewardedVideo.Instance.loadVideoAd(mPlacementId_rewardvideo_all);
    }

    public void loadHeighVideo()
    {
        Debug.Log("vidoeScenes::loadHeighVideo");
        ATRewardedVideo.Instance.loadVideoAd(mPlacementId_rewardvideo_heigh);
    }

    public bool isReady()
    {
        return ATRewardedVideo.Instance.hasAdReady(mPlacementId_rewardvideo_all);
    }

    public bool isHeighReady()
    {
        return ATRewardedVideo.Instance.hasAdReady(mPlacementId_rewardvideo_heigh);
    }

    public void showVideo()
    {
        Debug.Log("vidoeScenes::showVideo");
        ATRewardedVideo.Instance.showAd(mPlacementId_rewardvideo_all);
    }

    public void showHeighVideo()
    {
        Debug.Log("vidoeScenes::showHeighVideo");
        ATRewardedVideo.Instance.showAd(mPlacementId_rewardvideo_heigh);
    }

    public void onRewardedVideoAdLoaded(string placementId)
    {
        Debug.Log("Developer onRewardedVideoAdLoaded------" + placementId);
    }

    public void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo)
    {
    }

    /// <summary>
    /// Hands the reward to ATSDKManager, which runs the queued callbacks after its delay. The
    /// placement is not checked, so both placements reward the same way.
    /// </summary>
    public void onReward(string placementId, ATCallbackInfo callbackInfo)
    {
        ATSDKManager.Get.rewardAwardFun();
    }

    /// <summary>
    /// 播完后加载同一档的下一个视频
    /// </summary>
    public void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo)
    {
        // isReward is not read, so the reload happens whether or not a reward was earned.
        if (placementId == mPlacementId_rewardvideo_heigh)
        {
            loadHeighVideo();
        }
        else
        {
            loadVideo();
        }
    }
}
/// <summary>
/// A single native placement that starts loading on construction.
/// </summary>
public class nativeScenes : ATNativeAdListener
{
    private static string mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";

    public nativeScenes()
    {
        ATNativeAd.Instance.setListener(this);
        loadNative();
    }

    public void loadNative()
    {
        Debug.Log("nativeScenes::loadNative");
        ATNativeAd.Instance.loadNativeAd(mPlacementId_native_all);
    }

    /// <summary>
    /// 展示后加载下一个
    /// </summary>
    public void showNative()
    {
        Debug.Log("nativeScenes::showNative");
        // When no ad is ready nothing is shown, but the load below still runs, so a call also
        // works as a load request.
        if (ATNativeAd.Instance.hasAdReady(mPlacementId_native_all))
        {
            ATNativeAd.Instance.showNativeAd(mPlacementId_native_all);
        }
        loadNative();
    }

    public void cleanView()
    {
        Debug.Log("nativeScenes::cleanView");
        ATNativeAd.Instance.cleanAdView(mPlacementId_native_all);
    }

    public void onAdLoaded(string placementId)
    {
        Debug.Log("Developer nativeScenes::onAdLoaded------" + placementId);
    }

    public void onAdImpressed(string placementId, ATCallbackInfo callbackInfo)
    {
    }
}
