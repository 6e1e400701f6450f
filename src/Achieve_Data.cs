/*
 * Decodes achievement messages from the game TCP connection's read cache and builds the two
 * outgoing achievement requests. ReceiveAchieveData picks a reader by sub-command: 0 fills the
 * sorted achievement list, 1 the award reply, 2 a single new achievement id. Each reader keeps its
 * last result in public fields until the next message of that kind replaces them. The writers
 * frame a header, add an optional body and send the cache's buffer asynchronously.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class Achieve_Data
{
    public AchiveInfo_Read achieveInfo_Read = new AchiveInfo_Read();
    public AchiveInfo_Write achiveInfo_Write = new AchiveInfo_Write();
    public GetAward_Read getAward_Read = new GetAward_Read();
    public GetAward_Write getAward_Write = new GetAward_Write();
    public NewAchive_Read newAchive_Read = new NewAchive_Read();

    /// <summary>
    /// Sub-commands other than 0, 1 and 2 are logged and otherwise ignored.
    /// </summary>
    public void ReceiveAchieveData(int nCmd)
    {
        Debug.Log("nCmd = " + nCmd);
        switch (nCmd)
        {
            case 0:
                achieveInfo_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 1:
                getAward_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 2:
                newAchive_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
        }
    }

    public class AchiveInfo_Read
    {
        public List<AchiveInfoTemplate> achieveList;
        public short len;//鏁开几瀵硅薄
        public void Read(Read_Cache cache)
        {
            // The record count comes first as a short; zero or a negative count leaves an empty
            // list.
            len = cache.ReadShort();
            Debug.Log("len =" + len);
            // A new list replaces the old one, so code still holding the previous reference keeps
            // the earlier data.
            achieveList = new List<AchiveInfoTemplate>();
            for (int i = 0; i < len; i++)
            {
                AchiveInfoTemplate achiData = new AchiveInfoTemplate();//鎴愬氨瀹炰緥
                achiData.id = cache.ReadInt();
                achiData.value = cache.ReadLong();
                achiData.status = cache.ReadByte();
                achieveList.Add(achiData);
            }
            // Sorts by id ascending whatever the server order, e.g. ids 5, 2, 9 become 2, 5, 9.
            achieveList = achieveList.OrderBy(s => s.id).ToList();
            
        }
    }

    public class AchiveInfo_Write
    {
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // Unlike the award request, which passes 1 in the third slot and writes one int, this
            // request passes all zeros and writes nothing between BeginWrite and EndWrite.
            int len = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(len, nMainCmd, nCmd);
            cache.EndWrite(len);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class AchiveInfoTemplate
    {
        public int id;//鎴愬氨 id
        public long value;//褰撳墠鎴愬氨鑰楄垂鐨勯噾閽?
        public byte status;//鎴愬氨鐘舵€? 0:涓嶅彲杈撅紱1锛氬彲杈撅紱2锛氬凡杈浼狅紱3:鑰楃┖锛稉锛氳繘琛屾垚灏卞鍔?;
    }

    public class GetAward_Read
    {
        public byte result;//鍙栬杈撅紙绛変簬5 鍥炲娑堟伅绫诲瀷琛ㄧず璇ヤ换鍔″凡绁為秹浼楀悏锛?
        public AchiveInfoTemplate nextAchiveInfo;//涓嬩竴涓垚灏卞璞?

        public void Read(Read_Cache cache)
        {
            // A fresh instance per reply, so references to an earlier one are not changed.
            nextAchiveInfo = new AchiveInfoTemplate();
            // The result byte precedes the next achievement's id, value and status; reads must
            // keep this order.
            result = cache.ReadByte();
            nextAchiveInfo.id = cache.ReadInt();
            nextAchiveInfo.value = cache.ReadLong();
            nextAchiveInfo.status = cache.ReadByte();
            Debug.LogError("nextAchiveInfo.id" + nextAchiveInfo.id);
            Debug.Log("result = " + result);
        }
    }

    public class GetAward_Write
    {
        public void Send(int nMainCmd, int nCmd, Write_Cache cache, int Id)
        {
            int len = SocketFunction.GetLenght(0, 0, 1, 0);
            cache.BeginWrite(len, nMainCmd, nCmd);
            // The achievement id is the only body field.
            cache.WriteInt(Id);
            cache.EndWrite(len);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class NewAchive_Read
    {
        public int id;
        public void Read(Read_Cache cache)
        {
            id = cache.ReadInt();
            Debug.Log("id = " + id);
        }
    }

}
