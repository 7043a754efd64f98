/*
 * Shows the first fund in DataRechargeFund and lets the player buy it or claim its rebate.
 * OnInitView binds the nodes and hides every button. onStart registers for the list and claim
 * events, then requests the list behind the wait window. Each list arrival runs RefreshUI, which
 * picks the visible controls from the fund's status. A successful claim or purchase callback
 * requests the list again, so the view updates through the same event path.
 */
using QWData;
using QWLib;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary> 元宝基金界面 </summary>
public class RechargeFundWindow : WindowBase
{
    /// <summary> 返利 </summary>
    private QWText _txtRebate;

    /// <summary> 基金标题 </summary>
    private QWText _txtRechargeFundTitle;

    /// <summary> 时间 </summary>
    private QWText _txtTime;

    /// <summary> 领取描述 </summary>
    private QWText _txtReceiveInfo;

    /// <summary> 列表 </summary>
    private UITable _table;

    /// <summary> 刷新提示 </summary>
    private GameObject _goRefreshTips;

    /// <summary> 已领取节点 </summary>
    private GameObject _goReceived;

    /// <summary> 充值按钮 </summary>
    private QWButton _btnBuy;

    /// <summary> 领取按钮 </summary>
    private QWButton _btnReceive;

    /// <summary> 刷新按钮 </summary>
    private QWButton _btnRefresh;

    /// <summary> 数据模型 </summary>
    private RechargeFundModel _model;

