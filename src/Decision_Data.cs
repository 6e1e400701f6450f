/*
 * Decodes the decision-related server messages that arrive on the game TCP connection and builds
 * the matching client requests. ReceiveDecisionData picks one nested reader by command number and
 * hands it the connection's read cache. Each reader pulls counts and values in a fixed order and
 * keeps them in public fields until the next message of its kind. Each writer starts a packet with
 * BeginWrite, adds any body fields, closes it with EndWrite and passes the cache buffer to
 * AsyncSendMessage; only the research writer adds a body value.
 */
using UnityEngine;
using System.Collections.Generic;

public class Decision_Data 
{
    /// <summary>
    /// Each reader and writer object here lives as long as this Decision_Data, so callers read the
    /// latest decoded values from these fields after ReceiveDecisionData returns.
    /// </summary>
    public TypeAndThemeList_Read typeAndThemeList_Read=new TypeAndThemeList_Read();
    public TypeAndThemeList_Write typeAndThemeList_Write=new TypeAndThemeList_Write();
    public NewTypeOrChannel_Read newTypeOrChannel_Read = new NewTypeOrChannel_Read();
    public NewTypeOrChannel_Write newTypeOrChannel_Write = new NewTypeOrChannel_Write();
    public EngineInfo_Read engineInfo_Read = new EngineInfo_Read();
    public EngineInfo_Write engineInfo_Write = new EngineInfo_Write();
    public EngineUpgrade_Read engineUpgrade_Read = new EngineUpgrade_Read();
    public EngineUpgrade_Write engineUpgrade_Write = new EngineUpgrade_Write();
    public TypeOrThemeResearch_Read typeOrThemeResearch_Read = new TypeOrThemeResearch_Read();
    public TypeOrThemeResearch_Write typeOrThemeResearch_Write = new TypeOrThemeResearch_Write();
    public CanUseTypeOrThemeResearch_Read canUseTypeOrThemeResearch_Read = new CanUseTypeOrThemeResearch_Read();

