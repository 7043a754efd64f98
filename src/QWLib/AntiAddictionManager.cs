/*
 * Tracks the anti-addiction status for the current session and uses it to show warnings and scale
 * rewards. Each hall entry sends a status request; the server reply arrives through
 * RecvAntiAddictionStatus, which calls OnRecvAntiAddictionStatus to store the status and the
 * take_of flag and then ShowNotify. ShowNotify shows the message for the status, sets whether play
 * is in a reduced-profit state, fires a UI event and turns off auto fire. ShowAntiAddictionNotify
 * can repeat the reduced-profit message once per login, and CaculateAntiAddictionProfit halves or
 * zeroes amounts only while take_of was 1. OnLogout resets all state.
 */
using UnityEngine;
using QWPacket;
using FishStructs;

namespace QWLib
{
    public class AntiAddictionManager : MonoManagerBase<AntiAddictionManager, IAntiAddictionManager>, IAntiAddictionManager
    {
        #region variable
        //亚健康防沉迷状态
        private AntiAddictionStatusType _antiAddictionStatus;

        //是否在亚健康防沉迷状态
        private bool _inAntiSatus = false;

        /// <summary>
        /// Set only from the take_of field of the last notification; while false, both
        /// CaculateAntiAddictionProfit overloads return their input unchanged whatever the status.
        /// </summary>
        private bool IsShowBenefitCut = false;

        //每次登录只提醒一次
        private bool isFirstTime = true;
        #endregion

        #region get 
        public AntiAddictionStatusType AntiAddictionStatus
        {
            get { return _antiAddictionStatus; }
        }

        public bool InAntiStatus
        {
            get { return _inAntiSatus; }
        }
        #endregion

        #region function
        //发送防沉迷状态消息
        private void ReqAntiAddictionStatus()
        {
            // The answer is not returned here; it arrives later through RecvAntiAddictionStatus.
            ReqAntiAddictionStatus reqMsg = ReqMsgBase.GetNewItem<ReqAntiAddictionStatus>();
            reqMsg.Req();
		}

        public void OnRecvAntiAddictionStatus(protoUserTotalOnlineNotify msg)
        {
            // The raw status number is cast straight to the enum; a value matching no case in
            // ShowNotify leaves _inAntiSatus as it was.
            _antiAddictionStatus = (AntiAddictionStatusType)msg.status;

            // Only the value 1 enables profit cutting; any other value, including 0, turns it off.
            if (msg.take_of == 1)
            {
                IsShowBenefitCut = true;
            }
            else
            {
                IsShowBenefitCut = false;
            }

            ShowNotify();
        }
        #endregion
        /// <summary>
        /// Restores every field to its start, so the next session waits for a fresh notification
        /// and can show the login reminder again.
        /// </summary>
        public override void OnLogout()
        {//退出游戏清空，下一个游戏会话必需重发
            base.OnLogout();
            isFirstTime = true;
            _antiAddictionStatus = AntiAddictionStatusType.None;
            _inAntiSatus = false;
            IsShowBenefitCut = false;
        }

        private void ShowNotify()
        {
            AntiAddictionStatusType statusValue = _antiAddictionStatus;
            switch (statusValue)
            {
                case AntiAddictionStatusType.None:
                    _inAntiSatus = false;
                    break;
                case AntiAddictionStatusType.OneHour:
                    MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10220000));
                    _inAntiSatus = false;
                    break;
                case AntiAddictionStatusType.TwoHour:
                    MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10220001));
                    _inAntiSatus = false;
                    break;
                case AntiAddictionStatusType.HalfProfit:
                    MessageNotify.Instance.SetContextFit(true);
                    MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10220002));
                    _inAntiSatus = true;
                    break;
                case AntiAddictionStatusType.NullProfit:
                    MessageNotify.Instance.SetContextFit(true);
                    MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10220003));
                    _inAntiSatus = true;
                    break;
            }

            // Fired after every notification, whatever the status, once _inAntiSatus has been
            // updated.
            EventSystem.SendEvent(Event_UI.OnRecvAntiAddictionStatusChange);

            // Auto fire is switched off on every status notification while a GameController
            // instance exists, not only in the reduced-profit states.
            if (!ControllerBase<GameController>.Instance.IsNullOrDestroyed())
            {
                ControllerBase<GameController>.Instance.inputMgr.curInput.setAutoFire(false);
            }
        }

        /// <summary>
        /// isFirstTime is cleared only when a reduced-profit state is active, so calls made in
        /// other states keep the reminder pending for later.
        /// </summary>
        public void ShowAntiAddictionNotify()
        {
            if(isFirstTime == true)
            {
                if (_inAntiSatus)
                {
                    switch (_antiAddictionStatus)
                    {
                        case AntiAddictionStatusType.HalfProfit:
                            MessageNotify.Instance.SetContextFit(true);
                            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10220002));
                            break;
                        case AntiAddictionStatusType.NullProfit:
                            MessageNotify.Instance.SetContextFit(true);
                            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10220003));
                            break;
                    }
                    isFirstTime = false;
                }
            }
        }

        /// <summary>
        /// Long counterpart of the int overload below, with the same rules.
        /// </summary>
        public long CaculateAntiAddictionProfit(long num)
        {
            if (!IsShowBenefitCut)
            {
                return num;
            }

            if (_antiAddictionStatus == AntiAddictionStatusType.HalfProfit)
            {
                // Integer division truncates toward zero: 7 gives 3 and -7 gives -3.
                return num / 2;
            }

            if (_antiAddictionStatus == AntiAddictionStatusType.NullProfit)
            {
                return 0;
            }

            return num;
         }

        /// <summary>
        /// 计算防沉迷后的收益
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public int CaculateAntiAddictionProfit(int num)
        {
            // Example: with take_of 1 and HalfProfit, 100 becomes 50; with NullProfit it becomes
            // 0; with take_of 0 it stays 100 even under NullProfit.
            if (!IsShowBenefitCut)
            {
                return num;
            }

            if (_antiAddictionStatus == AntiAddictionStatusType.HalfProfit)
            {
                return num / 2;
            }

            if (_antiAddictionStatus == AntiAddictionStatusType.NullProfit)
            {
                return 0;
            }

            return num;
        }

        public override void OnEnterHall()
        {
            base.OnEnterHall();
            // Asks the server each time the hall is entered, not just once per session, so the
            // status is refreshed on every return to the hall.
            ReqAntiAddictionStatus();
        }
    }
}
