// Stands in for the game server (see the class comment below).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

/// <summary>
/// Stands in for the game server: listens on 127.0.0.1 on the ports of the script's `listen` line
/// (0 = any free port, see Ports), prints each request frame ("<- MAIN CMD" and its payload bytes),
/// keeps it in Requests, and answers from the reply script. It holds no game rules.
/// Script, one rule a line (# starts a comment):
///   listen 4321 4322
///   10 1 -> 10 1 b:0 i:1001 s:Tom h:2      request MAIN CMD -> reply MAIN CMD and its values
///   connect -> 10 5 i:0                    a reply sent on accepting a connection
/// Values: b: byte, h: short, i: int, l: long, f: float, s: string (s:"two words").
/// Several lines for one request send several replies, in order.
/// </summary>
public class ScriptServer {
    /// <summary>
    /// One request frame received.
    /// </summary>
    public class Request {
        public int MainCmd;
        public int Cmd;
        public byte[] Frame;    // the whole frame, header included (read it with Read_Cache)
        public int Port;        // the port it came in on
    }

    public int[] Ports;
    private readonly List<Request> requests = new List<Request>();
    private readonly List<KeyValuePair<string, byte[]>> rules = new List<KeyValuePair<string, byte[]>>();
    private readonly List<TcpListener> listeners = new List<TcpListener>();
    private readonly List<Socket> clients = new List<Socket>();
    private bool stopped;

    public static ScriptServer Start(string scriptPath) {
        return FromText(File.ReadAllText(scriptPath));
    }

    public static ScriptServer FromText(string script) {
        ScriptServer server = new ScriptServer();
        List<int> ports = new List<int>();
        string[] lines = script.Split('\n');
        for (int n = 0; n < lines.Length; n++) {
            List<string> words = Split(lines[n]);
            if (words.Count == 0) continue;
            try {
                if (words[0] == "listen") {
                    for (int i = 1; i < words.Count; i++) ports.Add(int.Parse(words[i]));
                } else {
                    int arrow = words.IndexOf("->");
                    string key = words[0] == "connect" && arrow == 1 ? "connect" : arrow == 2 ? int.Parse(words[0]) + " " + int.Parse(words[1]) : null;
                    if (key == null) throw new FormatException("expected 'MAIN CMD ->' or 'connect ->'");
                    server.rules.Add(new KeyValuePair<string, byte[]>(key, Frame(words.GetRange(arrow + 1, words.Count - arrow - 1))));
                }
            } catch (Exception e) {
                throw new FormatException("reply script line " + (n + 1) + ": " + lines[n].Trim() + ": " + e.Message);
            }
        }
        server.Ports = new int[ports.Count];
        for (int i = 0; i < ports.Count; i++) {
            TcpListener listener = new TcpListener(IPAddress.Loopback, ports[i]);
            listener.Start();
            server.listeners.Add(listener);
            server.Ports[i] = ((IPEndPoint)listener.LocalEndpoint).Port;
            Thread thread = new Thread(server.Accept);
            thread.IsBackground = true;
            thread.Start(listener);
        }
        return server;
    }

    /// <summary>
    /// The requests received so far, in order.
    /// </summary>
    public Request[] Requests {
        get { lock (requests) return requests.ToArray(); }
    }

    /// <summary>
    /// Stops listening and closes every connection (the clients see the server drop).
    /// </summary>
    public void Stop() {
        lock (clients) {
            stopped = true;
            foreach (TcpListener listener in listeners) listener.Stop();
            foreach (Socket client in clients) client.Close();
        }
    }

    // words of a line: quoted strings stay whole, '#' ends the line
    private static List<string> Split(string line) {
        List<string> words = new List<string>();
        foreach (Match m in Regex.Matches(line, "[^\\s\"]*\"[^\"]*\"|\\S+")) {
            if (m.Value.StartsWith("#")) break;
            words.Add(m.Value);
        }
        return words;
    }

