/*
 * Tests the wire layer below the game code: Write_Cache and Read_Cache frames,
 * TcpClientInterlayer's reassembly of a TCP stream into whole frames, the request and reply cycle
 * against a ScriptServer, and when the close event fires. Sockets run on loopback ports picked by
 * the OS, and callbacks come on other threads. For that reason results go into thread-safe
 * collections, and the test thread waits on them with a 5 s limit through WaitFor or TryTake.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// The wire protocol: Write_Cache/Read_Cache frames, the TCP client and the game server stand-in.
public class ProtocolTests
{
    /// <summary>
    /// This is the limit in milliseconds for every wait in this class.
    /// </summary>
    const int Wait = 5000;

    /// <summary>
    /// WaitFor polls every 10 ms until the condition holds or the limit passes, then asserts once
    /// more so that a timeout fails the test.
    /// </summary>
    static void WaitFor(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddMilliseconds(Wait);
        while (!done() && DateTime.Now < end) Thread.Sleep(10);
        Assert.True(done());
    }

    // a client on 127.0.0.1:port whose frames (main, cmd, first int) land in the queue
    static TcpClientInterlayer Connect(int port, BlockingCollection<int[]> frames)
    {
        TcpClientInterlayer client = new TcpClientInterlayer("127.0.0.1", port, Enum_Socket_Type.GameSocket);
        // The handler is added before ConnectServer so no early frame is missed; it reads main,
        // cmd and the first int of each frame.
        client.clientTcp.delegate_SocketData += cache =>
        {
            int main = 0, cmd = 0;
            cache.BeginRead(ref main, ref cmd);
            frames.Add(new[] { main, cmd, cache.ReadInt() });
            cache.EndRead();
        };
        client.clientTcp.ConnectServer();
        return client;
    }

    [Fact]
    public void FrameReadsBackFieldForField()
    {
        Write_Cache w = new Write_Cache();
        // The third count is the number of ints, as the one-int frames below use (0, 0, 1, 0); the
        // string's length is added on top.
        int length = SocketFunction.GetLenght(1, 1, 2, 1) + SocketFunction.GetStringLenght("员工 Tom");
        w.BeginWrite(length, 12, 2);
        w.WriteByte(200);
        w.WriteShort(-3);
        w.WriteInt(123456789);
        w.WriteFloat(1.5f);
        w.WriteLong(9876543210L);
        w.WriteString("员工 Tom");
        w.EndWrite(length);

        // The buffer is a 4-byte header-length field followed by the payload; `BitConverter` reads
        // that field back as the payload length.
        Assert.Equal(Write_Cache.HEAD_LENGTH + length, w.m_Buffer.Length);
        Assert.Equal(length, BitConverter.ToInt32(w.m_Buffer, 0));
        // Main and cmd follow as two bytes each, with the low byte first, so 12 and 2 become 12,
        // 0, 2, 0.
        Assert.Equal(new byte[] { 12, 0, 2, 0 }, w.m_Buffer[4..8]);
        Read_Cache r = new Read_Cache();
        r.m_Buffer = w.m_Buffer;
        int main = 0, cmd = 0;
        r.BeginRead(ref main, ref cmd);
        Assert.Equal((12, 2), (main, cmd));
        Assert.Equal(200, r.ReadByte());
        Assert.Equal(-3, r.ReadShort());
        Assert.Equal(123456789, r.ReadInt());
        Assert.Equal(1.5f, r.ReadFloat());
        Assert.Equal(9876543210L, r.ReadLong());
        Assert.Equal("员工 Tom", r.ReadString());
        r.EndRead();
    }

    [Fact]
    public void SplitAndJoinedFramesEachArriveWhole()
    {
        byte[] a = Frame(12, 1, 111), b = Frame(12, 2, 222), c = Frame(12, 3, 333);
        // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        BlockingCollection<int[]> frames = new BlockingCollection<int[]>();
        TcpClientInterlayer client = Connect(((IPEndPoint)listener.LocalEndpoint).Port, frames);
        using (Socket server = listener.AcceptSocket())
        {
            // NoDelay keeps the pieces as separate sends, and the sleeps let the client read each
            // piece alone; the cuts at 3 and 9 fall inside the length field and then inside the
            // header.
            server.NoDelay = true;
            // one frame in three pieces, then two frames in one send
            server.Send(a, 0, 3, SocketFlags.None);
            Thread.Sleep(50);
            server.Send(a, 3, 6, SocketFlags.None);
            Thread.Sleep(50);
            server.Send(a, 9, a.Length - 9, SocketFlags.None);
            byte[] both = new byte[b.Length + c.Length];
            b.CopyTo(both, 0);
            c.CopyTo(both, b.Length);
            server.Send(both);
            foreach (int[] expected in new[] { new[] { 12, 1, 111 }, new[] { 12, 2, 222 }, new[] { 12, 3, 333 } })
            {
                // Each frame must arrive whole and in order, within 5 s per frame.
                Assert.True(frames.TryTake(out int[] got, Wait));
                Assert.Equal(expected, got);
            }
        }
        client.clientTcp.CloseConnectHandle();
        listener.Stop();
    }

    static byte[] Frame(int main, int cmd, int value)
    {
        Write_Cache w = new Write_Cache();
        // The same length must go to BeginWrite and to EndWrite.
        w.BeginWrite(SocketFunction.GetLenght(0, 0, 1, 0), main, cmd);
        w.WriteInt(value);
        w.EndWrite(SocketFunction.GetLenght(0, 0, 1, 0));
        return w.m_Buffer;
    }

    [Fact]
    public void RequestGetsTheScriptedReply()
    {
        // `listen 0` opens the server on a free port, and the rule answers 10/1 with a 10/2 frame
        // holding the int 42.
        ScriptServer server = ScriptServer.FromText("listen 0\n10 1 -> 10 2 i:42");
        try
        {
            BlockingCollection<Read_Cache> replies = new BlockingCollection<Read_Cache>();
            TcpClientInterlayer client = new TcpClientInterlayer("127.0.0.1", server.Ports[0], Enum_Socket_Type.MainSocket);
            client.clientTcp.delegate_SocketData += cache =>
            {
                // The copy shares the callback's buffer but has its own Read_Cache, so the test
                // thread reads it later with its own position.
                Read_Cache copy = new Read_Cache();
                copy.m_Buffer = cache.m_Buffer;
                replies.Add(copy);
            };
            client.clientTcp.ConnectServer();
            // Sending is only attempted once the link state reports a connection.
            WaitFor(() => client.clientTcp.SocketLinkState == Enum_SocketLinkState.CONSTATE_CONNECTED);

            // The client's own writeCache builds the request that AsyncSendMessage then sends.
            Write_Cache w = client.clientTcp.writeCache;
            int length = SocketFunction.GetLenght(0, 0, 1, 0) + SocketFunction.GetStringLenght("acc");
            w.BeginWrite(length, 10, 1);
            w.WriteString("acc");
            w.WriteInt(4);
            w.EndWrite(length);
            client.clientTcp.AsyncSendMessage(w.m_Buffer);

            int main = 0, cmd = 0;
            Assert.True(replies.TryTake(out Read_Cache r, Wait));
            r.BeginRead(ref main, ref cmd);
            Assert.Equal((10, 2, 42), (main, cmd, r.ReadInt()));

            // the server kept the request
            ScriptServer.Request request = Assert.Single(server.Requests);
            Assert.Equal((10, 1), (request.MainCmd, request.Cmd));
            // `GameRun.Payload` gives a reader placed at the start of the recorded request's
            // payload, which holds the string and then the int.
            Read_Cache q = GameRun.Payload(request);
            Assert.Equal(("acc", 4), (q.ReadString(), q.ReadInt()));
            client.clientTcp.CloseConnectHandle();
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void OnlyADropRaisesSocketClose()
    {
        // The server has no rules, so it only accepts connections.
        ScriptServer server = ScriptServer.FromText("listen 0");
        int port = server.Ports[0];
        ConcurrentQueue<Enum_Socket_Type> closes = new ConcurrentQueue<Enum_Socket_Type>();
        TcpClientInterlayer own = new TcpClientInterlayer("127.0.0.1", port, Enum_Socket_Type.MainSocket);
        TcpClientInterlayer dropped = new TcpClientInterlayer("127.0.0.1", port, Enum_Socket_Type.GameSocket);
        foreach (TcpClientInterlayer c in new[] { own, dropped })
        {
            // Each close is recorded with the socket type the close event passes in.
            c.clientTcp.delegate_SocketClose += closes.Enqueue;
            c.clientTcp.ConnectServer();
        }
        WaitFor(() => own.clientTcp.SocketLinkState == Enum_SocketLinkState.CONSTATE_CONNECTED
            && dropped.clientTcp.SocketLinkState == Enum_SocketLinkState.CONSTATE_CONNECTED);

        // closing it ourselves: no close raised
        own.clientTcp.CloseConnectHandle();
        // The 200 ms pause gives a stray close event time to arrive before the queue is checked.
        Thread.Sleep(200);
        Assert.Empty(closes);
        Assert.Equal(Enum_SocketLinkState.Nothing, own.clientTcp.SocketLinkState);

        // the server going away: raised once, with the socket's type
        server.Stop();
        // Stopping the server drops the remaining connection; the event fires once, and the link
        // ends as CONSTATE_FAILED.
        WaitFor(() => closes.Count == 1);
        Assert.Equal(Enum_Socket_Type.GameSocket, Assert.Single(closes));
        Assert.Equal(Enum_SocketLinkState.CONSTATE_FAILED, dropped.clientTcp.SocketLinkState);

        // nothing listening: the connect fails
        TcpClientInterlayer refused = new TcpClientInterlayer("127.0.0.1", port, Enum_Socket_Type.MainSocket);
        // The port is no longer listening, so the connect ends in CONSTATE_FAILED instead of
        // connecting.
        refused.clientTcp.ConnectServer();
        WaitFor(() => refused.clientTcp.SocketLinkState == Enum_SocketLinkState.CONSTATE_FAILED);
    }
}
