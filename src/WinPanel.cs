/*
 * Offers the level-win reward. The plain button adds 10 coins; the ad button adds 100 after a
 * rewarded video. Either way, the panel hides and ConfirmAwardPanel opens with the same amount.
 * Opening shows a native ad and hiding clears it, each only when nativeScenes exists.
 */
using UnityEngine.UI;

public class WinPanel : BaseUI
{
    public Button ad_button;
    public Button button;
    public override string UIPrefabName { get; }
   
    public override string UIDescribe { get; }
   

    public override void Init()
    {
        base.Init();
        button.onClick.AddListener(()=> 
        {
            // The coins are added here; ConfirmAwardPanel only displays awardNum and then starts
            // the next level.
            DataManager.Get.AddMoney(10);
            UIManager.Get.HideUI<WinPanel>();
            UIManager.Get.OpenUI<ConfirmAwardPanel>(new ConfirmAwardPanelData { awardNum=10});
         
        });
        ad_button.onClick.AddListener(()=> 
        {
            ATSDKManager.Get.ShowRewardVideoAd(()=> 
            {
                StatisticsManager.Get.SendEvent(StatisticsConfig.EventId.ClickMultipleGoldCoinsVideo);
                // The 100 coins and the panel change happen only inside the reward callback, after
                // the statistics event is sent.
                DataManager .Get.AddMoney(100);
                UIManager.Get.HideUI<WinPanel>();
                UIManager.Get.OpenUI<ConfirmAwardPanel>(new ConfirmAwardPanelData { awardNum = 100 });
            });
        });
    }
    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        ATSDKManager .Get.nativeScenes?.showNative();

    }

    public override void Hide()
    {
        base.Hide();
        ATSDKManager.Get.nativeScenes?.cleanView();
    }
}
