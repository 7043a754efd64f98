/*
 * Drives WeChat login and sharing on Android. It calls a Java WeChat SDK singleton to authorize,
 * sends the returned code and later the openId to the configured login server over HTTP GET, and
 * then logs in or shares with the resulting profile. An openId is cached in settings under a "WX_"
 * key, so a later login or share can skip authorization and go straight to the profile lookup. The
 * handlers OnWeChatAuthSucc, OnWeChatAuthFail and OnSendMessageToWX take string results and share
 * one 500 ms gate. _bAuth stops a re-authorize reply from looping, and _bCheck limits the
 * hall-entry share checks to once per login.
 */
using UnityEngine;
using System;
using LitJson;
using QWData;
using ValbeRo;

namespace QWLib {
    public class WeChatManager : MonoManagerBase<WeChatManager, IWeChatManager>, IWeChatManager {

        /// <summary>
        /// Set when WeChatAuth starts an authorization and cleared when a profile lookup settles.
        /// While it is set, a status-1 (re-authorize) reply is treated as a failure instead of
        /// starting another authorization, which prevents an endless auth loop.
        /// </summary>
        private bool _bAuth;
        /// <summary>
        /// Ensures the hall-entry share checks run once per login; OnLogout resets it.
        /// </summary>
        private bool _bCheck;
        /// <summary>
        /// Profile from the last successful lookup. Its HasData drives CanWeChatShare, and it is
        /// cleared on Init and on logout.
        /// </summary>
        private WeChatInfo _weChatInfo = new WeChatInfo();

        /// <summary>
        /// Starts with an empty profile, so CanWeChatShare is false until a lookup succeeds.
        /// </summary>
        public override void Init() {
            base.Init();
            _weChatInfo.ClearInfo();
        }

        /// <summary>
        /// Logout clears the profile and rearms the once-per-login hall checks; _bAuth and the
        /// callback gate are left as they are.
        /// </summary>
        public override void OnLogout() {
            base.OnLogout();
            _bCheck = false;
            _weChatInfo.ClearInfo();
        }

        #region WeChatInfo
        /// <summary>
        /// Sharing is possible only after a lookup has filled _weChatInfo through InitWeChatInfo.
        /// </summary>
        public bool CanWeChatShare { get { return _weChatInfo.HasData; } }
        public WeChatInfo WeChatInfo { get { return _weChatInfo; } }
        #endregion

        #region WeChatSDK
        public bool IsWeChatInstalled() {
            // Android only: goes through the Java SDK's static GetInstance, and the using blocks
            // release both Java references once the bool is read.
            using (var cls = new AndroidJavaClass("com.qualero.wechat.wechatsdk.WeChatSDK")) {
                bool uninst = false;
                using (var obj = cls.CallStatic<AndroidJavaObject>("GetInstance")) {
                    uninst = obj.Call<bool>("IsWXAppInstalled");
                }
                return uninst;
            }
        }

        public void WeChatLogin() {
            WeChatAuth("login");
        }

        /// <summary>
        /// Tries an openId cached under this union id first. With none cached, it falls back to
        /// full authorization, which reaches WeChatLoginByOpenId through OnWeChatAuthSucc.
        /// </summary>
        public void WeChatLoginByUnionId(string unionId) {
            string openId = GetWeChatOpenId(unionId);
            if (openId.IsNullOrEmpty()) {
                WeChatAuth("login");
                return;
            }

            WeChatLoginByOpenId(openId);
        }

        private void WeChatLoginByOpenId(string openId) {
            WaitWindow.Instance.show();
            // Callback cases: needReAuth with no authorization in progress restarts auth.
            // Otherwise the flag is cleared, and a non-null info logs in with the union id as the
            // account, while a null info shows an error toast.
            GetWeChatInfoByOpenId(openId, (WeChatInfo info, bool needReAuth) =>  {
                WaitWindow.Instance.hide();
                if (needReAuth && !_bAuth) {
                    WeChatAuth("login");
                }
                else {
                    _bAuth = false;
                    if (info != null) {
                        // Caching the openId under the union id lets the next WeChatLoginByUnionId
                        // skip authorization.
                        SaveWeChatOpenId(info.OpenId, info.UnionId);
                        _weChatInfo.InitWeChatInfo(info);
                        var account = new LoginAccount();
                        account.account = info.UnionId;
                        account.accountType = ACCOUNT_TYPE.WECHAT;
                        ManagerBase<LoginManager, ILoginManager>.Instance.login(account);
                    }
                    else {
                        Debug.LogError("WeChat Login err");
                        ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(1040));
                    }
                }

            });
        }

