/*
 * Holds shared helpers: time and text formatting, number sprites, screen scale, staff queries over
 * the company and scene lists, and make-game lookups in the game tables. staffTypeNames is indexed
 * by StaffType value, with index 0 left blank.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 工具函数
/// </summary>
public class ToolSet
{
    private static string[] staffTypeNames = { "", "老板", "策划", "美术", "程序", "发售" };

    /// <summary>
    /// 服务器的 unix 时间(秒)转成本地时间
    /// </summary>
    public static System.DateTime FROM_UNIXTIME(long time)
    {
        // For example, 3600 gives one hour after the Unix epoch in UTC, then shifted to the
        // device's time zone.
        return new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(time).ToLocalTime();
    }

    /// <summary>
    /// 表里的 "\n" 换成换行
    /// </summary>
    public static string GetTextWithNewLine(string text)
    {
        // Replaces the two characters backslash and n, as they are stored in table text, with a
        // real line break.
        return text.Replace("\\n", "\n");
    }

    /// <summary>
    /// 数值加千位分隔符, 如 12,345
    /// </summary>
    public static string RegularizationValue(long value)
    {
        // The invariant culture always uses commas: 1234567 gives 1,234,567, 0 gives 0 and -1500
        // gives -1,500.
        return value.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// 用图片显示数字: 按模板 numObj 逐字复制, 间距 width, 返回复制出的对象
    /// </summary>
    public static List<GameObject> setTextNumToPicture(GameObject numObj, string text, int width)
    {
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < text.Length; i++)
        {
            GameObject num = GameObject.Instantiate(numObj) as GameObject;
            num.name = "num" + i;
            num.transform.parent = numObj.transform.parent;
            // The copies share the template's parent and each one steps right by width. For "12"
            // they use the sprites num_1 and num_2 at offsets 0 and width. The template itself is
            // left unchanged.
            num.transform.localPosition = numObj.transform.localPosition + new Vector3(i * width, 0, 0);
            num.transform.localScale = numObj.transform.localScale;
            num.GetComponent<UISprite>().spriteName = "num_" + text[i];
            num.SetActive(true);
            list.Add(num);
        }
        return list;
    }

    /// <summary>
    /// 界面缩放: 按 960x640 设计, 屏幕比它窄时缩小
    /// </summary>
    public static float GetViewSize()
    {
        // A 1024x768 screen gives 1.333 / 1.5 ≈ 0.89; any screen at least as wide as 3:2 gives 1.
        return Mathf.Min(1f, (float)Screen.width / Screen.height / (960f / 640f));
    }

    /// <summary>
    /// 公司里某职位(员工表 type)的员工
    /// </summary>
    public static List<Staff> getStaffList(int type)
    {
        List<Staff> list = new List<Staff>();
        foreach (Staff staff in MainScripts.playDataManage.company.staffList.Values)
        {
            if ((int)staff.staffType == type)
            {
                list.Add(staff);
            }
        }
        return list;
    }

    /// <summary>
    /// 场景中某职位的员工
    /// </summary>
    public static List<Staff> getSceneStaffList(StaffType type)
    {
        List<Staff> list = new List<Staff>();
        foreach (Role role in MainScripts.playDataManage.company.sceneStaffList.Values)
        {
            if (role.staff.staffType == type)
            {
                list.Add(role.staff);
            }
        }
        return list;
    }

    /// <summary>
    /// 各部门是否都有员工: 返回没有员工的部门名, 都有时为空
    /// </summary>
    public static string hasStaffUseIf()
    {
        string result = string.Empty;
        for (int type = (int)StaffType.Designer; type <= (int)StaffType.Market; type++)
        {
            if (getStaffList(type).Count == 0)
            {
                // The names are joined with no separator, so two empty departments return both
                // names back to back.
                result += staffTypeNames[type];
            }
        }
        return result;
    }

    /// <summary>
    /// 游戏总结: 主题类型组合的游戏效果(game 列)第 idx 项所指的评论
    /// </summary>
    public static string getFristComment(BaseTypeemphasisTemplate themeAndChanel, int idx)
    {
        // The idx-th value from the m_game column is used as the key into the comments table.
        int commentId = CommonFunction.StringToIntArray2(themeAndChanel.m_game)[idx];
        return MainScripts.GetDataBase.comments[commentId].m_comment;
    }

    /// <summary>
    /// 研发费用: 所选主题和类型的价格
    /// </summary>
    public static int getMakeGameNeedMoney()
    {
        return ClientSocketData.createGameData.newGameDataManager.curTheme.m_costcash + ClientSocketData.createGameData.newGameDataManager.curStyle.m_costcash;
    }
}
