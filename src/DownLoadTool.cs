/*
 * Streams a file from a URL into persistentDataPath as update_<version>.apk in 64 KB chunks, one
 * chunk per frame, reporting progress between chunks. Fetching the response headers blocks the
 * frame until they arrive or the shared HttpTool client times out.
 */
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using UnityEngine;

public class DownLoadTool : UnityDoDesSingle<DownLoadTool>
{
    /// <summary>
    /// 下载到 persistentDataPath，onProgress 报告 0 到 1 的进度，完成后把路径交给 onDone
    /// </summary>
    public void LoadFile(string url, string version, Action<string> onDone, Action<float> onProgress)
    {
        StartCoroutine(Load(url, version, onDone, onProgress));
    }

    IEnumerator Load(string url, string version, Action<string> onDone, Action<float> onProgress)
    {
        string path = Path.Combine(Application.persistentDataPath, "update_" + version + ".apk");
        HttpContent content;
        try
        {
            content = HttpTool.client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).Result.EnsureSuccessStatusCode().Content;
        }
        catch (Exception e)
        {
            // After a failed request neither callback runs; only this log line shows the failure.
            Debug.Log("下载失败 " + url + " " + e.GetBaseException().Message);
            yield break;
        }
        long length = content.Headers.ContentLength ?? 0;
        using (Stream stream = content.ReadAsStream())
        using (FileStream file = File.Create(path))
        {
            byte[] buffer = new byte[64 * 1024];
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                file.Write(buffer, 0, read);
                // Progress is bytes written over Content-Length, so 128 KB of 512 KB gives 0.25;
                // with no length it stays 0 until the final 1.
                onProgress?.Invoke(length > 0 ? (float)file.Length / length : 0);
                yield return null;
            }
        }
        onProgress?.Invoke(1);
        Debug.Log("下载完成 " + path);
        onDone?.Invoke(path);
    }
}
