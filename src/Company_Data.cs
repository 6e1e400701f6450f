/*
 * Parses and builds the company protocol messages on the game socket. ReceiveCompanyData takes a
 * sub-command and reads that reply from the socket's read cache into the matching reader object.
 * The reader stays in place so screens can read its fields afterwards. The senders write a request
 * into a write cache and start an asynchronous send; some first ask
 * ClientSocketData.CanSendMessage about the same main and sub pair, while others always send. Each
 * reader must follow the server's field order exactly, because the fields are read back to back.
 */
using UnityEngine;

/// <summary>
/// 公司协议(主协议 13, 游戏socket): 1 公司游戏列表, 2 vip天数(开通vip的回复), 3 体力信息, 4 购买体力,
/// 5 公司附加信息, 6 绑定账号, 7 AppStore充值, 8 公司信息(进游戏时和数值变化时推送)。
/// </summary>
public class Company_Data
{
    public CompanyGames_Read companyGames_Read = new CompanyGames_Read();
    public VipDay_Read vipDay_Read = new VipDay_Read();
    public AddMoreResource_Write addMoreResource_Write = new AddMoreResource_Write();
    public CompanyPowerInfo_Read companyPowerInfo_Read = new CompanyPowerInfo_Read();
    public CompanyPowerInfo_Write companyPowerInfo_Write = new CompanyPowerInfo_Write();
    public PowerPurchase_Read powerPurchase_Read = new PowerPurchase_Read();
    public PowerPurchase_Write powerPurchase_Write = new PowerPurchase_Write();
    public CompanyAdditionalInfo_Read companyAdditionalInfo_Read = new CompanyAdditionalInfo_Read();
    public CompanyAdditionalInfo_Write companyAdditionalInfo_Write = new CompanyAdditionalInfo_Write();
    public ChangePlayAccount_Read changePlayAccount_Read = new ChangePlayAccount_Read();
    public ChangePlayAccount_Write changePlayAccount_Write = new ChangePlayAccount_Write();
    public AppstreBuy_Write appstreBuy_Write = new AppstreBuy_Write();
    public CompanyInfo_Read companyInfo_Read = new CompanyInfo_Read();

    /// <summary>
    /// Sub-command 7 has no case, so nothing is read for it, just as for any unknown number.
    /// </summary>
    public void ReceiveCompanyData(int nCmd)
    {
        Debug.Log("ReceiveCompanyData" + nCmd);
        switch (nCmd)
        {
            case 1:
                // Every reply is read from the game socket's single read cache, so a reply must be
                // read before the next one overwrites it.
                companyGames_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 2:
                vipDay_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 3:
                // 同一对象原地更新, PurchasePowerHandle 缓存了它的引用
                companyPowerInfo_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 4:
                powerPurchase_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 5:
                companyAdditionalInfo_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 6:
                changePlayAccount_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 8:
                companyInfo_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
        }
    }

    #region 公司游戏列表 13/1
    public class CompanyGames_Read : ReadMessage
    {
        public short len;
        public CompanyGame[] gameList;

        public void Read(Read_Cache cache)
        {
            // The entry count is a short that comes before the entries.
            len = cache.ReadShort();
            Debug.Log("len" + len);
            // A new array replaces the old one on each read, so anything still holding the
            // previous gameList keeps the old list.
            gameList = new CompanyGame[len];
            for (int i = 0; i < len; i++)
            {
                gameList[i] = new CompanyGame();
                gameList[i].name = cache.ReadString();
                // Each entry is a string followed by a long; reading them in another order would
                // misalign the rest of the message.
                gameList[i].salas = cache.ReadLong();
            }
        }
    }

    public class CompanyGame
    {
        public string name;
        public long salas;  //销量
    }
    #endregion

    #region vip 13/2
    public class VipDay_Read : ReadMessage
    {
        public int vipSurDay;   //剩余天数
        public int vipBuyDay;   //已购买天数

        public void Read(Read_Cache cache)
        {
            vipSurDay = cache.ReadInt();
            // Remaining days come before bought days in the message.
            vipBuyDay = cache.ReadInt();
            Debug.Log("vipSurDay" + vipSurDay + " vipBuyDay" + vipBuyDay);
        }
    }

    /// <summary>
    /// 开通vip, type 为档位
    /// </summary>
    public class AddMoreResource_Write : WriteMessage
    {
        public short type;

        public void send()
        {
            Write_Cache cache = ClientSocketData.clientTcp_Game.clientTcp.writeCache;
            // Going by every call shown, GetLenght takes the counts of bytes, shorts, ints and
            // longs in the body; here that is one short for the tier.
            int lenght = SocketFunction.GetLenght(0, 1, 0, 0);
            // The header takes the body length with main 13 and sub 2, and EndWrite closes it with
            // the same length once the fields are written.
            cache.BeginWrite(lenght, (int)MainCMD.CompanyReceiveId, 2);
            cache.WriteShort(type);
            cache.EndWrite(lenght);
            Treaty packet = new Treaty((int)MainCMD.CompanyReceiveId, 2);
            // The buffer is filled before this check, but it is only sent when CanSendMessage
            // allows the 13/2 pair.
            if (ClientSocketData.CanSendMessage(packet))
            {
                ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
            }
        }
    }
    #endregion

