/*
 * Shares an image downloaded from a configured URL, either through WeChat or by copying it to the
 * Android album and then launching another app. Both entry points called from JS first pass
 * CheckPhone, which opens a phone binding or verification flow and lets the share continue only
 * when IsVerifyPhone is already true. ShareFromJS validates the share type and stores it in
 * _shareType, which Share passes to WeChatManager once the download succeeds. OpenOtherAppFromJS
 * stores the app identifier and name in fields that DownloadAndOpenApp's callbacks read later. A
 * wait window is shown before each download and hidden in its callback on every outcome.
 */
using System;
using UnityEngine;
using QWLib;
using System.Collections.Generic;
using QWLib;
using System.IO;
using Beebyte.Obfuscator;
using QWData;
using LitJson;
using ValbeRo;

namespace QWLib
{
	public class ShareManager : MonoManagerBase<ShareManager, IShareManager>, IShareManager
	{
		/// <summary>
		/// Set in Init from the CDN cache path, so Init must run before either download flow; both
		/// flows write to this same file.
		/// </summary>
		private string _shareImgFilePath;
		/// <summary>
		/// Assigned in ShareFromJS and read later inside the download callback of Share.
		/// </summary>
		private int _shareType;
		private bool _bHasWeChatShareTask;
		/// <summary>
		/// Written by OpenOtherAppFromJS and read in DownloadAndOpenApp's callbacks, including the
		/// confirm button, so a newer call replaces the values a pending dialog will use.
		/// </summary>
		private string _identifier;
		private string _appName;

		public override void Init()
		{
			base.Init();
			_shareImgFilePath = PathTool.Combine(Singleton<LocalPath>.Instance.CacheCDNPath, "ShareImage.png");
		}

		public override void OnLogout()
		{
			base.OnLogout();
			_bHasWeChatShareTask = false;
		}

		/// <summary>
		/// CheckPhone returns this value as is; ShareCheckPhone resets it to false.
		/// </summary>
		public bool IsVerifyPhone { get; set; }

		public void ShareCheckPhone(string phone)
		{
			IsVerifyPhone = false;
			if (phone.IsNullOrEmpty())
			{
				return;
			}
		}

		public void ShareBindPhone(string code)
		{
		}

		public bool HasWeChatShareTask
		{
			get { return _bHasWeChatShareTask; }
		}

		public void CheckWeChatShareTask()
		{
		}
		public void CheckWeChatShareTaskV2()
		{
		}
        
        public void Share()
        {
			// 走CDN
            string url = GetShareImgUrlEx();
            
			// Any earlier image is removed before the download; a failed delete is only logged and
			// the download still proceeds.
			if(File.Exists(_shareImgFilePath))
			{
				try
				{
					File.Delete(_shareImgFilePath);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}

            WaitWindow.Instance.show(0f);
            CdnFileManager.Instance.DownBinaryFile(url, _shareImgFilePath, false, (ret, file) =>
            {
                // On success the stored _shareType and the local file path go to ShareInfo; on
                // failure a toast is shown. The wait window is hidden in both branches.
                if (ret == HttpResult.Succ)
                {
                    WeChatManager.Instance.ShareInfo(_shareType, _shareImgFilePath);
                    WaitWindow.Instance.hide();
                }
                else
                {
                    Debug.LogError ("download shareImg file err");
                    TipsManager.Instance.CreateToast (LanguageManager.getValueEx (3035));
                    WaitWindow.Instance.hide();
                }
            }, null);
        }

        // share types
        // 0 : WechatFriends
        // 1 : WechatTimeline
        public void ShareFromJS(JsonData jsonData)
        {
            // When the phone check fails, a dialog or window opens and nothing is queued, so
            // sharing needs a new call once the phone is verified.
            if(!CheckPhone())
            {
                return;
            }
            if(!WeChatManager.Instance.IsWeChatInstalled())
            {
                Debug.LogWarning("WeChat UnInstalled");
                TipsManager.Instance.CreateToast(LanguageManager.getValueEx(10500045));
                return;
            }
            // Only types 0 and 1 pass; for example shareType 2 is logged and toasted, though
            // _shareType keeps the value 2 because it is assigned before the check.
            List<int> shareTypes = new List<int> ();
            shareTypes.Add(0);
            shareTypes.Add(1);
            _shareType = jsonData.GetInt ("shareType");

			if (!shareTypes.Contains (_shareType)) 
			{
				UnityEngine.Debug.LogError ("Wrong ShareType");
				TipsManager.Instance.CreateToast(LanguageManager.getValueEx(3035));
				return;
			}
			// Accounts logged in through WeChat go straight to Share; any other account type, or
			// no current login, goes through ShareNoWeChatLogin.
			if (LoginManager.Instance.curSuccLoginAccount != null && LoginManager.Instance.curSuccLoginAccount.accountType == ACCOUNT_TYPE.WECHAT)
            {
                Share();
            }
            else
            {
                ShareNoWeChatLogin();
            }
        }

        public void RecordShareSucc()
        {
        }

        public void OpenOtherAppFromJS(string identifier, string appName)
        {
            Debug.Log("OpenOtherApp :" + identifier);
            // An empty identifier returns before the fields change, so the earlier identifier and
            // app name stay.
            if (identifier.IsNullOrEmpty())
            {
                return;
            }
            // Stored before the phone check, so they remain available when OnCheckPHAuthorization
            // later calls DownloadAndOpenApp.
            _identifier = identifier;
            _appName = appName;
            if(!CheckPhone())
            {
                return;
            }
            DownloadAndOpenApp();
        }

        private bool CheckPhone()
        {
            // With no mobile, OK opens BindPhoneWindow through Confirm; with a mobile that is not
            // verified, PhoneVerificationWindow opens. In both cases the result is whatever
            // IsVerifyPhone currently holds.
            if (QWData.DataModule<DataUser>.Instance.mobile.IsNullOrEmpty())
            {
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(2013), Confirm);
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(2012));
                MessageNotify.Instance.showNotify(180712001);
            }
            else
            {
				if (!IsVerifyPhone) {
					WindowManager.AddWindow<PhoneVerificationWindow>(CreateWinMode.CloseCurWin, true, true);
				}
            }
            return IsVerifyPhone;
        }

