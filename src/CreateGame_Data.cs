/*
 * Parses and builds the game-making messages on the game socket. Each sender writes its request
 * into the cache it is given and then calls SendOnce, which drops the request if CanSendMessage
 * refuses the pair. ReceiveCreateGameData reads each reply into a reader object kept on this
 * class. newGameDataManager holds the game being made and is shared with the making screens, which
 * read fields such as curGameName and gamePoint from it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 创建游戏数据. Main 14; sub-commands: 1 create a game (reply: progress, also pushed), 2 choose
/// the channel (reply: progress), 3 channel list, 5 best records, 6 promotion (reply: sales),
/// 8 finish development (reply: progress, then the review score), 9 buy a channel (reply: channel
/// list), 10 breakout, 11 outside work, 17 shalo effect.
/// </summary>
public class CreateGame_Data
{
    /// <summary>
    /// ReceiveCreateGameData sets isMakeGame and gamePoint on this object, and the making panels
    /// read them later.
    /// </summary>
    public NewGameDataManager newGameDataManager = new NewGameDataManager();
    public CreateGame_Write createGame_Write = new CreateGame_Write();
    public ProgressDetailHandle_Read progressDetailHandle_Read = new ProgressDetailHandle_Read();
    public SlectChannel_Write slectChannel_Write = new SlectChannel_Write();
    public ShowChannel_Write showChannel_Write = new ShowChannel_Write();
    public ShowChannel_Read showChannel_Read = new ShowChannel_Read();
    public ChannelBuy_Write channelBuy_Write = new ChannelBuy_Write();
    public HasGameDetail_Read hasGameDetail_Read = new HasGameDetail_Read();
    public PopularizeGame_Write popularizeGame_Write = new PopularizeGame_Write();
    public SaleGame_Read saleGame_Read = new SaleGame_Read();
    public FinishGame_Write finishGame_Write = new FinishGame_Write();
    public BreakOutList_Read breakOutList_Read = new BreakOutList_Read();
    public SelectOutSide_Write selectOutSide_Write = new SelectOutSide_Write();
    public SelectOutSide_Read selectOutSide_Read = new SelectOutSide_Read();
    public ShaloEffect_Write shaloEffect_Write = new ShaloEffect_Write();
    public ShaloEffect_Read shaloEffect_Read = new ShaloEffect_Read();

    public void ReceiveCreateGameData(int nCmd)
    {
        Debug.Log("ReceiveCreateGameData" + nCmd);
        // Every reader takes the game socket's read cache; sub-commands without a case read
        // nothing.
        Read_Cache cache = ClientSocketData.clientTcp_Game.clientTcp.readCache;
        switch (nCmd)
        {
            case 1:
            case 2:
            case 8:
                // Progress is read first, so the extra score int for case 8 comes from the bytes
                // right after it.
                progressDetailHandle_Read.Read(cache);
                // a progress reply means a game is being made (also after a reconnect)
                newGameDataManager.isMakeGame = true;
                // finishing development (8) is also reviewed: the score follows the progress
                if (nCmd == 8) newGameDataManager.gamePoint = cache.ReadInt();
                break;
            case 3:
            case 9:
                // The channel-list request and a channel purchase both reply with the full list,
                // which replaces the old one.
                showChannel_Read.Read(cache);
                break;
            case 5:
                hasGameDetail_Read.Read(cache);
                break;
            case 6:
                saleGame_Read.Read(cache);
                break;
            case 10:
                breakOutList_Read.Read(cache);
                break;
            case 11:
                selectOutSide_Read.Read(cache);
                break;
            case 17:
                shaloEffect_Read.Read(cache);
                break;
        }
    }

    /// <summary>
    /// Sends the request only when no request of the same pair is waiting for its reply.
    /// </summary>
    static void SendOnce(int nMainCmd, int nCmd, Write_Cache cache)
    {
        // The buffer is written before this check; when the check fails, nothing is sent and the
        // written bytes are left in the cache.
        if (ClientSocketData.CanSendMessage(new Treaty(nMainCmd, nCmd)))
        {
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class CreateGame_Write : WriteMessage
    {
        public string gameName = string.Empty;
        public int theme;
        public int gameStlye;
        public byte gameType;   //1 单机, 2 联网

        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // The fixed fields are one byte and two ints, plus the name string.
            int len = SocketFunction.GetLenght(1, 0, 2, 0) + SocketFunction.GetStringLenght(gameName);
            cache.BeginWrite(len, nMainCmd, nCmd);
            cache.WriteString(gameName);
            cache.WriteInt(theme);
            cache.WriteInt(gameStlye);
            // On the wire the order is name, theme, style, then type, so the server must read the
            // fields in that order.
            cache.WriteByte(gameType);
            cache.EndWrite(len);
            SendOnce(nMainCmd, nCmd, cache);
        }
    }

    /// <summary>
    /// The game in development as the server holds it.
    /// </summary>
    public class ProgressDetailHandle_Read : ReadMessage
    {
        public int theme;
        public int gameStlye;
        public string gameName;
        public byte gameType;       //小于 2 单机
        public int channel;         //0 未选渠道
        public byte progressNum;    //阶段
        public int funNum;
        public int artNum;
        public int stabilityNum;
        public int attentionNum;

        public void Read(Read_Cache cache)
        {
            // The reply order differs from the create request: here theme and style come before
            // the name.
            theme = cache.ReadInt();
            gameStlye = cache.ReadInt();
            gameName = cache.ReadString();
            gameType = cache.ReadByte();
            channel = cache.ReadInt();
            progressNum = cache.ReadByte();
            funNum = cache.ReadInt();
            artNum = cache.ReadInt();
            stabilityNum = cache.ReadInt();
            attentionNum = cache.ReadInt();
            Debug.Log("progressNum" + progressNum + " gameName" + gameName);
        }
    }

    public class SlectChannel_Write : WriteMessage
    {
        public int channel;

        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // The body is one int, the channel id.
            int len = SocketFunction.GetLenght(0, 0, 1, 0);
            cache.BeginWrite(len, nMainCmd, nCmd);
            cache.WriteInt(channel);
            cache.EndWrite(len);
            SendOnce(nMainCmd, nCmd, cache);
        }
    }

    public class ShowChannel_Write : WriteMessage
    {
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int len = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(len, nMainCmd, nCmd);
            cache.EndWrite(len);
            SendOnce(nMainCmd, nCmd, cache);
        }
    }

    public class ChannelDatail
    {
        public int channelId;
        public short profit;
        public short portion;
        public byte isBuy;
    }

    public class ShowChannel_Read : ReadMessage
    {
        public short channelLen;
        public List<ChannelDatail> channelList = new List<ChannelDatail>();
        public short yetBuyNum;     //已购买的渠道数

        public void Read(Read_Cache cache)
        {
            // The list is replaced on each read even though the field starts with one, so held
            // references keep the old channels.
            channelList = new List<ChannelDatail>();
            channelLen = cache.ReadShort();
            for (int i = 0; i < channelLen; i++)
            {
                ChannelDatail item = new ChannelDatail();
                item.channelId = cache.ReadInt();
                item.profit = cache.ReadShort();
                item.portion = cache.ReadShort();
                // Each entry is an int, two shorts and a byte.
                item.isBuy = cache.ReadByte();
                channelList.Add(item);
            }
            // yetBuyNum follows all the entries, so it can only be read after the loop has
            // consumed channelLen of them.
            yetBuyNum = cache.ReadShort();
        }
    }

    public class ChannelBuy_Write : WriteMessage
    {
        public int channelId;

        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int len = SocketFunction.GetLenght(0, 0, 1, 0);
            cache.BeginWrite(len, nMainCmd, nCmd);
            cache.WriteInt(channelId);
            cache.EndWrite(len);
            SendOnce(nMainCmd, nCmd, cache);
        }
    }

    /// <summary>
    /// The company's best values so far and how many games it has made.
    /// </summary>
    public class HasGameDetail_Read : ReadMessage
    {
        public int funMax;
        public int gameNum;
        public int artMax;
        public int stabilizeMax;
        public int saleMax;

        public void Read(Read_Cache cache)
        {
            funMax = cache.ReadInt();
            // In the message, gameNum sits between the fun and art maxima.
            gameNum = cache.ReadInt();
            artMax = cache.ReadInt();
            stabilizeMax = cache.ReadInt();
            saleMax = cache.ReadInt();
        }
    }

    public class PopularizeGame_Write : WriteMessage
    {
        public short len;   //发出的推广项数, 0 还没推广
        public List<byte> PopularizeList = new List<byte>();   //每种推广 1 选中 0 未选

        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // len is always taken from the list, so any value set on it beforehand is overwritten.
            // For example, 3 entries give GetLenght(3,1,0,0): three bytes plus the count short.
            len = (short)PopularizeList.Count;
            int cmdLen = SocketFunction.GetLenght(len, 1, 0, 0);
            cache.BeginWrite(cmdLen, nMainCmd, nCmd);
            cache.WriteShort(len);
            // An empty list still sends the short 0 with no bytes after it.
            for (int i = 0; i < len; i++)
            {
                cache.WriteByte(PopularizeList[i]);
            }
            cache.EndWrite(cmdLen);
            SendOnce(nMainCmd, nCmd, cache);
        }
    }

    public class SaleGame_Read : ReadMessage
    {
        public int saleNum;
        public int profitNum;

        public void Read(Read_Cache cache)
        {
            saleNum = cache.ReadInt();
            profitNum = cache.ReadInt();
            Debug.Log("saleNum" + saleNum + " profitNum" + profitNum);
        }
    }

    public class FinishGame_Write : WriteMessage
    {
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int len = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(len, nMainCmd, nCmd);
            cache.EndWrite(len);
            SendOnce(nMainCmd, nCmd, cache);
        }
    }

    public class BreakOutList_Read : ReadMessage
    {
        public byte breakOutType;
        public int breakOutAttention;

        public void Read(Read_Cache cache)
        {
            breakOutType = cache.ReadByte();
            // The reply is a type byte followed by an attention int.
            breakOutAttention = cache.ReadInt();
        }
    }

    public class SelectOutSide_Write : WriteMessage
    {
        public BaseOutSourcingTemplate curSlectItem;   //选中的外包

        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int len = SocketFunction.GetLenght(0, 0, 1, 0);
            cache.BeginWrite(len, nMainCmd, nCmd);
            // curSlectItem must be set before Send is called, and only its m_Id is sent.
            cache.WriteInt(curSlectItem.m_Id);
            cache.EndWrite(len);
            SendOnce(nMainCmd, nCmd, cache);
        }
    }

    public class SelectOutSide_Read : ReadMessage
    {
        public byte result;     //大于 0 外包已接

        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
        }
    }

    public class ShaloEffect_Write : WriteMessage
    {
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int len = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(len, nMainCmd, nCmd);
            cache.EndWrite(len);
            // Like the finish request, this request is only a header, with no body.
            SendOnce(nMainCmd, nCmd, cache);
        }
    }

    public class ShaloEffect_Read : ReadMessage
    {
        public int effectNum;   //0 团队技能, 大于 0 三项加成倍数

        public void Read(Read_Cache cache)
        {
            effectNum = cache.ReadInt();
        }
    }
}
