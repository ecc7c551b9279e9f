/*
 * Calls ATSDKManager Init, loads the playMain scene in the background and calls HttpTool's
 * RefreshLoadHeighVideoDistanceTime.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScene : MonoBehaviour
{
    AsyncOperation @async;
    public Slider progressValue;

    void Start()
    {
        UnityDoDesSingle<ATSDKManager>.Get.Init();
        LoadScene();
        UnityDoDesSingle<HttpTool>.Get.RefreshLoadHeighVideoDistanceTime();
    }

    public void LoadScene()
    {
        Debug.Log("加载场景");
        @async = SceneManager.LoadSceneAsync("playMain");
        // Activation waits for the slider's fixed 4-second tween, so the switch takes at least 4 s
        // and the bar does not follow the real load progress.
        @async.allowSceneActivation = false;
        progressValue.DOValue(1f, 4f).OnComplete(() =>
        {
            @async.allowSceneActivation = true;
        });
    }
}
