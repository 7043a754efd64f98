/*
 * Keeps config values in a dictionary keyed by string, lowercasing every key on set, get and
 * remove, so "Channel" and "channel" share one entry. Typed getters return the default only when
 * the key is absent. A present value goes through System.Convert, which throws when it cannot
 * convert.
 */
using UnityEngine;
using System;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;


namespace QWLib
{
public class ConfigData : Singleton<ConfigData>
{
    /// <summary>
    /// Values are stored as object. ReadJsonConfig stores strings, but SetValue accepts any type.
    /// </summary>
    Dictionary<string, object> _dictData = new Dictionary<string, object>();

	public void Clear()
    {
        this._dictData.Clear();
    }

    public void ClearValue(string key)
    {
        //key统一为小写
        this._dictData.Remove(key.ToLower());
    }

    public string GetString(string key, string defaultValue = "")
    {
        //key统一为小写
        string keyLower = key.ToLower();

        if (!this._dictData.ContainsKey(keyLower))
        {
            return defaultValue;
        }
        // A stored null would make ToString throw here rather than return defaultValue.
        return this._dictData[keyLower].ToString();
    }
    /// <summary>
    /// 即支持"true"也支持1 0
    /// </summary>
    /// <param name="key"></param>
    /// <param name="defaultValue"></param>
    /// <returns></returns>
    public bool GetBool(string key, bool defaultValue = false)
    {
        //key统一为小写
        string keyLower = key.ToLower();

        if (!this._dictData.ContainsKey(keyLower))
        {
            return defaultValue;
        }
        // Convert.ToBoolean on a string accepts only "true" or "false", so the stored strings "1"
        // and "0" are handled first.
        string strValue = this._dictData[keyLower] as string;
        if (strValue == "1")
        {
            return true;
        }
        if (strValue == "0")
        {
            return false;
        }
        // Here Boolean.Parse rules apply to strings: "True" and " false " parse, and "yes" throws
        // FormatException. A boxed non-string such as int 2 gives true.
        return Convert.ToBoolean(this._dictData[keyLower]);
    }

    public uint GetUInt(string key, uint defaultValue = 0)
    {
        //key统一为小写
        string keyLower = key.ToLower();

        if (!this._dictData.ContainsKey(keyLower))
        {
            return defaultValue;
        }
        // A stored "-1" throws OverflowException and "abc" throws FormatException.
        return Convert.ToUInt32(this._dictData[keyLower]);
    }

    public int GetInt(string key, int defaultValue = 0)
    {
        //key统一为小写
        string keyLower = key.ToLower();

        if (!this._dictData.ContainsKey(keyLower))
        {
            return defaultValue;
        }
        // A string such as "3.5" throws FormatException. A boxed double is rounded to even: 2.5
        // gives 2 and 3.5 gives 4.
        return Convert.ToInt32(this._dictData[keyLower]);
    }
    public float GetFloat(string key, float defaultValue)
    {
        //key统一为小写
        string keyLower = key.ToLower();

        if (!this._dictData.ContainsKey(keyLower))
        {
            return defaultValue;
        }
        // Strings are parsed with the current culture's number format.
        return Convert.ToSingle(this._dictData[keyLower]);
    }
    public object GetValue(string key, object defaultValue)
    {
        //key统一为小写
        string keyLower = key.ToLower();

        if (!this._dictData.ContainsKey(keyLower))
        {
            return defaultValue;
        }
        return this._dictData[keyLower];
    }
    /// <summary>
    /// An existing entry under the same lowercased key is overwritten.
    /// </summary>
    public void SetValue(string key, object strValue)
    {
        //key统一为小写
        string keyLower = key.ToLower();
        this._dictData[keyLower] = strValue;
    }

    /// <summary>
    /// 输出本地调试数据
    /// </summary>
    /// <param name="group"></param>
    public void WriteDebug(string group)
    {
		// The live dictionary is handed over, not a copy made here.
		SRDebugDataGroup groupItem = new SRDebugDataGroup(group);

        groupItem.SetData(this._dictData);
        groupItem.WriteDebug();
    }
}
}
