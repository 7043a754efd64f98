/*
 * Sub-window that collects a phone number for claiming a reward; the claim string arrives as the
 * window's _data. Confirm rejects an empty field or one failing GlobalTool.IsPhoneNum with a
 * numbered message, otherwise sends ReqOpActiReward with the current activity id. When
 * RecvOpActiReward arrives, the window closes and saves the entered number into DataUser.email,
 * which hides the Tips text on later opens.
 */
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using QWData;

public class BoCakeRewardExchangeWindow : WindowBase
{
    private InputField _phone;
    private QWText _tip;

    public BoCakeRewardExchangeWindow()
    {
    }

    protected override void OnInitView()
    {
        base.OnInitView();
        _phone = _window.FindChild<InputField>("Phone");
        QWButton.initButton(_window, "BtnConfirm", Confirm);
        QWButton.initButton(_window, "BtnCancel", Close);
        _tip = _window.FindChild<QWText>("Tips");
        // Tips stays visible only while no number has been stored yet.
        if (!DataModule<DataUser>.Instance.email.IsNullOrEmpty())
            _tip.gameObject.SetActive(false);
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();

        Register(Event_BoCake.RecvOpActiReward, OnRecvOpActiReward);
    }

    private void OnRecvOpActiReward(int nEvent, object param)
    {
        Close();
        DataUser _dataUser = QWData.DataModule<DataUser>.Instance;
        _dataUser.email = _phone.text;
    }

    void Confirm()
    {
        // BoCakeRewardItem passes a "type|doId" string here as the window data.
        string doIds = _data.ToString();
        if (_phone.text.IsNullOrEmpty())
        {
            MessageNotify.Instance.showMessageNotify(10010053);
        }
        else
        {
            if (GlobalTool.IsPhoneNum (_phone.text))
            {
                BoCakeManager.Instance.ReqOpActiReward(DataModule<DataBoCake>.Instance.ActivityId, doIds, _phone.text);
            }
            else
            {
                MessageNotify.Instance.showMessageNotify(3040);
            }                
        }
    }
}
