/*
 * Models an employee as a staff-table entry plus per-ability levels. SetBaseId copies name, grade
 * and job from the table and makes sure the job's three ability entries exist.
 * GetStaffAbilityOfNum maps a job to its three abilities. GetAttributeVaule and
 * GetStaffAbilityName index arrays kept in StaffAbility order.
 */
using System.Collections.Generic;

/// <summary>
/// 公司的一个员工
/// </summary>
public class Staff
{
    /// <summary>
    /// 一项能力的等级
    /// </summary>
    public class StaffAttribute
    {
        public int lv;

        public void SetData(int lv)
        {
            this.lv = lv;
        }
    }

    private static string[] abilityNames = { "魅力", "气质", "智慧", "剧情", "数值", "系统", "角色", "动作", "特效", "稳定性", "效率", "引擎", "报道", "活跃度", "代表性" };

    public int m_SerialId;  //员工唯一id
    public int m_BaseId;    //员工表id
    public string m_Name;
    public int grade;       //星级
    public StaffType staffType;
    public BaseStaffTemplate staffTemplate;
    public Dictionary<StaffAbility, StaffAttribute> attributeList = new Dictionary<StaffAbility, StaffAttribute>();
    public int AngelSurTime; //天使剩余时间(秒)

    /// <summary>
    /// 设置员工表id, 职位、星级、名字随之更新(老板进修后换id)
    /// </summary>
    public void SetBaseId(int baseId)
    {
        m_BaseId = baseId;
        staffTemplate = MainScripts.GetDataBase.staff[baseId];
        m_Name = staffTemplate.m_name;
        grade = staffTemplate.m_grade;
        staffType = (StaffType)staffTemplate.m_type;
        // Existing entries are kept, so levels survive when the base id is changed again.
        for (int i = 0; i < 3; i++)
        {
            if (!attributeList.ContainsKey(GetStaffAbilityOfNum(i)))
            {
                attributeList.Add(GetStaffAbilityOfNum(i), new StaffAttribute());
            }
        }
    }

    /// <summary>
    /// 职位的第 num 项能力(0到2)
    /// </summary>
    public StaffAbility GetStaffAbilityOfNum(int num)
    {
        // Each job owns a block of three abilities: a staffType of value 2 gives 3, 4 and 5, which
        // are Story, Math and System.
        return (StaffAbility)(((int)staffType - 1) * 3 + num);
    }

    /// <summary>
    /// 能力在 lv 级的值: 员工表的基础值, 每级加10%
    /// </summary>
    public float GetAttributeVaule(StaffAbility ability, int lv)
    {
        BaseStaffTemplate t = staffTemplate;
        int[] baseValues = { t.m_charm, t.m_temp, t.m_wisdom, t.m_story, t.m_math, t.m_system, t.m_role, t.m_action, t.m_effect, t.m_stabi, t.m_effic, t.m_engine, t.m_media, t.m_activity, t.m_represent };
        // The multiply is done in integers first, then divided as a float: base 50 at level 3
        // gives 50 × 13 / 10 = 65.
        return baseValues[(int)ability] * (10 + lv) / 10f;
    }

    public static string GetStaffAbilityName(StaffAbility ability)
    {
        return abilityNames[(int)ability];
    }
}
