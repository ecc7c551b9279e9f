// Stand-in for the AnyThink ad service (AnyThinkAds.Api/Common): no real ads; a load is ready a second of game time later.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AnyThinkAds.Common
{
    public class ATCallbackInfo { }
}

namespace AnyThinkAds.Api
{
    using AnyThinkAds.Common;

    public static class ATSDKAPI
    {
        /// <summary>
        /// initSDK only logs the app id and setLogDebug ignores its argument; the real SDK starts
        /// its ad service here.
        /// </summary>
        public static void initSDK(string appId, string appKey) => Debug.Log("ATSDKAPI.initSDK " + appId);
        public static void setLogDebug(bool debug) { }
    }

    public struct ATSize
    {
        public int width, height;
        public bool usesPixel;
        public ATSize(int width, int height, bool usesPixel) { this.width = width; this.height = height; this.usesPixel = usesPixel; }
    }

    public static class ATBannerAdLoadingExtra
    {
        public const string kATBannerAdLoadingExtraBannerAdSizeStruct = "banner_ad_size_struct";
        public const string kATBannerAdShowingPisitionBottom = "bottom";
    }

    public interface ATBannerAdListener
    {
        void onAdLoad(string placementId);
        void onAdImpress(string placementId, ATCallbackInfo callbackInfo);
    }

    public interface ATInterstitialAdListener
    {
        void onInterstitialAdLoad(string placementId);
        void onInterstitialAdShow(string placementId, ATCallbackInfo callbackInfo);
        void onInterstitialAdClose(string placementId, ATCallbackInfo callbackInfo);
    }

    public interface ATRewardedVideoListener
    {
        void onRewardedVideoAdLoaded(string placementId);
        void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo);
        void onReward(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo);
    }

    public interface ATNativeAdListener
    {
        void onAdLoaded(string placementId);
        void onAdImpressed(string placementId, ATCallbackInfo callbackInfo);
    }

    class ATAdService : MonoBehaviour
    {
        internal HashSet<string> ready = new HashSet<string>();

        /// <summary>
        /// Every load here succeeds one second of game time later with no network request, unlike
        /// the real SDK, which fetches ads and can fail to load.
        /// </summary>
        internal static void Load(string placementId, Action onLoaded)
        {
            Debug.Log("AnyThink load " + placementId);
            Later(1, () =>
            {
                Hidden<ATAdService>.Get.ready.Add(placementId);
                onLoaded();
            });
        }

        internal static bool Ready(string placementId) => Hidden<ATAdService>.Get.ready.Contains(placementId);

        /// A ready ad is used up; its callbacks come on the next frame, as the ad plays apart from the game.
        internal static void Show(string placementId, Action callbacks)
        {
            Debug.Log("AnyThink show " + placementId + (Ready(placementId) ? "" : " (not ready)"));
            // Showing here only uses up the ready flag; nothing is displayed, and all the listener
            // callbacks arrive together on a later frame.
            if (Hidden<ATAdService>.Get.ready.Remove(placementId)) Later(0, callbacks);
        }

        static void Later(float seconds, Action action) => Hidden<ATAdService>.Get.StartCoroutine(Wait(seconds, action));

        static IEnumerator Wait(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }
    }

    public class ATBannerAd
    {
        public static readonly ATBannerAd Instance = new ATBannerAd();
        ATBannerAdListener listener;
        public void setListener(ATBannerAdListener listener) => this.listener = listener;
        public void loadBannerAd(string placementId, Dictionary<string, object> extra) => ATAdService.Load(placementId, () => listener?.onAdLoad(placementId));
        public void showBannerAd(string placementId, string position)
        {
            Debug.Log("AnyThink banner at the " + position);
            if (ATAdService.Ready(placementId)) listener?.onAdImpress(placementId, new ATCallbackInfo());
        }
        public void cleanBannerAd(string placementId) => Debug.Log("AnyThink clean banner " + placementId);
    }

    public class ATNativeBannerAd
    {
        public static readonly ATNativeBannerAd Instance = new ATNativeBannerAd();
        public bool adReady(string placementId) => ATAdService.Ready(placementId);
    }

    public class ATInterstitialAd
    {
        public static readonly ATInterstitialAd Instance = new ATInterstitialAd();
        ATInterstitialAdListener listener;
        public void setListener(ATInterstitialAdListener listener) => this.listener = listener;
        public void loadInterstitialAd(string placementId) => ATAdService.Load(placementId, () => listener?.onInterstitialAdLoad(placementId));
        public bool hasInterstitialAdReady(string placementId) => ATAdService.Ready(placementId);
        public void showInterstitialAd(string placementId) => ATAdService.Show(placementId, () =>
        {
            listener?.onInterstitialAdShow(placementId, new ATCallbackInfo());
            listener?.onInterstitialAdClose(placementId, new ATCallbackInfo());
        });
    }

    public class ATRewardedVideo
    {
        public static readonly ATRewardedVideo Instance = new ATRewardedVideo();
        ATRewardedVideoListener listener;
        public void setListener(ATRewardedVideoListener listener) => this.listener = listener;
        public void loadVideoAd(string placementId) => ATAdService.Load(placementId, () => listener?.onRewardedVideoAdLoaded(placementId));
        public bool hasAdReady(string placementId) => ATAdService.Ready(placementId);
        public void showAd(string placementId) => ATAdService.Show(placementId, () =>
        {
            listener?.onRewardedVideoAdPlayStart(placementId, new ATCallbackInfo());
            listener?.onReward(placementId, new ATCallbackInfo());
            // Here every shown video reports start, reward and a rewarded close on the same frame,
            // with no playback.
            listener?.onRewardedVideoAdPlayClosed(placementId, true, new ATCallbackInfo());
        });
    }

    public class ATNativeAd
    {
        public static readonly ATNativeAd Instance = new ATNativeAd();
        ATNativeAdListener listener;
        public void setListener(ATNativeAdListener listener) => this.listener = listener;
        public void loadNativeAd(string placementId) => ATAdService.Load(placementId, () => listener?.onAdLoaded(placementId));
        public bool hasAdReady(string placementId) => ATAdService.Ready(placementId);
        public void showNativeAd(string placementId) => ATAdService.Show(placementId, () => listener?.onAdImpressed(placementId, new ATCallbackInfo()));
        public void cleanAdView(string placementId) => Debug.Log("AnyThink clean native " + placementId);
    }
}