        private void Confirm()
        {
            WindowManager.AddWindow<BindPhoneWindow>(CreateWinMode.CloseCurWin, false, true);
        }

        private void ShareNoWeChatLogin()
        {
            // When CanWeChatShare is false, WeChatShare is called and no image is downloaded.
            if (WeChatManager.Instance.CanWeChatShare)
            {
                Share();
            }
            else
            {
                WeChatManager.Instance.WeChatShare();
            }
        }

        private string GetShareImgUrl()
        {
            string url = string.Empty;
            return url;
        }
		
		private string GetShareImgUrlEx()
		{
			// Falls back to string.Empty when the config key has no value.
			string url = ManagerBase<ConfigManager, IConfigManager>.Instance.getString(SystemConfigDefine.SHARE_VIEW_SERVER, string.Empty);
			return url;
		}

        // call android api
        private bool CopyImgToAlbum(string imgFile)
        {
            bool result = false;
            // Gets the current activity through UnityPlayer and calls the named Java method on it;
            // the using blocks dispose both JNI references.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    result = jo.Call<bool>("CopyImgToAlbum", imgFile);
                }
            }
            return result;
        }
        
        private int OpenOtherApp(string identifier)
        {
            int result = 0;
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // DownloadAndOpenApp treats a result of 1 as success and any other value as
                    // failure.
                    result = jo.Call<int>("OpenOtherApp", identifier);
                }
            }
            return result;
        }

        private void DownloadAndOpenApp()
        {
            WaitWindow.Instance.show(LanguageManager.getValueEx(10500046));
			string url = GetShareImgUrlEx();
            CdnFileManager.Instance.DownBinaryFile(url, _shareImgFilePath, false, (ret, file) =>
            {
                if (ret == HttpResult.Succ)
                {
                    // After a successful copy, the confirm button records the share and then opens
                    // the app; a non-1 result shows a toast naming _appName.
                    if(CopyImgToAlbum(_shareImgFilePath))
                    {
                        string message = string.Format(LanguageManager.getValueEx(10500047), _appName);
                        MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(10500048), () =>
                            {
                                RecordShareSucc();
                                int resultCode = OpenOtherApp(_identifier);
                                if(resultCode != 1)
                                {
                                    string tip = string.Format(LanguageManager.getValueEx(10500049), _appName);
                                    TipsManager.Instance.CreateToast(tip);
                                }
                            });
                        MessageNotify.Instance.showNotify(message);
                    }
                    else
                    {
                        UnityEngine.Debug.LogError ("OpenOtherAppFromJS err");
                        TipsManager.Instance.CreateToast(LanguageManager.getValueEx(3035));
                    }
                }
                else
                {
                    Debug.LogError ("OpenOtherAppFromJS err");
                    TipsManager.Instance.CreateToast (LanguageManager.getValueEx (3035));
                }
                // Runs after every branch, so the wait window shown at the start is always hidden.
                WaitWindow.Instance.hide();
            }, null);
        }
        
		/// <summary>
		/// "1" repeats the download and open flow with the stored identifier and app name, "-1"
		/// shows a toast, and any other value is only logged; a null type throws on Equals.
		/// </summary>
		[SkipRename]
        private void OnCheckPHAuthorization(string type)
        {
            Debug.Log("OnCheckPHAuthorization:"+type);
            if(type.Equals("1"))
            {
                DownloadAndOpenApp();
            }
            else if(type.Equals("-1"))
            {
                TipsManager.Instance.CreateToast(LanguageManager.getValueEx(3035));
            }
        }
    }
}
