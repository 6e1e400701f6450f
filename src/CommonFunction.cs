/*
 * Static helpers for the device-id string, short money text and bracketed number lists.
 */
using UnityEngine;

/// <summary>
/// 通用函数
/// </summary>
public class CommonFunction
{
    /// <summary>
    /// 机器码(去掉"-"), 用作机器注册的账号密码
    /// </summary>
    public static string DeviceStr()
    {
        return SystemInfo.deviceUniqueIdentifier.Replace("-", string.Empty);
    }

    /// <summary>
    /// 资源数量的简写: 万、亿
    /// </summary>
    public static string ResourceToStr(long num)
    {
        if (num >= 100000000)
        {
            // 123456789 becomes 1.2亿, because 1.23456789 is formatted with "0.#".
            return (num / 100000000f).ToString("0.#") + "亿";
        }
        if (num >= 10000)
        {
            // 15000 gives 1.5万 and 20000 gives 2万; anything below 10000 is returned as the plain
            // number.
            return (num / 10000f).ToString("0.#") + "万";
        }
        return num.ToString();
    }

    /// <summary>
    /// "[1，5]" 转成 {1, 5}(全角逗号分隔)
    /// </summary>
    public static int[] StringToIntArray2(string str)
    {
        // The first and last characters are dropped whatever they are, so the input must be at
        // least two characters long. A half-width comma is not a separator and makes int.Parse
        // throw.
        string[] arr = str.Substring(1, str.Length - 2).Split('，');
        int[] result = new int[arr.Length];
        for (int i = 0; i < arr.Length; i++)
        {
            result[i] = int.Parse(arr[i]);
        }
        return result;
    }
}
