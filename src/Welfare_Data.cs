/*
 * Builds the welfare requests and decodes their replies for main command WelfareReceiveId, keeping
 * one long-lived writer and reader object per sub-command as public fields. A caller sends through
 * a writer's Send with a Write_Cache. When the reply arrives, ReceiveWelfareData is called with
 * its sub-command and hands the game connection's read cache to the matching reader. That reader
 * overwrites its public fields, which the UI reads afterwards. Each reader must take the values in
 * exactly the order the server wrote them, since every Read call takes the next values from the
 * cache. Any sub-command outside 1 to 8, such as the push 9, is only logged.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 福利数据. Main 28 (MainCMD.WelfareReceiveId); sub-commands: 1 seven-day list, 2 claim a day,
/// 3 first pay state, 4 claim the first pay reward, 5 sign-in panel, 6 sign in, 7 lottery,
/// 8 VIP login reward, 9 the VIP login push (no values; the reward may be claimed).
/// </summary>
public class Welfare_Data
{
    /// <summary>
    /// Each writer and reader below is created once and reused, so a later reply overwrites the
    /// earlier values and a reader always holds only the latest reply of its kind.
    /// </summary>
    public Welfare_Write welfare_Write = new Welfare_Write();
    public Welfare_Read welfare_Read = new Welfare_Read();
    public GetWelfare_Write getWelfare_Write = new GetWelfare_Write();
    public GetWelfare_Read getWelfare_Read = new GetWelfare_Read();
    public FirstPay_Write firstPay_Write = new FirstPay_Write();
    /// <summary>
    /// First pay and its claim share the Result_Read layout but keep separate instances, so the
    /// state reply and the claim reply never overwrite each other.
    /// </summary>
    public Result_Read firstPay_Read = new Result_Read();
    public GetFirstPayReward_Write getFirstPayReward_Write = new GetFirstPayReward_Write();
    public Result_Read getFirstPayReward_Read = new Result_Read();
    public GetSiginInPanel_Write getSiginInPanel_Write = new GetSiginInPanel_Write();
    public GetSiginInPanel_Read getSiginInPanel_Read = new GetSiginInPanel_Read();
    public SiginIn_Write siginIn_Write = new SiginIn_Write();
    /// <summary>
    /// Sign-in and VIP login reward use Reslut_Read, whose field is reslut rather than result.
    /// </summary>
    public Reslut_Read siginIn_Read = new Reslut_Read();
    public Lottery_Write lottery_Write = new Lottery_Write();
    public Lottery_Read lottery_Read = new Lottery_Read();
    public GetLoginRew_Write getLoginRew_Write = new GetLoginRew_Write();
    public Reslut_Read getLoginRew_Read = new Reslut_Read();

    public void ReceiveWelfareData(int nCmd)
    {
        Debug.Log("ReceiveWelfareData" + nCmd);
        // Taken before the switch; when nCmd matches no case, the cache is left unread.
        Read_Cache cache = ClientSocketData.clientTcp_Game.clientTcp.readCache;
        switch (nCmd)
        {
            case 1:
                welfare_Read.Read(cache);
                break;
            case 2:
                getWelfare_Read.Read(cache);
                break;
            case 3:
                firstPay_Read.Read(cache);
                break;
            case 4:
                getFirstPayReward_Read.Read(cache);
                break;
            case 5:
                getSiginInPanel_Read.Read(cache);
                break;
            case 6:
                siginIn_Read.Read(cache);
                break;
            case 7:
                lottery_Read.Read(cache);
                break;
            case 8:
                getLoginRew_Read.Read(cache);
                break;
        }
    }

    /// <summary>
    /// A request with no payload; with once set it goes out only when no request of the same pair
    /// is waiting for its reply.
    /// </summary>
    static void SendEmpty(int nCmd, Write_Cache cache, bool once)
    {
        // The same len must go to both BeginWrite and EndWrite, and the buffer is sent only after
        // EndWrite has completed the packet.
        int len = SocketFunction.GetLenght(0, 0, 0, 0);
        cache.BeginWrite(len, (int)MainCMD.WelfareReceiveId, nCmd);
        cache.EndWrite(len);
        // With once false (sub-commands 1, 3 and 5, the queries) the packet always goes out; the
        // claims 4, 6, 7 and 8 pass true. When the check refuses, the packet built above is not
        // sent.
        if (!once || ClientSocketData.CanSendMessage(new Treaty((int)MainCMD.WelfareReceiveId, nCmd)))
        {
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    /// <summary>
    /// One reply byte: result for first pay (1 claimable, 2 claimed, else not paid) and for its
    /// claim (0 done).
    /// </summary>
    public class Result_Read : ReadMessage
    {
        public byte result;

        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);
        }
    }

    /// <summary>
    /// One reply byte, 0 done: sign in and VIP login reward.
    /// </summary>
    public class Reslut_Read : ReadMessage
    {
        public byte reslut;

        public void Read(Read_Cache cache)
        {
            reslut = cache.ReadByte();
            Debug.Log("reslut" + reslut);
        }
    }

    public class Welfare_Write : WriteMessage
    {
        public void Send(Write_Cache cache)
        {
            SendEmpty(1, cache, false);
        }
    }

    public class WelfareType
    {
        public byte status;     //0 未到, 1 可领, 2 已领
    }

    /// <summary>
    /// The seven login gifts, day 1 first.
    /// </summary>
    public class Welfare_Read : ReadMessage
    {
        public short len;
        public List<WelfareType> welfareList;

        public void Read(Read_Cache cache)
        {
            // A new list on every reply, so a caller that kept the previous list still sees the
            // old statuses.
            welfareList = new List<WelfareType>();
            len = cache.ReadShort();
            // A zero or negative count leaves the list empty; with a count of 7, the next seven
            // bytes become days 1 to 7 in order.
            for (int i = 0; i < len; i++)
            {
                WelfareType item = new WelfareType();
                item.status = cache.ReadByte();
                welfareList.Add(item);
            }
        }
    }

    public class GetWelfare_Write : WriteMessage
    {
        public void Send(Write_Cache cache, short welfareId)
        {
            // Same length helper as SendEmpty, but with 1 as its second argument, for the one
            // short written below.
            int len = SocketFunction.GetLenght(0, 1, 0, 0);
            cache.BeginWrite(len, (int)MainCMD.WelfareReceiveId, 2);
            cache.WriteShort(welfareId);
            cache.EndWrite(len);
            // The same once rule that SendEmpty applies to claims, checked only after the packet
            // is built.
            if (ClientSocketData.CanSendMessage(new Treaty((int)MainCMD.WelfareReceiveId, 2)))
            {
                ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
            }
        }
    }

    public class GetWelfare_Read : ReadMessage
    {
        public byte result;     //0 领取成功
        public short welfareId;

        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            welfareId = cache.ReadShort();
        }
    }

    public class FirstPay_Write : WriteMessage
    {
        public void Send(Write_Cache cache)
        {
            SendEmpty(3, cache, false);
        }
    }

    public class GetFirstPayReward_Write : WriteMessage
    {
        public void Send(Write_Cache cache)
        {
            SendEmpty(4, cache, true);
        }
    }

    public class GetSiginInPanel_Write : WriteMessage
    {
        public void Send(Write_Cache cache)
        {
            SendEmpty(5, cache, false);
        }
    }

    /// <summary>
    /// A wheel slot (grid 1..8) and its level.
    /// </summary>
    public class SiginType
    {
        public byte id;
        public byte level;
    }

    public class GetSiginInPanel_Read : ReadMessage
    {
        public byte isSigin;        //0 今天未签到
        public short siginDay;      //已签到天数
        public short lotteryTime;   //剩余抽奖次数
        public short len;
        public List<SiginType> siginTypeList = new List<SiginType>();   //按格子顺序

        public void Read(Read_Cache cache)
        {
            // The layout is one byte, then three shorts (the last being the slot count), then that
            // many pairs of id and level bytes; a count of 8 reads sixteen more bytes.
            isSigin = cache.ReadByte();
            siginDay = cache.ReadShort();
            lotteryTime = cache.ReadShort();
            // Replaces the list from the field initializer on each reply, dropping the previous
            // slots.
            siginTypeList = new List<SiginType>();
            len = cache.ReadShort();
            for (int i = 0; i < len; i++)
            {
                SiginType item = new SiginType();
                item.id = cache.ReadByte();
                item.level = cache.ReadByte();
                siginTypeList.Add(item);
            }
            Debug.Log("isSigin" + isSigin + " siginDay" + siginDay + " lotteryTime" + lotteryTime);
        }
    }

    public class SiginIn_Write : WriteMessage
    {
        public void Send(Write_Cache cache)
        {
            SendEmpty(6, cache, true);
        }
    }

    public class Lottery_Write : WriteMessage
    {
        public void Send(Write_Cache cache)
        {
            SendEmpty(7, cache, true);
        }
    }

    /// <summary>
    /// The staff a slot gave (indexes into the company's staff list).
    /// </summary>
    public class LotteryType
    {
        public byte id;     //格子
        public List<int> loteryStaffTypeList;
    }

    public class Lottery_Read : ReadMessage
    {
        public byte reslut;         //0 成功
        public short Lotterlen;     //2 及以上为双倍
        public List<int> lotteryList = new List<int>();     //中奖的格子
        public List<LotteryType> lotteryTypeList = new List<LotteryType>();

        public void Read(Read_Cache cache)
        {
            // Both lists are rebuilt before any read, so a reply whose counts are zero leaves them
            // empty rather than holding the last draw.
            lotteryList = new List<int>();
            lotteryTypeList = new List<LotteryType>();
            reslut = cache.ReadByte();
            Lotterlen = cache.ReadShort();
            // Worked: a count of 2 followed by bytes 3 and 5 gives lotteryList [3, 5]; the byte
            // values widen into the int list.
            for (int i = 0; i < Lotterlen; i++)
            {
                lotteryList.Add(cache.ReadByte());
            }
            // The second section has its own short count; each entry is an id byte, a short count,
            // and that many ints.
            short typeLen = cache.ReadShort();
            for (int i = 0; i < typeLen; i++)
            {
                LotteryType item = new LotteryType();
                item.id = cache.ReadByte();
                item.loteryStaffTypeList = new List<int>();
                short staffLen = cache.ReadShort();
                for (int j = 0; j < staffLen; j++)
                {
                    // Staff values are read with ReadInt, while the slot ids before them are
                    // single bytes.
                    item.loteryStaffTypeList.Add(cache.ReadInt());
                }
                lotteryTypeList.Add(item);
            }
            Debug.Log("reslut" + reslut + " Lotterlen" + Lotterlen);
        }
    }

    public class GetLoginRew_Write : WriteMessage
    {
        public void Send(Write_Cache cache)
        {
            SendEmpty(8, cache, true);
        }
    }
}
