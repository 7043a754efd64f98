/*
 * Reads typed values from LitJson JsonData objects by key, with one overload each for string, int
 * and float. Each overload first sets its out value to a default. It returns false for an empty
 * key, a null object, a missing key or a null entry. Otherwise the int and float overloads try a
 * native read and fall back to parsing the entry's text.
 */
using System;
using LitJson;//使用lit json
using UnityEngine;
using System.Runtime.CompilerServices;

public static class CParseJsonData
{
    /// <summary>
    /// 获取JsonData类型中的指定string类型变量值
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public static bool getJsonData(JsonData json,string key,out string strValue)
    {
        strValue = string.Empty;

        if (string.IsNullOrEmpty(key))
        {
            return false;
        }
        if (null != json && json.Contains(key) && null != json[key])
        {
            strValue = json[key].ToString();
            // A key that is present but whose text is empty still counts as a failure, and
            // strValue is left empty.
            return !string.IsNullOrEmpty(strValue);
        }
        return false;
    }

    /// <summary>
    /// 获取JsonData类型中的指定int类型变量值
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public static bool getJsonData(JsonData json, string key, out int nValue)
    {
        nValue = 0;

        if (string.IsNullOrEmpty(key))
        {
            return false;
        }

        if (null != json)
        {
            if (json.Contains(key))
            {
                JsonData jd = json[key];
                if (null == jd)
                {
                    return false;
                }
                // A JSON integer is cast directly. Anything else, such as the string "42", goes
                // through the text parse below.
                if (jd.IsInt)
                {
                    nValue = (int)jd;
                    return true;
                }

                //string转int
                if (int.TryParse(jd.ToString(), out nValue))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 获取JsonData类型中的指定float类型变量值
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public static bool getJsonData(JsonData json, string key, out float fValue)
    {
        fValue = 0;

        if (string.IsNullOrEmpty(key))
        {
            return false;
        }

        if (null != json)
        {
            if (json.Contains(key))
            {
                JsonData jd = json[key];
                if (null == jd)
                {
                    return false;
                }
                // Only JSON doubles take this cast. A JSON integer such as 7 is not IsDouble, so
                // it reaches the parse below, which turns its text into 7f.
                if (jd.IsDouble)
                {
                    fValue = (float)(double)jd;
                    return true;
                }

                //string转float
                if (float.TryParse(jd.ToString(), out fValue))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
