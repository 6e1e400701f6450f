/*
 * Handles the daily-rank exchange on the game socket. PlayerRankDay_Write sends a header-only
 * request, and ReceiveRankData decodes reply 5 from the game connection's shared read cache into
 * playerRankDay_Read. UI code such as PlayerDetailInfoHandle later reads that result. Any other
 * sub-command is only logged.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 排行榜协议(主协议 19, 游戏socket): 5 每日排行。
/// </summary>
public class Rank_Data
{
    public PlayerRankDay_Read playerRankDay_Read = new PlayerRankDay_Read();
    public PlayerRankDay_Write playerRankDay_Write = new PlayerRankDay_Write();

    public void ReceiveRankData(int nCmd)
    {
        Debug.Log("ReceiveRankData" + nCmd);
        switch (nCmd)
        {
            case 5:
                playerRankDay_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
        }
    }

    public class PlayerRankDay_Write : WriteMessage
    {
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int lenght = SocketFunction.GetLenght(0, 0, 0, 0);
            // Only a header is written between BeginWrite and EndWrite, so the request carries no
            // body fields.
            cache.BeginWrite(lenght, nMainCmd, nCmd);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    /// <summary>
    /// 列表按名次排好; 之后是自己游戏的销量(0 为未上榜)和名字
    /// </summary>
    public class PlayerRankDay_Read : ReadMessage
    {
        public short len;
        public List<PlayerRankDayTemplate> playerRankDayList;
        public long myGameSales;
        public string myGameName;

        public void Read(Read_Cache cache)
        {
            // Each read starts a new list, so a reply replaces the old ranking rather than adding
            // to it.
            playerRankDayList = new List<PlayerRankDayTemplate>();
            len = cache.ReadShort();
            Debug.Log("len" + len);
            // Fields must be read in exactly the server's order: for each entry, game name,
            // company name, sales, VIP byte and player id; then this player's own sales and game
            // name. A zero or negative count reads no entries.
            for (int i = 0; i < len; i++)
            {
                PlayerRankDayTemplate item = new PlayerRankDayTemplate();
                item.gameName = cache.ReadString();
                item.companyName = cache.ReadString();
                item.salas = cache.ReadLong();
                item.isVip = cache.ReadByte();
                item.playId = cache.ReadInt();
                playerRankDayList.Add(item);
            }
            myGameSales = cache.ReadLong();
            myGameName = cache.ReadString();
            Debug.Log("myGameSales" + myGameSales + " myGameName" + myGameName);
        }
    }

    public class PlayerRankDayTemplate
    {
        public string gameName;
        public string companyName;
        public long salas;
        public byte isVip;      //1是vip
        public int playId;
    }
}
