/*
 * Reads two JSON strings from the current Android activity: one of client parameters and one of
 * device parameters. It keeps them as raw strings, and each getter reparses the stored string on
 * every call to look up one key. GetMiitInfo asks the activity to reply later to a named game
 * object method. GetClientDeviceInfo builds one device JSON from these parameters, Unity
 * SystemInfo and the oaid held in the shared ClientInfo singleton.
 */
using System;
using LitJson;
using UnityEngine;
using QWLib;

public class ClientAndroid : Singleton<ClientAndroid>
{
    private string ClientParam;
    private string ClientDeviceParam;

    /// <summary>
    /// Both strings are read only once, here, so the getters only ever see what the activity
    /// returned at this point.
    /// </summary>
    protected override void Init()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                ClientParam = jo.Call<string>("GetClientParam");
                ClientDeviceParam = jo.Call<string>("GetClientDeviceParam");
            }
        }
    }

    /// <summary>
    /// Returns false only when the Java call throws. True means the request was made; any reply
    /// arrives later through the object and method names passed in.
    /// </summary>
    public bool GetMiitInfo(string objName, string funcName)
    {
        bool bRet = true;
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("GetMiitInfo", new object[] { objName, funcName });
                }
            }
        }
        catch(Exception ex)
        {
            bRet = false;
            QWDebug.Error("GetMiitInfo exception:" + ex.Message);
        }
        return bRet;
    }


    /// <summary>
    /// When ToJsonData yields null, the result is an empty string rather than a lookup.
    /// </summary>
    public string GetClientParam(string key)
    {
        string value;
        var j = this.ClientParam.ToJsonData();
        if (j != null)
        {
            value = j.GetString(key);
        }
        else
        {
            value = string.Empty;
        }
        return value;
    }

    /// <summary>
    /// Same lookup as GetClientParam but typed as an integer, with 0 when the parse yields null.
    /// </summary>
    public int GetClientParamint(string key)
    {
        int value;
        var j = ClientParam.ToJsonData();
        if (j != null)
        {
            value = j.GetInt(key);
        }
        else
        {
            value = 0;
        }
        return value;
    }

    public string GetClientDeviceParam(string key)
    {
        string value;
        var j = ClientDeviceParam.ToJsonData();
        if (j != null)
        {
            value = j.GetString(key);
        }
        else
        {
            value = string.Empty;
        }
        return value;
    }

    /// <summary>
    /// Any exception is logged and leaves the result as the empty string, so callers get either the
    /// whole JSON or nothing.
    /// </summary>
    public string GetClientDeviceInfo()
    {
        var jSon = string.Empty;
        try
        {
            JsonData jDevice = new JsonData();
            jDevice["imei"] = GetClientDeviceParam("DeviceImei");
            jDevice["serial_number"] = string.Empty;
            jDevice["sim_serial"] = string.Empty;
            jDevice["imsi"] = GetClientDeviceParam("DeviceImsi");
            jDevice["phone"] = GetClientDeviceParam("DevicePhone");
            jDevice["os_ver"] = SystemInfo.operatingSystem;
            jDevice["net_type"] = GetClientDeviceParam("DeviceNetType");
            jDevice["net_type_name"] = GetClientDeviceParam("DeviceNetTypeName");
            jDevice["verCode"] = GetClientParam("Vercode");
            jDevice["ver_name"] = GetClientParam("VerName");
            jDevice["simulator"] = GetClientDeviceParam("DeviceHaveWlan0");
            jDevice["cpu_name"] = SystemInfo.processorType;
            // systemMemorySize is in megabytes. The long factors keep the byte count from
            // overflowing int: for example, 4096 MB becomes 4,294,967,296 bytes, past
            // int.MaxValue, before it is formatted as a readable size.
            jDevice["device_memory"] = Utility.GetBytesReadable(SystemInfo.systemMemorySize * 1024L * 1024L, "0.### ");

            jDevice["device_brand"] = GetClientDeviceParam("DeviceBrand");
            jDevice["device_model"] = GetClientDeviceParam("DeviceModel");
            jDevice["mac_addr"] = GetClientDeviceParam("DeviceMacAddr");
            jDevice["net_buss"] = GetClientDeviceParam("NetBuss");

            // Read from the shared ClientInfo, so this is only set if ClientManager stored an oaid
            // before calling this method.
            jDevice["oaid"] = Singleton<ClientInfo>.Instance.oaid;

            jSon = jDevice.ToJson();
        }
        catch (Exception ex)
        {
            QWDebug.Error("GetClientDeviceInfo exception:" + ex.Message);
        }
        return jSon;
    }
}
