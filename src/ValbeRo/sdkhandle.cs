/*
 * Copies platform settings supplied through the SDK layer into the client's runtime state.
 * SDKAttName names the keys those settings are stored under. ClientConfigHandle.doHandle fetches
 * the platform data once and writes identity, login and payment fields onto the client writer. It
 * stores server addresses and UI options in ConfigManager, then tells SdkManager that config
 * reading succeeded. That call comes last, after every value is stored.
 */
namespace ValbeRo
{
    using UnityEngine;
    using QWLib;
    /// <summary>
    /// Holds the key names used to look up platform data; the C_ entries carry server addresses and
    /// options. doHandle below looks these keys up by the same strings written as literals, not
    /// through the constants.
    /// </summary>
    public class SDKAttName : U3DTypeAttName
    {
        public const string SOURCE = "Source";
        public const string CHANNEL = "Channel";
        public const string IS_NOTCH_SCREEN = "IsNotchScreen";
        public const string IS_DEBUG = "debug";
        public const string LOGIN_TYPE = "LoginType";
        public const string IS_USE_SDK_ACCOUNT = "isUseSDKAccount";
        /// <summary>
        /// The stored key strings are firstSdkPayFrom and secondSdkPayFrom, which differ from the
        /// constant names. Of the two, only the first is read in doHandle.
        /// </summary>
        public const string FIRST_SDK_ALNONIX_FROM = "firstSdkPayFrom";
        public const string SECOND_SDK_ALNONIX_FROM = "secondSdkPayFrom";
        public const string UPDATE_SERVER = "C_UpdateServer";
        public const string UPDATE_SERVER_1 = "C_UpdateServer_1";
        public const string UPDATE_SERVER_PORTS = "C_UpdateServerPorts";
        public const string GAME_SERVER = "C_GameServer";
        public const string GAME_SERVER_1 = "C_GameServer_1";
        public const string GAME_SERVER_PORTS = "C_GameServerPorts";
        public const string RECHARGE_SERVER = "C_RechargeServer";
        public const string RECHARGE_SERVER_1 = "C_RechargeServer_1";
        public const string RECHARGE_SERVER_HTTPS = "C_RechargeServerHttps";
        public const string RECHARGE_SERVER_HTTPS_1 = "C_RechargeServerHttps_1";
        public const string MALL_SERVER = "C_MallServer";
        public const string MALL_SERVER_PORT = "C_MallServerPort";
        public const string COPY_RIGHT = "C_CopyRight";
        public const string DEFAULT_YUN_FLAG = "C_DefaultYunFlag";
        public const string DEFAULT_YUN_GROUP_NAME = "C_DefaultYunGroupName";
        public const string UPLOAD_HEAD_IMAGE = "C_UploadHeadImage";
        public const string UI_TYPE = "C_UIType";
        public const string SHARE_GAME_SERVER = "C_ShareGameServer";
        public const string SHARE_VIEW_SERVER = "C_ShareViewServer";
        public const string WECHAT_LOGIN_SERVER = "C_WeChatLoginServer";
        public const string IS_SHARE_PACKAGE = "C_IsSharePackage";
        public const string SERVICE_ONLINE = "C_ServiceOnline";
        public const string TRACK_EVENT_SERVER = "C_TrackEventServer";
        public const string PAY_CHANNEL_NAME = "C_PayChannelName";
        public const string PAYMENT_LIMIT = "C_PaymentLimit";
        public const string HALL_VERSION = "C_HallVersion";
    }
    public class ClientConfigHandle : SDKHandle
    {
        /// <summary>
        /// Init has nothing to set up; all the work happens in doHandle.
        /// </summary>
        protected override void Init()
        {
        }
        public override void doHandle()
        {
            // The writer is fetched once, and every client field below is set on it.
            IClientInfoWriter writer = MonoManagerBase<ClientManager, IClientManager>.Instance.clientWriter;
            U3DTypeBaseData platformData = U3DTypeSDK.Instance.GetPlatformData();
            // The comparison is exact and case-sensitive, so only the text true turns on both
            // debug switches; True or 1 leaves them off.
            bool flag = platformData.GetData("debug").Equals("true");
            writer.enableDebug = flag;
            writer.enableSRDebug = flag;
            // Source is read as an int and cast to uint, so a negative value wraps around, e.g. -1
            // becomes 4294967295.
            writer.source = ((uint) platformData.GetInt("Source"));
            writer.channel = platformData.GetData("Channel");
            // app_name, isGameOrder, cp_id and channel_id are read by literal keys that have no
            // constant in SDKAttName.
            writer.appName = platformData.GetData("app_name");
            writer.isGameOrder = platformData.GetData("isGameOrder").Equals("true");
            writer.loginType = platformData.GetInt("LoginType");
            writer.isUseSdkAccount = platformData.GetData("isUseSDKAccount").Equals("true");
            writer.firstSdkAlnonixFrom = platformData.GetInt("firstSdkPayFrom");
            writer.cpId = platformData.GetData("cp_id");
            writer.alnonixChannelName = platformData.GetData("C_PayChannelName");
            // Each ConfigManager entry is stored under the platform key with its C_ prefix
            // removed, e.g. C_GameServer becomes GameServer. IsNotchScreen keeps its name because
            // it has no prefix.
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("IsNotchScreen", platformData.GetData("IsNotchScreen"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("UpdateServer", platformData.GetData("C_UpdateServer"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("UpdateServer_1", platformData.GetData("C_UpdateServer_1"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("UpdateServerPorts", platformData.GetData("C_UpdateServerPorts"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("GameServer", platformData.GetData("C_GameServer"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("GameServer_1", platformData.GetData("C_GameServer_1"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("GameServerPorts", platformData.GetData("C_GameServerPorts"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("RechargeServer", platformData.GetData("C_RechargeServer"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("RechargeServer_1", platformData.GetData("C_RechargeServer_1"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("RechargeServerHttps", platformData.GetData("C_RechargeServerHttps"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("RechargeServerHttps_1", platformData.GetData("C_RechargeServerHttps_1"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("MallServer", platformData.GetData("C_MallServer"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("MallServerPort", platformData.GetData("C_MallServerPort"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("CopyRight", platformData.GetData("C_CopyRight"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("DefaultYunFlag", platformData.GetData("C_DefaultYunFlag"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("DefaultYunGroupName", platformData.GetData("C_DefaultYunGroupName"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("UploadHeadImage", platformData.GetData("C_UploadHeadImage"));
            // UIType is stored as an int rather than a string, so readers of this entry get a
            // number.
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("UIType", platformData.GetInt("C_UIType"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("ShareGameServer", platformData.GetData("C_ShareGameServer"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("ShareViewServer", platformData.GetData("C_ShareViewServer"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("WeChatLoginServer", platformData.GetData("C_WeChatLoginServer"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("IsSharePackage", platformData.GetData("C_IsSharePackage"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("ServiceOnline", platformData.GetData("C_ServiceOnline"));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("TrackEventServer", platformData.GetData("C_TrackEventServer"));
            // PaymentLimit is the only value read through GetBool, with true passed as its second
            // argument.
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("PaymentLimit", platformData.GetBool("C_PaymentLimit", true));
            ManagerBase<ConfigManager, IConfigManager>.Instance.setValue("HallVersion", platformData.GetData("C_HallVersion"));
            int result = 0;
            // channel_id is applied only when it parses as an integer, e.g. 12 sets alnonixChannel
            // to 12. Empty or non-numeric text leaves the writer's existing value unchanged.
            if (int.TryParse(platformData.GetData("channel_id"), out result))
            {
                writer.alnonixChannel = result;
            }
            // Completion is reported only after every value above has been written, so whatever
            // ReadConfigSucc triggers sees the full configuration.
            MonoManagerBase<SdkManager, ISdkManager>.Instance.ReadConfigSucc();
        }
    }
}
