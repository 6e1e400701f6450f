/*
 * Holds the client's game state: company info with its resources, the company's staff and scene
 * objects keyed by id, and task progress. CompanyInfo always has one entry per CompanyResource
 * value, because its constructor and CleanData both write a zero for every member.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏数据: 公司、员工、场景对象、任务进度
/// </summary>
public class PlayDataManage
{
    /// <summary>
    /// 公司信息
    /// </summary>
    public class CompanyInfo
    {
        public string m_CompanyName = string.Empty;
        public int m_CompanyIcon;
        public int m_CompanyLevel;
        public int m_CompanyExp;
        /// <summary>
        /// Not stored here; each access reads through to the latest VIP reply.
        /// </summary>
        public int vipSurDay { get { return ClientSocketData.companyData.vipDay_Read.vipSurDay; } }   //VIP剩余天数(13/2 回复)
        public int isBand;      //1:已绑定账号
        public Dictionary<CompanyResource, long> companyResource = new Dictionary<CompanyResource, long>();

        public CompanyInfo()
        {
            CleanData();
        }

        /// <summary>
        /// 返回登录时清空
        /// </summary>
        public void CleanData()
        {
            m_CompanyName = string.Empty;
            m_CompanyIcon = 0;
            m_CompanyLevel = 0;
            m_CompanyExp = 0;
            isBand = 0;
            // Setting every enum member keeps direct indexing, such as
            // companyResource[CompanyResource.CompanyFund], from missing a key after a reset.
            foreach (CompanyResource res in Enum.GetValues(typeof(CompanyResource)))
            {
                companyResource[res] = 0;
            }
        }
    }

    public class Company
    {
        public CompanyInfo companyInfo = new CompanyInfo();
        public Dictionary<int, Staff> staffList = new Dictionary<int, Staff>();             //员工, 键为唯一id
        public Dictionary<int, Role> sceneStaffList = new Dictionary<int, Role>();          //场景中的员工
        public Dictionary<int, GameObject> sceneObjList = new Dictionary<int, GameObject>(); //场景中的物件
    }

    /// <summary>
    /// 任务进度
    /// </summary>
    public class TaskManage
    {
        public int section; //剧情任务章节
    }

    public Company company = new Company();
    public TaskManage taskManage = new TaskManage();
}
