/*
 * Holds the player's real-name verification record and decides whether the identification UI
 * should appear. addData stores the identity card, user name and status, derives
 * ShowIdentificationBtn from that status, and then sends Event_UI.OnIdentificationStatusChange so
 * listeners can read the new values through getData. isShow combines a flag set through
 * setRealNameFlag with the REAL_NAME switch value. Init, Clear, OnLogin and OnLogout only forward
 * to the DataModule base.
 */
using QWLib;
using System.Runtime.CompilerServices;

namespace QWData
{
    /// <summary>
    /// Plain holder. getData hands out the single instance that addData updates in place, so a
    /// caller holding it sees later updates.
    /// </summary>
    public class RealNameData
    {
        public string strIdentityCard;
        public string strUserName;
        public RealNameStatus status;
    }

    // 用户数据
    public class DataRealName : DataModule<DataRealName>
    {
        RealNameData realNameData = new RealNameData();
        // 是否显示验证按钮
        bool _isShow = false;
        public bool ShowIdentificationBtn = false;

        /// <summary>
        /// This is true only when setRealNameFlag(true) was called and the REAL_NAME switch equals
        /// exactly 1. For example, a switch value of 0 or 2 gives false even with the flag set.
        /// </summary>
        public bool isShow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!_isShow)
                {
                    return false;
                }
                if (DataSwitch.Instance.getValue(SwitchDefine.REAL_NAME) != 1)
                {
                    return false;
                }
                return true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init()
        {
            base.Init();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Clear()
        {
            base.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnLogin()
        {
            base.OnLogin();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnLogout()
        {
            base.OnLogout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addData(string identityCard, string userName, int verifyStatus = 0)
        {
            realNameData.strUserName = userName;
            realNameData.strIdentityCard = identityCard;
            // The int is cast to the enum without a range check, so any value is stored. The
            // default of 0 becomes the enum member with value 0.
            realNameData.status = (RealNameStatus)verifyStatus;

            // The button is shown for every status except Adult and Nonage.
            ShowIdentificationBtn = realNameData.status != RealNameStatus.Adult && realNameData.status != RealNameStatus.Nonage;

            // The event is sent after all three fields are written, so handlers that call getData
            // see the new values.
            EventSystem.SendEvent(Event_UI.OnIdentificationStatusChange);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RealNameData getData()
        {
            return realNameData;
        }
        // 设置是否显示验证按钮
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setRealNameFlag(bool isShow)
        {
            _isShow = isShow;
        }
    }
}
