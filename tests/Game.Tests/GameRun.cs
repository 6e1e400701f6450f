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

    /// <summary>Runs frames (real time passes for the sockets) until the condition holds, at least one.</summary>
    public void Until(Func<bool> condition, double seconds = 5) {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        do {
            Assert.True(DateTime.Now < end, "timed out");
            EngineLoop.RunFrame(0.05f);
            Thread.Sleep(5);
        } while (!condition());
    }

    /// <summary>Runs frames for the given game time.</summary>
    public void Wait(double seconds) {
        for (double t = 0; t < seconds; t += 0.05) { EngineLoop.RunFrame(0.05f); Thread.Sleep(2); }
    }

    public string Do(string command) { return Scene.Run(command); }

    /// <summary>Login replies of an APPSTORE start: a machine account, one server (1 "Studio One" on 4322,
    /// role 1001 "Tom", account id 7 "acct"), entered with result 1.</summary>
    public const string Login = "listen 4321 4322\n10 20 -> 10 20 b:0\n10 1 -> 10 1 b:0\n10 1 -> 10 2 h:1 i:1 h:1 s:\"Studio One\""
        + " s:127.0.0.1 i:4322 b:1 i:1001 s:Tom i:2 i:7 s:acct\n10 4 -> 10 4 b:1\n";

    /// <summary>The company's figures (13/8) as the server sends them: MyCo, icon 3, the level given with exp 1, fund,
    /// energy and gems, not bound.</summary>
    public static string Figures(int level, long fund, int energy = 0, int gems = 0) {
        return "13 8 s:MyCo i:3 i:" + level + " i:1 l:" + fund + " i:" + energy + " i:" + gems + " b:0\n";
    }

    /// <summary>A run with Login and the replies given, entered as a player does (the server list, EnterServer)
    /// until the main panel shows, then the steps given; a failing start or step disposes the run.</summary>
    public static GameRun EnterGame(string replies, Action<GameRun> then = null) {
        GameRun run = new GameRun(Login + replies);
        try {
            run.Until(() => run.Do("show").Contains("serverItem0"));
            run.Do("send EnterServer");
            run.Until(() => run.Do("show MainPane").Contains("Top-Bar"));
            if (then != null) then(run);
        } catch {
            run.Dispose();
            throw;
        }
        return run;
    }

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
