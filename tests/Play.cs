using UnityEngine;

static class Play
{
    /// A new player: the engine, the saved prefs and the server address start afresh, then the game starts.
    public static string Fresh(string server = "http://127.0.0.1:1/version.json")
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        HttpTool.ServerUrl = server;
        Game.Start();
        return Game.Screen();
    }

    public static string Lines(params string[] lines)
    {
        string screen = null;
        foreach (string line in lines) screen = Game.Input(line);
        return screen;
    }
}
