/*
 * Holds one player's login credentials and settings and moves them to and from the key-value store
 * behind SettingTool. Callers fill an instance either as a guest, using the device id from
 * ClientInfo as both account and password, or from the SDK manager's current account and extend
 * data. They then call save to write the fields under fixed keys. read loads those keys back and
 * reports whether a usable cached login exists, falling back to clear when it does not. clear
 * resets only the in-memory fields, while the static clearSave removes stored keys without
 * touching any instance.
 */
namespace ValbeRo
{
    using static QWLib.Utility;
    using QWLib;

    public class LoginAccount : ILoginAccount
    {
        /// <summary>
        /// sdkType is set by initSdk and saved under the sdkType key; 0 is the value that both read
        /// and clear fall back to.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int sdkType_k__BackingField;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ACCOUNT_TYPE accountType_k__BackingField;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string account_k__BackingField;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string passwd_k__BackingField;
        /// <summary>
        /// chgUser is set only by initSdk and reset by clear; neither save nor read touches it, so
        /// after read it keeps whatever value the instance already had.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool chgUser_k__BackingField;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string loginChannel_k__BackingField;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private uint source_k__BackingField;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string channel_k__BackingField;
        /// <summary>
        /// isCache is set to true only by a successful read and reset by clear; it is never saved,
        /// so it marks an instance filled from storage rather than by initGuest or initSdk.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isCache_k__BackingField;
        /// <summary>
        /// extend starts as an empty string while the other string fields start null, so reading
        /// extend before any init or read yields empty text.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string extend_k__BackingField = string.Empty;

        public int sdkType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.sdkType_k__BackingField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.sdkType_k__BackingField = value;
            }
        }

        public ACCOUNT_TYPE accountType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.accountType_k__BackingField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.accountType_k__BackingField = value;
            }
        }

        public string account
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.account_k__BackingField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.account_k__BackingField = value;
            }
        }

        public string passwd
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.passwd_k__BackingField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.passwd_k__BackingField = value;
            }
        }

        public bool chgUser
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.chgUser_k__BackingField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.chgUser_k__BackingField = value;
            }
        }

        public string loginChannel
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.loginChannel_k__BackingField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.loginChannel_k__BackingField = value;
            }
        }

        public uint source
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.source_k__BackingField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.source_k__BackingField = value;
            }
        }

        public string channel
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.channel_k__BackingField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.channel_k__BackingField = value;
            }
        }

        public bool isCache
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.isCache_k__BackingField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.isCache_k__BackingField = value;
            }
        }

        public string extend
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.extend_k__BackingField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.extend_k__BackingField = value;
            }
        }

        /// <summary>
        /// Writes each persisted field under its own key, with accountType stored as its int value
        /// under loginType, which read converts back. chgUser and isCache are not written, and
        /// nothing is checked first, so saving a cleared instance stores NOT_LOGINED with an empty
        /// account, which read then rejects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void save()
        {
            Utility.SettingTool.Save("sdkType", this.sdkType);
            Utility.SettingTool.Save("loginType", (int)this.accountType);
            Utility.SettingTool.Save("Account", this.account);
            Utility.SettingTool.Save("Passwd", this.passwd);
            Utility.SettingTool.Save("loginChannel", this.loginChannel);
            Utility.SettingTool.Save("source", this.source);
            Utility.SettingTool.Save("Channel", this.channel);
            Utility.SettingTool.Save("Extend", this.extend);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void initGuest()
        {
            // The device id is used as both account and password, so a guest login is tied to this
            // device; sdkType, chgUser, channel and extend keep whatever values they had before.
            this.accountType = ACCOUNT_TYPE.GUEST;
            this.account = Singleton<ClientInfo>.Instance.deviceId;
            this.passwd = Singleton<ClientInfo>.Instance.deviceId;
            this.loginChannel = string.Empty;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void initSdk(int thesdktype, bool thechgUser, string loginChannel)
        {
            this.accountType = ACCOUNT_TYPE.SDK;
            this.sdkType = thesdktype;
            this.chgUser = thechgUser;
            // Account and extend are copied from the SDK manager at this moment, so the SDK login
            // must already have produced them. If the SDK account is still empty, a later save
            // followed by read reports no cached login.
            this.account = MonoManagerBase<SdkManager, ISdkManager>.Instance.sdkAccount;
            this.extend = MonoManagerBase<SdkManager, ISdkManager>.Instance.sdkExtend;
            // SDK logins carry no password here; only guest logins store one.
            this.passwd = string.Empty;
            this.loginChannel = loginChannel;
            UnityEngine.Debug.Log("SDK Login account  = " + this.account);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool read()
        {
            // Every key has a default, so a fresh install reads as sdkType 0, source 0 and empty
            // strings before the validity check below.
            this.sdkType = SettingTool.ReadInt("sdkType", 0);
            // The stored int is converted back to ACCOUNT_TYPE with NOT_LOGINED given as the
            // fallback, which the check below treats as no login.
            this.accountType = EnumTool.GetEnumValue<ACCOUNT_TYPE>(SettingTool.ReadInt("loginType", 0), ACCOUNT_TYPE.NOT_LOGINED);
            this.account = SettingTool.ReadString("Account", string.Empty);
            this.passwd = SettingTool.ReadString("Passwd", string.Empty);
            this.loginChannel = SettingTool.ReadString("loginChannel", string.Empty);
            this.source = (uint)SettingTool.ReadInt("source", 0);
            this.channel = SettingTool.ReadString("Channel", string.Empty);
            this.extend = SettingTool.ReadString("Extend", string.Empty);
            // Example: after a guest save, loginType holds GUEST's value and Account holds the
            // device id, so this test fails and read returns true with isCache set. After
            // clearSave, Account reads as empty, so clear runs and read returns false.
            if (this.accountType == ACCOUNT_TYPE.NOT_LOGINED || string.IsNullOrEmpty(this.account))
            {
                // clear discards the partly loaded values, so a failed read leaves the same state
                // as any freshly cleared instance, including isCache false.
                this.clear();
                return false;
            }
            this.isCache = true;
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void clear()
        {
            this.accountType = ACCOUNT_TYPE.NOT_LOGINED;
            this.account = string.Empty;
            this.passwd = string.Empty;
            this.channel = string.Empty;
            this.isCache = false;
            this.source = 0;
            this.loginChannel = string.Empty;
            this.chgUser = false;
            this.sdkType = 0;
            this.extend = string.Empty;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void clearSave()
        {
            // Static, so it runs without an instance. It deletes the Account and loginType keys
            // that read uses to decide whether a login is cached, so the next read returns false.
            // The source and Channel keys are not among those deleted and keep their values until
            // the next save overwrites them.
            Utility.SettingTool.DeleteKey("sdkType");
            Utility.SettingTool.DeleteKey("loginType");
            Utility.SettingTool.DeleteKey("Account");
            Utility.SettingTool.DeleteKey("Passwd");
            Utility.SettingTool.DeleteKey("loginChannel");
            Utility.SettingTool.DeleteKey("Extend");
        }
    }
}