    /// <summary>
    /// Routes an incoming command to its reader. Every case reads from the same
    /// clientTcp.readCache, so that cache must already hold the body of the message whose command
    /// is nCmd. The writers never pass through here.
    /// </summary>
    public void ReceiveDecisionData(int nCmd)
    {
        Debug.Log("nCmd = " + nCmd);
        // A command with no matching case is logged above and otherwise ignored, leaving every
        // reader's fields unchanged.
        switch (nCmd)
        {
            case (int)DecisionDataCmd.SC_EngineInfo:
                engineInfo_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)DecisionDataCmd.SC_EngineUpgrade:
                engineUpgrade_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)DecisionDataCmd.SC_ChannelList:
                newTypeOrChannel_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)DecisionDataCmd.SC_TypesAndThemes:
                typeAndThemeList_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)DecisionDataCmd.SC_ResultOfTypeOrThemeResearch:
                typeOrThemeResearch_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)DecisionDataCmd.SC_CanUseSpecialTypesAndThemes:
                canUseTypeOrThemeResearch_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;

        }

    }
    public class TypeAndThemeList_Read
    {
        public short themeListLen;   //对应 nThemeListLen
        public List<int> ThemeList;    //对应 nThemeID[]          
        public short typeListLen;   //对应nTypeListLen
        public List<short> TypeList;   //对应 nTypeID[]  

        public TypeAndThemeList_Read()
        {

        }

        /// <summary>
        /// Reads a short count and then that many ints for themes, followed by a short count and
        /// that many shorts for types. The order must match the server's layout, or every later
        /// value shifts. For example, counts of 2 and 1 consume short, int, int, short, short. A
        /// zero or negative count reads no elements.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            // New lists are built on every call, so a list reference taken before an earlier Read
            // keeps its old values.
            ThemeList = new List<int>();
            TypeList = new List<short>();

            themeListLen = cache.ReadShort();
            Debug.Log("themeListLen = " + themeListLen);
            for (int i = 0; i < themeListLen; i++)
            {
                ThemeList.Add(cache.ReadInt());
                Debug.Log("ThemeList[i] = " + ThemeList[i]);
            }

            typeListLen = cache.ReadShort();
            Debug.Log("typeListLen = " + typeListLen);
            for (int i = 0; i < typeListLen; i++)
            {
                TypeList.Add(cache.ReadShort());
                Debug.Log("TypeList[i] = " + TypeList[i]);
            }
        }

    }
    public class TypeAndThemeList_Write
    {

        public TypeAndThemeList_Write()
        {

        }
        /// <summary>
        /// Sends a request with no body. BeginWrite must run before EndWrite with the same cmdLen,
        /// and the whole m_Buffer is handed to AsyncSendMessage afterwards. nMainCmd and nCmd come
        /// from the caller, so this class can send any command that has no body.
        /// </summary>
        public void Send(int nMainCmd, int nCmd,Write_Cache cache)
        {
            int cmdLen = SocketFunction.GetLenght(0,0,0,0);
            cache.BeginWrite(cmdLen, nMainCmd, nCmd);
            cache.EndWrite(cmdLen);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }

    }
    public class NewTypeOrChannel_Read
    {
        public short newThemeListLen;   //对应 nThemeListLen
        public List<int> NewThemeList;    //对应 nThemeID[]          
        public short newTypeListLen;   //对应nTypeListLen
        public List<short> NewTypeList;   //对应 nTypeID[] 
        public short newChannelListLen;  //对应nChannelListLen
        public List<int> NewChannelList;  //nChannelID[]

        /// <summary>
        /// Reads three count-prefixed blocks in this order: themes as ints, types as shorts,
        /// channels as ints. Each list is rebuilt on every call.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            NewThemeList = new List<int>();
            NewTypeList = new List<short>();
            NewChannelList = new List<int>();

            newThemeListLen = cache.ReadShort();
            Debug.LogError("newThemeListLen = " + newThemeListLen);
            for (int i = 0; i < newThemeListLen; i++)
            {
                NewThemeList.Add(cache.ReadInt());              
            }

            newTypeListLen = cache.ReadShort();
            Debug.LogError("newTypeListLen = " + newTypeListLen);
            for (int i = 0; i < newTypeListLen; i++)
            {
                NewTypeList.Add(cache.ReadShort());
            }

            newChannelListLen = cache.ReadShort();
            Debug.LogError("newChannelListLen = " + newChannelListLen);
            for (int i = 0; i < newChannelListLen; i++)
            {
                NewChannelList.Add(cache.ReadInt());
            }
        }
    }
    public class NewTypeOrChannel_Write
    {
        public NewTypeOrChannel_Write()
        {

        }
        public void Send(int nMainCmd, int nCmd,Write_Cache cache)
        {
            int cmdLen = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(cmdLen, nMainCmd, nCmd);
            cache.EndWrite(cmdLen);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public class EngineInfo_Read
    {
        public int CurrentEnergyId;//对应nCurrentEnergyID
        /// <summary>
        /// The message body is a single int, which is stored as the current id.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            CurrentEnergyId = cache.ReadInt();
            Debug.Log("CurrentEnergyId = " + CurrentEnergyId);
        }
    };
    public class EngineInfo_Write
    {
        public EngineInfo_Write()
        {

        }
        public void Send(int nMainCmd, int nCmd , Write_Cache cache)
        {
            int cmdLen = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(cmdLen, nMainCmd, nCmd);
            cache.EndWrite(cmdLen);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public class EngineUpgrade_Read//发动机升级
    {
        public byte result;//0表示四大能源限制没有全部打通，1表示成功，2表示失败，3表示数据丢失，4表示道具不够
        public void Read(Read_Cache cache)
        {
            // One byte holds the upgrade outcome; the field comment gives its values.
            result  = cache.ReadByte();
            Debug.Log("result = " + result);
        }

    };
    public class EngineUpgrade_Write
    {
        public EngineUpgrade_Write()
        {

        }
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int cmdLen = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(cmdLen, nMainCmd, nCmd);        
            cache.EndWrite(cmdLen);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    /// <summary>
    /// Uses the same single-byte reply shape as EngineUpgrade_Read, but with its own table of
    /// result codes.
    /// </summary>
    public  class TypeOrThemeResearch_Read
    {
        public byte result;//0表示成功 1表示血不够 2表示金币不够
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result = " + result);
        }
    };
    public class TypeOrThemeResearch_Write
    {
        public TypeOrThemeResearch_Write()
        {

        }
        /// <summary>
        /// Unlike the other writers, this one writes typeOrThemeId as an int between BeginWrite and
        /// EndWrite. It also computes cmdLen with different GetLenght arguments from the writers
        /// that send no body, so changing the body without changing cmdLen would break the packet.
        /// </summary>
        public void Send(int nMainCmd, int nCmd, int typeOrThemeId,Write_Cache cache)
        {
            int cmdLen = SocketFunction.GetLenght(0, 0, 1, 0);
            cache.BeginWrite(cmdLen, nMainCmd, nCmd);
            cache.WriteInt(typeOrThemeId);
            cache.EndWrite(cmdLen);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class CanUseTypeOrThemeResearch_Read
    {
        public short themeListLen; //对应nThemeListLen
        public List<int> ThemeList; //nThemeID[]
        public short typeListLen;//对应nTypeListLen
        public List<int> TypeList;//nTypeID[]

        /// <summary>
        /// The lists are created once and cleared on each Read rather than replaced, so code
        /// holding these references sees each new message's contents.
        /// </summary>
        public CanUseTypeOrThemeResearch_Read()
        {
            ThemeList = new List<int>();
            TypeList = new List<int>();
        }
        public void Read(Read_Cache cache)
        {
            ThemeList.Clear();
            TypeList.Clear();
            // Types come before themes here, the reverse of TypeAndThemeList_Read, and both lists
            // are read as ints, whereas TypeAndThemeList_Read reads types as shorts.
            typeListLen = cache.ReadShort();
            for (int i = 0; i < typeListLen; i++)
            {
                TypeList.Add(cache.ReadInt());
                Debug.Log("ThemeList[i] = " + TypeList[i]);
            }
            themeListLen = cache.ReadShort();
            for (int i = 0; i < themeListLen; i++)
            {
                ThemeList.Add(cache.ReadInt());
                Debug.Log("ThemeList[i] = " + ThemeList[i]);
            }
        }
    }

}
