/*
 * Forwards events that carry data, as JSON, to a Java logging class through Unity's Android
 * bridge; events without data are dropped.
 */
using QWLib;
using UnityEngine;


/// <summary>
/// sdk 日志上传类
/// </summary>
public class SdkLogWriter : QWLib.IEventWriter {

		public void writeEvent (string typeName , string key = "" , EventData data = null) {
			string eventString;
			if(data == null)
				return;
			eventString = data.toJson ();

			AndroidJavaClass cla = null;
			try {
				cla = new AndroidJavaClass("com.qwbase.log.ThirdLogApi");
				using(AndroidJavaObject obj = cla.CallStatic<AndroidJavaObject>("GetInstance")){
					obj.Call("WriteEvent" , typeName , eventString);
				}
			} finally {
				if (cla != null) {
					cla.Dispose();
				}
			}
		}
}
