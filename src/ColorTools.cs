using UnityEngine;

/// <summary>
/// 颜色操作类
/// </summary>
public static class ColorTools
{
    /// <summary>
    /// 转化为16进制数
    /// </summary>
    /// <param name="color"></param>
    /// <returns></returns>
    public static string toHex16(this Color color)
    {
        //去掉A后三位
        var colorNum = 0xffffff & (ColorToInt(color) >> 8);
        // The arithmetic shift copies the sign bit of red into the upper bits, and the 0xffffff
        // mask clears them, so pure red becomes "FF0000".
        return DecimalToHex(colorNum);
    }

    /// <summary>
    /// 颜色转int
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    static private int ColorToInt(Color c)
    {
        int retVal = 0;
        // Each channel takes 8 bits: red in the top byte and alpha in the lowest; red 255 shifted
        // by 24 goes into the sign bit.
        retVal |= Mathf.RoundToInt(c.r * 255f) << 24;
        retVal |= Mathf.RoundToInt(c.g * 255f) << 16;
        retVal |= Mathf.RoundToInt(c.b * 255f) << 8;
        retVal |= Mathf.RoundToInt(c.a * 255f);
        return retVal;
    }

    /// <summary>
    /// 转成16进制
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    private static string DecimalToHex(int num)
    {
        num = 16777215 & num;
        // X6 gives exactly six uppercase digits with leading zeros, so blue becomes "0000FF".
        return num.ToString("X6");
    }
}
