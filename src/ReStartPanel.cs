/*
 * Asks the player to confirm a restart. OK calls PlayCtr.ReStart and then hides the panel; back
 * only hides it. Opening the panel schedules an interstitial after 0.3 seconds, and hiding it
 * clears the native ad view when nativeScenes exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReStartPanel : BaseUI
{
    public Button ok_button;
    public Button back_button;

    public override string UIPrefabName { get; }
  
    public override string UIDescribe { get; }
   

    public override void Init()
    {
        base.Init();
       
        back_button.onClick.AddListener(()=> 
        {
            UIManager.Get.HideUI<ReStartPanel>();
        });
        ok_button.onClick.AddListener(()=> 
        {
            PlayCtr.Ins.ReStart();
            UIManager.Get.HideUI<ReStartPanel>();
        });
    }
    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
       
        DelayedUtility.Get.DelayedFunc(() =>
        {
            ATSDKManager.Get.ShowInterstitial(true);
        }, 0.3f);
    }

    public override void Hide()
    {
        base.Hide();
        ATSDKManager.Get.nativeScenes?.cleanView();
    }
}