    /// <summary> 构造函数 </summary>
    public RechargeFundWindow()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnInitView()
    {
        base.OnInitView();

        _txtRebate = UITools.findChild<QWText>(_window, "Top/Rebate");
        _txtRechargeFundTitle = UITools.findChild<QWText>(_window, "Top/RechargeFundTitle");
        _txtTime = UITools.findChild<QWText>(_window, "Top/Time");
        _txtReceiveInfo = UITools.findChild<QWText>(_window, "Top/ReceiveInfo");
        _table = UITools.findChild<UITable>(_window, "DailyFundList/Viewport/Content");
        _table.SetItemPrefab("UIItem/RechargeFundItem", "cell");
        _goRefreshTips = _window.FindChild("RefreshTips").gameObject;
        _goReceived = _window.FindChild("Received").gameObject;
        _btnBuy = UITools.findChild<QWButton>(_window, "BtnBuy");
        _btnReceive = UITools.findChild<QWButton>(_window, "BtnReceive");
        _btnRefresh = UITools.findChild<QWButton>(_window, "BtnRefresh");

        // Everything stays hidden until the first list arrives, so no button can be clicked before
        // _model is set.
        _goRefreshTips.SetActive(false);
        _goReceived.SetActive(false);
        _btnBuy.gameObject.SetActive(false);
        _btnReceive.gameObject.SetActive(false);
        _btnRefresh.gameObject.SetActive(false);

        _btnBuy.onClickFunc = OnBtnBuyClick;
        _btnReceive.onClickFunc = OnBtnReceiveClick;
        _btnRefresh.onClickFunc = OnBtnRefreshClick;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void onStart()
    {
        base.onStart();

        // Handlers are registered before ReqData so that the reply event cannot arrive unheard.
        Register(Event_UI.OnRecvRechargeFundList, OnRecvRechargeFundList);
        Register(Event_UI.OnRecvReceiveRechargeRund, OnRecvReceiveRechargeRund);

        ReqData();
    }

    /// <summary> 接收元宝基金列表 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnRecvRechargeFundList(int nEvent, object param)
    {
        // Closes the wait window that ReqData opened before the list request.
        WaitWindow.Instance.hide();

        RefreshUI();
    }

    /// <summary> 接收领取元宝基金返利 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnRecvReceiveRechargeRund(int nEvent, object param)
    {
        // After a successful claim the list is fetched again so item statuses update, and the
        // fund's red dot is switched off.
        MonoManagerBase<RechargeFundManager, IRechargeFundManager>.Instance.ReqRechargeFundList();
        ManagerBase<RedDotManager, IRedDotManager>.Instance.SendEvent(RedDotType.RechargeFund, false, 0, RedDotGroup.RechargeFund);
    }

    /// <summary> 刷新UI </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RefreshUI()
    {
        do
        {
            // An empty list, including one left by a failed request, shows only the refresh prompt
            // and its button.
            if (DataModule<DataRechargeFund>.Instance.FundList.Count <= 0)
            {
                _goRefreshTips.SetActive(true);
                _btnRefresh.gameObject.SetActive(true);
                _goReceived.SetActive(false);
                _btnBuy.gameObject.SetActive(false);
                _btnReceive.gameObject.SetActive(false);
                _table.gameObject.SetActive(false);
                _txtReceiveInfo.gameObject.SetActive(false);
                break;
            }
            // Only the first fund is displayed, even if the server sent several.
            _model = DataModule<DataRechargeFund>.Instance.FundList[0];
            _goRefreshTips.SetActive(false);
            _btnRefresh.gameObject.SetActive(false);
            _table.gameObject.SetActive(true);
            // The table receives an array of the day models and builds one RechargeFundItem per
            // day.
            _table.ShowTable(_model.RechargeFundDayList.ToArray());

            // Status 0 offers purchase when DataRechargeFund.Available() allows it. Any other
            // status shows the claim button if CanReceive, and the Received marker otherwise.
            if (_model.Status == 0)
            {
                bool available = DataModule<DataRechargeFund>.Instance.Available();
                _btnBuy.gameObject.SetActive(available);
                _goReceived.SetActive(false);
                _btnReceive.gameObject.SetActive(false);
                _txtReceiveInfo.gameObject.SetActive(false);
            }
            else
            {
                _btnBuy.gameObject.SetActive(false);
                _goReceived.SetActive(!_model.CanReceive());
                _btnReceive.gameObject.SetActive(_model.CanReceive());
                _txtReceiveInfo.gameObject.SetActive(true);
            }

            _txtRebate.text = _model.Rebate;
            _txtRechargeFundTitle.text = _model.Name;
            // The time text is cleared, although the begin and end times are stored in the data
            // module.
            _txtTime.text = string.Empty;

            // For example, 300 coins received with 4 days left formats text 10240005 with 300 and
            // 4.
            if (_model.RemainedDays() > 0)
            {
                _txtReceiveInfo.text = string.Format(LanguageManager.getValueEx(10240005), _model.ReceivedCoin(), _model.RemainedDays());
                break;
            }
            else
            {
                // 最后一天特殊处理下（策划要求）
                _txtReceiveInfo.text = string.Format(LanguageManager.getValueEx(10240004), _model.ReceivedCoin());
                // On the last day the Received marker is hidden even when nothing can be claimed.
                _goReceived.SetActive(false);
            }
        } while (false);
    }

    /// <summary> 请求数据 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ReqData()
    {
        WaitWindow.Instance.show();
        MonoManagerBase<RechargeFundManager, IRechargeFundManager>.Instance.ReqRechargeFundList();
    }

    /// <summary> 点击了充值按钮 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnBtnBuyClick()
    {
        // Guards clicks made before any list has set _model.
        if (_model.IsNullOrDestroyed())
        {
            return;
        }

        // Availability is checked again at click time, and notice 10500005 is shown when the fund
        // is not available.
        if (!DataModule<DataRechargeFund>.Instance.Available())
        {
            MessageNotify.Instance.showMessageNotify(10500005);
            return;
        }

        IClientInfo clicentInfo = ClientManager.Instance.client;
        // Uses the first SDK value by default; on iOS with IOS_CHARGE_SWITCH on, the second value
        // is used.
        int alnonixForm = clicentInfo.firstSdkAlnonixFrom;
        if (GlobalTool.IsiOS())
        {
            bool switchFlag = DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.IOS_CHARGE_SWITCH);
            if (switchFlag)
            {
                alnonixForm = clicentInfo.secondSdkAlnonixFrom;
            }
        }
        // The RMB price is cast to int, which drops any fraction, so 6.5 would become 6.
        MonoManagerBase<ObdalixManger, IObdalixManger>.Instance.alnonix(new RechargeItem(_model.RechargeID, RechargeType.Nomarl, alnonixForm, _model.Name, (int)_model.RMB), delegate (RechargeItem x) 
        {
            // After the purchase callback, the list is requested again so the new status is shown.
            MonoManagerBase<RechargeFundManager, IRechargeFundManager>.Instance.ReqRechargeFundList();
        });
    }

    /// <summary> 点击了领取按钮 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnBtnReceiveClick()
    {
        if (_model.IsNullOrDestroyed())
        {
            return;
        }

        // The claim callback in RechargeFundManager hides this wait window on every outcome.
        WaitWindow.Instance.show();
        MonoManagerBase<RechargeFundManager, IRechargeFundManager>.Instance.ReqReceiveRechargeFund(_model.RechargeID);
    }

    /// <summary> 点击了刷新按钮 </summary>
    private void OnBtnRefreshClick()
    {
        // The refresh button is only visible when the list is empty, and it repeats the initial
        // request.
        ReqData();
    }
}
