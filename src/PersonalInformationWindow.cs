/*
 * Lets the player enter or review a shipping address (name, zip code, phone, address and a phone
 * verification code) and sends it to the mystery shop manager. On start it asks the manager for
 * the stored address, and the address reply (and each show) fills the fields through SetData. When
 * the window was opened with a goods item, Confirm also sends an exchange request for that item. A
 * 180-second verification-code countdown is kept in a flag set on start or by the verify-code
 * notice, and Update redraws the button label each frame while the flag is set.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using QWData;

/// <summary>
/// 个人信息界面
/// </summary>
public class PersonalInformationWindow : WindowBase
{
    private InputField              _name;
    private InputField              _zipCode;
    private InputField              _phone;
    private InputField              _address;
    private InputField              _verification;
    private QWButton                _btnVerification;
    private QWButton                _btnCancel;
    private QWButton                _btnConfirm;
    private QWText                  _txtVerification;
    /// <summary>
    /// True while the verification button should show a countdown; Update polls it and
    /// SetBtnVerificationText clears it once the 180 seconds have passed.
    /// </summary>
    private bool                    _bIsCoundDown;
    /// <summary>
    /// The item to exchange, taken from the show data; null means the window only edits the
    /// address, which changes how Confirm and the save reply behave.
    /// </summary>
    private GoodsModel              _goodsModel = null;

    protected override void OnInitView()
    {
        base.OnInitView();

        _name = _window.FindChild<InputField>("GameObject/Consignee");
        _zipCode = _window.FindChild<InputField>("GameObject/ZipCode");
        _phone = _window.FindChild<InputField>("GameObject/Phone");
        _address = _window.FindChild<InputField>("GameObject/Address");
        _verification = _window.FindChild<InputField>("GameObject/Verification");
        _btnVerification = _window.FindChild<QWButton>("GameObject/Phone/BtnVerification");
        _btnCancel = _window.FindChild<QWButton>("BtnCancel");
        _btnConfirm = _window.FindChild<QWButton>("BtnConfirm");
        _txtVerification = _window.FindChild<QWText>("GameObject/Phone/BtnVerification/QWText");
    }

    protected override void onShow()
    {
        base.onShow();

        SetData();
        // The cast throws if the show data is some other type; null data leaves the window in
        // address-only mode.
        _goodsModel = (GoodsModel)_data;
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();

        _btnCancel.onClickFunc = () => { onClose(); };
        _btnConfirm.onClickFunc = OnBtnConfirmClick;
        _btnVerification.onClickFunc = OnBtnVerificationClick;

        // The address reply refreshes the fields, the save reply reports the result, and the
        // verify-code notice starts the countdown.
        Register(Event_UI.recvAddress, OnRecvAddress);
        Register(Event_UI.recvSaveAddress, OnRecvSaveAddress);
        Register(Event_UI.recvVerifyCodeNotify, VerifyCodeNotify);
    }


    private void VerifyCodeNotify(int nEvent, object param)
    {
        // Only the flag is set; the remaining time is computed from the manager's request time on
        // each frame.
        _bIsCoundDown = true;
    }

    private void OnRecvSaveAddress(int nEvent, object param)
    {
        // Save results are only reported in address-only mode.
        if (null == _goodsModel)
        {
            // The event payload is read as an int message ID, where 0 means the save succeeded.
            int nMessageID = (int)param;
            if (0 != nMessageID)
            {
                string strMessage = LanguageManager.getValueEx(nMessageID);
                // getValueEx seems to return the ID itself as text when it has no entry, so that
                // case falls back to message 2074.
                if (strMessage.Equals(nMessageID.ToString()))
                {
                    strMessage = LanguageManager.getValueEx(2074);
                }
                    
                MessageNotify.Instance.showMessageNotify(strMessage);
            }
            else
            {
                // On success a confirm dialog is shown whose button closes this window.
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(LanguageKeyDefine.Confirm), onClose);
                MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10150033), string.Empty, false, true);
            }
        }
    }

    //请求个人地址返回
    private void OnRecvAddress(int nEvent, object param)
    {
        SetData();
    }

    private void SetData()
    {
        // With no stored address or no stored mobile, the fields stay empty and editable and the
        // verification row stays visible.
        if (DataModule<DataMysteryShop>.Instance.ShippingAddress.IsNullOrDestroyed())
            return;

        if (DataModule<DataMysteryShop>.Instance.ShippingAddress.Mobile.IsNullOrEmpty())
            return;

        // A stored mobile means the phone is already verified, so the code input and button are
        // hidden, which also makes CheckInput skip the code check.
        _verification.gameObject.SetActive(false);
        _btnVerification.gameObject.SetActive(false);

        if (!DataModule<DataMysteryShop>.Instance.ShippingAddress.Consignee.IsNullOrEmpty())
            _name.text = DataModule<DataMysteryShop>.Instance.ShippingAddress.Consignee;

        if (!DataModule<DataMysteryShop>.Instance.ShippingAddress.ZipCode.IsNullOrEmpty())
            _zipCode.text = DataModule<DataMysteryShop>.Instance.ShippingAddress.ZipCode;

        if (!DataModule<DataMysteryShop>.Instance.ShippingAddress.Address.IsNullOrEmpty())
            _address.text = DataModule<DataMysteryShop>.Instance.ShippingAddress.Address;

        _phone.text = DataModule<DataMysteryShop>.Instance.ShippingAddress.Mobile;
        _phone.interactable = false;
        _phone.readOnly = false;
    }


    //请求个人地址信息，读取倒计时
    protected override void onStart()
    {
        base.onStart();
        // Picks up a countdown still running from an earlier request, so reopening the window
        // keeps the button locked.
        _bIsCoundDown = ManagerBase<VerifyCodeManager, IVerifyCodeManager>.Instance.IsCountDown(180);
        MonoManagerBase<MysteryShopManager, IMysteryShopManager>.Instance.ReqAddress();
    }

    private void OnBtnVerificationClick()
    {
        if (string.IsNullOrEmpty(_phone.text))
        {
            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10100063));
        }
        else if (GlobalTool.IsPhoneNum(_phone.text))
        {
            // The phone must be non-empty and pass GlobalTool.IsPhoneNum; both failures show the
            // same message.
            ManagerBase<VerifyCodeManager, IVerifyCodeManager>.Instance.GetVerifyCode(ReqVerifyCodeType.BindPersonalInfo, _phone.text);
        }
        else
        {
            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10100063));
        }
    }

    private void OnBtnConfirmClick()
    {
        bool bInputValid = CheckInput();
        if (bInputValid)
        {
            // The list order is name, phone, zip code, address, code, which ReqSaveAddress
            // receives by position.
            List<string> _list = new List<string>();
            _list.Add(_name.text.Trim());
            _list.Add(_phone.text.Trim());
            _list.Add(_zipCode.text.Trim());
            _list.Add(_address.text.Trim());
            _list.Add(_verification.text.Trim());
            MonoManagerBase<MysteryShopManager, IMysteryShopManager>.Instance.ReqSaveAddress(_list);
        }

        // Like the save request above, a prize exchange is sent only when the input is valid.
        if (bInputValid && null != _goodsModel)
        {
            ExchangeGoods eg = new ExchangeGoods();
            eg.itemId = _goodsModel.itemId;
            eg.num = 1;

            eg.consignee = _name.text.Trim();
            eg.mobile = _phone.text.Trim();
            eg.address = _address.text.Trim();
            eg.postalCode = _zipCode.text.Trim();
            eg.verifyCode = _verification.text.Trim();

            // The wait window is shown only when the manager reports that the request was sent.
            if (MonoManagerBase<MysteryShopManager, IMysteryShopManager>.Instance.ExchangeGoods(eg, _goodsModel))
                WaitWindow.Instance.show();
        }
    }

    private bool CheckInput()
    {
        // The checks run in a fixed order and only the first missing field is reported; the text
        // is checked untrimmed.
        if (string.IsNullOrEmpty(_name.text))
        {
            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10150030));
            return false;
        }

        if (string.IsNullOrEmpty(_zipCode.text))
        {
            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10150031));
            return false;
        }

        if (string.IsNullOrEmpty(_address.text))
        {
            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10150032));
            return false;
        }

        if (string.IsNullOrEmpty(_phone.text))
        {
            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10100063));
            return false;
        }

        // The code is required only while the verification button is visible, which is when no
        // mobile is stored.
        if ((_btnVerification.gameObject.activeSelf) && (string.IsNullOrEmpty(_verification.text)))
        {
            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10010035));
            return false;
        }

        return true;
    }

    void Update()
    {
        if (_bIsCoundDown)
        {
            SetBtnVerificationText();
        }
    }

    private void SetBtnVerificationText()
    {
        // Seconds left = 180 minus the time since the last request; e.g. a request 45.7 s ago
        // gives 180 - 45.7 = 134.3, which is cast to 134 and shown as "134s".
        int iSecond = (int)(180 - (DateTime.Now - ManagerBase<VerifyCodeManager, IVerifyCodeManager>.Instance.ReqVerifyCodeTime).TotalSeconds);

        if (iSecond > 0)
        {
            _btnVerification.SetEnable(false);
            _txtVerification.text = string.Format("{0}s", iSecond);
        }
        else
        {
            // Once time runs out the button is re-enabled, its label is restored and the countdown
            // flag is cleared, so Update stops redrawing it.
            _btnVerification.SetEnable(true);
            _txtVerification.text = LanguageManager.getValueEx(10010056);
            _bIsCoundDown = false;
        }            
    }
}
