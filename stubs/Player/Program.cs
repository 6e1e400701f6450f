// The start's stand-in: runs the game as its host would, with the game server stand-in beside it.
// dotnet run --project stubs/Player -- --server SCRIPT [--platform APPSTORE|Android_360|Android_91|Ios_PP]
//     [--prefs FILE] [--sdk-user NAME]
// Commands on standard input, one a line: send, type, show, press, add, wheel, drag, pinch, wait SECONDS, quit.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program {
    public static int Main(string[] args) {
        string script = null, prefs = null, user = null;
        PlatformType platform = ClientSocketData.platform;
        for (int i = 0; i + 1 < args.Length; i += 2) {
            switch (args[i]) {
                case "--server": script = args[i + 1]; break;
                case "--platform": platform = (PlatformType)Enum.Parse(typeof(PlatformType), args[i + 1]); break;
                case "--prefs": prefs = args[i + 1]; break;
                case "--sdk-user": user = args[i + 1]; break;
                default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
            }
        }
        // the platform's SDK signs the user in
        if (platform == PlatformType.Ios_PP) Bonjour.SdkUser = user;
        else AndroidActivity.SdkUser = user;
        ScriptServer server = script != null ? ScriptServer.Start(script) : null;
        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() => {
            string l;
            while ((l = Console.ReadLine()) != null) lines.Add(l);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        Scene.Build(platform);
        PlayerPrefs.FilePath = prefs;
        Stopwatch clock = Stopwatch.StartNew();
        double last = 0, waitUntil = 0;
        while (true) {
            double now = clock.Elapsed.TotalSeconds;
            EngineLoop.RunFrame((float)Math.Min(now - last, 0.1));
            last = now;
            Thread.Sleep(16);
            if (now < waitUntil) continue;
            string line;
            if (!lines.TryTake(out line)) {
                if (lines.IsCompleted) break;
                continue;
            }
            Console.WriteLine("> " + line);
            string[] parts = line.Trim().Split(' ');
            if (parts[0] == "quit") break;
            if (parts[0] == "wait") {
                waitUntil = now + double.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture);
                continue;
            }
            string shown = Scene.Run(line);
            if (shown != "") Console.Write(shown.EndsWith("\n") ? shown : shown + "\n");
        }
        EngineLoop.Quit();
        if (server != null) server.Stop();
        return 0;
    }
}