    // a reply frame from "MAIN CMD values..."
    private static byte[] Frame(List<string> words) {
        if (words.Count < 2) throw new FormatException("a reply needs MAIN CMD");
        int length = 0;
        for (int i = 2; i < words.Count; i++) {
            string v = Value(words[i]);
            switch (words[i].Substring(0, 2)) {
                case "b:": length += SocketFunction.GetLenght(1, 0, 0, 0); break;
                case "h:": length += SocketFunction.GetLenght(0, 1, 0, 0); break;
                case "i:": case "f:": length += SocketFunction.GetLenght(0, 0, 1, 0); break;
                case "l:": length += SocketFunction.GetLenght(0, 0, 0, 1); break;
                case "s:": length += SocketFunction.GetStringLenght(v); break;
                default: throw new FormatException("unknown value " + words[i]);
            }
        }
        Write_Cache cache = new Write_Cache();
        cache.BeginWrite(length, int.Parse(words[0]), int.Parse(words[1]));
        for (int i = 2; i < words.Count; i++) {
            string v = Value(words[i]);
            switch (words[i][0]) {
                case 'b': cache.WriteByte(byte.Parse(v)); break;
                case 'h': cache.WriteShort(short.Parse(v)); break;
                case 'i': cache.WriteInt(int.Parse(v)); break;
                case 'l': cache.WriteLong(long.Parse(v)); break;
                case 'f': cache.WriteFloat(float.Parse(v, CultureInfo.InvariantCulture)); break;
                case 's': cache.WriteString(v); break;
            }
        }
        cache.EndWrite(length);
        return cache.m_Buffer;
    }

    private static string Value(string word) {
        string v = word.Length > 2 ? word.Substring(2) : "";
        return v.Length >= 2 && v[0] == '"' && v[v.Length - 1] == '"' ? v.Substring(1, v.Length - 2) : v;
    }

    private void Accept(object state) {
        TcpListener listener = (TcpListener)state;
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        while (true) {
            Socket client;
            try {
                client = listener.AcceptSocket();
            } catch (Exception) {
                return;
            }
            lock (clients) {
                if (stopped) { client.Close(); return; }
                clients.Add(client);
            }
            Console.WriteLine("game server: connect on " + port);
            Reply(client, "connect");
            Thread thread = new Thread(() => Serve(client, port));
            thread.IsBackground = true;
            thread.Start();
        }
    }

    private void Serve(Socket client, int port) {
        byte[] data = new byte[1024];
        int count = 0;
        while (true) {
            if (count == data.Length) Array.Resize(ref data, data.Length * 2);
            int n;
            try {
                n = client.Receive(data, count, data.Length - count, SocketFlags.None);
            } catch (Exception) {
                n = 0;
            }
            if (n <= 0) break;
            count += n;
            int size;
            while (count >= Write_Cache.HEAD_LENGTH && count >= (size = Write_Cache.HEAD_LENGTH + BitConverter.ToInt32(data, 0))) {
                Request request = new Request();
                request.Frame = new byte[size];
                request.Port = port;
                Array.Copy(data, request.Frame, size);
                count -= size;
                Array.Copy(data, size, data, 0, count);
                Read_Cache cache = new Read_Cache();
                cache.m_Buffer = request.Frame;
                cache.BeginRead(ref request.MainCmd, ref request.Cmd);
                Console.WriteLine("game server: <- " + request.MainCmd + " " + request.Cmd + " |" + Hex(request.Frame));
                lock (requests) requests.Add(request);
                Reply(client, request.MainCmd + " " + request.Cmd);
            }
        }
        lock (clients) clients.Remove(client);
        client.Close();
        Console.WriteLine("game server: connection on " + port + " closed");
    }

    private void Reply(Socket client, string key) {
        foreach (KeyValuePair<string, byte[]> rule in rules) {
            if (rule.Key != key) continue;
            try {
                client.Send(rule.Value);
            } catch (Exception) {
                return;
            }
            Console.WriteLine("game server: -> " + BitConverter.ToInt16(rule.Value, 4) + " " + BitConverter.ToInt16(rule.Value, 6) + " |" + Hex(rule.Value));
        }
    }

    // the payload bytes, hex
    private static string Hex(byte[] frame) {
        StringBuilder text = new StringBuilder();
        for (int i = Write_Cache.HEAD_LENGTH; i < frame.Length; i++) text.Append(' ').Append(frame[i].ToString("x2"));
        return text.ToString();
    }
}
