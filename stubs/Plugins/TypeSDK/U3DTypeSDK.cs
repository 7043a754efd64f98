// Stand-in for TypeSDK's Unity layer (the channel-SDK aggregator: U3DTypeSDK, U3DTypeBaseData,
// U3DTypeEvent, U3DTypeAttName, SDKLoggerManager). Compiled with the game's code (Assembly-CSharp),
// since TypeEventType and U3DTypeEventDelegate are there, in src/Common.cs. The game names these
// types with and without `using typeSDK`, so they are declared in the global namespace and the
// namespace typeSDK exists for the using lines. A plain stand-in, since sign-in and payment SDKs
// are not rebuilt: init finishes, login hands back the local user of the host settings
// (HostBridge.AndroidHost), pay answers not paid; replies arrive on the next frame.
using System.Collections.Generic;
using HostBridge;
using UnityEngine;

namespace typeSDK
{
}

public class U3DTypeAttName
{
    public const string USER_ID = "user_id";
    public const string USER_TOKEN = "user_token";
    public const string PAY_RESULT = "pay_result";
    public const string PAY_RESULT_REASON = "pay_result_reason";
}

public class U3DTypeBaseData
{
    readonly Dictionary<string, string> _data = new Dictionary<string, string>();

    public void SetData(string key, string value)
    {
        _data[key] = value ?? string.Empty;
    }

    public void SetData(string key, int value)
    {
        _data[key] = value.ToString();
    }

    /// <summary>The value, or an empty string when the key is absent.</summary>
    public string GetData(string key)
    {
        string value;
        return _data.TryGetValue(key, out value) ? value : string.Empty;
    }

    public int GetInt(string key)
    {
        int value;
        int.TryParse(GetData(key), out value);
        return value;
    }

    public bool GetBool(string key, bool defaultValue = false)
    {
        string value = GetData(key);
        if (value == "true" || value == "1")
            return true;
        if (value == "false" || value == "0")
            return false;
        return defaultValue;
    }

    public override string ToString()
    {
        return MiniJSON.Json.Serialize(_data);
    }
}

public class U3DTypeEvent
{
    public TypeEventType evtType;
    public U3DTypeBaseData evtData;

    public U3DTypeEvent(TypeEventType evtType, U3DTypeBaseData evtData)
    {
        this.evtType = evtType;
        this.evtData = evtData ?? new U3DTypeBaseData();
    }
}

public class U3DTypeSDK
{
    static U3DTypeSDK _instance;
    readonly Dictionary<TypeEventType, U3DTypeEventDelegate> _delegates = new Dictionary<TypeEventType, U3DTypeEventDelegate>();

    public static U3DTypeSDK Instance
    {
        get { return _instance ?? (_instance = new U3DTypeSDK()); }
    }

    public void AddEventDelegate(TypeEventType type, U3DTypeEventDelegate callback)
    {
        U3DTypeEventDelegate existing;
        _delegates.TryGetValue(type, out existing);
        _delegates[type] = existing + callback;
    }

    public void RemoveEventDelegate(TypeEventType type)
    {
        _delegates.Remove(type);
    }

    public void InitSDK()
    {
        Send(TypeEventType.EVENT_INIT_FINISH, new U3DTypeBaseData());
    }

    public void Login(U3DTypeBaseData data)
    {
        var user = new U3DTypeBaseData();
        user.SetData(U3DTypeAttName.USER_ID, AndroidHost.Get("login_user_id"));
        user.SetData(U3DTypeAttName.USER_TOKEN, AndroidHost.Get("login_user_token"));
        Send(TypeEventType.EVENT_LOGIN_SUCCESS, user);
    }

    public void Logout()
    {
        var data = new U3DTypeBaseData();
        data.SetData("isNeedLoginNow", "false");
        Send(TypeEventType.EVENT_LOGOUT, data);
    }

    public void updateRoleDate(U3DTypeBaseData data)
    {
        Debug.Log("TypeSDK: role " + data);
    }

    /// <summary>Pay: no payment host here, so the answer is the not-paid result of the settings.</summary>
    public void AlnonixItem(U3DTypeBaseData data)
    {
        var result = new U3DTypeBaseData();
        result.SetData(U3DTypeAttName.PAY_RESULT, AndroidHost.Get("typesdk_pay_result"));
        result.SetData(U3DTypeAttName.PAY_RESULT_REASON, "not paid");
        Send(TypeEventType.EVENT_ALNONIX_RESULT, result);
    }

    public bool hasChannelLogin(U3DTypeBaseData data)
    {
        return true;
    }

    public bool hasChannelExitGame()
    {
        return false;
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    /// <summary>The channel's settings: the TypeSdkPlatform section of the host settings.</summary>
    public U3DTypeBaseData GetPlatformData()
    {
        var data = new U3DTypeBaseData();
        foreach (var key in AndroidHost.SectionKeys("TypeSdkPlatform"))
            data.SetData(key, AndroidHost.Get("TypeSdkPlatform." + key));
        return data;
    }

    void Send(TypeEventType type, U3DTypeBaseData data)
    {
        AndroidHost.Post(() =>
        {
            U3DTypeEventDelegate callback;
            if (_delegates.TryGetValue(type, out callback) && callback != null)
                callback(new U3DTypeEvent(type, data));
        });
    }
}

/// <summary>The SDK's log upload: no host to upload to, so events are logged.</summary>
public class SDKLoggerManager
{
    static SDKLoggerManager _instance;

    public static SDKLoggerManager Instance
    {
        get { return _instance ?? (_instance = new SDKLoggerManager()); }
    }

    public void sendLogger(string typeName, string key, U3DTypeBaseData data)
    {
        Debug.Log("SDKLogger: " + typeName + " " + key + (data != null ? " " + data : string.Empty));
    }
}
