/*
 * Holds the logged-in player's profile, currencies, progress and session values as a DataModule
 * singleton. Every property passes straight through to a private backing field, with no validation
 * and no change event, so readers get whatever was last assigned. Init installs an empty
 * NewUserGiftInfo and clears isNewUser. Clear resets the profile fields to 0 or string.Empty, and
 * OnLogout runs Clear before the base logout. Clear does not touch UserGiftInfo, so gift details
 * stay until Init runs or the setter replaces them.
 */
using System;
using QWLib;
using System.Runtime.CompilerServices;

namespace QWData
{
    /// <summary>
    /// Plain container for new-user gift state. The instance Init creates has isNewUser false,
    /// deadLine at the DateTime default and time 0. Its isNewUser is separate from
    /// DataUser.isNewUser, and Clear resets only DataUser's flag.
    /// </summary>
    public class NewUserGiftInfo
    {
        public bool isNewUser = false;
        public DateTime deadLine;
        public int time;
    }


    public class DataUser : DataModule<DataUser>
    {
        /// <summary>
        /// Numeric player id. Clear sets it to 0, so 0 is what a cleared record reports.
        /// </summary>
        private uint _uin;

        public uint uin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _uin;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _uin = value;
            }
        }

        /// <summary>
        /// String fields start as null because Init does not set them. After Clear they hold
        /// string.Empty, so callers checking for "no value" must handle both null and empty.
        /// </summary>
        private string _nick;

        public string nick
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _nick;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _nick = value;
            }
        }

        private string _pic;

        public string pic
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _pic;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _pic = value;
            }
        }

        private string _mobile;

        public string mobile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _mobile;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _mobile = value;
            }
        }

        /// <summary>
        /// The currency counters (coin, bankCoin, totalRechge, diamond, lottery) are unsigned and
        /// hold only what the setter last received. Clear sets each one to 0.
        /// </summary>
        private uint _coin;

        public uint coin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _coin;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _coin = value;
            }
        }

        private uint _bankCoin;

        public uint bankCoin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _bankCoin;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _bankCoin = value;
            }
        }

        private uint _totalRechge;

        public uint totalRechge
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _totalRechge;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _totalRechge = value;
            }
        }

        private uint _diamond;

        public uint diamond
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _diamond;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _diamond = value;
            }
        }

        private uint _lottery;

        public uint lottery
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _lottery;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _lottery = value;
            }
        }

        private uint _vipLevel;

        public uint vipLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _vipLevel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _vipLevel = value;
            }
        }

        private string _deviceId;

        public string deviceId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _deviceId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _deviceId = value;
            }
        }

        /// <summary>
        /// Clear empties this on logout, so code that needs the logged-in account after logout must
        /// read it before OnLogout runs.
        /// </summary>
        private string _account; //L_一定要记录这个登录的账号

        public string account
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _account;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _account = value;
            }
        }

        private uint _source; //L_认证来源

        public uint source
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _source;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _source = value;
            }
        }

        private string _email; //L_email地址

        public string email
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _email;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _email = value;
            }
        }
        /// <summary>
        /// 0未领取 1已领取
        /// </summary>
        private uint _signin;//L_是否已领取新手礼物

        /// <summary>
        /// The setter accepts any uint. Only 0 and 1 carry the meaning given in the field's
        /// summary, and Clear puts it back to 0.
        /// </summary>
        public uint signin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _signin;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _signin = value;
            }
        }
        /// <summary>
        /// 新手引导
        /// 0x0 top3可见
        /// 0x1 绿点可见
        /// 0x2 拦截绿点操作
        /// 0x3 拿到炸弹武器
        /// </summary>
        private uint _finfishGuide;

        /// <summary>
        /// The value is stored raw. The 0x0 to 0x3 codes in the field's summary are not checked or
        /// interpreted here, and Clear resets the value to 0x0.
        /// </summary>
        public uint finfishGuide
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _finfishGuide;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _finfishGuide = value;
            }
        }
        /// <summary>
        /// 喇叭数量
        /// </summary>
        private uint _trumpetCount;

        /// <summary>
        /// Counter with no bounds applied here. Clear resets it to 0.
        /// </summary>
        public uint trumpetCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _trumpetCount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _trumpetCount = value;
            }
        }

        private string _autograph;

        public string autograph
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _autograph;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _autograph = value;
            }
        }
      

       private uint _level;

       /// <summary>
       /// level is uint while exp and totalExp are ulong. Nothing in this class recalculates level
       /// from experience or keeps exp and totalExp consistent, so whoever sets them must keep them
       /// in step.
       /// </summary>
       public uint level
       {
           [MethodImpl(MethodImplOptions.NoInlining)]
           get
           {
               return _level;
           }
           [MethodImpl(MethodImplOptions.NoInlining)]
           set
           {
               _level = value;
           }
       }

       private ulong _exp;

       public ulong exp
       {
           [MethodImpl(MethodImplOptions.NoInlining)]
           get
           {
               return _exp;
           }
           [MethodImpl(MethodImplOptions.NoInlining)]
           set
           {
               _exp = value;
           }
       }

       private ulong _totalExp;

       public ulong totalExp
       {
           [MethodImpl(MethodImplOptions.NoInlining)]
           get
           {
               return _totalExp;
           }
           [MethodImpl(MethodImplOptions.NoInlining)]
           set
           {
               _totalExp = value;
           }
       }

       private bool _isLegal;

       string _accessToken;
       /// <summary>
       /// Clear empties this through the setter rather than the field. The effect is the same
       /// because the setter only assigns.
       /// </summary>
       public string AccessToken
       {
           [MethodImpl(MethodImplOptions.NoInlining)]
           get
           {
               return _accessToken;
           }
           [MethodImpl(MethodImplOptions.NoInlining)]
           set
           {
               _accessToken = value;
           }
       }

        /// <summary>
        /// This is null until Init runs, and Clear does not reset it. Code that reads gift fields
        /// before Init must allow for null.
        /// </summary>
        private NewUserGiftInfo _userGiftInfo;
        public NewUserGiftInfo UserGiftInfo {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _userGiftInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _userGiftInfo = value;
            }
        }
        private bool _isNewUser;
        /// <summary>
        /// Init and Clear both set this false. UserGiftInfo.isNewUser is a separate value and is
        /// not kept in sync with it.
        /// </summary>
        public bool isNewUser
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isNewUser;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isNewUser = value;
            }
        }

        /// <summary>
        /// Only the gift info and the new-user flag are set up here. The other fields keep their
        /// type defaults (0 or null) until a setter or Clear changes them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init()
        {
            UserGiftInfo = new NewUserGiftInfo();
            isNewUser = false;
        }

        /// <summary>
        /// 清空用户UI数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Clear ()
        {
            // Fields are reset in place rather than by replacing the object, so references to this
            // singleton stay valid across logouts.
            _uin = 0;
            _nick = string.Empty;
            _pic = string.Empty;
            _mobile = string.Empty;
            _level = 0;
            _exp = 0;
            _totalExp = 0;
            _coin = 0;
            _bankCoin = 0;
            _totalRechge = 0;
            _diamond = 0;
            _lottery = 0;
            _vipLevel = 0;
            _deviceId =  string.Empty ;
            _account = string.Empty;//L_一定要记录这个登录的账号
            _source = 0;//L_认证来源
            _email = string.Empty;//L_email地址
            _signin = 0;//L_签到
            _finfishGuide = 0;
            _trumpetCount = 0;
            _isLegal = false;
			AccessToken = string.Empty;
            isNewUser = false;
        }

        /// <summary>
        /// Clear runs first, so the base logout work sees an already-emptied record.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnLogout()
        {
            Clear();
            base.OnLogout();
        }
    }
}
