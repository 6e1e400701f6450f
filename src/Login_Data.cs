/*
 * Handles the login protocol. ReceiveLoginData parses each reply from the read cache of the socket
 * it came in on, into readers held here. The send methods and writers each build one request in a
 * Write_Cache and send it on the fitting socket. Every writer first computes the body length from
 * its fixed-size fields plus GetStringLenght for each string. It passes that length to BeginWrite
 * with the main and sub command, writes the fields in wire order, then calls EndWrite with the
 * same length. Readers overwrite their fields on each reply.
 */
using UnityEngine;

/// <summary>
/// 登陆协议(主协议 10): 1 验证账号, 2 区服列表, 3 创建角色(公司), 4 进入游戏(选服), 5 版本, 6 心跳, 7 机器码换账号, 20 注册账号。
/// 1/2/5/7/20 走主socket(clientTcp), 3/4/6 走游戏socket(clientTcp_Game)。
/// </summary>
public class Login_Data
{
    /// <summary>
    /// One instance per message, reused for every reply, so callers read a field after its matching
    /// sub-command arrives.
    /// </summary>
    public Read_Login_Data_Verify readLoginDataVerify = new Read_Login_Data_Verify();
    public Read_Login_Data_GameServerList readLoginDataGameServerList = new Read_Login_Data_GameServerList();
    public Read_Login_Data_ChooseServer readLoginDataChooseServer = new Read_Login_Data_ChooseServer();
    public Read_Login_Data_RegisterAccount readLoginDataRegisterAccount = new Read_Login_Data_RegisterAccount();
    public GetVersion_Write getVersion_Write = new GetVersion_Write();
    public AppChangeAccount_Write appChangeAccount_Write = new AppChangeAccount_Write();
    public AppChangeAccount_Read appChangeAccount_Read = new AppChangeAccount_Read();
    public CreateRole_Write createRole_Write = new CreateRole_Write();
    public CreateRole_Read createRole_Read = new CreateRole_Read();

    /// <summary>
    /// 登陆回复按子协议读到各自的 _Read; 每条回复从它所在socket的读缓存读。
    /// </summary>
    public void ReceiveLoginData(int nCmd)
    {
        Debug.Log("ReceiveLoginData" + nCmd);
        // Sub-commands 5 and 6 have no reply reader here and, like unknown values, are ignored.
        switch (nCmd)
        {
            case 1:
                // Verify, server-list, account-change and register replies come in on the main
                // socket.
                readLoginDataVerify.Read(ClientSocketData.clientTcp.clientTcp.readCache);
                break;
            case 2:
                readLoginDataGameServerList.Read(ClientSocketData.clientTcp.clientTcp.readCache);
                break;
            case 3:
                // Role-creation and enter-game replies come in on the game socket.
                createRole_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 4:
                readLoginDataChooseServer.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 7:
                appChangeAccount_Read.Read(ClientSocketData.clientTcp.clientTcp.readCache);
                break;
            case 20:
                readLoginDataRegisterAccount.Read(ClientSocketData.clientTcp.clientTcp.readCache);
                break;
        }
    }

    #region 验证账号 10/1
    /// <summary>
    /// A plain holder that the caller fills and passes to SendLogin_Date_Verify; it has no send of
    /// its own.
    /// </summary>
    public class Write_Login_Data_Verify : WriteMessage
    {
        public string PlatformAccount;
        public string PlatformPass;
        public int PlatformId;
        /// <summary>
        /// Initialised, so it need not be set before sending, unlike the other strings.
        /// </summary>
        public string sID = string.Empty;   //第三方平台的session
    }

    public void SendLogin_Date_Verify(int nMainCmd, int nCmd, Write_Login_Data_Verify ver, Write_Cache cache)
    {
        // One int plus three strings; PlatformId is written between the password and sID.
        int lenght = SocketFunction.GetLenght(0, 0, 1, 0) + SocketFunction.GetStringLenght(ver.PlatformAccount)
            + SocketFunction.GetStringLenght(ver.PlatformPass) + SocketFunction.GetStringLenght(ver.sID);
        cache.BeginWrite(lenght, nMainCmd, nCmd);
        cache.WriteString(ver.PlatformAccount);
        cache.WriteString(ver.PlatformPass);
        cache.WriteInt(ver.PlatformId);
        cache.WriteString(ver.sID);
        cache.EndWrite(lenght);
        // Sent on the main socket; the reply is read as 10/1.
        ClientSocketData.clientTcp.clientTcp.AsyncSendMessage(cache.m_Buffer);
    }

