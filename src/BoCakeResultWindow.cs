/*
 * Shows a BoCake result from a BoCakeResultInfo passed as the window data, whose Type selects
 * which of the seven No0–No6 markers is shown. A positive Type also reveals the title, reward
 * panel and confirm button, and looks up the reward so its item name, amount and icon can be
 * filled in. Confirm claims the reward by Type and receive id, sending card rewards through a
 * mobile-binding prompt or an exchange sub-window. The window closes when the RecvOpActiReward
 * event arrives, or when Continue is pressed.
 */
using System;
using System.Collections.Generic;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class BoCakeResultWindow : WindowBase
{
    protected override void OnInitView()
    {
        base.OnInitView();
        // Stays 0 unless onStart sees a positive Type.
        this._reveiveId = 0;
        this._number = this._window.FindChild<QWText>("BoCakePaneldReward/Number", false);
        this._iconImage = this._window.FindChild<Image>("BoCakePaneldReward/IconImage", false);
        this._goTitle = this._window.FindChildObj("Title", false);
        // Markers are added in order so the list index equals the integer result Type.
        this._list.Add(this._window.FindChildObj("No0", false));
        this._list.Add(this._window.FindChildObj("No1", false));
        this._list.Add(this._window.FindChildObj("No2", false));
        this._list.Add(this._window.FindChildObj("No3", false));
        this._list.Add(this._window.FindChildObj("No4", false));
        this._list.Add(this._window.FindChildObj("No5", false));
        this._list.Add(this._window.FindChildObj("No6", false));
        this._btnConfirm = this._window.FindChild<QWButton>("GameObject/btnConfirm", false);
        this._btnContinue = this._window.FindChild<QWButton>("GameObject/btnContinue", false);
        this._rewardPanel = this._window.FindChildObj("BoCakePaneldReward", false);
        // Everything starts hidden; onStart reveals only what the result needs.
        this._iconImage.gameObject.SetActive(false);
        this._goTitle.SetActive(false);
        this._number.text = string.Empty;
        this._rewardPanel.SetActive(false);
        this._btnConfirm.gameObject.SetActive(false);
        for (int i = 0; i < this._list.Count; i++)
        {
            this._list[i].gameObject.SetActive(false);
        }
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        this._btnConfirm.onClickFunc = new Action(this.OnConfirmclick);
        this._btnContinue.onClickFunc = new Action(this.OnBtnContinueClick);
        base.Register(Event_BoCake.RecvOpActiReward, new OnEventFunc(this.OnRecvOpActiReward));
    }

    private void OnBtnContinueClick()
    {
        this.Close();
        // The NotifyBoCake event is sent with no payload.
        EventSystem.SendEvent(Event_BoCake.NotifyBoCake, null);
    }

    private void OnConfirmclick()
    {
        // The claim key is "Type|receiveId", so Type 2 with receive id 15 gives "2|15".
        string str = "{0}|{1}".Format(new object[]
        {
            (int)this._boCakeResultInfo.Type,
            this._reveiveId
        });
        // _itemClass is set by the asynchronous item lookup in OnGetReward and holds the enum
        // default until that callback runs.
        if (this._itemClass != ItemClass.Card)
        {
            MonoManagerBase<BoCakeManager, IBoCakeManager>.Instance.ReqOpActiReward(DataModule<DataBoCake>.Instance.ActivityId, str, string.Empty);
            return;
        }
        // When CanBindMobile returns false, the key goes straight to the exchange sub-window;
        // otherwise a prompt offers to open the user info window.
        if (!ManagerBase<AccountManger, IAccountManger>.Instance.CanBindMobile())
        {
            WindowManager.AddSubWindow<BoCakeRewardExchangeWindow>(true, true, str);
            return;
        }
        MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(2012), null);
        MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(2013), new Action(this.OnBindMobile));
        MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10580004), string.Empty, false, true);
    }

    private void OnBindMobile()
    {
        WindowManager.AddWindow<UserInfoWindow>(CreateWinMode.CloseCurWin, true, true, null);
    }

    /// <summary>
    /// Reply to ReqOpActiReward, so after a direct claim the window stays open until the event is
    /// received.
    /// </summary>
    private void OnRecvOpActiReward(int nEvent, object param)
    {
        this.Close();
    }

    protected override void onStart()
    {
        base.onStart();
        if (this._data.IsNullOrDestroyed<object>())
        {
            return;
        }
        // A payload of another type becomes null through the as cast and is caught by the check
        // below.
        this._boCakeResultInfo = (this._data as BoCakeResultInfo);
        if (this._boCakeResultInfo.IsNullOrDestroyed<BoCakeResultInfo>())
        {
            return;
        }
        // Type indexes _list directly, so it must lie in 0..6.
        this._list[(int)this._boCakeResultInfo.Type].SetActive(true);
        // Type 0 or below shows only its marker, with no reward panel or confirm button.
        if ((int)this._boCakeResultInfo.Type <= 0)
        {
            return;
        }
        this._reveiveId = this._boCakeResultInfo.ReceiveId;
        this._goTitle.SetActive(true);
        this._rewardPanel.SetActive(true);
        this._iconImage.gameObject.SetActive(true);
        this._btnConfirm.gameObject.SetActive(true);
        ManagerBase<RewardManager, IRewardManager>.Instance.getReward(this._boCakeResultInfo.RewardId, new RewardFunc(this.OnGetReward));
    }

    private void OnGetReward(RewardData item)
    {
        // An empty reward leaves the panel blank; otherwise only item.rewardItem is shown.
        if (item.rewardItems.Count <= 0)
        {
            return;
        }
        ManagerBase<ItemsManager, IItemsManager>.Instance.GetBackpackItemFromServer(item.rewardItem.itemId, delegate (ItemInfoModel info)
        {
            if (info.IsNullOrDestroyed<ItemInfoModel>())
            {
                return;
            }
            this._itemClass = info.itemClass;
            // Card and Gold show the bare name; other classes append the amount, giving for
            // example the name followed by "x3".
            if (this._itemClass == ItemClass.Card || this._itemClass == ItemClass.Gold)
            {
                this._number.text = info.itemName;
            }
            else
            {
                this._number.text = info.itemName + "x" + item.rewardItem.amount;
            }
            // A pngUrl containing "http" is loaded from the CDN; any other value is used as a
            // sprite name in the Shop atlas.
            if (info.pngUrl.Contains("http"))
            {
                ImageEx.SetCdnImage(this._iconImage, info.pngUrl, true, true, null);
            }
            else
            {
                ImageEx.setPic(this._iconImage, "Atlas/Shop/Shop", info.pngUrl);
            }
        });
    }

    private BoCakeResultInfo _boCakeResultInfo;

    private QWText _number;

    private Image _iconImage;

    private GameObject _goTitle;

    private List<GameObject> _list = new List<GameObject>();

    private QWButton _btnConfirm;

    private QWButton _btnContinue;

    private GameObject _rewardPanel;

    private int _reveiveId;

    private ItemClass _itemClass;
}
