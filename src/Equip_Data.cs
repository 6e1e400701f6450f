/*
 * Routes equip replies by sub-command. Only 1 is handled: it parses the backpack from the game
 * socket's read cache into the map that EquipHandle reads.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 装备协议(主协议 29): 1 背包列表(服务端推送), EquipHandle 读它的 packItems。
/// </summary>
public class Equip_Data
{
    public Pack_Read pack_Read = new Pack_Read();

    public void ReceiveEquipData(int nCmd)
    {
        Debug.Log("ReceiveEquipData" + nCmd);
        if (nCmd == 1)
        {
            pack_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
        }
    }

    /// <summary>
    /// 背包: 个数, 再每种物品 baseId 和数量
    /// </summary>
    public class Pack_Read : ReadMessage
    {
        public Dictionary<int, int> packItems = new Dictionary<int, int>();

        public void Read(Read_Cache cache)
        {
            // Cleared first, so items absent from the new list drop out.
            packItems.Clear();
            short len = cache.ReadShort();
            for (int i = 0; i < len; i++)
            {
                int baseId = cache.ReadInt();
                // The indexer is used rather than Add, so a repeated baseId keeps its last count
                // instead of throwing.
                packItems[baseId] = cache.ReadInt();
            }
        }
    }
}
