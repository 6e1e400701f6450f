/*
 * Runs one TCP connection. ConnectServer creates the socket and starts a background thread that
 * connects, reads, cuts the byte stream into frames and hands each frame to delegate_SocketData.
 * The handlers run on that thread, not on Unity's main thread. readCache is shared and its buffer
 * is replaced for every frame, so a handler must finish with it before returning. The closed flag
 * set by CloseConnectHandle keeps a local close from being reported as a failure.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// tcp 客户端: 后台线程连接并接收, 每收齐一帧(格式见 Write_Cache)就在该线程上用 readCache 调 delegate_SocketData;
/// 连接被断开(不是自己 CloseConnectHandle)时调 delegate_SocketClose。
/// </summary>
public class TcpSocketClient {
    public Enum_SocketLinkState SocketLinkState = Enum_SocketLinkState.CONSTATE_BLOCK;
    public Read_Cache readCache = new Read_Cache();
    public Write_Cache writeCache = new Write_Cache();
    public Action<Read_Cache> delegate_SocketData;
    public Action<Enum_Socket_Type> delegate_SocketClose;
    private string ip;
    private int port;
    private Enum_Socket_Type type;
    private Socket socket;
    private bool closed;

    public TcpSocketClient(string ip, int port, Enum_Socket_Type type) {
        this.ip = ip;
        this.port = port;
        this.type = type;
    }
    public void ConnectServer() {
        socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        Thread thread = new Thread(Receive);
        thread.IsBackground = true;
        thread.Start();
    }
    public void AsyncSendMessage(byte[] buffer) {
        try {
            socket.SendAsync(new ArraySegment<byte>(buffer), SocketFlags.None);
        } catch(Exception e) {
            Debug.LogError(type + " send failed: " + e.Message);
        }
    }
    /// <summary>
    /// 客户端主动关闭, 不报断线
    /// </summary>
    public void CloseConnectHandle() {
        // The flag is set before the socket closes. The receive thread fails when the socket
        // closes, so it sees the flag and skips the close callback.
        closed = true;
        SocketLinkState = Enum_SocketLinkState.Nothing;
        if(socket != null) {
            socket.Close();
        }
    }
    private void Receive() {
        try {
            socket.Connect(ip, port);
        } catch(Exception e) {
            if(!closed) {
                Debug.LogError(type + " connect " + ip + ":" + port + " failed: " + e.Message);
                SocketLinkState = Enum_SocketLinkState.CONSTATE_FAILED;
            }
            return;
        }
        SocketLinkState = Enum_SocketLinkState.CONSTATE_CONNECTED;
        byte[] data = new byte[1024];
        int count = 0;
        while(true) {
            // Doubling the buffer when it is full lets a frame larger than 1024 bytes still be
            // gathered.
            if(count == data.Length) {
                Array.Resize(ref data, data.Length * 2);
            }
            int n;
            try {
                n = socket.Receive(data, count, data.Length - count, SocketFlags.None);
            } catch(Exception) {
                // A receive error is treated like the peer closing the connection: the loop ends.
                n = 0;
            }
            if(n <= 0) {
                break;
            }
            count += n;
            // 切出每个完整的帧
            int size;
            // A frame is the header plus the body length stored as an int at offset 0. If the
            // stream holds one and a half frames, one is handed out and the rest is kept for the
            // next pass.
            while(count >= Write_Cache.HEAD_LENGTH && count >= (size = Write_Cache.HEAD_LENGTH + BitConverter.ToInt32(data, 0))) {
                readCache.m_Buffer = new byte[size];
                Array.Copy(data, readCache.m_Buffer, size);
                count -= size;
                Array.Copy(data, size, data, 0, count);
                Action<Read_Cache> handle = delegate_SocketData;
                try {
                    if(handle != null) {
                        handle(readCache);
                    }
                } catch(Exception e) {
                    // 读错的帧只记日志, 接收线程继续
                    Debug.LogError(type + " frame handling failed: " + e);
                }
            }
        }
        if(!closed) {
            SocketLinkState = Enum_SocketLinkState.CONSTATE_FAILED;
            Action<Enum_Socket_Type> handle = delegate_SocketClose;
            if(handle != null) {
                handle(type);
            }
        }
    }
}
