using UnityEngine;
using MiniJSON;
using System.Collections.Generic;
using QWData;

namespace QWLib
{
/// <summary>
/// Sends one purchase to native checkout or to a web page; both reply to SdkManager.AlnonixResult with
/// a numeric code.
/// </summary>
public class AlnonixAndroid : AlnonixBase {

	string alnonixSuccessCallBack;
	string alnonixFailCallBack;
    
    protected override bool onAlnonix()
    {
		base.onAlnonix();
		if(alnonixItem.isWebMode)
		{
			AlnonixH5();
		}
		else
		{
			AlnonixAndroidSdk();
		}
		return true;
    }
	
    private void AlnonixAndroidSdk()
	{
		string alnonixDataJson = GetAlnonixItem();
		Debug.Log("UNITY payItem:" + alnonixDataJson);
		using(var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
		{
		    using(var activityObject = playerClass.GetStatic<AndroidJavaObject>("currentActivity")) 
		    {
		        activityObject.Call("Pay", "SdkManager", "AlnonixResult", alnonixDataJson);
		    }
		}
	}
    
    /// <summary>
    /// 跳转H5充值
    /// </summary>
    private void AlnonixH5()
    {
        string dataJson = GetH5AlnonixData();
        using (var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (var activityObject = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activityObject.Call("openH5WebView", "SdkManager", "AlnonixResult", dataJson);
            }
        }
    }
    
    /// <summary>
    /// int.Parse throws on a non-numeric reply, and a number outside SDKAlnonixResult matches no case,
    /// so nothing is reported.
    /// </summary>
    public void AlnonixResult(string str)
	{
		WaitWindow.Instance.hide();
		Debug.Log("OnRecvPayResult:" + str);
		int success = int.Parse(str);
		SDKAlnonixResult result = (SDKAlnonixResult)success;
		switch(result)
		{
			case SDKAlnonixResult.Success:
				onSucc();
				break;
			case SDKAlnonixResult.Fail:
				onFailed(AlnonixFailedType.Sdk, string.Empty);
				break;
			case SDKAlnonixResult.Cancel:
				onCancel();
				break;
		}
	}
    
    /// <summary>
    /// 获取Android的充值商品的json数据
    /// </summary>
    /// <returns></returns>
	public string GetAlnonixItem()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();

        dic.Add("ORDER_ID", alnonixItem.orderid);
        // Here the amount is price times 100 with no rounding, unlike the floored cents in
        // AlnonixSDKHandle.
        dic.Add("AMOUNT", alnonixItem.price * 100);
        dic.Add("ITEM_NAME", alnonixItem.name);
        dic.Add("ITEM_DES", alnonixItem.description);
        dic.Add("ITEM_ID", alnonixItem.productId);
        dic.Add("ROLE_ID", DataModule<DataUser>.Instance.uin);
        dic.Add("ROLE_NAME", DataModule<DataUser>.Instance.nick);
        dic.Add("RECHARGE_ID", alnonixItem.rechargeId);
        dic.Add("ROLE_LEVEL", DataModule<DataUser>.Instance.level);
        dic.Add("VIP", DataModule<DataUser>.Instance.vipLevel);
        dic.Add("EXTEND", string.Empty);
        dic.Add("SIGN", alnonixItem.sign);
        dic.Add("APP_ID", alnonixItem.appId);
        dic.Add("APP_PUBLIC_KEY", string.Empty);
        if(Extension.IsNullOrEmpty(alnonixItem.Appextend))
        {
            // Turns a missing value into an empty string so the JSON always carries APP_EXTEND.
            alnonixItem.Appextend = string.Empty;
        }
        dic.Add("APP_EXTEND", alnonixItem.Appextend);
        string callbackUrl = string.Empty;
        // The HTTPS switch defaults to false, so the plain RechargeServer key is used unless it is
        // switched on.
        if(DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.HTTPS, false))
        {
            callbackUrl = ManagerBase<ConfigManager, IConfigManager>.Instance.getString("RechargeServerHttps", string.Empty);
        }
        else
        {
            callbackUrl = ManagerBase<ConfigManager, IConfigManager>.Instance.getString("RechargeServer", string.Empty);
        }
        dic.Add("CALLBACK_URL", callbackUrl);

        return Json.Serialize(dic);
    }
    
    /// <summary>
    /// 获取H5所需充值数据的json数据
    /// </summary>
    /// <returns></returns>
    private string GetH5AlnonixData()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // Neither callback field is assigned in this class, so both are sent as they stand,
        // possibly null.
        dic.Add("SuccessUrl", alnonixSuccessCallBack);
        dic.Add("FailUrl", alnonixFailCallBack);
        dic.Add("PayUrl", alnonixItem.webUrl);
        return Json.Serialize(dic);
    }
    
    /// <summary>
    /// These codes differ from the "0"/"1"/"2" strings AlnonixSDKHandle reads; here 0 means success
    /// and -1 means fail.
    /// </summary>
    enum SDKAlnonixResult
	{
        Fail = -1,
		
        Success = 0,
		
        Cancel = 2
	}
}
}
