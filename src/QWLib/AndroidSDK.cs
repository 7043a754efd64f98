/*
 * Connects the game to Java methods on the current Android activity, reached through UnityPlayer,
 * and passes "SdkManager" plus a reply method name so the native side can answer. Login and
 * ChangeUser both answer through LoginCallBack, which stores the account and marks the SDK as
 * logged in, and getAlnonix supplies the AlnonixAndroid component that handles purchases.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

namespace QWLib
{
public class AndroidSDK : SdkBase 
{
    public override void InitSdk()
    {
        base.InitSdk();

		Singleton<LogManager, ILogManager>.Instance.addEventWriter(new SdkLogWriter());

		string sdkData = this.GetAlnonixSdkData();
		using(var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
		    using(var activityObject = playerClass.GetStatic<AndroidJavaObject>("currentActivity")) {
		        // No reply method is named for InitSdk, and success is reported right after the
		        // call returns rather than on a native answer.
		        activityObject.Call("InitSdk", "SdkManager", string.Empty, sdkData);
		    }
		}
		MonoManagerBase<SdkManager, ISdkManager>.Instance.InitSdKSucc();
    }

    public override void ReadConfig()
    {
        base.InitSdk();

        base.gameObject.AddComponent<AndroidConfigLoader>();
    }
	
	public override bool HasChannelLogin(string loginChannel)
	{
		// Every channel name, including an empty one, is reported as supported.
		return true;
	}
	
	public override void Login(string loginChannel = "")
	{
		using(var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
		    using(var activityObject = playerClass.GetStatic<AndroidJavaObject>("currentActivity")) {
		        activityObject.Call("Login", "SdkManager", "LoginCallBack", "");// 登录方法
		    }
		}
	}
	
	public void LoginCallBack(string userId)
	{
		Debug.Log("Android SDK userId:" + userId);
		// The account and login flag are set before SdkManager.Login and the recvSDKLoginSucc
		// event run.
		MonoManagerBase<SdkManager, ISdkManager>.Instance.sdkAccount = userId;
        MonoManagerBase<SdkManager, ISdkManager>.Instance.isLoginSucc = true;
		
		MonoManagerBase<SdkManager, ISdkManager>.Instance.Login("");
        EventSystem.SendEvent(Event_Update.recvSDKLoginSucc);
	}

    public override void LoginOut()
    {
    }
	
	public override void ChangeUser()
	{
		// Cleared first, so the game counts as logged out until LoginCallBack sets it again.
		MonoManagerBase<SdkManager, ISdkManager>.Instance.isLoginSucc = false;
		using(var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
		    using(var activityObject = playerClass.GetStatic<AndroidJavaObject>("currentActivity")) {
		        activityObject.Call("ChangeUser", "SdkManager", "LoginCallBack", ""); 
		    }
		}
	}
	
    public override void ExitGame()
    {
		using(var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
		    using(var activityObject = playerClass.GetStatic<AndroidJavaObject>("currentActivity")) {
		        // Exit is called with no reply method, so nothing reports back here.
		        activityObject.Call("Exit");
		    }
		}
    }

    public override IAlnonix getAlnonix(int index = (int)TypeAlnonix.normal)
    {
        if(index == (int)TypeAlnonix.normal)
        {
            var alnonix = _gameObject.GetComponent<AlnonixAndroid>();
            if(alnonix != null)
            {
                // Any earlier AlnonixAndroid is released first so only one purchase component replies
                // to the callbacks.
                alnonix.Release();
            }

            return base.gameObject.AddComponent<AlnonixAndroid>();
        }

        // Any index other than normal gets no purchase component.
        return null;
    }
    
    /// <summary>
    /// 获取传给Android的SDK初始化json数据
    /// </summary>
    /// <returns></returns>
	public string GetAlnonixSdkData()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("APP_ID", string.Empty);
        return Json.Serialize(dic);
    }
}
}
