/*
 * Holds the SDK login flag and account data, registers the SdkBase type to use, and receives the
 * config-read and init-finished notifications.
 */
using UnityEngine;

namespace QWLib
{
	public interface ISdkManager
	{
		bool isLoginSucc { get;set; }
		
		string sdkAccount { get;set; }
		
		string sdkExtend { get;set; }

		ISdk Sdk { get;}
		
		void RegisterSdk<T>() where T : SdkBase;

		void ReadConfigSucc();	//config读取完消息
		
		void InitSdKSucc();//初始化完毕
		
		bool Login(string loginChannel = "");//登录
	}
}
