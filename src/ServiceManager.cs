/*
 * Opens customer service. When the SERVICE_ONLINE switch is on (default false), it shows a web
 * view whose URL carries player and client details; otherwise it opens the in-game ServiceWindow
 * and closes the current one.
 */
using UnityEngine;
using QWLib;
using Beebyte.Obfuscator;
using QWData;

public class ServiceManager : ManagerBase<ServiceManager, IServiceManager>, IServiceManager
{

	public ServiceManager()
        : base()
	{
		
	}

    public void OpenService()
    {
        if (DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.SERVICE_ONLINE,false))
        {
            MonoManagerBase<BrowersManager, IBrowersManager>.Instance.ShowServiceWebView(GetServiceOnlineUrl());
        }
        else
        {
            WindowManager.AddWindow<ServiceWindow>(CreateWinMode.CloseCurWin, true, true, null);
        }  
        
    }

    /// <summary>
    /// Builds the online-service URL from the ServiceOnline config value and adds the player's uin,
    /// nick, phone and vip level plus the device id, source, channel, version code and notch-screen
    /// state as query parameters.
    /// </summary>
    private string GetServiceOnlineUrl()
    {
        string url =  string.Empty;
        // A missing ServiceOnline key gives an empty base address.
        HttpGetMode mode = new HttpGetMode(ConfigManager.Instance.getString("ServiceOnline", string.Empty),string.Empty);
        mode.AddParam("uin", DataUser.Instance.uin.ToString(), true);
        mode.AddParam("nick", DataUser.Instance.nick, true);//玩家昵称
        mode.AddParam("phone",DataUser.Instance.mobile,true);//手机号
        mode.AddParam("deviceid", ClientInfo.Instance.deviceId, true);//设备定义符
        mode.AddParam("source", ClientInfo.Instance.source.ToString(), true);
        mode.AddParam("channel", ClientInfo.Instance.channel, true);//渠道
        mode.AddParam("version", ClientInfo.Instance.verCode.ToString(), true);//版本
        mode.AddParam("vip", DataUser.Instance.vipLevel.ToString(), true);
        // Notch-screen state is sent as the text "yes" or "no", not as a boolean.
        mode.AddParam("notchScreen",GlobalTool.IsNotchScreen() ? "yes" : "no",true);// ios奇葩刘海屏

        url = mode.GetUrl(false);

        return url;
    }
}
