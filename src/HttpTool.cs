/*
 * Fetches a JSON document from ServerUrl on each call and copies fields from it into DataManager,
 * opening UpdatePanel when the server's version is newer than Application.version. Each request
 * blocks the calling frame until the server answers or the five-second timeout ends.
 */
using System;
using System.Net.Http;
using LitJson;
using UnityEngine;

public class HttpTool : UnityDoDesSingle<HttpTool>
{
    /// <summary>
    /// 服务器地址（本机）
    /// </summary>
    public static string ServerUrl = "http://127.0.0.1:8765/version.json";
    public static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

    public void RefreshLoadHeighVideoDistanceTime()
    {
        JsonData data = Request();
        if (data == null) return;
        DataManager.Get.LoadHeighVideoDistanceTime = (int)data["LoadHeighVideoDistanceTime"];
    }

    /// <summary>
    /// 服务器版本比当前新时打开更新界面
    /// </summary>
    public void RefreshApk()
    {
        JsonData data = Request();
        // Version compares numerically part by part, so server 1.10 beats app 1.9, and equal
        // versions open nothing.
        if (data == null || new Version((string)data["version"]) <= new Version(Application.version)) return;
        DataManager.Get.DownLoadApkUrl = (string)data["apkUrl"];
        UIManager.Get.OpenUI<UpdatePanel>();
    }

    JsonData Request()
    {
        try
        {
            return JsonMapper.ToObject(client.GetStringAsync(ServerUrl).Result);
        }
        catch (Exception e)
        {
            Debug.Log("请求失败 " + ServerUrl + " " + e.GetBaseException().Message);
            return null;
        }
    }
}
