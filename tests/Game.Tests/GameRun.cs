using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A run of the game as the Player starts it: the server stand-in with a reply script, the scene
/// built by the Player's own Scene class, and frames run until a condition holds.
/// </summary>
public sealed class GameRun : IDisposable {
    public readonly ScriptServer Server;

    public GameRun(string script, PlatformType platform = PlatformType.APPSTORE) {
        Server = ScriptServer.FromText(script);
        Scene.Build(platform);
    }

    public static Transform Anchor { get { return Scene.Anchor.transform; } }

    /// <summary>Runs frames (real time passes for the sockets) until the condition holds.</summary>
    public void Until(Func<bool> condition, double seconds = 5) {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!condition()) {
            Assert.True(DateTime.Now < end, "timed out");
            EngineLoop.RunFrame(0.05f);
            Thread.Sleep(5);
        }
    }

    /// <summary>Runs frames for the given game time.</summary>
    public void Wait(double seconds) {
        for (double t = 0; t < seconds; t += 0.05) { EngineLoop.RunFrame(0.05f); Thread.Sleep(2); }
    }

    public string Do(string command) { return Scene.Run(command); }

    /// <summary>The requests the server got with that MAIN/CMD.</summary>
    public ScriptServer.Request[] Got(int main, int cmd) {
        return Server.Requests.Where(r => r.MainCmd == main && r.Cmd == cmd).ToArray();
    }

    /// <summary>A request's payload read back through the game's own Read_Cache.</summary>
    public static Read_Cache Payload(ScriptServer.Request request) {
        Read_Cache cache = new Read_Cache();
        cache.m_Buffer = request.Frame;
        int main = 0, cmd = 0;
        cache.BeginRead(ref main, ref cmd);
        return cache;
    }

    public static string Label(string path) { return Anchor.Find(path).GetComponent<UILabel>().text; }

    public void Dispose() {
        EngineLoop.Quit();
        EngineLoop.Reset();
        Scene.SystemRoot = null;
        Server.Stop();
    }
}
