/*
 * Drives a lucky-draw window. On start it asks for activity details, and it enables the
 * single-draw and ten-draw buttons once the details or an activation event arrive. A button press
 * sends a draw request only when enough lucky cards are held. While the request is pending, both
 * buttons are disabled and grayed. A ten-draw result swaps the button row for ten reward slots,
 * which later reward events fill in order, and a hide event brings the buttons back.
 */
using System.Collections.Generic;
using QWData;
using QWLib;
using static QWLib.Utility;
using UnityEngine;
using String = System.String;

public class GoldCallingWindow : WindowBase
{
    private GameObject _goldCallingLotteryPanel;
    private GameObject _buttonLayout;
    private GameObject _tenDraw;
    private QWButton _oneBtn;
    private QWButton _tenBtn;
    private QWButton _helpBtn;
    private GameObject _oneBtnGray;
    private GameObject _tenBtnGray;
    /// <summary>
    /// Reward slots Draw1 to Draw10 in order, filled front to back by OnActivationReward.
    /// </summary>
    private List<GoldCallingDrawItem> _drawList = new List<GoldCallingDrawItem>();
    /// <summary>
    /// Index of the next slot to fill. Each draw response resets it to 0, so a new ten-draw starts
    /// at the first slot.
    /// </summary>
    private int _drawIndex = 0;

    #region 界面初始化

    protected override void OnInitView()
    {
        base.OnInitView();
        _goldCallingLotteryPanel = Extension.FindChildObj(_window, "LuckDraw/LotteryPanel", false);

        _buttonLayout = Extension.FindChildObj(_window, "LuckDraw/ButtonLayout", false);
        _tenDraw = Extension.FindChildObj(_window, "LuckDraw/TenDraw", false);
        _oneBtn = Extension.FindChild<QWButton>(_window, "LuckDraw/ButtonLayout/OneBtn", false);
        _tenBtn = Extension.FindChild<QWButton>(_window, "LuckDraw/ButtonLayout/TenBtn", false);
        
        _helpBtn = Extension.FindChild<QWButton>(_window, "LuckDraw/ButtonLayout/Helpbg", false);
        _oneBtnGray = Extension.FindChildObj(_window, "LuckDraw/ButtonLayout/OneBtn/NotUsed", false);
        _tenBtnGray = Extension.FindChildObj(_window, "LuckDraw/ButtonLayout/TenBtn/NotUsed", false);

        // Attaches a GoldCallingDrawItem to each of the ten slot objects and hides the slot; a
        // slot that already has one gets no second one.
        for (int i = 1; i <= 10; i++)
        {
            if (Extension.FindChildObj(_window, String.Format("LuckDraw/TenDraw/Draw/Draw{0}", i), false).GetComponent<GoldCallingDrawItem>() != null)
                continue;
            _drawList.Add(Extension.FindChildObj(_window, String.Format("LuckDraw/TenDraw/Draw/Draw{0}", i), false).AddComponent<GoldCallingDrawItem>());
            _drawList[i - 1].gameObject.SetActive(false);
        }
        _buttonLayout.SetActive(true);
        _tenDraw.SetActive(false);
        // Both buttons start disabled and ungrayed until SetButtonStatu runs on a details or
        // activation event.
        _oneBtn.SetEnable(false, false);
        _tenBtn.SetEnable(false, false);
        _oneBtnGray.SetActive(false);
        _tenBtnGray.SetActive(false);
    }
    #endregion

