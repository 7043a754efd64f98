/*
 * Reads an encrypted config file from the asset path when the component starts, decrypts it,
 * stores its values in the shared ConfigManager and copies a few of them onto the client info
 * writer. ReadData must run before ReadCientInfo, since the latter reads back what the former
 * stored.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using LitJson;
using QWLib;

public class AndroidConfigLoader : QWMonoBehaviour {
	void Awake() {
		
	}
	void Start () {
		StartCoroutine (Init());
	}
	
	System.Collections.IEnumerator Init () {
		string configFullPath = string.Format ("{0}{1}" , GlobalTool.GetAssetPath() , "c6er23bc121g7yuy554o0t");

		WWW www = new WWW (configFullPath);

		yield return www;

		if (www.isDone && string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text)) {
			ReadData(AndroidFileEncrypt.AESDecrypt(www.text));

			ReadCientInfo();
		}
		
		// Reached whether or not the file loaded, so the SDK manager is signalled either way,
		// possibly with default values only.
		MonoManagerBase<SdkManager , ISdkManager>.Instance.ReadConfigSucc();

		yield return new WaitForEndOfFrame();
	}

	bool ReadData(string fileText) {
		if(fileText.IsNullOrEmpty()) 
			return false;

		JsonData dataJson = JsonMapper.ToObject (fileText);

		foreach (string key in dataJson.Keys) {
			JsonData jsonArray = dataJson[key];
			int count = jsonArray.Count;
			// Only keys whose value is a one-element array are stored, e.g. "debug": [true]
			// becomes key "debug"; other entries are skipped.
			if(count == 1) {
				QWLib.ConfigManager.Instance.setValue(key , jsonArray[0].ToString());
				
				continue;
			}
		}
		dataJson.Clear();

		return true;
	}

	void ReadCientInfo() {
		IClientInfoWriter writer = ClientManager.Instance.clientWriter;
		
		IConfigManager config = ConfigManager.Instance;
		bool bIsDebug = config.getBool("debug" , false);

		writer.enableDebug = bIsDebug;
		writer.enableSRDebug = bIsDebug;

		writer.alnonixChannel = config.getInt ("channel_id" , 0);

		writer.cpId = config.getString ("cp_id" , string.Empty);

		writer.isGameOrder = config.getBool("isGameOrder" , false);
	}
}
