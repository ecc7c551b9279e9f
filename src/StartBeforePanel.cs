/*
 * Offers an extra empty cup before a level, paid for with a rewarded video or with 200 coins; both
 * go through PlayCtr.AddNullCup and then hide the panel. The back button only hides it. Hiding
 * clears the native ad view.
 */
using UnityEngine;
using UnityEngine.UI;


public class StartBeforePanel : BaseUI
{
    public Button ad_button;
    public Button button;
    public Button back_button;
    /// <summary>
    /// False only until the first Open of this panel instance, so the first opening shows no
    /// interstitial.
    /// </summary>
    bool  openedBefore;
    public override string UIPrefabName { get; }
    
    public override string UIDescribe { get; }

    public override void Init()
    {
        base.Init();
        back_button.onClick.AddListener(()=> 
        {
            UIManager.Get.HideUI<StartBeforePanel>();
        });
        ad_button.onClick.AddListener(()=>
        {
            ATSDKManager.Get.ShowRewardVideoAd(()=> 
            {
                PlayCtr.Ins.AddNullCup();
                UIManager.Get.HideUI<StartBeforePanel>();
            });
        });
        button.onClick.AddListener(()=> 
        {
            Debug.Log(DataManager.Get.Money);
            // Pays only when Money is at least 200. AddNullCup is called first and AddMoney(-200)
            // after it; for example, 250 coins leaves 50.
            if (DataManager.Get.Money>=200)
            {
                PlayCtr.Ins.AddNullCup();
                DataManager.Get.AddMoney(-200);
                UIManager.Get.HideUI<StartBeforePanel>();
            }
            else
            {
               
                Tooltip.ShowTooltip("金币不足");
            }
            
        });
    }
    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
       if(openedBefore) DelayedUtility.Get.DelayedFunc(() =>
        {
            ATSDKManager.Get.ShowInterstitial(true);
        }, 0.3f);
        openedBefore = true;
    }

    public override void Hide()
    {
        base.Hide();
        ATSDKManager.Get.nativeScenes?.cleanView();
    }
}