        /// <summary>
        /// Asks the login server for the profile of an openId. HTTP success with status 0 and both
        /// ids present gives (info, false), and status 1 gives (null, true), meaning re-authorize.
        /// Status 0 with a missing id, any other status, an empty body or an HTTP failure gives
        /// (null, false).
        /// </summary>
        private void GetWeChatInfoByOpenId(string openId, OnGetWeChatInfor callBack) {
            var httpGetMode = new HttpGetMode(ManagerBase<ConfigManager, IConfigManager>.Instance.getString(SystemConfigDefine.WECHAT_LOGIN_SERVER, string.Empty), string.Empty);
            httpGetMode.AddCommonParam();
            httpGetMode.AddParam("openId", openId);
            httpGetMode.AddParam("timeSpan", Utility.DateTimeTool.TimeSpan().ToString());
            WaitWindow.Instance.show();
            var url = httpGetMode.GetUrl();
            SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(url, 10f, (ret, returnMsg) =>  {
                WaitWindow.Instance.hide();
                if (ret == HttpResult.Succ && !returnMsg.IsNullOrEmpty()) {
                    var data = returnMsg.ToJsonData();
                    var status = data.GetInt("status");
                    if (status == 0) {
                        var datas = data.GetJsonData("data");
                        WeChatInfo info = new WeChatInfo();
                        info.OpenId = datas.GetString("openid");
                        info.UnionId = datas.GetString("unionid");
                        info.NickName = datas.GetString("nickname");
                        info.HeadImgUrl = datas.GetString("headimgurl");
                        if (!Extension.IsNullOrEmpty(info.OpenId) && !Extension.IsNullOrEmpty(info.UnionId)) {
                            if (callBack != null) {
                                callBack.Invoke(info, false);
                            }
                        }
                        else {
                            if (callBack != null) {
                                callBack.Invoke(null, false);
                            }
                        }
                    }
                    else if (status == 1) {
                        if (callBack != null) {
                            callBack.Invoke(null, true);
                        }
                    }
                    else {
                        if (callBack != null) {
                            callBack.Invoke(null, false);
                        }
                    }
                }
                else {
                    if (callBack != null) {
                        callBack.Invoke(null, false);
                    }
                }
            });
        }

        public void WeChatShare() {
            // An empty union id makes GetWeChatOpenId look under the user's uin, and only for a
            // non-WeChat account. For a WeChat account it returns empty, so sharing then always
            // goes through authorization.
            string openId = GetWeChatOpenId(string.Empty);
            if (openId.IsNullOrEmpty()) {
                WeChatAuth("share");
                return;
            }

            WeChatShareByOpenId(openId);
        }

