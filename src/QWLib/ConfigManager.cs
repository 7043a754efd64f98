/*
 * Exposes config values through IConfigManager by forwarding each getter and setter to one private
 * ConfigData. ReadJsonConfig fills that store from a JSON resource. Call it before reading values,
 * or the getters return their defaults.
 */
using UnityEngine;


namespace QWLib
{
public class ConfigManager : ManagerBase<ConfigManager,IConfigManager>, IConfigManager
{
    /// <summary>
    /// Created with new here rather than taken from ConfigData.Instance.
    /// </summary>
    ConfigData _configData = new ConfigData();

    public void WriteConfig()
    {
        this._configData.WriteDebug("ConfigData");
    }

    /// <summary>
    /// 读取json配置表
    /// </summary>
    /// <returns></returns>
    public bool ReadJsonConfig()
    {
        // Typesdk clients skip loading and report success, and existing values stay in place
        // because Clear is not reached.
        if( ClientInfo.Instance.isTypesdk )
            return true;

        //清空所有配置表数据
        this._configData.Clear();

        ReadJsonConfig reader = new ReadJsonConfig();
        // The reader writes through ConfigManager.Instance.setValue, so its values reach this
        // store when this object is that instance. ReadConfigSucc runs only on success; on failure
        // the store stays empty after Clear.
        if( reader.readConfig( "Json/ClientConfig/tDictClientConfig" ) )
        {
            SdkManager.Instance.ReadConfigSucc();
            return true;
        }
        else
            return false;
    }

    public void clearValue(string key)
    {
        this._configData.ClearValue(key);
    }

    public string getString(string key, string defaultValue = "")
    {
        return this._configData.GetString(key, defaultValue);
    }

    public int getInt(string key, int defaultValue = 0)
    {
        return this._configData.GetInt(key, defaultValue);
    }

    public float getFloat(string key,float defaultValue)
    {
        return this._configData.GetFloat(key, defaultValue);
    }

    /// <summary>
    /// 获取Bool数据
    /// </summary>
    /// <param name="key"></param>
    /// <param name="defaultValue"></param>
    /// <returns></returns>
    public bool getBool(string key, bool defaultValue = false)
    {
        return this._configData.GetBool(key, defaultValue);
    }

    public object getValue(string key, object defaultValue)
    {
        return this._configData.GetValue(key, defaultValue);
    }

    public void setValue(string key, object strValue)
    {
        this._configData.SetValue(key, strValue);
    }
}
}
