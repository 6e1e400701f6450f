/*
 * Handles the mail messages of main command 25 on the game socket. Each request class writes its
 * payload into the write cache between BeginWrite and EndWrite, then sends it asynchronously. Each
 * reply class parses the socket's read cache into public fields. ReceiveMailData is the single
 * entry point for replies and picks the reader by subcommand, and every reader must consume fields
 * in exactly the order they were written. One reader and one writer object exist per message, so
 * screens set request fields on these shared objects and read results back from them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 邮件协议(主协议 25, 游戏socket): 子协议见 ClientSocketData.SubType.MAIL (列表, 读取, 删除, 提取), 5 联系我们。
/// </summary>
public class Mail_Data
{
    public MailList_Read mailList_Read = new MailList_Read();
    public MailList_Write mailList_Write = new MailList_Write();
    public MailRead_Write mailRead_Write = new MailRead_Write();
    public MailDelete_Read mailDelete_Read = new MailDelete_Read();
    public MailDelete_Write mailDelete_Write = new MailDelete_Write();
    public MailExtract_Read mailExtract_Read = new MailExtract_Read();
    public MailExtract_Write mailExtract_Write = new MailExtract_Write();
    public ContactUs_Read contactUs_Read = new ContactUs_Read();
    public ContactUs_Write contactUs_Write = new ContactUs_Write();

    /// <summary>
    /// Only the four listed subcommands are parsed. Any other subcommand is only logged, and its
    /// payload is not read. Subcommand 5 is matched by its literal value rather than through the
    /// MAIL enum.
    /// </summary>
    public void ReceiveMailData(int nCmd)
    {
        Debug.Log("ReceiveMailData" + nCmd);
        switch (nCmd)
        {
            case (int)ClientSocketData.SubType.MAIL.MAIL_LIST_READ:
                mailList_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)ClientSocketData.SubType.MAIL.MAIL_DELETE:
                mailDelete_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)ClientSocketData.SubType.MAIL.MAIL_EXTRACT:
                mailExtract_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 5:     //联系我们, UserCenterPanelHandle 发 25/5
                contactUs_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
        }
    }

    #region 邮件列表
    public class MailList_Write : WriteMessage
    {
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // The list request carries no payload, so the same zero length goes to BeginWrite and
            // EndWrite with nothing written between them.
            int lenght = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(lenght, nMainCmd, nCmd);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class MailList_Read : ReadMessage
    {
        public short len;
        /// <summary>
        /// Keyed by mailId. A repeated id in one reply overwrites the earlier entry, so the
        /// dictionary can end up holding fewer mails than len.
        /// </summary>
        public Dictionary<int, MailItem> mailDic = new Dictionary<int, MailItem>();
        public short noSeeNum;  //未读数量

        /// <summary>
        /// 同一个字典清空后重填, 界面持有的引用仍有效
        /// </summary>
        public void Read(Read_Cache cache)
        {
            // Clearing first makes each reply a full replacement, so mails absent from the new
            // list disappear.
            mailDic.Clear();
            len = cache.ReadShort();
            Debug.Log("len" + len);
            for (int i = 0; i < len; i++)
            {
                MailItem item = new MailItem();
                item.mailId = cache.ReadInt();
                item.baseId = cache.ReadInt();
                item.sendTime = cache.ReadInt();
                item.isRead = cache.ReadByte();
                item.contentStr = cache.ReadString();
                // strLen is derived from the decoded string's character count; it is not read from
                // the stream.
                item.strLen = (short)item.contentStr.Length;
                item.goodState = cache.ReadByte();
                // Each mail carries its own attachment count, followed by that many pairs of
                // resource id and amount; a count of 2, for example, consumes four ints. A new
                // list is created per mail, so items never share attachments.
                short resLen = cache.ReadShort();
                item.recourceList = new List<RecourceItem>();
                for (int j = 0; j < resLen; j++)
                {
                    RecourceItem res = new RecourceItem();
                    res.resId = cache.ReadInt();
                    res.num = cache.ReadInt();
                    item.recourceList.Add(res);
                }
                Debug.Log("mailId" + item.mailId + " baseId" + item.baseId);
                mailDic[item.mailId] = item;
            }
            // Recomputed after the loop, so the count reflects the deduplicated dictionary rather
            // than len.
            RefreshNoSeeNum();
        }

        /// <summary>
        /// Counts mails whose isRead is 1; with three mails flagged 1, 2 and 1 the result is 2, and
        /// an empty dictionary gives 0.
        /// </summary>
        public void RefreshNoSeeNum()
        {
            noSeeNum = 0;
            foreach (MailItem item in mailDic.Values)
            {
                if (item.isRead == 1)
                {
                    noSeeNum++;
                }
            }
        }

        public class MailItem
        {
            public int mailId;
            public int baseId;      //base_mail 的id
            public int sendTime;    //unix时间
            public byte isRead;     //1未读 2已读
            public short strLen;    //contentStr 的长度
            public string contentStr;   //填进模板的内容
            public byte goodState;  //1未领取 2成功领取 3未提交附件 4已领取已删除
            public List<RecourceItem> recourceList;
        }

        public class RecourceItem
        {
            public int resId;   //资源类型 1-6
            public int num;
        }
    }
    #endregion

    #region 读取邮件
    public class MailRead_Write : WriteMessage
    {
        public int mailId;

        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // The length accounts for the one mailId int written below and is passed unchanged to
            // both BeginWrite and EndWrite.
            int lenght = SocketFunction.GetLenght(0, 0, 1, 0);
            cache.BeginWrite(lenght, nMainCmd, nCmd);
            cache.WriteInt(mailId);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    #endregion

    #region 删除邮件
    public class MailDelete_Write : WriteMessage
    {
        public List<int> delList;

        /// <summary>
        /// delList must be assigned before Send. The length is computed from delList.Count before
        /// anything is written, and an empty list sends just a count of 0.
        /// </summary>
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // 一个 short 数量, 每封一个 int
            int lenght = SocketFunction.GetLenght(0, 1, delList.Count, 0);
            cache.BeginWrite(lenght, nMainCmd, nCmd);
            // The count is written as a short ahead of the ids.
            cache.WriteShort((short)delList.Count);
            for (int i = 0; i < delList.Count; i++)
            {
                cache.WriteInt(delList[i]);
            }
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class MailDelete_Read : ReadMessage
    {
        public byte result;     //0成功

        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);
        }
    }
    #endregion

    #region 提取附件
    public class MailExtract_Write : WriteMessage
    {
        public int mailId;

        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int lenght = SocketFunction.GetLenght(0, 0, 1, 0);
            cache.BeginWrite(lenght, nMainCmd, nCmd);
            cache.WriteInt(mailId);
            cache.EndWrite(lenght);
            // The buffer is fully built before the check. CanSendMessage, given this main and sub
            // command pair, decides whether it goes out; when it refuses, nothing is sent for this
            // request.
            Treaty packet = new Treaty(nMainCmd, nCmd);
            if (ClientSocketData.CanSendMessage(packet))
            {
                ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
            }
        }
    }

    public class MailExtract_Read : ReadMessage
    {
        public byte result;     //0成功
        public int mailId;

        public void Read(Read_Cache cache)
        {
            // result comes before mailId, so each reply names the mail its extraction outcome
            // belongs to.
            result = cache.ReadByte();
            mailId = cache.ReadInt();
            Debug.Log("result" + result + " mailId" + mailId);
        }
    }
    #endregion

    #region 联系我们 25/5
    public class ContactUs_Write : WriteMessage
    {
        public string content;

        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // The length comes from the content string alone, since the string is the only
            // payload.
            int lenght = SocketFunction.GetStringLenght(content);
            cache.BeginWrite(lenght, nMainCmd, nCmd);
            cache.WriteString(content);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class ContactUs_Read : ReadMessage
    {
        public byte result;     //0成功 1失败

        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);
        }
    }
    #endregion
}
