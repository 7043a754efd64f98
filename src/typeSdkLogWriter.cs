using QWLib;
using UnityEngine;
using typeSDK;

/// <summary>
/// sdk 日志上传类
/// </summary>
public class typeSdkLogWriter : QWLib.IEventWriter {
	/// <summary>
	/// Private overload used when there is no data. It sends a null payload.
	/// </summary>
	private void writeEvent (string typeName , string key = ""){
		SDKLoggerManager.Instance.sendLogger (typeName, key, null);
	}

	/// <summary>
	/// Writes the event.
	/// </summary>
	/// <param name="typeName">Type name.</param>
	/// <param name="key">Key.</param>
	/// <param name="data">Data.</param>
	public void writeEvent(string typeName , string key = "" , EventData data = null) { 
		if (data != null) {
			U3DTypeBaseData u3dData = new U3DTypeBaseData();

			// Every value is sent in its ToString form, because SetData takes strings.
			foreach (var kv in data.data)
			{
				u3dData.SetData(kv.Key , kv.Value.ToString());
			}

			SDKLoggerManager.Instance.sendLogger (typeName, key, u3dData);
		} else {
			writeEvent(typeName , key);
		}
	}
}