    #region 绑定事件
    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_GoldCalling.RecvOpActiDetial, OnRecvOpActiDetial);
        Register(Event_GoldCalling.RecvOpActiDo, OnRecvOpActiDo);
        Register(Event_GoldCalling.ActivationButton,OnActivationButton);
        Register(Event_GoldCalling.ActivationReward, OnActivationReward);
        Register(Event_GoldCalling.HideReward, OnHideReward);
        _oneBtn.onClickFunc = OnOneBtnClick;
        _tenBtn.onClickFunc = OnTenBtnClick;
        _helpBtn.onClickFunc = OnHelpBtnClick;
    }

    #region Event回调

    private void OnHideReward(int nEvent, object param)
    {
        // Hides every slot and shows the button row again, undoing the ten-draw layout.
        for (int i = 0; i < _drawList.Count; i++)
        {
            _drawList[i].gameObject.SetActive(false);
        }
        _buttonLayout.SetActive(true);
        _tenDraw.SetActive(false);
    }

    private void OnActivationReward(int nEvent, object param)
    {
        // The direct cast throws if param is any other type.
        var model = (GoldCallingRewardModel)param;
        
        // Rewards past the last slot are dropped: after a reset, the eleventh event finds
        // _drawIndex at 10 and returns.
        if (_drawIndex >= _drawList.Count)
            return;
        _drawList[_drawIndex].gameObject.SetActive(true);
        _drawList[_drawIndex].SetData(model.RewardId);
        // Sets the best mark either way, so a slot reused from an earlier draw has its old mark
        // explicitly cleared.
        if (model.IsBest)
        {
            _drawList[_drawIndex].SetBest(true);
        }
        else
        {
            _drawList[_drawIndex].SetBest(false);
        }
        _drawIndex++;
    }

    private void OnActivationButton(int nEvent, object param)
    {
        SetButtonStatu();
    }

    private void OnOneBtnClick()
    {
        // A single draw needs at least one lucky card. Otherwise a prompt appears, where OK opens
        // the market through Confirm and Cancel does nothing.
        if (DataGoldCalling.Instance.LuckyCardNum <= 0)
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(2013), Confirm);
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(2012), null);
            MessageNotify.Instance.showNotify(10510003, 0, false, true);
            return;
        }

        // Both buttons stay grayed and disabled until an ActivationButton event re-runs
        // SetButtonStatu, which blocks a second request while this one is pending.
        _oneBtnGray.SetActive(true);
        _tenBtnGray.SetActive(true);
        _oneBtn.SetEnable(false, false);
        _tenBtn.SetEnable(false, false);
        GoldCallingManager.Instance.ReqOpActiDo("1");
    }

    private void OnTenBtnClick()
    {
        // A ten-draw needs at least ten cards: with 9 cards the check 9 <= 9 is true and the same
        // prompt appears.
        if (DataGoldCalling.Instance.LuckyCardNum <= 9)
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(2013), Confirm);
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(2012), null);
            MessageNotify.Instance.showNotify(10510003, 0, false, true);
            return;
        }
        
        _tenBtnGray.SetActive(true);
        _oneBtnGray.SetActive(true);
        _tenBtn.SetEnable(false, false);
        _oneBtn.SetEnable(false, false);
        GoldCallingManager.Instance.ReqOpActiDo("10");
    }

    private void Confirm()
    {
        WindowManager.AddWindow<MarketWindow>(CreateWinMode.CloseCurWin, true, true, 0);
    }
    private void OnHelpBtnClick()
    {
        WindowManager.AddWindow<GeneralHelpWindow>(CreateWinMode.KeepCurWin, true, true, 10510001);
    }

    private void OnRecvOpActiDetial(int nEvent, object param)
    {
        SetButtonStatu();
        // The lottery panel component is added only on the first details response; later responses
        // reuse it.
        if (_goldCallingLotteryPanel.GetComponent<GoldCallingLotteryPanel>() == null)
        {
            _goldCallingLotteryPanel.AddComponent<GoldCallingLotteryPanel>();
        }
    }
    private void OnRecvOpActiDo(int nEvent, object param)
    {
        // Resets the slot index before the reward events for this draw arrive, so they fill slots
        // starting from Draw1.
        _drawIndex = 0;
        var model = DataGoldCalling.Instance.DoResult;
        // DoType 1 goes to OneResult, DoType 10 shows the ten slots in place of the buttons, and
        // any other value changes nothing here.
        if (model.DoType == 1)
        {
            OneResult(model);
            return;
        }
        if (model.DoType == 10)
        {
            _buttonLayout.SetActive(false);
            _tenDraw.SetActive(true);
        }
    }

    
    #endregion
    #endregion
    #region 方法

    private void OneResult(ResultModel model)
    {
    }

    private void TenResult(ResultModel model)
    {
    }

    private void SetButtonStatu()
    {
        // Re-enables both buttons and sets each gray overlay from the card count: 0 cards grays
        // both, 5 grays only the ten-draw button, and 10 or more grays neither. The click handlers
        // check the count again, so pressing a grayed button still shows the prompt.
        _oneBtn.SetEnable(true, true);
        if (DataGoldCalling.Instance.LuckyCardNum <= 0)
        {
            _oneBtnGray.SetActive(true);
        }
        else
        {
            _oneBtnGray.SetActive(false);
        }
        _tenBtn.SetEnable(true, true);
        if (DataGoldCalling.Instance.LuckyCardNum <= 9)
        {
            _tenBtnGray.SetActive(true);
        }
        else
        {
            _tenBtnGray.SetActive(false);
        }
        
    }

    protected override void onStart()
    {
        base.onStart();
        // Details are requested only while the activity exists; otherwise no request is sent.
        if (ActivityMgrBase<GoldCallingManager, IGoldCallingManager>.Instance.IsActivityExits())
        {
            ActivityMgrBase<GoldCallingManager, IGoldCallingManager>.Instance.ReqOpActiDetial();
        }

    }
    #endregion
}
