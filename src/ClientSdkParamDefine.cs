/// <summary>
/// String constants used as key names for device details, app and channel info, the login type,
/// account use and success, fail and pay URLs. Most values repeat the constant's name in CamelCase,
/// but some do not: FIRST_SDK_TUZIFROM is "PayFrom", AlnonixUrl is "PayUrl" and DEVICE_NET_BUSS is
/// "NetBuss". Use the value, not the constant name, when matching these keys against stored data.
/// </summary>
public class ClientSdkParamDefine
{
	public const string DEVICE_ID = "DeviceId";
	public const string DEVICE_BRAND = "DeviceBrand";
	public const string DEVICE_MODEL = "DeviceModel";
	public const string DEVICE_MEMORY = "DeviceMemory";
	public const string DEVICE_NET_BUSS = "NetBuss";
	public const string DEVICE_IMSI = "DeviceImsi";
	public const string DEVICE_IMEI = "DeviceImei";
	public const string DEVICE_NET_TYPE = "DeviceNetType";
	public const string DEVICE_NET_TYPE_NAME = "DeviceNetTypeName";
	public const string DEVICE_PHONE = "DevicePhone";
	public const string DEVICE_HAVE_WLAN0 = "DeviceHaveWlan0";
	public const string DEVICE_MAC_ADDR = "DeviceMacAddr";

	public const string APPNAME = "AppName";
	public const string VERCODE = "Vercode";
	public const string VERNAME = "VerName";
	public const string SOURCE = "Source";
	public const string CHANNEL = "Channel";

	public const string TYPE_FLAG = "TypeFlag";
	public const string FIRST_SDK_TUZIFROM = "PayFrom";

	public const string LoginType = "LoginType";
	public const string USE_SDK_ACCOUNT = "UseAccount";

	public const string SuccessUrl = "SuccessUrl";
	public const string FailUrl = "FailUrl";
	public const string AlnonixUrl = "PayUrl";
}
