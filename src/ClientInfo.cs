/*
 * Keeps client settings such as IP, channel, app name and version, device identifiers, and login
 * and SDK flags in one ConfigData store, held by a singleton. Each property is a typed view of one
 * string key in that store. Every getter passes a default to the store: 0 for numbers, an empty
 * string for text, and false for flags. The enableDebug and enableSRDebug setters also pass the
 * new value to LogManager and SRDebugManager, so setting those flags changes runtime behaviour,
 * not just the stored value. WriteDebug passes the store to ConfigData's own debug output under
 * the class name.
 */
using System.Runtime.CompilerServices;
using QWLib;


public class ClientInfo : Singleton<ClientInfo>, IClientInfo, IClientInfoWriter
{
    /// <summary>
    /// This is the only state in the class, and every property reads and writes it by a string key.
    /// The stored data depends on the key strings, not the property names, so renaming a property
    /// is harmless, but changing a key string loses access to values saved under the old key.
    /// </summary>
    ConfigData _data = new ConfigData();

    public uint uIp
    {
        // NoInlining stops the JIT from inlining this accessor, so each accessor stays a separate
        // call. Every accessor below is marked the same way.
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetUInt("uIp", 0U);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("uIp", value);
    }

    public string strIp
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetString("strIp", string.Empty);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("strIp", value);
    }

    public string channel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetString("channel", string.Empty);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("channel", value);
    }

    public string appName
    {
        // The stored key is "AppName", capitalised unlike the property name, so any other code
        // using this store directly must use that exact spelling.
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetString("AppName", string.Empty);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("AppName", value);
    }

    public uint verCode
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetUInt("verCode", 0U);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("verCode", value);
    }

    public string verName
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetString("verName", string.Empty);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("verName", value);
    }

    public uint source
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetUInt("source", 0U);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("source", value);
    }

    public string deviceId
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetString("deviceId", string.Empty);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("deviceId", value);
    }

    public string imei
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetString("imei", string.Empty);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("imei", value);
    }

    public string dataEyesId
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetString("dataEyesId", string.Empty);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("dataEyesId", value);
    }

    public string oaid
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetString("oaid", string.Empty);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("oaid", value);
    }

    public bool enableDebug
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetBool("enableDebug", false);

        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // The value is stored before LogManager.initDebug is called with it. Every assignment
            // calls initDebug, even when the value is unchanged.
            _data.SetValue("enableDebug", value);
            LogManager.initDebug(value);
        }
    }

    public bool enableSRDebug
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetBool("enableSRDebug", false);

        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // This follows the same store-then-notify order, through SRDebugManager.Instance.
            // Because the setter reads that instance on every assignment, setting this flag
            // depends on SRDebugManager being reachable.
            _data.SetValue("enableSRDebug", value);
            SRDebugManager.Instance.Enable(value);
        }
    }

    public bool isTypesdk
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetBool("isTypesdk", false);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("isTypesdk", value);
    }

    public bool isMobile
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetBool("isMobile", false);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("isMobile", value);
    }

    public int loginType
    {
        // The key is "LoginType" with a capital L, which differs from the property name.
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetInt("LoginType", 0);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("LoginType", value);
    }

    public bool isAlnonixLogin
    {
        // This property is stored under "isPayLogin", not under its own name, so any reader of
        // that key sees this flag.
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetBool("isPayLogin", false);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("isPayLogin", value);
    }

    public bool isExitForce
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetBool("isExitForce", false);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("isExitForce", value);
    }

    public bool isUseSdkAccount
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetBool("isUseSdkAccount", false);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("isUseSdkAccount", value);
    }

    public bool isGameOrder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetBool("isGameOrder", false);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("isGameOrder", value);
    }

    public int alnonixChannel
    {
        // This int is stored under "payChannel", and its default is 0 when the getter finds
        // nothing.
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetInt("payChannel", 0);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("payChannel", value);
    }

    public string alnonixChannelName
    {
        // This is kept under "payChannelName", apart from the numeric channel above. Nothing ties
        // the two values together, so a caller can set one without the other.
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetString("payChannelName", string.Empty);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("payChannelName", value);
    }

    public bool sdkCanChangeUser
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetBool("sdkCanChangeUser", false);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("sdkCanChangeUser", value);
    }

    public string cpId
    {
        // The key uses an underscore, "cp_id", unlike the camelCase property name.
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetString("cp_id", string.Empty);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("cp_id", value);
    }

    public int firstSdkAlnonixFrom
    {
        // This is stored under "firstSdkPayFrom". Its partner below uses "secondSdkPayFrom", so
        // the two are independent ints that each default to 0.
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetInt("firstSdkPayFrom", 0);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("firstSdkPayFrom", value);
    }

    public int secondSdkAlnonixFrom
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetInt("secondSdkPayFrom", 0);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("secondSdkPayFrom", value);
    }

    public string deviceInfo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetString("deviceInfo", string.Empty);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("deviceInfo", value);
    }

    public string idfa
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
 get => _data.GetString("idfa", string.Empty);
        [MethodImpl(MethodImplOptions.NoInlining)] set => _data.SetValue("idfa", value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void WriteDebug()
    {
        // Passing nameof(ClientInfo) gives the dump a label that follows the class if it is
        // renamed. The output itself comes from ConfigData.
        _data.WriteDebug(nameof(ClientInfo));
    }
}
