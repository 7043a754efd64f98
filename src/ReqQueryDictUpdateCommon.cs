/*
 * Builds the dict-update request from the client's version, channel and source, the current
 * language type and the configured "UIType" (1 when unset), and sends it to the update server.
 */
using QWLib;

public class ReqQueryDictUpdateCommon : ReqMsgBase
{
    public ReqQueryDictUpdateCommon()
    { }

    public void Request()
    {
        var proto = new FishStructs.protoQueryDictUpdateUiRequest();
        proto.version = Singleton<ClientInfo>.Instance.verCode;
        proto.language = (uint)MonoManagerBase<LanguageManager, ILanguageManager>.Instance.getCurLangType().type;
        proto.channel = Singleton<ClientInfo>.Instance.channel;
        proto.source = Singleton<ClientInfo>.Instance.source;
        proto.ui_type = (uint)ManagerBase<ConfigManager, IConfigManager>.Instance.getInt("UIType", 1);
        Send(proto, ServerType.UPDATE_SERVER);
    }

}
