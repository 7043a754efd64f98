/*
 * Lets the player take a picture or pick one through methods on the Android activity, then uploads
 * it as a head image. The chosen source passes a cache folder to a Java method. A returned file
 * path is read with WWW in a coroutine and posted to a signed URL. On a good JSON reply, the url
 * is saved locally and submitted to the server. Each failed step shows a localized message; the
 * wait window opened before reading is hidden on a read failure and on every HTTP reply.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using Beebyte.Obfuscator;
using LitJson;
using QWData;
using QWLib;
using QWPacket;
using UnityEngine;
using ValbeRo;

[SkipRename]
public class UploadImageManager : MonoManagerBase<UploadImageManager, IUploadImageManager>, IUploadImageManager
{
	/// <summary>
	/// Values other than the two enum members do nothing.
	/// </summary>
	public void getImage(UploadImageManager.SourceType type)
	{
		if (type == UploadImageManager.SourceType.PhotosLibrary)
		{
			this.modePhotosLibrary();
		}
		else if (type == UploadImageManager.SourceType.Camera)
		{
			this.modeCamera();
		}
	}

	public void modeCamera()
	{
		// Calls GetImagePhone on the current Unity activity with the cache folder; both Java
		// handles are disposed after the call.
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				androidJavaObject.Call("GetImagePhone", new object[]
				{
					this.GetCachePath()
				});
			}
		}
	}

	public void modePhotosLibrary()
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				androidJavaObject.Call("GetImageAlbum", new object[]
				{
					this.GetCachePath()
				});
			}
		}
	}

	[SkipRename]
	private void onImageComplete(string path)
	{
		QWDebug.Debug("onImageComplete path:" + path);
		// A missing or empty path shows a message and stops before any wait window opens.
		if (path.IsNullOrEmpty() || !File.Exists(path))
		{
			MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10300003), null);
		}
		else
		{
			string fileName = Path.GetFileName(path);
			base.StartCoroutine(this.readFile(path, fileName));
		}
	}

	private IEnumerator readFile(string picPath, string name)
	{
		this.filePath = string.Format("file://{0}", picPath);
		WaitWindow.Instance.show(0f, false, null);
		WWW req = new WWW(this.filePath);
		yield return req;
		// Either an unfinished request or any error text counts as a read failure, which closes
		// the wait window.
		if (!req.isDone || !req.error.IsNullOrEmpty())
		{
			WaitWindow.Instance.hide();
			MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10300004), null);
		}
		else
		{
			this.upload(req.bytes, name);
		}
		yield break;
	}

	private void upload(byte[] bytes, string name)
	{
		string url = this.makeUrl(name);
		SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpPost(url, 30f, bytes, null, new onHttpCallback(this.onSendBack));
	}

	/// <summary>
	/// The MD5 sign covers filename, local time to the second and uin in that fixed order plus a
	/// key. The same three values are then added as query parameters, with the hash as sign.
	/// </summary>
	private string makeUrl(string name)
	{
		string md = name;
		uint uin = DataModule<DataUser>.Instance.uin;
		string uin2 = uin.ToString();
		DateTime now = DateTime.Now;
		string time = now.ToString("yyyyMMddHHmmss");
		QWDebug.Debug("filename=" + md + "&time=" + time + "&uin=" + uin2);
		string text = Utility.GetMD5(string.Concat(new string[]
		{
			"filename=",
			md,
			"&time=",
			time,
			"&uin=",
			uin2,
			"&key=YOUR_UPLOAD_SIGN_KEY"
		}));
		HttpGetMode httpGetMode = new HttpGetMode(ManagerBase<URLManager, IURLManager>.Instance.GetHeadImageUrl(), string.Empty);
		httpGetMode.AddParam("uin", uin2, true);
		httpGetMode.AddParam("filename", md, true);
		httpGetMode.AddParam("time", time, true);
		httpGetMode.AddParam("sign", text, true);
		return httpGetMode.GetUrl(false);
	}

	private void onSendBack(HttpResult ret, string result)
	{
		// The wait window is hidden first, whatever the outcome.
		WaitWindow.Instance.hide();
		QWDebug.Debug(string.Concat(new object[]
		{
			ret,
			" ",
			result
		}));
		if (ret != HttpResult.Succ)
		{
			MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10300005), null);
		}
		else
		{
			this.onSucc(result);
		}
	}

	private void onSucc(string result)
	{
		// The reply must carry code "0" and a non-empty url; if either check fails, the same
		// upload-failed message is shown.
		JsonData jsonData = result.ToJsonData();
		string @string = jsonData.GetString("code");
		string string2 = jsonData.GetString("url");
		if (!string.Equals(@string, "0"))
		{
			MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10300005), null);
			return;
		}
		if (string2.IsNullOrEmpty())
		{
			MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10300005), null);
			return;
		}
		// The url is saved to the account locally before a separate request submits it to the
		// server.
		IAccountManger instance = ManagerBase<AccountManger, IAccountManger>.Instance;
		instance.saveHeadImage(string2);
		ReqSubmitCustomPic reqSubmitCustomPic = new ReqSubmitCustomPic();
		reqSubmitCustomPic.Request(string2);
	}

	/// <summary>
	/// The path is built once under persistentDataPath and then cached, but the folder is created
	/// again on any call that finds it missing.
	/// </summary>
	private string GetCachePath()
	{
		if (string.IsNullOrEmpty(this.s_strCachePath))
		{
			this.s_strCachePath = string.Format("{0}/cache/", Application.persistentDataPath);
		}
		if (!Directory.Exists(this.s_strCachePath))
		{
			Directory.CreateDirectory(this.s_strCachePath);
		}
		QWDebug.Debug("GetCachePath path = " + this.s_strCachePath);
		return this.s_strCachePath;
	}

	public UploadImageManager()
	{
	}

	public override void Init()
	{
		base.Init();
	}

	public void begin(UploadImageManager.SourceType type)
	{
		this.getImage(type);
	}

	private string filePath;

	private string s_strCachePath;

	public enum SourceType
	{
		Camera,
		PhotosLibrary
	}
}
