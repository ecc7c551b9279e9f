/*
 * On start, initialises statistics with 0.1 and hands DelayedUtility a preload of a reward video
 * and an interstitial, using DataManager's LoadHeighVideoDistanceTime.
 */
using UnityEngine;

public class CoreManager : MonoBehaviour
{
   
    void Start()
    {

        StatisticsManager.Get.Init(0.1f);
        DelayedUtility.Get.DelayedWhileFunc(() =>
        {
            ATSDKManager.Get.LoadHeighRewardVideoAd();
            ATSDKManager.Get.LoadHeighInterstitialAd();
        }, DataManager.Get.LoadHeighVideoDistanceTime);
        
    }
}
