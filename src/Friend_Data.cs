/*
 * Handles the friend protocol on the game socket. ReceiveFriendData hands each reply, by
 * sub-command, to a reader that parses the game socket's read cache into public fields. The
 * writers build one request in the given Write_Cache and send its buffer. Readers keep only the
 * latest reply and replace their lists rather than appending, so UI code reads them after the
 * matching reply arrives. Sub-commands other than 1, 2, 3, 8 and 9 are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 好友协议(主协议 24, 游戏socket): 1 随机好友列表, 2 添加好友, 3 邀请码信息, 8 领取邀请宝箱, 9 输入邀请码。
/// </summary>
public class Friend_Data
{
    /// <summary>
    /// One reader or writer per message, reused for every reply, so each read overwrites the last
    /// one.
    /// </summary>
    public RandomFriendList_Read randomFriendList_Read = new RandomFriendList_Read();
    public AddFriend_Read addFriend_Read = new AddFriend_Read();
    public AddFriend_Write addFriend_Write = new AddFriend_Write();
    public InviteCode_Read inviteCode_Read = new InviteCode_Read();
    public GetReward_Read getReward_Read = new GetReward_Read();
    public GetReward_Write getReward_Write = new GetReward_Write();
    public InputInvite_Read inputInvite_Read = new InputInvite_Read();
    public InputInvite_Write inputInvite_Write = new InputInvite_Write();

    public void ReceiveFriendData(int nCmd)
    {
        Debug.Log("ReceiveFriendData" + nCmd);
        switch (nCmd)
        {
            case 1:
                randomFriendList_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 2:
                addFriend_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 3:
                inviteCode_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 8:
                getReward_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 9:
                inputInvite_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
        }
    }

    /// <summary>
    /// One entry of the random list, with fields in read order: int id, then string name.
    /// </summary>
    public class FriendInfo
    {
        public int id;
        public string name;
    }

    #region 随机好友 24/1
    public class RandomFriendList_Read : ReadMessage
    {
        /// <summary>
        /// The count as read from the wire; it equals randomFriendList.Count after a read.
        /// </summary>
        public short len;
        public List<FriendInfo> randomFriendList = new List<FriendInfo>();

        public void Read(Read_Cache cache)
        {
            // A new list is made on each read, so code still holding the old list keeps the
            // previous reply.
            randomFriendList = new List<FriendInfo>();
            // The count is a short; a reply with zero entries leaves an empty list.
            len = cache.ReadShort();
            Debug.Log("len" + len);
            for (int i = 0; i < len; i++)
            {
                FriendInfo friend = new FriendInfo();
                friend.id = cache.ReadInt();
                friend.name = cache.ReadString();
                randomFriendList.Add(friend);
            }
        }
    }
    #endregion

    #region 添加好友 24/2
    public class AddFriend_Write : WriteMessage
    {
        public void Send(int nMainCmd, int nCmd, int friendId, Write_Cache cache)
        {
            // The body is a single int (friendId). The same length goes to BeginWrite and
            // EndWrite, so it is computed before anything is written.
            int lenght = SocketFunction.GetLenght(0, 0, 1, 0);
            cache.BeginWrite(lenght, nMainCmd, nCmd);
            cache.WriteInt(friendId);
            cache.EndWrite(lenght);
            // Sent at once, without the CanSendMessage check that the reward and invite-code
            // writers make.
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class AddFriend_Read : ReadMessage
    {
        public short friendInvitationCount;   //待处理的好友邀请数

        public void Read(Read_Cache cache)
        {
            friendInvitationCount = cache.ReadShort();
            Debug.Log("friendInvitationCount" + friendInvitationCount);
        }
    }
    #endregion

    #region 邀请码 24/3
    public class InviteCode_Read : ReadMessage
    {
        public int inviteCode;      //自己的邀请码
        public byte isInput;        //1已输入过别人的邀请码
        public short len;
        public List<InviteInfo> inviteList = new List<InviteInfo>();

        public void Read(Read_Cache cache)
        {
            // The list is replaced, not cleared, for the same reason as in the random list.
            inviteList = new List<InviteInfo>();
            inviteCode = cache.ReadInt();
            // isInput comes before the list count; every field here is read in the server's order.
            isInput = cache.ReadByte();
            len = cache.ReadShort();
            Debug.Log("inviteCode" + inviteCode + " len" + len);
            for (int i = 0; i < len; i++)
            {
                InviteInfo info = new InviteInfo();
                info.id = cache.ReadInt();
                info.name = cache.ReadString();
                info.icon = cache.ReadInt();
                info.status = cache.ReadByte();
                // Each invitee carries its own short-counted box list. For example, five boxes
                // take five pairs of an int id and a byte state.
                short statuLen = cache.ReadShort();
                // Set up fresh for each invitee, so entries never share a list.
                info.statuList = new List<InviteStatu>();
                for (int j = 0; j < statuLen; j++)
                {
                    InviteStatu statu = new InviteStatu();
                    statu.id = cache.ReadInt();
                    statu.statu = cache.ReadByte();
                    info.statuList.Add(statu);
                }
                inviteList.Add(info);
            }
        }
    }

    /// <summary>
    /// 被邀请的好友, 每人五个宝箱
    /// </summary>
    public class InviteInfo
    {
        public int id;
        public string name;
        public int icon;
        public byte status;     //活跃进度 1-5
        public List<InviteStatu> statuList;
    }

    public class InviteStatu
    {
        public int id;          //宝箱id
        public byte statu;      //0不可领 1可领 2已领
    }
    #endregion

    #region 领取邀请宝箱 24/8
    public class GetReward_Write : WriteMessage
    {
        public void Send(int nMainCmd, int nCmd, int friendId, int rewardId, Write_Cache cache)
        {
            // Two ints in the body, friendId then rewardId, so the int count is 2.
            int lenght = SocketFunction.GetLenght(0, 0, 2, 0);
            cache.BeginWrite(lenght, nMainCmd, nCmd);
            cache.WriteInt(friendId);
            cache.WriteInt(rewardId);
            cache.EndWrite(lenght);
            // The Treaty pairs the main and sub command for CanSendMessage. When it refuses, the
            // frame is already written into the cache but is not sent.
            Treaty packet = new Treaty(nMainCmd, nCmd);
            if (ClientSocketData.CanSendMessage(packet))
            {
                ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
            }
        }
    }

    public class GetReward_Read : ReadMessage
    {
        public byte result;     //0成功
        public int id;          //base_invitation 的id

        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            // id is read whatever the result, so both fields always update together.
            id = cache.ReadInt();
            Debug.Log("result" + result + " id" + id);
        }
    }
    #endregion

    #region 输入邀请码 24/9
    public class InputInvite_Write : WriteMessage
    {
        public void Send(int nMainCmd, int nCmd, int inviteCode, Write_Cache cache)
        {
            int lenght = SocketFunction.GetLenght(0, 0, 1, 0);
            cache.BeginWrite(lenght, nMainCmd, nCmd);
            cache.WriteInt(inviteCode);
            cache.EndWrite(lenght);
            // The same gate as GetReward_Write: nothing goes out when CanSendMessage refuses.
            Treaty packet = new Treaty(nMainCmd, nCmd);
            if (ClientSocketData.CanSendMessage(packet))
            {
                ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
            }
        }
    }

    public class InputInvite_Read : ReadMessage
    {
        public byte result;     //0成功 1邀请码不存在

        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);
        }
    }
    #endregion
}
