/*
 * Client-side staff messaging for the game TCP connection: nested writer classes encode staff
 * requests into a Write_Cache and send them, and nested reader classes parse the server's staff
 * replies from the connection's readCache into public fields. ReceiveStaffData is the entry point
 * for incoming replies and dispatches on the sub-command number to a reader held as a field of
 * Staff_Data. Most readers are single shared instances whose fields are overwritten by each new
 * reply. Enter replies instead get a fresh object that is queued in staffEnterQueue. StaffTemplate
 * is the per-staff record that the full list reply fills.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one staff entry as StaffList_Read decodes it; m_skillLen and equipLen keep the counts that
/// sized skillList and equipList.
/// </summary>
public class StaffTemplate
{
    public int m_serialId;
    public int m_baseid;
    public short m_index;
    public byte m_state;
    public byte m_enterPos;
    public byte specialtype;
    public int recoverTime;	
    public short m_lvOne;
    public short m_lvTwo;
    public short m_lvThree;
	public int m_exp1;
	public int m_exp2;
	public int m_exp3;
    public short m_skillLen;
    public int[] skillList;
    public short equipLen;
	public List<int> equipList;
    
}

/// <summary>
/// Owns one writer and one reader instance per staff message; after ReceiveStaffData runs, the
/// matching reader field holds the latest decoded reply.
/// </summary>
public class Staff_Data
{
	public  Staff_Data.StaffList_Read stafflist_Read=new Staff_Data.StaffList_Read();
    public  Staff_Data.StaffList_Write staffList_Write = new Staff_Data.StaffList_Write();

	/// <summary>
	/// Dispatches nCmd values 1 to 8 to the matching reader, which consumes the reply body from the
	/// game connection's readCache; any other value is only logged and nothing is read.
	/// </summary>
	public void ReceiveStaffData(int nCmd)
	{
		UnityEngine.Debug.Log("ReceiveStaffData" + nCmd);
		switch (nCmd)
		{
		case 1:
			// Every case except 3 reuses one reader object, so a later reply of the same kind
			// replaces the fields of the previous one.
			stafflist_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
			break;
		case 2:
			staffFoster_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
			break;
		case 3:
			// A new reader per enter reply keeps objects already in staffEnterQueue from being
			// overwritten, so several enter replies can arrive before the queue is drained;
			// staffEnter_Read is left pointing at the newest one.
			staffEnter_Read = new StaffEnter_Read();
			staffEnter_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
			staffEnterQueue.Enqueue(staffEnter_Read);
			break;
		case 4:
			staffSkillUp_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
			break;
		case 5:
			staffFire_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
			break;
		case 6:
			staffBossUp_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
			break;
		case 7:
			staffRefresh_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
			break;
		case 8:
			staffAngelSurTime_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
			break;
		}
	}

	public class StaffList_Write : WriteMessage
    {
		/// <summary>
		/// Sends a header-only request: every GetLenght count is zero and nothing is written
		/// between BeginWrite and EndWrite. The caller supplies the main and sub command numbers,
		/// whereas the other writers use fixed staff commands. The send does not go through
		/// CanSendMessage.
		/// </summary>
		public void Send_StaffList_Write(int nMainCmd,int nCmd,Staff_Data.StaffList_Write ver, Write_Cache cache)
		{
			int lenght = SocketFunction.GetLenght(0,0,0,0);
			cache.BeginWrite(lenght, nMainCmd, nCmd);
			cache.EndWrite(lenght);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
		}
    }

    public class StaffList_Read : ReadMessage
    {

        public short len;
        public StaffTemplate[] staffList;

		/// <summary>
		/// Decodes a count followed by that many staff records. Each record is a fixed run of ints,
		/// shorts and bytes, then a skill count with that many ints, then an equipment count with
		/// that many ints. The Read calls must stay in this order, because moving one shifts every
		/// later field of the message.
		/// </summary>
		public void Read(Read_Cache cache)
		{
			len = cache.ReadShort();
			UnityEngine.Debug.Log("员工len"+len);
			// A count of zero gives an empty array, and the loop reads nothing more.
			staffList = new StaffTemplate[len];
			
			for (int i = 0; i < len; i++)
			{
				staffList[i] = new StaffTemplate();
				staffList[i].m_serialId = cache.ReadInt();
				UnityEngine.Debug.Log("m_serialId"+staffList[i].m_serialId);
				staffList[i].m_baseid = cache.ReadInt();
				UnityEngine.Debug.Log("m_baseid"+staffList[i].m_baseid);
				staffList[i].m_index = cache.ReadShort();
				UnityEngine.Debug.Log("m_index"+staffList[i].m_index);
				staffList[i].m_state = cache.ReadByte();
				UnityEngine.Debug.Log("m_state"+staffList[i].m_state);
				staffList[i].m_enterPos = cache.ReadByte();
				UnityEngine.Debug.Log("m_enterPos"+staffList[i].m_enterPos);
				staffList[i].specialtype = cache.ReadByte();
				UnityEngine.Debug.Log("specialtype"+staffList[i].specialtype);
				staffList[i].recoverTime = cache.ReadInt();
				UnityEngine.Debug.Log("recoverTime"+staffList[i].recoverTime);
				staffList[i].m_lvOne = cache.ReadShort();
				UnityEngine.Debug.Log("m_lvOne"+staffList[i].m_lvOne);
				staffList[i].m_lvTwo = cache.ReadShort();
				UnityEngine.Debug.Log("m_lvTwp"+staffList[i].m_lvTwo);
				staffList[i].m_lvThree = cache.ReadShort();
				UnityEngine.Debug.Log("m_lvThree"+staffList[i].m_lvThree);
				staffList[i].m_exp1 = cache.ReadInt();
				staffList[i].m_exp2 = cache.ReadInt();
				staffList[i].m_exp3 = cache.ReadInt();
				UnityEngine.Debug.Log("m_exp"+staffList[i].m_exp1+"/"+staffList[i].m_exp2+"/"+staffList[i].m_exp3);
				
				staffList[i].m_skillLen = cache.ReadShort();
				UnityEngine.Debug.Log("m_skillLen:"+staffList[i].m_skillLen);
				// The skill array is sized from the count just read, so a staff with m_skillLen 3
				// consumes exactly three further ints before equipLen is read.
				staffList[i].skillList = new int[staffList[i].m_skillLen];
				for (int j = 0; j < staffList[i].m_skillLen; j++)
				{
					staffList[i].skillList[j] = cache.ReadInt();
					UnityEngine.Debug.Log(" staffList[i].skillList[j]"+j+":"+staffList[i].skillList[j]);
				}
				staffList[i].equipLen = cache.ReadShort();
				UnityEngine.Debug.Log("staffList[i].equipLen"+staffList[i].equipLen);
				// Equipment goes into a fresh list for each staff, with equipLen kept beside it as
				// the count that was read.
				staffList[i].equipList = new List<int>();
				for (int j = 0; j < staffList[i].equipLen; j++)
				{
					
					staffList[i].equipList.Add(cache.ReadInt());
					UnityEngine.Debug.Log("  staffList[i].equipList[j]"+j+":"+staffList[i].equipList[j]);
				}
			}
		}
    }

    public Staff_Data()
    {
        // Field initialisers run before this body, so every reader and writer instance exists once
        // the constructor returns; the queue is created here for ReceiveStaffData case 3.
        staffEnterQueue = new Queue<StaffEnter_Read>();
    }
    public Staff_Data.StaffFoster_Write staffFoster_Write = new Staff_Data.StaffFoster_Write();
    public Staff_Data.StaffFoster_Read staffFoster_Read = new Staff_Data.StaffFoster_Read();
    public class StaffFoster_Write : WriteMessage
    {
        public int m_serialId;
        public short m_foster;

		/// <summary>
		/// Writes the serial id and then the foster value; the GetLenght counts of one short and
		/// one int match these two writes, so adding a field means updating both. The packet is
		/// sent only when ClientSocketData.CanSendMessage returns true for a Treaty built from the
		/// same command pair; otherwise the encoded buffer is left unsent.
		/// </summary>
		public void Send_StaffFoster_Write(Write_Cache cache)
		{
			int lenght = SocketFunction.GetLenght(0,1,1,0);
			cache.BeginWrite(lenght, (int)TCPGameServerCmd.CMD_MD_STAFF,(int)SDStaffSubCmd.STAFF_FOSTER);
			//提取数据
			cache.WriteInt(m_serialId);
			UnityEngine.Debug.Log("m_serialId"+m_serialId);
			cache.WriteShort(m_foster);
			UnityEngine.Debug.Log("m_foster"+m_foster);
			cache.EndWrite(lenght);

			Treaty packet = new Treaty((int)TCPGameServerCmd.CMD_MD_STAFF,(int)SDStaffSubCmd.STAFF_FOSTER);
			if(ClientSocketData.CanSendMessage(packet))
			{
				ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
			}
		}
    }
    public class StaffFoster_Read : ReadMessage
    {
        public byte m_result;
        public int m_serialId;
        public short m_foster;
        public short m_Lv;
        public byte m_Flag;
        public byte m_deblockingType;
        public short m_deblockingId;

		/// <summary>
		/// Reads the foster reply in fixed wire order: a result byte, the serial id, the foster
		/// value, the level, a flag byte, then a type byte and an id short.
		/// </summary>
		public void Read(Read_Cache cache)
		{
			m_result = cache.ReadByte();
			Debug.Log("m_result" + m_result);
			m_serialId = cache.ReadInt();
			Debug.Log("m_serialId" + m_serialId);
			m_foster = cache.ReadShort();
			Debug.Log("m_foster" + m_foster);
			m_Lv = cache.ReadShort();
			Debug.Log("m_Lv" + m_Lv);
			m_Flag = cache.ReadByte();
			Debug.Log("m_Flag" + m_Flag);
			m_deblockingType = cache.ReadByte();
			Debug.Log("m_deblockingType" + m_deblockingType);
			m_deblockingId = cache.ReadShort();
			Debug.Log("m_deblockingId" + m_deblockingId);
		}     
    }



    public Staff_Data.StaffEnter_Write staffEnter_Write = new StaffEnter_Write();
    public StaffEnter_Read staffEnter_Read = new StaffEnter_Read();
    public class StaffEnter_Write : WriteMessage
    {
        public int m_staffId;
        public byte m_enterPos;

		/// <summary>
		/// Writes an int staff id and a byte position, which match the one byte and one int counted
		/// in GetLenght. The message is sent without the CanSendMessage check.
		/// </summary>
		public void Send(Write_Cache cache)
		{
			int lenght = SocketFunction.GetLenght(1,0,1,0);
			cache.BeginWrite(lenght, (int)TCPGameServerCmd.CMD_MD_STAFF,(int)SDStaffSubCmd.STAFF_ENTER);
			//提取数据
			cache.WriteInt(m_staffId);
			UnityEngine.Debug.Log("m_staffId" + m_staffId);
			cache.WriteByte(m_enterPos);
			UnityEngine.Debug.Log("m_enterPos" + m_enterPos);
			cache.EndWrite(lenght);

			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
		}
    }
    public class StaffEnter_Read : ReadMessage
    {
        public byte m_result;
        public int m_staffId;
        public byte m_enterPos;
        public byte m_state;

		/// <summary>
		/// ReceiveStaffData calls this on a freshly created instance, so each object placed in
		/// staffEnterQueue holds exactly one reply.
		/// </summary>
		public void Read(Read_Cache cache)
		{
			m_result = cache.ReadByte();
			Debug.Log("m_result" + m_result);
			m_staffId = cache.ReadInt();
			Debug.Log("m_staffId" + m_staffId);
			m_enterPos = cache.ReadByte();
			Debug.Log("m_enterPos" + m_enterPos);
			m_state = cache.ReadByte();
			Debug.Log("m_state" + m_state);
		}
    }
    /// <summary>
    /// ReceiveStaffData case 3 adds entries in arrival order, and because this is a queue they come
    /// out in that same order.
    /// </summary>
    public Queue<Staff_Data.StaffEnter_Read> staffEnterQueue;//队列

    public Staff_Data.StaffSkillUp_Write staffSkillUp_Write = new Staff_Data.StaffSkillUp_Write();
    public Staff_Data.StaffSkillUp_Read staffSkillUp_Read = new Staff_Data.StaffSkillUp_Read();
    public class StaffSkillUp_Write : WriteMessage
    {
        public int m_staffId;
        public int m_SkillId;

		/// <summary>
		/// Writes the staff id and then the skill id, the two ints counted in GetLenght, and sends
		/// only when CanSendMessage allows the STAFF_SKILLUP packet.
		/// </summary>
		public void Send(Write_Cache cache)
		{
			int lenght = SocketFunction.GetLenght(0,0,2,0);
			cache.BeginWrite(lenght, (int)TCPGameServerCmd.CMD_MD_STAFF,(int)SDStaffSubCmd.STAFF_SKILLUP);
			//提取数据
			cache.WriteInt(m_staffId);
			cache.WriteInt(m_SkillId);
			UnityEngine.Debug.Log("m_staffId" + m_staffId);
			UnityEngine.Debug.Log("m_SkillId" + m_SkillId);
			cache.EndWrite(lenght);
			
			Treaty packet = new Treaty((int)TCPGameServerCmd.CMD_MD_STAFF,(int)SDStaffSubCmd.STAFF_SKILLUP);
			if(ClientSocketData.CanSendMessage(packet))
			{
				ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
			}
		}
    }
    public class StaffSkillUp_Read : ReadMessage
    {
        public byte m_result;
        public int m_staffId;
        public int m_skillId;
        public int m_nowSkill;

		/// <summary>
		/// Reads the result, the staff id, the requested skill id and m_nowSkill, in that order.
		/// </summary>
		public void Read(Read_Cache cache)
		{
			m_result = cache.ReadByte();
			Debug.Log("m_result" + m_result);
			m_staffId = cache.ReadInt();
			Debug.Log("m_staffId" + m_staffId);
			m_skillId = cache.ReadInt();
			Debug.Log("m_skillId" + m_skillId);
			m_nowSkill = cache.ReadInt();
			Debug.Log("m_nowSkill" + m_nowSkill);
		}
    }

    public Staff_Data.StaffStaffFire_Write staffStaffFire_Write = new Staff_Data.StaffStaffFire_Write();
    public Staff_Data.StaffFire_Read staffFire_Read = new Staff_Data.StaffFire_Read();
    public class StaffStaffFire_Write : WriteMessage
    {
        public short m_len;
        public int m_staffId;
        public int[] fireStaffArray;

		/// <summary>
		/// Sends STAFF_FIREALL with m_len written as the count field, followed by every element of
		/// fireStaffArray. For ids {11, 12}, the body is the m_len short followed by two ints. The
		/// message is sent without the CanSendMessage check.
		/// </summary>
		public void Send(Write_Cache cache)
		{
			// One short for the count plus one int per id in fireStaffArray, which must not be null.
			int lenght = SocketFunction.GetLenght(0,1,fireStaffArray.Length,0);
			cache.BeginWrite(lenght, (int)TCPGameServerCmd.CMD_MD_STAFF,(int)SDStaffSubCmd.STAFF_FIREALL);
			//提取数据
			cache.WriteShort(m_len);
			for (int i = 0; i < fireStaffArray.Length; i++)
			{
				Debug.Log(fireStaffArray[i]);
				cache.WriteInt(fireStaffArray[i]);
			}
			cache.EndWrite(lenght);
			
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
		}
    }
    public class StaffFire_Read : ReadMessage
    {
        public byte m_result;
        public short m_len;
        public int[] fireStaffArray;
        public int m_staffId;
		
		/// <summary>
		/// Reads a result byte and a count, then reads that many ids into a new array that replaces
		/// the array from the previous reply.
		/// </summary>
		public void Read(Read_Cache cache)
		{
			m_result = cache.ReadByte();
			Debug.Log("m_result" + m_result);
			m_len = cache.ReadShort();
			Debug.Log("m_len" + m_len);
			fireStaffArray = new int[m_len];
			for (int i = 0; i < m_len; i++)
			{
				fireStaffArray[i] = cache.ReadInt();
				Debug.Log("fireStaffArray" + fireStaffArray[i]);
			}
		}
    }

    public Staff_Data.StaffBossUp_Write staffBossUp_Write = new Staff_Data.StaffBossUp_Write();
    public Staff_Data.StaffBossUp_Read staffBossUp_Read = new Staff_Data.StaffBossUp_Read();
    public class StaffBossUp_Write : WriteMessage
    {
        public int m_bossaid;

		/// <summary>
		/// Writes the single int m_bossaid counted in GetLenght and sends only when CanSendMessage
		/// allows STAFF_BOSSLEVELUP.
		/// </summary>
		public void Send(Write_Cache cache)
		{
			int lenght = SocketFunction.GetLenght(0,0,1,0);
			cache.BeginWrite(lenght, (int)TCPGameServerCmd.CMD_MD_STAFF,(int)SDStaffSubCmd.STAFF_BOSSLEVELUP);
			//提取数据
			cache.WriteInt(m_bossaid);
			UnityEngine.Debug.Log("m_bossaid" + m_bossaid);
			cache.EndWrite(lenght);
			
			Treaty packet = new Treaty((int)TCPGameServerCmd.CMD_MD_STAFF,(int)SDStaffSubCmd.STAFF_BOSSLEVELUP);
			if(ClientSocketData.CanSendMessage(packet))
			{
				ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
			}
		}
    }
    public class StaffBossUp_Read : ReadMessage
    {
        public byte m_result;
        public int m_staffId;
        public int m_baseId;

		/// <summary>
		/// Reads the result, the staff id and the base id in wire order.
		/// </summary>
		public void Read(Read_Cache cache)
		{
			m_result = cache.ReadByte();
			Debug.Log("m_result" + m_result);
			m_staffId = cache.ReadInt();
			Debug.Log("m_staffId" + m_staffId);
			m_baseId = cache.ReadInt();
			Debug.Log("m_baseId" + m_baseId);
		}
    }

    public Staff_Data.StaffRefresh_Write staffRefresh_Write = new Staff_Data.StaffRefresh_Write();
    public Staff_Data.StaffRefresh_Read staffRefresh_Read = new Staff_Data.StaffRefresh_Read();
    public class StaffRefresh_Write : WriteMessage
    {
        public int m_staffid;
        public short len;
        public int[] lockSkillArray;

		/// <summary>
		/// The body is the staff id, the len short, then len ints from lockSkillArray. GetLenght
		/// counts one short and 1 plus the array length ints, so three locked skills with len 3
		/// give one short and four ints. The message is sent only when CanSendMessage allows
		/// STAFF_REFRESH.
		/// </summary>
		public void Send(Write_Cache cache)
		{
			int lenght = SocketFunction.GetLenght(0,1,1+ lockSkillArray.Length,0);
			cache.BeginWrite(lenght, (int)TCPGameServerCmd.CMD_MD_STAFF,(int)SDStaffSubCmd.STAFF_REFRESH);
			//提取数据
			cache.WriteInt(m_staffid);
			UnityEngine.Debug.Log("m_staffid" + m_staffid);
			cache.WriteShort(len);
			UnityEngine.Debug.Log("len" + len);
			for (int i = 0; i < len; i++)
			{
				UnityEngine.Debug.Log("lockSkillArray[i]" + lockSkillArray[i]);
				cache.WriteInt(lockSkillArray[i]);
			}
			cache.EndWrite(lenght);
			
			Treaty packet = new Treaty((int)TCPGameServerCmd.CMD_MD_STAFF,(int)SDStaffSubCmd.STAFF_REFRESH);
			if(ClientSocketData.CanSendMessage(packet))
			{
				ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
			}
		}
    }
    public class StaffRefresh_Read : ReadMessage
    {
        public byte m_result;
        public int m_staffId;
        public short m_Len;
        public int[] m_skillArray;
		
		/// <summary>
		/// Reads the result and the staff id, then a count, then that many skill ids into a new
		/// m_skillArray.
		/// </summary>
		public void Read(Read_Cache cache)
		{
			m_result = cache.ReadByte();
			Debug.Log("m_result" + m_result);
			m_staffId = cache.ReadInt();
			Debug.Log("m_staffId" + m_staffId);
			m_Len = cache.ReadShort();
			Debug.Log("m_Len" + m_Len);
			m_skillArray = new int[m_Len];
			for (int i = 0; i < m_Len; i++)
			{
				m_skillArray[i] = cache.ReadInt();
				Debug.Log("m_skillArray[i]" + m_skillArray[i]);
			}
		}
    }

	public Staff_Data.StaffAngelSurTime_Write staffAngelSurTime_Write=new Staff_Data.StaffAngelSurTime_Write();
	public Staff_Data.StaffAngelSurTime_Read staffAngelSurTime_Read=new Staff_Data.StaffAngelSurTime_Read();
	public class StaffAngelSurTime_Write:WriteMessage
	{
	}
	
	public class StaffAngelSurTime_Read:ReadMessage
	{
		public short len;
		public int nowTime;
		public List<AngelSurType> angelSurTypeList;
		
		/// <summary>
		/// Rebuilds angelSurTypeList on every call, so the list holds only the latest reply. The
		/// reply is a count, then for each entry an int staff id, a byte type and an int time. The
		/// wire order puts specialType before surTime, which differs from the struct's field order.
		/// </summary>
		public void Read(Read_Cache cache)
		{
			angelSurTypeList = new List<AngelSurType> ();
			len = cache.ReadShort ();
			Debug.Log ("len" + len);
			for (int i = 0; i < len; i++) 
			{
				AngelSurType angelSurType = new AngelSurType ();
				angelSurType.staffId = cache.ReadInt ();
				Debug.Log ("angelSurType.staffId " + angelSurType.staffId);
				angelSurType.specialType = cache.ReadByte ();
				Debug.Log ("angelSurType.specialType " + angelSurType.specialType);
				angelSurType.surTime = cache.ReadInt ();
				Debug.Log ("angelSurType.surTime " + angelSurType.surTime);
				// AngelSurType is a struct, so Add stores a copy of the filled value, and the next
				// iteration's new local does not affect it.
				angelSurTypeList.Add (angelSurType);
			}
		}
	}

	/// <summary>
	/// Value type for one entry of the angel reply; its fields are declared in a different order
	/// from the one Read uses on the wire.
	/// </summary>
	public struct AngelSurType
	{
		public int staffId;
		public int surTime;
		public byte specialType;
	}
}
