/*
 * Keeps the logged-in player's account data in the shared DataUser module in step with server
 * messages, and builds the outgoing requests for account changes. Login and currency, recharge and
 * level replies are copied straight into DataUser and then broadcast through EventSystem. A
 * profile change is a two-step exchange: UpdateUserInfo stores the value it will apply in
 * _dictChgValue under its operation type and sends the request, and OnUpdateUserInfo later reads
 * that entry back, applies it to DataUser or the saved login account, and removes it. The Can*
 * checks decide which account actions are offered from the login type and the bound mobile.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FishStructs;
using QWData;
using QWPacket;
using UnityEngine;

namespace QWLib
{
    public class AccountManger : ManagerBase<AccountManger, IAccountManger>, IAccountManger
    {
        public string TempHeadName { get; set; }
        public int BindAward { get { return 10000; } }

        /// <summary>
        /// Copies every listed field of the login reply into the DataUser singleton and raises no
        /// event, so views must read DataUser themselves afterwards.
        /// </summary>
        public void RecvInfo(LoginRespone msg)
        {
            DataUser DataUser = DataModule<DataUser>.Instance;
            DataUser.uin = msg.uin;
            DataUser.deviceId = msg.device_id;
            DataUser.account = msg.account;
            DataUser.source = msg.source;
            DataUser.nick = msg.nick;
            DataUser.diamond = msg.money;
            DataUser.coin = msg.coin;
            DataUser.lottery = msg.ticket;
            DataUser.signin = msg.signin;
            DataUser.bankCoin = msg.bank_coin;
            DataUser.mobile = msg.mobile;
            DataUser.trumpetCount = msg.trumpet;
            DataUser.email = msg.mail;
            DataUser.vipLevel = msg.vip;
            DataUser.totalRechge = msg.total_recharge;
            DataUser.finfishGuide = msg.newbie_flag;
        }

        /// <summary>
        /// Concatenates phone, password and a fixed suffix in that order and returns the MD5 of the
        /// result from Utility.GetMD5, so the same phone and password always give the same string.
        /// UpdateUserInfo uses it for password changes and phone binding.
        /// </summary>
        public string GetEncodePasswd(string phone, string passwd)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(phone);
            builder.Append(passwd);
            builder.Append("PASSWORD_SALT_PLACEHOLDER");
            return Utility.GetMD5(builder.ToString());
        }

        /// <summary>
        /// Pending profile changes, one entry per operation type, written by UpdateUserInfo and
        /// consumed by OnUpdateUserInfo. A second request of the same type before the reply
        /// overwrites the first value.
        /// </summary>
        Dictionary<UserInfoUpdateOperateCodeType, string> _dictChgValue = new Dictionary<UserInfoUpdateOperateCodeType, string>();

        /// <summary>
        /// Drops pending changes and the verify flag so nothing carries over to the next account.
        /// </summary>
        public override void OnLogout()
        {
            _dictChgValue.Clear();
            _isVerify = false;
            base.OnLogout();
        }

        public bool IsSelf(uint uin)
        {
            return uin == DataModule<DataUser>.Instance.uin;
        }

        #region  货币同步
        public void SetCoin(uint coin)
        {
            DataModule<DataUser>.Instance.coin = coin;
            // Only coin changes raise recvCoinChange; SetBankCoin below updates silently.
            EventSystem.SendEvent(Event_Commen.recvCoinChange);
        }

        public void SetBankCoin(uint bankCoin)
        {
            DataModule<DataUser>.Instance.bankCoin = bankCoin;
        }

        #endregion

        #region //设置头像路径

        public void SetIcon(string icon)
        {
            // An empty icon leaves the current picture unchanged.
            if (icon.IsNullOrEmpty())
            {
                return;
            }
            DataModule<DataUser>.Instance.pic = icon;
        }

        #endregion

        public void SetAccessToken(string accessToken)
        {
            // An empty token is ignored, so LoginSucc is logged only when a token is actually
            // stored.
            if (accessToken.IsNullOrEmpty()) return;
            DataModule<DataUser>.Instance.AccessToken = accessToken;
            LogManager.Instance.LoginSucc();
        }

        public void SetUserCurrencyRespone(UserCurrencyRespone msg)
        {
            DataModule<DataUser>.Instance.coin = msg.coin;
            DataModule<DataUser>.Instance.lottery = msg.ticket;
            DataModule<DataUser>.Instance.diamond = msg.money;
            DataModule<DataUser>.Instance.trumpetCount = msg.trumpet;
            EventSystem.SendEvent(Event_Commen.recvUpdateAccountInfo);
        }

        public void SetRechargeRespone(RechargeRespone msg)
        {
            DataModule<DataUser>.Instance.vipLevel = msg.vip;
            DataModule<DataUser>.Instance.diamond = msg.money;
            DataModule<DataUser>.Instance.coin = msg.coin;
            DataModule<DataUser>.Instance.lottery = msg.ticket;
            DataModule<DataUser>.Instance.totalRechge = msg.total_recharge;
            // 告知神秘商店,充值或元宝数量发生变化
            MysteryShopManager.Instance.SendAccelerateOrder();
            EventSystem.SendEvent(Event_Commen.recvUpdateAccountInfo);
        }

        public void SetUserLevelResponse(protoUserLevelResponse msg)
        {
            DataModule<DataUser>.Instance.level = msg.level;
            DataModule<DataUser>.Instance.exp = msg.exp;
            // totalExp takes the reply's needExp field.
            DataModule<DataUser>.Instance.totalExp = msg.needExp;

            EventSystem.SendEvent(Event_Commen.recvUpdateAccountInfo);
        }

        #region // 修改用户数据
        /// <summary>
        /// Stores the value to apply on success, rewrites data and value where hashing is needed,
        /// then sends ReqUpdateUserInfo with the final data, type and value.
        /// </summary>
        public void UpdateUserInfo(string data, UserInfoUpdateOperateCodeType type, string value)
        {
            switch (type)
            {
                case UserInfoUpdateOperateCodeType.UpdatePassword:
                    {
                        // The unhashed new value is what gets stored, because OnUpdateUserInfo
                        // saves it into the local login account. It is stored before the bind
                        // check, so an unbound account still records it.
                        _dictChgValue[type] = value;
                        // Hashing needs the bound mobile as the first part of the salt input;
                        // without a mobile both strings go out unchanged.
                        if (AccountManger.Instance.AlreadyBind())
                        {
                            data = ManagerBase<AccountManger, IAccountManger>.Instance.GetEncodePasswd(DataModule<DataUser>.Instance.mobile, data);
                            value = ManagerBase<AccountManger, IAccountManger>.Instance.GetEncodePasswd(DataModule<DataUser>.Instance.mobile, value);
                        }
                    }
                    break;
                case UserInfoUpdateOperateCodeType.BindPhone:
                    {
                        // The value must be exactly two parts. Example: data "139" and value
                        // "A|pw" store "139|pw" and send "A|" followed by the MD5 of "139pw" plus
                        // the suffix. Any other count stores nothing and sends value as given.
                        string[] strArr = value.Split('|');
                        if (strArr.Length == 2)
                        {
                            _dictChgValue[type] = string.Format("{0}|{1}", data, strArr[1]);
                            value = string.Format("{0}|{1}", strArr[0], ManagerBase<AccountManger, IAccountManger>.Instance.GetEncodePasswd(data, strArr[1]));
                        }
                    }
                    break;
                default:
                    {
                        // For all other types the stored value is data, not value.
                        _dictChgValue[type] = data;
                    }
                    break;
            }
			ReqUpdateUserInfo reqMsg = new ReqUpdateUserInfo();
            reqMsg.req(data, type, value);
        }

        /// <summary>
        /// Applies the change stored by UpdateUserInfo for this type. If nothing was stored, it
        /// works on an empty string.
        /// </summary>
        public void OnUpdateUserInfo(UserInfoUpdateOperateCodeType type)
        {
            string strStr = getChgTempInfo(type);
            if (type == UserInfoUpdateOperateCodeType.UpdateNick)
            {
                if (strStr.IsNullOrEmpty())
                {
                    // When no UpdateNick entry exists, the UpdatNickNew entry is used; only the
                    // UpdateNick entry is removed below.
                    strStr = getChgTempInfo(UserInfoUpdateOperateCodeType.UpdatNickNew);
                }
                DataModule<DataUser>.Instance.nick = strStr;
            }
            else if (type == UserInfoUpdateOperateCodeType.UpdatePassword)
            {
                // Saves the unhashed password kept by UpdateUserInfo into the persisted login
                // account.
                ManagerBase<LoginManager, ILoginManager>.Instance.curSuccLoginAccount.passwd = strStr;
                ManagerBase<LoginManager, ILoginManager>.Instance.curSuccLoginAccount.save();
            }
            else if (type == UserInfoUpdateOperateCodeType.BindPhone)
            {
                // The stored form is "mobile|password"; an empty entry splits to a single empty
                // element.
                string[] strArr = strStr.Split('|');
                // For login type 4 only the mobile is copied, which can be empty if nothing was
                // stored.
                if (Singleton<ClientInfo>.Instance.loginType == 4)
                {
                    DataModule<DataUser>.Instance.mobile = strArr[0];
                }
                else
                {
                    ILoginAccount curDefaultScene = ManagerBase<LoginManager, ILoginManager>.Instance.curSuccLoginAccount;
                    // Only a guest account with a full pair becomes a mobile account: the current
                    // account is rewritten and saved, and the last-tried account gets the same
                    // credentials.
                    if (strArr.Length == 2 && curDefaultScene.accountType == ACCOUNT_TYPE.GUEST)
                    {
                        DataModule<DataUser>.Instance.mobile = strArr[0];
                        curDefaultScene.account = strArr[0];
                        curDefaultScene.passwd = strArr[1];
                        curDefaultScene.accountType = ACCOUNT_TYPE.MOBILE;
                        curDefaultScene.save();
                        ILoginAccount accDefaultScene = ManagerBase<LoginManager, ILoginManager>.Instance.lastTryLoginAccount;
                        accDefaultScene.accountType = ACCOUNT_TYPE.MOBILE;
                        accDefaultScene.account = curDefaultScene.account;
                        accDefaultScene.passwd = curDefaultScene.passwd;
                        ManagerBase<LoginManager, ILoginManager>.Instance.curSuccLoginAccount.passwd = strArr[1];
                    }
                }
            }
            else if (type == UserInfoUpdateOperateCodeType.UpdateHead)
            {
                DataModule<DataUser>.Instance.pic = strStr;
                EventSystem.SendEvent(Event_Commen.recvUpdateAccountInfo);
                // A head change raises recvUpdateAccountInfo here and again below with the type,
                // so listeners see it twice.
                EventSystem.SendEvent(Event_UI.recvUserChangeHead);
            }
            // Removing the entry keeps a later reply of the same type from reapplying an old
            // value.
            _dictChgValue.Remove(type);
            EventSystem.SendEvent(Event_Commen.recvUpdateAccountInfo, type);
        }

        /// <summary>
        /// Returns an empty string rather than throwing when no change is pending.
        /// </summary>
        string getChgTempInfo(UserInfoUpdateOperateCodeType type)
        {
            if (!_dictChgValue.ContainsKey(type)) return string.Empty;
            return _dictChgValue[type];
        }
        #endregion

        #region //是否能绑定手机
        /// <summary>
        /// Binding is refused for login types 1 and 3 and once any mobile is recorded.
        /// </summary>
        public bool CanBindMobile()
        {
            if (Singleton<ClientInfo>.Instance.loginType == 1)
            {
                return false;
            }
            else if (Singleton<ClientInfo>.Instance.loginType == 3)
            {
                return false;
            }
            else if (!DataModule<DataUser>.Instance.mobile.IsNullOrEmpty())
            {
                return false;
            }
            return true;
        }
        #endregion
        #region  是否已绑定
        public bool AlreadyBind()
        {
            if (!DataModule<DataUser>.Instance.mobile.IsNullOrEmpty())
            {
                return true;
            }

            return false;
        }

        #endregion

        #region //是否能修改密码
        /// <summary>
        /// Password changes are refused for login types 1, 3 and 4, whatever the bind state.
        /// </summary>
        public bool CanChgPasswd()
        {
            if (Singleton<ClientInfo>.Instance.loginType == 1 ||
                Singleton<ClientInfo>.Instance.loginType == 3)
            {
                return false;
            }
            else if (Singleton<ClientInfo>.Instance.loginType == 4)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region  个性签名
        public void ReqAutographInfo()
        {
            // Query type 1 here matches the type checked in SetAutographInfo; replies of other
            // types are ignored.
            ReqMsgBase.GetNewItem<ReqAutographInfo>().req(1);
        }

        public void SetAutographInfo(protoQueryAcctInfoResponse msg)
        {
            if (msg.type == 1)
            {
                DataModule<DataUser>.Instance.autograph = msg.data;
                EventSystem.SendEvent(Event_Commen.recvAutographInfo);
            }
        }

        public void ReqChgAutographInfo(string autograph)
        {
            // Update type 9 matches the type RecvChgAutographInfo accepts.
            ReqMsgBase.GetNewItem<ReqChgAutographInfo>().req(9, autograph);
        }

        public void RecvChgAutographInfo(protoHallUpdateAcctInfoResponse msg)
        {
            if (msg.type == 9)
            {
                // Result 0 applies the new signature, 10 shows a notice, and any other result is
                // silently dropped.
                switch (msg.result)
                {
                    case 0:
                        {
                            DataModule<DataUser>.Instance.autograph = msg.value;
                            EventSystem.SendEvent(Event_Commen.recvAutographInfo);
                        }
                        break;
                    case 10:
                        MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10270003));
                        break;
                }
            }
        }
        #endregion

        #region	// 首次充值需要实名认证
        /// <summary>
        /// The real-name check runs only while the REAL_NAME_RECHARGE switch is off; with it on,
        /// recharge is always allowed. Otherwise an underage status blocks with a notice, and any
        /// status other than Adult blocks with a notice that can open UserInfoWindow.
        /// </summary>
        public bool CanRecharge()
        {
            if(!DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.REAL_NAME_RECHARGE))
            {
                if(DataModule<DataRealName>.Instance.getData().status == RealNameStatus.Nonage)
                {
                    MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10220016));
                    return false;
                }
                else if(DataModule<DataRealName>.Instance.getData().status != RealNameStatus.Adult)
                {
                     MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10220017), ShowRealName);
                     return false;
                }
            }
            
            return true;
        }
        
        void ShowRealName()
        {
            WindowManager.AddWindow<UserInfoWindow>(CreateWinMode.CloseCurWin,true,true,1);
        }
        #endregion
        bool _isShowFinger;

        public bool isShowFinger
        {
            get { return _isShowFinger; }
            set { _isShowFinger = value; }
        }
        public override void OnLogin()
        {
            base.OnLogin();
            // Reflects whatever mobile DataUser holds when OnLogin runs, after the base login
            // work.
            _isShowFinger = CanBindMobile();
        }

        /// <summary>
        /// The key includes the uin, so each account on the device keeps its own saved head URL.
        /// </summary>
        string HeadImageKey()
        {
            return "HeadImageUrl" + DataModule<DataUser>.Instance.uin;
        }

        public void saveHeadImage(string url)
        {
            // An empty URL leaves the saved value in place.
            if (!url.IsNullOrEmpty())
                Utility.SettingTool.Save(HeadImageKey(), url);
        }

        public string getHeadImage()
        {
            return Utility.SettingTool.ReadString(HeadImageKey());
        }

        bool _isVerify;

        public bool isVerify
        {
            get { return _isVerify; }
            set { _isVerify = value; }
        }

        public void ReqUpdateUserInfo()
        {
            // Sends a ReqUserCurrency request; despite the name it carries no profile changes.
            ReqMsgBase.GetNewItem<ReqUserCurrency>().Request();
        }
    }
}