    #region 体力 13/3 13/4
    public class CompanyPowerInfo_Write : WriteMessage
    {
        /// <summary>
        /// Unlike the VIP and power-purchase senders, this one sends without a CanSendMessage
        /// check, so every call goes out.
        /// </summary>
        public void send(Write_Cache cache)
        {
            int lenght = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(lenght, (int)MainCMD.CompanyReceiveId, 3);
            // The request has no body; it is the header alone.
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class CompanyPowerInfo_Read : ReadMessage
    {
        public int m_powerNum;  //拥有的体力槽
        public int m_leftTime;  //恢复剩余时间

        public void Read(Read_Cache cache)
        {
            m_powerNum = cache.ReadInt();
            m_leftTime = cache.ReadInt();
            Debug.Log("m_powerNum" + m_powerNum + " m_leftTime" + m_leftTime);
        }
    }

    public class PowerPurchase_Write : WriteMessage
    {
        public byte buyType;    //USE_ENERGY_TYPE
        public short buyNum;

        public void send()
        {
            Write_Cache cache = ClientSocketData.clientTcp_Game.clientTcp.writeCache;
            // The body is one byte for buyType plus one short for buyNum.
            int lenght = SocketFunction.GetLenght(1, 1, 0, 0);
            cache.BeginWrite(lenght, (int)MainCMD.CompanyReceiveId, 4);
            cache.WriteByte(buyType);
            cache.WriteShort(buyNum);
            cache.EndWrite(lenght);
            Treaty packet = new Treaty((int)MainCMD.CompanyReceiveId, 4);
            if (ClientSocketData.CanSendMessage(packet))
            {
                ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
            }
        }
    }

    public class PowerPurchase_Read : ReadMessage
    {
        public byte result;     //0成功

        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);
        }
    }
    #endregion

    #region 公司附加信息 13/5
    public class CompanyAdditionalInfo_Write : WriteMessage
    {
        /// <summary>
        /// The caller supplies the main and sub command; with an empty body, any pair can be sent
        /// through it.
        /// </summary>
        public void send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int lenght = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(lenght, nMainCmd, nCmd);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class CompanyAdditionalInfo_Read : ReadMessage
    {
        public int m_gameNum;       //游戏数量
        public int m_typeNum;       //游戏种类
        public int m_themeNum;      //流行主题
        public int m_rewardsNum;    //技术点数
        public int m_ChannelNum;    //发行渠道
        public long m_totalSalas;   //总销量
        public long m_totalVisit;   //总访问

        public void Read(Read_Cache cache)
        {
            // Five ints are read, then two longs, in exactly this order.
            m_gameNum = cache.ReadInt();
            m_typeNum = cache.ReadInt();
            m_themeNum = cache.ReadInt();
            m_rewardsNum = cache.ReadInt();
            m_ChannelNum = cache.ReadInt();
            m_totalSalas = cache.ReadLong();
            m_totalVisit = cache.ReadLong();
            Debug.Log("m_gameNum" + m_gameNum + " m_totalSalas" + m_totalSalas);
        }
    }
    #endregion

    #region 绑定账号 13/6
    public class ChangePlayAccount_Write : WriteMessage
    {
        public string newAccount;
        public string newPassWord;

        public void send(Write_Cache cache)
        {
            // The body is only the two strings, so its length is the sum of their encoded lengths.
            int lenght = SocketFunction.GetStringLenght(newAccount) + SocketFunction.GetStringLenght(newPassWord);
            cache.BeginWrite(lenght, (int)MainCMD.CompanyReceiveId, 6);
            cache.WriteString(newAccount);
            cache.WriteString(newPassWord);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class ChangePlayAccount_Read : ReadMessage
    {
        public byte result;     //0成功

        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);
        }
    }
    #endregion

    #region AppStore充值 13/7
    public class AppstreBuy_Write : WriteMessage
    {
        public string orderNumber;  //收据
        public int wingNum;         //钻石数

        public void send(Write_Cache cache)
        {
            // The length is one int for wingNum plus the receipt string; the sum does not change
            // because the string is written first.
            int lenght = SocketFunction.GetLenght(0, 0, 1, 0) + SocketFunction.GetStringLenght(orderNumber);
            cache.BeginWrite(lenght, (int)MainCMD.CompanyReceiveId, 7);
            cache.WriteString(orderNumber);
            cache.WriteInt(wingNum);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    #endregion

    #region 公司信息 13/8
    /// <summary>
    /// 公司的名字、头像、等级、经验、资金、体力、钻石和是否已绑定账号, 直接写进 PlayDataManage
    /// </summary>
    public class CompanyInfo_Read : ReadMessage
    {
        public void Read(Read_Cache cache)
        {
            // Reads straight into the shared PlayDataManage company info rather than into fields
            // of its own, so any holder of that object sees the new values once Read returns.
            PlayDataManage.CompanyInfo info = MainScripts.playDataManage.company.companyInfo;
            info.m_CompanyName = cache.ReadString();
            info.m_CompanyIcon = cache.ReadInt();
            info.m_CompanyLevel = cache.ReadInt();
            info.m_CompanyExp = cache.ReadInt();
            // Fund is read as a long and energy and masonry as ints, and all three are stored in
            // companyResource under their resource keys.
            info.companyResource[CompanyResource.CompanyFund] = cache.ReadLong();
            info.companyResource[CompanyResource.CompanyEnergy] = cache.ReadInt();
            info.companyResource[CompanyResource.CompanyMasonry] = cache.ReadInt();
            // isBand is read last, as a single byte.
            info.isBand = cache.ReadByte();
            Debug.Log("m_CompanyName" + info.m_CompanyName + " m_CompanyLevel" + info.m_CompanyLevel);
        }
    }
    #endregion
}
