/*
 * Drives the ad manager on the simulated game clock. It checks that a shown rewarded video runs
 * its callback once, a little later, and reloads afterwards. It checks that the high tier is used
 * first when both tiers are ready, that an opened panel uses up an interstitial shortly after, and
 * that both high tiers are loaded once DataManager's interval has passed.
 */
using UnityEngine;
using Xunit;

public class AdsTests
{
    [Fact]
    public void RewardRunsOnceAfterAShownVideoAndNeverWhenNoneWasReady()
    {
        Play.Fresh();
        int shown = 0, notReady = 0;
        Assert.True(ATSDKManager.Get.ShowRewardVideoAd(() => shown++));
        // The first call uses up the ready video, so this call right after it returns false and
        // its callback never runs.
        Assert.False(ATSDKManager.Get.ShowRewardVideoAd(() => notReady++));
        // 0.3 seconds is too soon for the reward; after a further one-second wait it has run
        // exactly once.
        Game.Run(0.3f);
        Assert.Equal(0, shown);
        string screen = Play.Lines("wait 1");
        Assert.Equal(1, shown);
        Assert.Equal(0, notReady);
        Assert.Contains("toast: 广告未加载完成", screen);
        Assert.True(ATSDKManager.Get.vidoeScenes.isReady());
    }

    [Fact]
    public void HighTierIsPreferredWhenReady()
    {
        Play.Fresh();
        ATSDKManager.Get.LoadHeighRewardVideoAd();
        ATSDKManager.Get.LoadHeighInterstitialAd();
        Game.Run(1.5f);
        // After 1.5 seconds both tiers are loaded, so each show uses up the high tier and leaves
        // the normal tier ready.
        ATSDKManager.Get.ShowRewardVideoAd();
        ATSDKManager.Get.ShowInterstitial();
        Game.Run(0.1f);
        Assert.False(ATSDKManager.Get.vidoeScenes.isHeighReady());
        Assert.True(ATSDKManager.Get.vidoeScenes.isReady());
        Assert.False(ATSDKManager.Get.interstitial.isHeighReady());
        Assert.True(ATSDKManager.Get.interstitial.isReady());
        // Another 1.5 seconds loads the interstitial's high tier again.
        Game.Run(1.5f);
        Assert.True(ATSDKManager.Get.interstitial.isHeighReady());
    }

    [Fact]
    public void PanelsShowAnInterstitialAfterAMoment()
    {
        Play.Fresh();
        Game.Tap("restart_button");
        Game.Run(0.2f);
        Assert.True(ATSDKManager.Get.interstitial.isReady());
        // The restart panel's interstitial is still ready 0.2 seconds after the tap and is used up
        // by 0.4 seconds.
        Game.Run(0.2f);
        Assert.False(ATSDKManager.Get.interstitial.isReady());
    }

    [Fact]
    public void CoreManagerLoadsTheHighTierEveryInterval()
    {
        Play.Fresh();
        Game.Run(DataManager.Get.LoadHeighVideoDistanceTime);
        Assert.True(ATSDKManager.Get.vidoeScenes.isHeighReady());
        Assert.True(ATSDKManager.Get.interstitial.isHeighReady());
    }
}
