/*
 * Fills the shared ClientInfo singleton for the running platform, then registers SdkManager once
 * base data is ready. Init resets the fields. After that, iOS and PC set fixed values, while
 * Android reads them through ClientAndroid and requests a callback to OnGetMiitInfo. The flag
 * _bGetBaseData is set by the iOS and PC branches, by a failed Android request, by the callback
 * and by a one-second timeout. InitSdkManager polls it every frame before building device info and
 * adding SdkManager. The same ClientInfo object is exposed through two interfaces.
 */
namespace QWLib
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using LitJson;
    using UnityEngine;

    public class ClientManager : MonoManagerBase<ClientManager, IClientManager>, IClientManager
    {
        /// <summary>
        /// Gate polled by InitSdkManager. It is left false only on Android after a successful
        /// request, until the callback or the timeout sets it.
        /// </summary>
        private bool _bGetBaseData;
        private ClientInfo _client = Singleton<ClientInfo>.Instance;
        public const uint CONST_VER_CODE = 100007650;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init()
        {
            this.InitClientInfo();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteConfig()
        {
            this._client.WriteDebug();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitAndroid()
        {
            ClientAndroid instance = Singleton<ClientAndroid>.Instance;
            // The negation makes a failed Java call set the flag true at once, so InitSdkManager
            // does not wait. On success it stays false until OnGetMiitInfo or WaitforGetMiitInfo
            // sets it.
            this._bGetBaseData = !instance.GetMiitInfo(this._gameObject.name, "OnGetMiitInfo");
            this._client.verCode = (uint)instance.GetClientParamint("Vercode");
            this._client.verName = instance.GetClientParam("VerName");
            this._client.channel = instance.GetClientParam("Channel");
            // uint.Parse throws on an empty or non-numeric string, so these keys must hold
            // numbers. Only the value 1 turns the boolean fields true.
            this._client.isMobile = uint.Parse(instance.GetClientDeviceParam("DeviceHaveWlan0")) == 1;
            this._client.source = uint.Parse(instance.GetClientParam("Source"));
            this._client.isTypesdk = uint.Parse(instance.GetClientParam("TypeFlag")) == 1;
            this._client.imei = instance.GetClientDeviceParam("DeviceImei");
            QWDebug.Debug(this._client.verName + "++" + this._client.channel + "++" + this._client.source + "++" + this._client.isTypesdk + "++" + this._client.isMobile);
            // The IMEI is used only if it has exactly 15 characters and does not start with five
            // zeros. For example, "000001234567890" falls back to the Unity device identifier,
            // while a valid IMEI is hashed with MD5.
            if (!this._client.imei.IsNullOrEmpty() && (this._client.imei.Length == 15) && !this._client.imei.Substring(0, 5).Equals("00000"))
            {
                this._client.deviceId = Utility.GetMD5(this._client.imei);
            }
            else
            {
                this._client.deviceId = UnityEngine.SystemInfo.deviceUniqueIdentifier;
            }
            // When TypeFlag is 1, loginType, isUseSdkAccount and firstSdkAlnonixFrom keep the
            // values reset in InitClientInfo.
            if (!this._client.isTypesdk)
            {
                this._client.firstSdkAlnonixFrom = instance.GetClientParamint("PayFrom");
                this._client.loginType = instance.GetClientParamint("LoginType");
                this._client.isUseSdkAccount = instance.GetClientParamint("UseAccount") == 1;
                this._client.appName = instance.GetClientParam("AppName");
            }
            // Timeout that unblocks InitSdkManager if no callback has set the flag within one
            // second.
            base.StartCoroutine(this.WaitforGetMiitInfo());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitClientInfo()
        {
            // These defaults are set before the platform branch, so each branch only overrides the
            // fields it needs.
            this._client.imei = string.Empty;
            this._client.deviceId = string.Empty;
            this._client.loginType = 0;
            this._client.isAlnonixLogin = false;
            this._client.isUseSdkAccount = false;
            this._client.firstSdkAlnonixFrom = 0;
            this._client.secondSdkAlnonixFrom = 0;
            this._client.isMobile = false;
            this._client.isGameOrder = false;
            this._client.alnonixChannel = 0;
            this._client.enableDebug = true;
            this._client.enableSRDebug = true;
            this._client.cpId = string.Empty;
            if (GlobalTool.IsiOSNotEditor())
            {
                this.InitIOS();
            }
            else if (GlobalTool.IsAndroidNotEditor())
            {
                this.InitAndroid();
            }
            else
            {
                this.InitPC();
            }
            // Started after the branch, so the flag that branch set decides whether the coroutine
            // waits. On iOS and PC it passes the check without yielding.
            base.StartCoroutine(this.InitSdkManager());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitIOS()
        {
            this._bGetBaseData = true;
            this._client.verName = "0.9.4";
            this._client.isTypesdk = false;
            this._client.isMobile = true;
            this._client.channel = "IOS";
            this._client.deviceInfo = string.Empty;
            this._client.isUseSdkAccount = false;
            this._client.firstSdkAlnonixFrom = 3;
            this._client.secondSdkAlnonixFrom = 0x4d;
            this._client.loginType = 0;
            this._client.source = 3;
            this._client.isGameOrder = true;
            this._client.alnonixChannel = 0x3e9;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitPC()
        {
            this._bGetBaseData = true;
            this._client.channel = "official_01";
            this._client.isMobile = true;
            this._client.enableDebug = true;
            this._client.verName = "0.9.4";
            this._client.source = 2;
            this._client.deviceId = UnityEngine.SystemInfo.deviceUniqueIdentifier;
            this._client.deviceInfo = string.Empty;
            this._client.isTypesdk = false;
            this._client.firstSdkAlnonixFrom = 8;
            this._client.secondSdkAlnonixFrom = 8;
            this._client.enableSRDebug = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnGetMiitInfo(string info)
        {
            QWDebug.Debug("OnGetMiitInfo: " + info);
            JsonData data = info.ToJsonData();
            if (!data.IsNullOrDestroyed())
            {
                this._client.oaid = data.GetString("oaid");
            }
            this._bGetBaseData = true;
            base.StopCoroutine(this.WaitforGetMiitInfo());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerator InitSdkManager()
        {
            while (!this._bGetBaseData)
            {
                yield return new WaitForEndOfFrame();
            }
            this._client.deviceInfo = Singleton<ClientAndroid>.Instance.GetClientDeviceInfo();
            Utility.SettingTool.Save("verCode", this._client.verCode);
            this._client.deviceId = this._client.deviceId.ToLower();
            if (this._client.appName.IsNullOrEmpty())
            {
                this._client.appName = Application.productName;
            }
            Singleton<Manager>.Instance.MgrList.AddMonoManager<SdkManager>(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerator WaitforGetMiitInfo()
        {
            yield return new WaitForSeconds(1f);
            this._bGetBaseData = true;
            QWDebug.Debug("OnGetMiitInfo WaitforGetMiitInfo");
        }

        /// <summary>
        /// client and clientWriter both return the same ClientInfo instance, through different
        /// interfaces.
        /// </summary>
        public IClientInfo client
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._client;
            }
        }

        public IClientInfoWriter clientWriter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._client;
            }
        }
    }
}
