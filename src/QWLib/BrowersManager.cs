using UnityEngine;
using QWData;
using LitJson;
using Beebyte.Obfuscator;

namespace QWLib
{
    public class BrowersManager : MonoManagerBase<BrowersManager, IBrowersManager>, IBrowersManager
    {
        bool _userBrowers;

        public override void Init()
        {
            //依据开关选择浏览器模式.
            _userBrowers = DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.WEB_CLIENT, false);
            base.Init();
        }

        /// <summary>
        /// 统一打开方式
        /// </summary>
        /// <param name="strUrl"></param>
        public void showUrl(string strUrl)
        {
            if (_userBrowers)
            {
                showByBrowser(strUrl);
            }
            else
            {
                showWebView(strUrl);
            }
        }

        /// <summary>
        /// 采用外部浏览器
        /// </summary>
        /// <param name="strUrl"></param>
        public void showByBrowser(string strUrl)
        {
            QWDebug.Info(strUrl);
#if UNITY_EDITOR
#elif UNITY_ANDROID
            if (WaitWindow.Instance!=null)
                WaitWindow.Instance.hide();

            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj.Call("openBrowser", strUrl);
                }
            }
#elif UNITY_IPHONE
            Application.OpenURL(strUrl);
#endif
        }


        /// <summary>
        /// 采用内部浏览器webView 打开
        /// </summary>
        /// <param name="strUrl"></param>
        public void showWebView(string strUrl)
        {
#if UNITY_EDITOR
#elif UNITY_ANDROID
            if (string.IsNullOrEmpty(strUrl))
            {
                return;
            }
            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj.Call("openWebView", strUrl, gameObject.name);
                }
            }
#elif UNITY_IPHONE
            Application.OpenURL(strUrl);
#endif
        }


        public void ShowNormalWebView(string strUrl)
        {
#if UNITY_EDITOR
#elif UNITY_ANDROID
            QWDebug.Info(strUrl);

            if (WaitWindow.Instance != null)
                WaitWindow.Instance.hide();

            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj.Call("openNormalWebView", strUrl);
                }
            }
#elif UNITY_IPHONE
            Application.OpenURL(strUrl);
#endif
        }


        public void ShowServiceWebView(string strUrl)
        {
#if UNITY_EDITOR
#elif UNITY_ANDROID
            QWDebug.Info(strUrl);

            if (WaitWindow.Instance != null)
                WaitWindow.Instance.hide();

            using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj.Call("openServiceWebView", strUrl);
                }
            }
#elif UNITY_IPHONE
            Application.OpenURL(strUrl);
#endif
        }

        public void closeWebView(string strMsg)
        {
            if (strMsg == null)
                return;
            QWDebug.Info("closeWebView:" + strMsg);
        }

        [SkipRename]
        private void CallByJS(string strMsg)
        {
            Debug.Log("CallByJS:" + strMsg);
            AnalyticJsFunc(strMsg);
        }


        private void AnalyticJsFunc(string strMsg)
        {
            JsonData jsonMsg = strMsg.ToJsonData();
            string strAction = jsonMsg.GetString("action");
            JsonData jsHandStatus = jsonMsg.GetJsonData("params");
            int nStatus = jsHandStatus.GetInt("selType");
            switch (strAction)
            {
                case "share":
                    {
                        MonoManagerBase<ShareManager, IShareManager>.Instance.ShareFromJS(jsHandStatus);
                    }
                    break;
                case "openOtherApp":
                    {
                        string identifier = jsHandStatus.GetString("identifier");
                        string appName = jsHandStatus.GetString("appName");
                        if (jsHandStatus.Contains("shareType"))
                        {
                            //新增微信是否可用判断.
                            if(DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.WECHAT_PASSED, false))
                            {
                                MonoManagerBase<ShareManager, IShareManager>.Instance.ShareFromJS(jsHandStatus);
                            }
                            else
                            {
                                //无微信可用就调手机系统默认图片分享.
                                MonoManagerBase<ShareManager, IShareManager>.Instance.OpenOtherAppFromJS(identifier, appName);
                            }
                        }
                        else
                        {
                            MonoManagerBase<ShareManager, IShareManager>.Instance.OpenOtherAppFromJS(identifier, appName);
                        }
                    }
                    break;
                case "showNovicePackage":
                    {
                        WindowManager.AddWindow<FirstRechargeWindow>(CreateWinMode.CloseCurWin, true, true);
                    }
                    break;

                case "showDailyPackage":
                    {
                        WindowManager.AddWindow<DailyPackageWindow>(CreateWinMode.CloseCurWin, true, true);
                    }
                    break;

                case "showMall":
                    {
                        WindowManager.AddWindow<MarketWindow>(CreateWinMode.CloseCurWin, true, true);
                    }
                    break;

                case "showTorpedo":
                    {
                        WindowManager.AddWindow<TorpedoWindow>(CreateWinMode.CloseCurWin, true, true, nStatus);
                    }
                    break;
                case "fish":
                    {
                        MonoManagerBase<JoinGameManager, IJoinGameManager>.Instance.fastJoinGame();
                    }
                    break;
                case "showWeb":
                    {
                        string url = jsHandStatus.GetString("url");

                        if (nStatus == 1)
                        {
                            showWebView(url);
                        }
                        else if (nStatus == 2)
                        {
                            showByBrowser(url);
                        }
                    }
                    break;
                case "showMysteryShop":
                    {
                        WindowManager.AddWindow<MarketWindow>(CreateWinMode.CloseCurWin, true, true,2);
                    }
                    break;
                case "showAccount":
                    {
                        WindowManager.AddWindow<UserInfoWindow>(CreateWinMode.CloseCurWin, true, true, nStatus);
                    }
                    break;
                case "showBindPhone":
                    {
                        WindowManager.AddWindow<BindPhoneWindow>(CreateWinMode.CloseCurWin, false, true);
                    }
                    break;
            }
        }
    }
}
