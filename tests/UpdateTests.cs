/*
 * Runs a local HTTP server that serves a version file and an apk, points the game at it through
 * Play.Fresh, and checks the update flow. A newer served version opens UpdatePanel, and a matching
 * one does not. Tapping jindu downloads the whole apk into persistentDataPath.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

public class UpdateTests
{
    static string Serve(string version)
    {
        // Binding to port 0 lets the OS pick a free port; the probe is then stopped so
        // HttpListener can bind that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string root = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
        probe.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add(root);
        listener.Start();
        listener.BeginGetContext(Answer, null);
        void Answer(System.IAsyncResult result)
        {
            HttpListenerContext context = listener.EndGetContext(result);
            // The next accept is started before this request is answered, so a later request, such
            // as the apk after version.json, is also served.
            listener.BeginGetContext(Answer, null);
            // Paths ending in .apk get 100000 zero bytes; any other path gets the version JSON
            // with the apk address and an interval of 7.
            byte[] body = context.Request.Url.AbsolutePath.EndsWith(".apk") ? new byte[100000]
                : Encoding.UTF8.GetBytes($"{{\"version\":\"{version}\",\"apkUrl\":\"{root}game.apk\",\"LoadHeighVideoDistanceTime\":7}}");
            context.Response.OutputStream.Write(body);
            context.Response.Close();
        }
        return root + "version.json";
    }

    [Fact]
    public void NewerVersionOpensUpdatePanelAndTheSameDoesNot()
    {
        // Served 1.1 differs from the game's V1.0, so the panel opens; the served interval 7 is
        // also copied into DataManager.
        string screen = Play.Fresh(Serve("1.1"));
        Assert.Equal(7, DataManager.Get.LoadHeighVideoDistanceTime);
        Assert.Contains("panel UpdatePanel: jindu url | ", screen);
        Assert.Contains("V1.0", screen);
        Assert.Contains(DataManager.Get.DownLoadApkUrl, screen);
        Assert.DoesNotContain("UpdatePanel", Play.Fresh(Serve("1.0")));
    }

    [Fact]
    public void DownloadWritesTheFileAndReportsAllOfIt()
    {
        Play.Fresh(Serve("2.0"));
        string path = Path.Combine(UnityEngine.Application.persistentDataPath, "update_1.0.apk");
        // The old file is deleted first so the length check sees only this download.
        File.Delete(path);
        Assert.Contains("100%", Play.Lines("tap jindu"));
        Assert.Equal(100000, new FileInfo(path).Length);
    }
}
