/*
 * Lets the user change their nickname. Confirm opens a two-button prompt, and only its OK button
 * validates the input and, if it passes, sends an account update carrying the new nick. On show,
 * the window fills the input from the cached user nick, subscribes to a nick-change event and
 * sends a ReqGetNickUpdate request. That event's uint parameter picks whether the notice text or
 * the coin indicator is visible. The window closes itself when the account-info update event
 * fires.
 */
using QWData;
using QWLib;
using QWPacket;
using UnityEngine;
using UnityEngine.UI;
using ValbeRo;


    public class NameModifyWindow : WindowBase
    {
        InputField _nickInput;
        QWText _notifyTxt;
        QWButton _btnModify;
        GameObject _goCoin;

        protected override void OnInitView()
        {
            base.OnInitView();
            _nickInput = UITools.findChild<InputField>(_window, "InputNickName", false);
            _notifyTxt = UITools.findChild<QWText>(_window, "Note/NoteText", false);

            QWButton.initButton(_window, "btnConfirm",confirm, true);

            _goCoin = _window.transform.FindChild("Note/Coin").gameObject;
            Register(Event_Commen.recvUpdateAccountInfo, RecvUpdate);
        }

        private void confirm()
        {
            // Cancel gets a null callback, so it only dismisses the prompt; the update itself is
            // wired to OK alone.
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(2012), null);
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(2013), modifyNickName);
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10100018), LanguageManager.getValueEx(2000), false, true);
        }

        private void modifyNickName()
        {
            // Validation runs only after OK, so an invalid nick is reported after the confirmation
            // prompt, not before it; nickname updates pass string.Empty as the third argument.
            if (valicateNickName())
                ManagerBase<AccountManger, IAccountManger>.Instance.UpdateUserInfo(_nickInput.text, UserInfoUpdateOperateCodeType.UpdatNickNew, string.Empty);
        }

        private void RecvUpdate(int id, object param)
        {
            Close();
        }

        void updateNotify(int id, object param)
        {
            // The parameter must be a boxed uint, or the unbox throws. A value above zero hides
            // the notice and shows the coin indicator, and zero does the reverse.
            uint timeLeft = (uint)param;
            if (timeLeft>0)
            {
                _notifyTxt.gameObject.SetActive(false);
                _goCoin.SetActive(true);
            }
            else
            {
                _notifyTxt.gameObject.SetActive(true);
                _goCoin.SetActive(false);
            }
        }

        protected override void onShow()
        {
            base.onShow();
            Register(Event_Hall.recUserNickChged, updateNotify);
            // The input is filled from cached user data straight away, without waiting for any
            // reply to this request.
            ReqMsgBase.GetNewItem<ReqGetNickUpdate>().req();
            _nickInput.text = DataModule<QWData.DataUser>.Instance.nick;
        }

        /// <summary>
        /// Checks stop at the first failure and show one message each: empty, under 2 characters,
        /// over 8, then two character checks sharing one message. Length counts UTF-16 chars, so
        /// "ab" passes the length checks and a 9-character name fails.
        /// </summary>
        bool valicateNickName()
        {
            if (string.IsNullOrEmpty (_nickInput.text))
            {
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10100006));
                return false;
            }
            else if (_nickInput.text.Length < 2)
            {
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10100007));
                return false;
            }
            else if (_nickInput.text.Length > 8)
            {
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10100007));
                return false;
            }else if(!GlobalTool.ValidateChineseEnglishNum(_nickInput.text))
            {
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10100066));
                return false;
            }else if(TestTradChinese.isInclude(_nickInput.text))
            {
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10100066));
                return false;
            }
            return true;
        }
    }
