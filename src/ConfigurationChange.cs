/*
 * Holds constants for the making steps, the battle style, the star-indexed staff name colors and
 * the per-province sales weight curves. Every row of SALES_CASE sums to 100; row 1, for example,
 * is 5+8+10+12+13+13+12+10+9+8. Each weight is therefore a province's share out of 100.
 */
using UnityEngine;

/// <summary>
/// 配置常量
/// </summary>
public class ConfigurationChange
{
    //制作游戏的进度节点
    public const int CONST_NODE_1 = 1;  //策划
    public const int CONST_NODE_2 = 2;  //美术
    public const int CONST_NODE_3 = 3;  //程序
    public const int CONST_NODE_4 = 4;  //完成开发
    public const int CONST_NODE_5 = 5;  //推广
    public const int CONST_NODE_6 = 6;  //发售

    //战斗形式: 小于2为开发流程游戏, 2为PVE(关卡), 3为PVP
    public const int PVE_STYLE = 2;

    //员工名字颜色, 按星级1到5
    public static Color[] STAFF_NAME_COLOR = new Color[] {
        new Color(1f, 1f, 1f),
        new Color(0.4f, 0.9f, 0.3f),
        new Color(0.3f, 0.7f, 1f),
        new Color(0.8f, 0.4f, 1f),
        new Color(1f, 0.6f, 0.1f)
    };
    /// <summary>
    /// Paired with STAFF_NAME_COLOR by index, so a 3-star name takes element 2 from both arrays.
    /// </summary>
    public static Color[] STAFF_NAME_EFFECT_COLOR = new Color[] {
        new Color(0.3f, 0.3f, 0.3f),
        new Color(0.1f, 0.3f, 0.1f),
        new Color(0.1f, 0.2f, 0.4f),
        new Color(0.3f, 0.1f, 0.4f),
        new Color(0.4f, 0.2f, 0f)
    };

    //十个省份的销量权重, 四种曲线; 第4种在推广后(第3个省起)上升
    public static int[,] SALES_CASE = new int[,] {
        { 5, 8, 10, 12, 13, 13, 12, 10, 9, 8 },
        { 12, 12, 11, 11, 10, 10, 9, 9, 8, 8 },
        { 4, 6, 8, 9, 10, 11, 12, 13, 13, 14 },
        { 4, 5, 12, 13, 14, 13, 12, 11, 8, 8 }
    };
}