        private void WeChatShareByOpenId(string openId) {
            WaitWindow.Instance.show();
            GetWeChatInfoByOpenId(openId, (WeChatInfo info, bool needReAuth) => {
                WaitWindow.Instance.hide();
                if (needReAuth && !_bAuth) {
                    WeChatAuth("share");
                }
                else {
                    _bAuth = false;
                    if (info != null) {
                        // An empty union id stores the openId under the uin key, for non-WeChat
                        // accounts only; this is the same key WeChatShare reads.
                        SaveWeChatOpenId(info.OpenId, string.Empty);
                        _weChatInfo.InitWeChatInfo(info);
                        MonoManagerBase<ShareManager, IShareManager>.Instance.Share();
                    }
                    else {
                        Debug.LogError("WeChat Login err");
                        ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(180702008));
                    }
                }
            });
        }

        public void ShareInfo(int shareType, string imgFilePath) {
            // A missing file stops the share with a toast before anything reaches the SDK.
            if (!System.IO.File.Exists(imgFilePath)) {
                Debug.LogError(string.Format("file not exits file:{0}", imgFilePath));
                ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(2131));
                return;
            }
            using (var cls = new AndroidJavaClass("com.qualero.wechat.wechatsdk.WeChatSDK")) {
                using (var obj = cls.CallStatic<AndroidJavaObject>("GetInstance")) {
                    obj.Call("ShareImage", this.gameObject.name, shareType, imgFilePath);
                }
            }
        }
        #endregion

        #region 微信账号信息保存
        /// <summary>
        /// With a union id the key is "WX_" plus the union id, so union id "abc" gives "WX_abc".
        /// Without one the key is "WX_" plus DataUser.Instance.uin, written only when a logged-in
        /// account exists and is not a WeChat account; otherwise nothing is saved.
        /// </summary>
        private void SaveWeChatOpenId(string openId, string unionId) {
            if (!unionId.IsNullOrEmpty()) {
                Utility.SettingTool.Save(string.Format("WX_{0}", unionId), openId);
                return;
            }

            if (ManagerBase<LoginManager, ILoginManager>.Instance.curSuccLoginAccount != null && ManagerBase<LoginManager, ILoginManager>.Instance.curSuccLoginAccount.accountType != ACCOUNT_TYPE.WECHAT)
                Utility.SettingTool.Save(string.Format("WX_{0}", DataUser.Instance.uin), openId);
        }

        /// <summary>
        /// Reads back the same keys SaveWeChatOpenId writes, and returns empty when no key applies
        /// or nothing is stored.
        /// </summary>
        private string GetWeChatOpenId(string unionId) {
            if (!unionId.IsNullOrEmpty())
                return Utility.SettingTool.ReadString(string.Format("WX_{0}", unionId), string.Empty);

            if (ManagerBase<LoginManager, ILoginManager>.Instance.curSuccLoginAccount != null && ManagerBase<LoginManager, ILoginManager>.Instance.curSuccLoginAccount.accountType != ACCOUNT_TYPE.WECHAT)
                return Utility.SettingTool.ReadString(string.Format("WX_{0}", DataUser.Instance.uin), string.Empty);

            return string.Empty;
        }
        #endregion

        #region WeChat callBack
        /// <summary>
        /// Starts authorization for the action "login" or "share" and passes that string to the
        /// SDK. OnWeChatAuthSucc compares the Action field it receives against these same two
        /// strings.
        /// </summary>
        private void WeChatAuth(string action) {
            WaitWindow.Instance.hide();
            if (!IsWeChatInstalled()) {
                Debug.LogWarning("WeChat UnInstalled");
                ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(180702001));
            }

            // Set before the SDK call so the lookup that follows this authorization will not
            // trigger a second one.
            _bAuth = true;
            using (var cls = new AndroidJavaClass("com.qualero.wechat.wechatsdk.WeChatSDK")) {
                using (var obj = cls.CallStatic<AndroidJavaObject>("GetInstance")) {
                    obj.Call("WeChatAuth", this.gameObject.name, action);
                }
            }
        }

        /// <summary>
        /// Expects a JSON string with Code and Action fields, and a missing Code counts as failure.
        /// The code is exchanged with the login server for an openId, taken from the response's
        /// data field, which then feeds the login or share lookup chosen by Action.
        /// </summary>
        [Beebyte.Obfuscator.SkipRename]
        void OnWeChatAuthSucc(string msg) {
            Debug.Log("OnWeChatAuthSucc");
            // Calls within 500 ms of the last accepted callback are dropped.
            if (!CheckTimeSpan()) {
                return;
            }
            var data = msg.ToJsonData();
            string code = data.GetString("Code");
            if (code.IsNullOrEmpty()) {
                OnWeChatAuthFail("Failed");
                return;
            }
            // Action is read before the request so the HTTP callback knows which lookup to run; an
            // Action other than login or share runs neither.
            bool isLogin = data.GetString("Action").Equals("login");
            bool isShare = data.GetString("Action").Equals("share");
            var httpGetMode = new HttpGetMode(ManagerBase<ConfigManager, IConfigManager>.Instance.getString(SystemConfigDefine.WECHAT_LOGIN_SERVER, string.Empty), string.Empty);
            httpGetMode.AddCommonParam();
            httpGetMode.AddParam("code", code);
            httpGetMode.AddParam("timeSpan", Utility.DateTimeTool.TimeSpan().ToString());
            WaitWindow.Instance.show();
            var url = httpGetMode.GetUrl();
            SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(url, 10f, (ret, returnMsg) =>  {
                if (ret == HttpResult.Succ && !returnMsg.IsNullOrEmpty()) {
                    var data2 = returnMsg.ToJsonData();
                    var openId = data2.GetString("data");
                    // A non-empty openId and status 0 are both required; anything else reports
                    // "Failed".
                    if (!openId.IsNullOrEmpty() && data2.GetInt("status") == 0) {
                        if (isLogin)
                            WeChatLoginByOpenId(openId);
                        else if (isShare)
                            WeChatShareByOpenId(openId);
                    }
                    else {
                        // The wait window is hidden here because the lookup methods, which hide it
                        // on the success path, are not reached.
                        WaitWindow.Instance.hide();
                        OnWeChatAuthFail("Failed");
                    }
                }
                else {
                    WaitWindow.Instance.hide();
                    OnWeChatAuthFail("Failed");
                }
            });
        }

        /// <summary>
        /// Maps the four known reasons UnInstalled, Denied, Cancel and Failed to toasts; any other
        /// string is only logged.
        /// </summary>
        [Beebyte.Obfuscator.SkipRename]
        void OnWeChatAuthFail(string str) {
            Debug.Log("OnWeChatAuthFail " + str);
            if (!CheckTimeSpan()) {
                return;
            }

            if ("UnInstalled".Equals(str)) {
                ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(180702001));
            }
            else if ("Denied".Equals(str)) {
                ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(180702002));
            }
            else if ("Cancel".Equals(str)) {
                ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(180702003));
            }
            else if ("Failed".Equals(str)) {
                ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(180702004));
            }
        }

        /// <summary>
        /// Only the two listed result strings act. The first records a share success with
        /// ShareManager, and the second shows the not-installed toast; others are only logged.
        /// </summary>
        [Beebyte.Obfuscator.SkipRename]
        void OnSendMessageToWX(string str) {
            Debug.Log("OnSendMessageToWX " + str);
            if (!CheckTimeSpan()) {
                return;
            }
            if ("Succes".Equals(str)) {
                MonoManagerBase<ShareManager, IShareManager>.Instance.RecordShareSucc();
            }
            else if ("UnInstalled".Equals(str)) {
                ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(180702001));
            }
        }

        /// <summary>
        /// Time of the last accepted callback. It starts at DateTime's default value, so the first
        /// call always passes.
        /// </summary>
        private System.DateTime time;
        /// <summary>
        /// Shared gate for the three callbacks: it accepts a call more than 500 ms after the last
        /// accepted one and restamps time only on acceptance. For example, after an accepted call
        /// at 0 ms, a call at 300 ms is rejected and leaves time unchanged, so one at 600 ms is
        /// accepted.
        /// </summary>
        private bool CheckTimeSpan() {
            var ts = DateTime.Now - time;
            Debug.Log(string.Format("CheckTimeSpan {0}", ts.TotalMilliseconds));
            if (ts.TotalMilliseconds > 500) {
                time = DateTime.Now;
                return true;
            }
            return false;
        }
        #endregion

        #region scene resume
        /// <summary>
        /// Runs the phone and share-task checks only on the first hall entry after a login; Init
        /// does not reset _bCheck.
        /// </summary>
        public override void OnEnterHall() {
            base.OnEnterHall();
            if (!_bCheck) {
                _bCheck = true;
                MonoManagerBase<ShareManager, IShareManager>.Instance.ShareCheckPhone(DataUser.Instance.mobile);
                MonoManagerBase<ShareManager, IShareManager>.Instance.CheckWeChatShareTaskV2();
            }
        }
        #endregion
    }
}
