/*
 * Prompts for an APK update. Init fills the texts and wires two buttons. The jindu image's button
 * hides that image, shows the slider, and starts DownLoadTool.LoadFile with DataManager's
 * DownLoadApkUrl and the app version. The url text's button opens that URL when it is not empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdatePanel : BaseUI
{

    public Image jindu;
    public Text url;
    public Text version;
    public Text tooltip;
    public Text jindu_text;
    public Slider tiao;
    string apkurl;
    public override string UIPrefabName { get; }

    public override string UIDescribe { get; }

    public override void Init()
    {
        base.Init();

        // The jindu image starts full and is reset to 0 when clicked, just before it is hidden.
        jindu.fillAmount = 1;
        tooltip.text = "有新的版本需要更新，请点击按钮立即下载，<color=red>更新过程中请勿关闭游戏</color>";
        version.text = "V" + Application.version;
        url.text = "如果长时间未下载，请点击：\n<color=#0068FF>" + DataManager.Get.DownLoadApkUrl + "</color>";
        tiao.gameObject.SetActive(false);
        jindu.GetComponent<Button>().onClick.AddListener(() =>
        {
            jindu.fillAmount = 0;
            tooltip.text = "<color=red>更新过程中请勿关闭游戏！</color>";
            jindu.gameObject.SetActive(false);
            tiao.gameObject.SetActive(true);


            // The completion callback passes the downloaded path and the Unity activity to an
            // Android Java install helper, then shows the image button again and hides the slider.
            DownLoadTool.Get.LoadFile(DataManager.Get.DownLoadApkUrl, Application.version, (path) =>
            {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.solrezo.install.Tool");
                javaClass.CallStatic("InstallAPK", Toolkit.GetUnityActive(), path);

                jindu.gameObject.SetActive(true);
                tiao.gameObject.SetActive(false);
            }, (progress) =>
            {
                // The progress value goes straight to the slider, and the label shows it truncated
                // to a whole percent; for example, 0.456 becomes 45%.
                tiao.value = progress;
                jindu_text.text = ((int)(progress * 100)).ToString() + "%";
            });




        });
        url.transform.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (!string.IsNullOrEmpty(DataManager.Get.DownLoadApkUrl))
            {
                Application.OpenURL(DataManager.Get.DownLoadApkUrl);

            }
        });
    }
    public override void Open(BaseUIData data = null)
    {
        base.Open(data);

    }

}
