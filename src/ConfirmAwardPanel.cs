/*
 * Shows the number of coins just awarded and, when confirmed, closes itself and moves play to the
 * next level through PlayCtr. WinPanel opens it with a ConfirmAwardPanelData holding 10 or 100.
 */
using UnityEngine;
using UnityEngine.UI;
public class ConfirmAwardPanelData : BaseUIData
{
    public int awardNum;
}
public 
class ConfirmAwardPanel : BaseUI
{
    public Text awardNum_text;
    public Button confirm_button;
    public override string UIPrefabName { get; }
  
    public override string UIDescribe { get; }

    public override void Init()
    {
        base.Init();
        confirm_button.onClick.AddListener(() =>
        {
            // The panel hides before NextLevel runs, and NextLevel then opens StartBeforePanel.
            UIManager.Get.HideUI<ConfirmAwardPanel>();
            PlayCtr.Ins.NextLevel();

        });
       
    }
    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
       
        // Open needs a ConfirmAwardPanelData. With no data, or data of another type, the cast
        // gives null and reading awardNum throws.
        awardNum_text.text = (data as ConfirmAwardPanelData).awardNum.ToString();
       

       
        // The interstitial is requested 0.3 seconds after the panel opens.
        DelayedUtility.Get.DelayedFunc(() =>
        {
            ATSDKManager.Get.ShowInterstitial(true);
        },0.3f);
    }

    public override void Hide()
    {
        base.Hide();
        ATSDKManager.Get.nativeScenes?.cleanView();
    }

}
