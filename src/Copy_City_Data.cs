/*
 * Parses and builds the city copy messages on the game socket. The single request asks to enter a
 * city's checkpoint and is guarded by CanSendMessage. ReceiveCopyCityData reads each reply from
 * the shared read cache into a reader object kept on this class, and screens read from those
 * objects. Readers rebuild their lists on every read.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 副本数据. Main 30 (MainCMD.CopyCityReceiveId); sub-commands: 1 enter a city's checkpoint,
/// 2 the PVP opponent, 3 the city being played (after a reconnect), 4 goods won with a city.
/// </summary>
public class Copy_City_Data
{
    public CopyCityRequestChectPoint_Write copycityrequestChectPoint_Write = new CopyCityRequestChectPoint_Write();
    public CopyCityRequestChectPoint_Read copycityrequestChectPoint_Read = new CopyCityRequestChectPoint_Read();
    public CopyCityPvpPush_Read copycitypvppush_Read = new CopyCityPvpPush_Read();
    public OffOnline_CityInfo_Read offOnline_CityInfo_Read = new OffOnline_CityInfo_Read();
    public WinOneCity_GoodsReward winOneCity_GoodsReward = new WinOneCity_GoodsReward();

    public void ReceiveCopyCityData(int nCmd)
    {
        Debug.Log("ReceiveCopyCityData" + nCmd);
        // The cache is fetched once and handed to whichever reader the sub-command selects;
        // unknown sub-commands read nothing.
        Read_Cache cache = ClientSocketData.clientTcp_Game.clientTcp.readCache;
        switch (nCmd)
        {
            case 1:
                copycityrequestChectPoint_Read.Read(cache);
                break;
            case 2:
                copycitypvppush_Read.Read(cache);
                break;
            case 3:
                offOnline_CityInfo_Read.Read(cache);
                break;
            case 4:
                winOneCity_GoodsReward.Read(cache);
                break;
        }
    }

    public class CopyCityRequestChectPoint_Write : WriteMessage
    {
        public int checkpointId;    //关卡(城市)id

        public void Send(Write_Cache cache)
        {
            // The body is a single int, the checkpoint id.
            int len = SocketFunction.GetLenght(0, 0, 1, 0);
            cache.BeginWrite(len, (int)MainCMD.CopyCityReceiveId, 1);
            cache.WriteInt(checkpointId);
            cache.EndWrite(len);
            // The request is sent only when CanSendMessage allows the 30/1 pair; otherwise the
            // written buffer is never sent.
            if (ClientSocketData.CanSendMessage(new Treaty((int)MainCMD.CopyCityReceiveId, 1)))
            {
                ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
            }
        }
    }

    public class CopyCityRequestChectPoint_Read : ReadMessage
    {
        public byte gameModle;  //战斗形式(PVE/PVP)

        public void Read(Read_Cache cache)
        {
            // This is a single byte, and per the comments it shares the 战斗形式 numbering in
            // ConfigurationChange, where 2 is PVE and 3 is PVP.
            gameModle = cache.ReadByte();
            Debug.Log("gameModle" + gameModle);
        }
    }

    /// <summary>
    /// The other side of a city game; for PVE the screen fills it from the city table.
    /// </summary>
    public class CopyCityPvpPush_Read : ReadMessage
    {
        public string cityPlayerName;
        public int icon;
        public int funStart;
        public int artStart;
        public int stabilityStart;
        public int allFun;
        public int allArt;
        public int allStability;
        public int allAttention;
        public int allsales;
        public List<int> employeesList;     //员工 base id

        public void Read(Read_Cache cache)
        {
            // The fixed fields come first: a string, then nine ints. After them come a short count
            // and that many employee ids.
            cityPlayerName = cache.ReadString();
            icon = cache.ReadInt();
            funStart = cache.ReadInt();
            artStart = cache.ReadInt();
            stabilityStart = cache.ReadInt();
            allFun = cache.ReadInt();
            allArt = cache.ReadInt();
            allStability = cache.ReadInt();
            allAttention = cache.ReadInt();
            allsales = cache.ReadInt();
            // The list is rebuilt on every read, so an earlier reference keeps the previous
            // opponent's staff.
            employeesList = new List<int>();
            short len = cache.ReadShort();
            for (int i = 0; i < len; i++)
            {
                employeesList.Add(cache.ReadInt());
            }
            Debug.Log("cityPlayerName" + cityPlayerName + " allsales" + allsales);
        }
    }

    public class OffOnline_CityInfo_Read : ReadMessage
    {
        public int cityId;

        public void Read(Read_Cache cache)
        {
            // The message carries only the city id.
            cityId = cache.ReadInt();
        }
    }

    /// <summary>
    /// One entry per goods of the city's table, greater than 0 when it was won.
    /// </summary>
    public class WinOneCity_GoodsReward : ReadMessage
    {
        public short len;
        public List<int> goodsList;

        public void Read(Read_Cache cache)
        {
            goodsList = new List<int>();
            // The count is a short. For example, 3 followed by 0, 5, 0 means that only the second
            // goods was won.
            len = cache.ReadShort();
            for (int i = 0; i < len; i++)
            {
                goodsList.Add(cache.ReadInt());
            }
        }
    }
}