    public class Read_Login_Data_Verify : ReadMessage
    {
        public byte resoult;    //0成功 1账户已被封 2密码错误

        public void Read(Read_Cache cache)
        {
            resoult = cache.ReadByte();
            Debug.Log("resoult" + resoult);
        }
    }
    #endregion

    #region 区服列表 10/2
    public class Read_Login_Data_GameServerList : ReadMessage
    {
        public short len;
        /// <summary>
        /// Replaced on every read, so an old reference keeps the old servers.
        /// </summary>
        public Read_Login_Data_GameServerList_List[] list;

        public void Read(Read_Cache cache)
        {
            // A short count, then one fixed-order record per server.
            len = cache.ReadShort();
            Debug.Log("len" + len);
            // A fresh array on each read; a len of 0 gives an empty array, not null.
            list = new Read_Login_Data_GameServerList_List[len];
            for (int i = 0; i < len; i++)
            {
                Read_Login_Data_GameServerList_List server = new Read_Login_Data_GameServerList_List();
                // The field order below is the wire order and must match the server exactly.
                server.gameServerID = cache.ReadInt();
                server.gameServerState = cache.ReadShort();
                server.gameServerName = cache.ReadString();
                server.gameServerIP = cache.ReadString();
                server.gameServerPort = cache.ReadInt();
                server.isHaveRole = cache.ReadByte();
                server.nRoleId = cache.ReadInt();
                server.nRoleName = cache.ReadString();
                server.nRoleIcon = cache.ReadInt();
                server.PlatformAccountId = cache.ReadInt();
                server.PlatformAccountStr = cache.ReadString();
                Debug.Log("gameServerID" + server.gameServerID + " gameServerName" + server.gameServerName);
                list[i] = server;
            }
        }
    }

    public class Read_Login_Data_GameServerList_List
    {
        public int gameServerID;
        public short gameServerState;   //-2未开启 -1维护 0/2正常 1火爆
        public string gameServerName;
        public string gameServerIP;
        public int gameServerPort;
        public byte isHaveRole;         //1有角色
        public int nRoleId;
        public string nRoleName;
        public int nRoleIcon;
        public int PlatformAccountId;
        public string PlatformAccountStr;
    }
    #endregion

    #region 创建角色(公司) 10/3
    public class CreateRole_Write : WriteMessage
    {
        public string roleName;     //公司名

        public void send(Write_Cache cache)
        {
            // The body is only the name string, so the length is its string length alone.
            int lenght = SocketFunction.GetStringLenght(roleName);
            // The main and sub command are fixed here rather than passed in.
            cache.BeginWrite(lenght, (int)MainCMD.LoginReceiveId, 3);
            cache.WriteString(roleName);
            cache.EndWrite(lenght);
            // Goes out on the game socket, unlike account verification.
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class CreateRole_Read : ReadMessage
    {
        public byte result;     //0成功 1名字已被使用
        public int nRoleId;     //新角色id

        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            // nRoleId is read whatever the result.
            nRoleId = cache.ReadInt();
            Debug.Log("result" + result + " nRoleId" + nRoleId);
        }
    }
    #endregion

    #region 进入游戏 10/4
    /// <summary>
    /// Holder filled by the caller for SendLogin_Data_EnterGame.
    /// </summary>
    public class Write_Login_Data_EnterGame : WriteMessage
    {
        public string platformAccount;
        public int platformId;
        public int platformAccountId;
        public string platformAccountStr;
        public int nRoleID;
        public short serverMark;
    }

    public void SendLogin_Data_EnterGame(int nMainCmd, int nCmd, Write_Login_Data_EnterGame ver, Write_Cache cache)
    {
        // One short and three ints plus two strings: serverMark, then platformId,
        // platformAccountId and nRoleID.
        int lenght = SocketFunction.GetLenght(0, 1, 3, 0) + SocketFunction.GetStringLenght(ver.platformAccount)
            + SocketFunction.GetStringLenght(ver.platformAccountStr);
        cache.BeginWrite(lenght, nMainCmd, nCmd);
        cache.WriteString(ver.platformAccount);
        cache.WriteInt(ver.platformId);
        cache.WriteInt(ver.platformAccountId);
        cache.WriteString(ver.platformAccountStr);
        cache.WriteInt(ver.nRoleID);
        cache.WriteShort(ver.serverMark);
        cache.EndWrite(lenght);
        // Sent on the game socket; the reply is read as 10/4.
        ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
    }

    public class Read_Login_Data_ChooseServer : ReadMessage
    {
        public byte result;     //1、2成功 0失败 5繁忙 6太快 7IP已封 8账号已封 9人数已满 10版本不支持

        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);
        }
    }
    #endregion

    #region 版本 10/5
    public class GetVersion_Write : WriteMessage
    {
        public void send(Write_Cache cache)
        {
            // The body is just the version string from ClientSocketData.
            int lenght = SocketFunction.GetStringLenght(ClientSocketData.version);
            cache.BeginWrite(lenght, (int)MainCMD.LoginReceiveId, 5);
            cache.WriteString(ClientSocketData.version);
            cache.EndWrite(lenght);
            // Sent on the main socket; ReceiveLoginData has no reader for sub-command 5.
            ClientSocketData.clientTcp.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    #endregion

    #region 心跳 10/6
    public void SendLogin_Data_Heartbeat(int nMainCmd, int nCmd, Write_Cache cache)
    {
        // All counts are zero: no field follows BeginWrite.
        int lenght = SocketFunction.GetLenght(0, 0, 0, 0);
        cache.BeginWrite(lenght, nMainCmd, nCmd);
        cache.EndWrite(lenght);
        // Heartbeats use the game socket.
        ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
    }
    #endregion

    #region 机器码账号换成mark账号 10/7
    public class AppChangeAccount_Write : WriteMessage
    {
        public string accName;      //新账号(mark值)
        public string OldAccName;   //旧账号(机器码)
        public byte platformType;   //1机器码

        public void send(Write_Cache cache)
        {
            // One byte (platformType) plus the two strings.
            int lenght = SocketFunction.GetLenght(1, 0, 0, 0) + SocketFunction.GetStringLenght(accName)
                + SocketFunction.GetStringLenght(OldAccName);
            cache.BeginWrite(lenght, (int)MainCMD.LoginReceiveId, 7);
            cache.WriteString(accName);
            cache.WriteString(OldAccName);
            // The byte goes after both strings, matching the server's read order.
            cache.WriteByte(platformType);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class AppChangeAccount_Read : ReadMessage
    {
        public byte result;     //0成功 1失败

        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);
        }
    }
    #endregion

    #region 注册账号 10/20
    /// <summary>
    /// Holder filled by the caller for SendLogin_Date_RegisterAccount.
    /// </summary>
    public class Write_Login_Data_RegisterAccount : WriteMessage
    {
        public string PlatformAccount;
        public int PlatformId;
        public string PlatformPass;
        public byte isMachine;  //0机器码注册 1玩家注册
        public string device;
    }

    public void SendLogin_Date_RegisterAccount(int nMainCmd, int nCmd, Write_Login_Data_RegisterAccount ver, Write_Cache cache)
    {
        // One byte (isMachine) and one int (PlatformId) plus three strings.
        int lenght = SocketFunction.GetLenght(1, 0, 1, 0) + SocketFunction.GetStringLenght(ver.PlatformAccount)
            + SocketFunction.GetStringLenght(ver.PlatformPass) + SocketFunction.GetStringLenght(ver.device);
        cache.BeginWrite(lenght, nMainCmd, nCmd);
        cache.WriteString(ver.PlatformAccount);
        cache.WriteInt(ver.PlatformId);
        cache.WriteString(ver.PlatformPass);
        cache.WriteByte(ver.isMachine);
        cache.WriteString(ver.device);
        cache.EndWrite(lenght);
        // Registration goes out on the main socket; the reply is read as 10/20.
        ClientSocketData.clientTcp.clientTcp.AsyncSendMessage(cache.m_Buffer);
    }

    public class Read_Login_Data_RegisterAccount : ReadMessage
    {
        public byte resoult;    //0成功 1已被注册 2数据错误 3过短 4非法字符

        public void Read(Read_Cache cache)
        {
            resoult = cache.ReadByte();
            Debug.Log("resoult" + resoult);
        }
    }
    #endregion
}
