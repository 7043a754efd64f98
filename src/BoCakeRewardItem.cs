/*
 * One row of the reward history table. init stores a BoCakeHistoryItemModel and resets the item
 * class to Unknow. show draws the title sprite, remaining count and receive state, then asks
 * RewardManager for the reward. OnRecvReward then fetches the backpack item, records its class and
 * fills the name and icon. A click reads that class: Card rewards claim one doId and go through
 * phone entry or a bind-mobile prompt, while other classes claim everything for the type in one
 * request.
 */
using System;
using System.Linq;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class BoCakeRewardItem : UITableItemBase
{
    private Image _awardType;
    private Image _awardIcon;
    private QWText _awardText;
    private QWText _times;
    private QWButton _btnReceive;
    private GameObject _goNoReceive;
    /// <summary>
    /// Null after Clear until the next init; show returns early while it is null.
    /// </summary>
    private BoCakeHistoryItemModel _data;
    /// <summary>
    /// Set only by the async item lookup, so a click before it completes is treated as a non-card
    /// claim.
    /// </summary>
    private ItemClass _itemClass;

    public BoCakeRewardItem() : base()
    {
    }

    protected override void onAwake()
    {
        base.onAwake();
        _awardType = _transform.FindChild<Image>("AwardType");
        _awardIcon = _transform.FindChild<Image>("AwardIcon");
        _awardText = _transform.FindChild<QWText>("AwardText");
        _times = _transform.FindChild<QWText>("Times");
        _btnReceive = _transform.FindChild<QWButton>("BtnReceive");
        _goNoReceive = _transform.FindChildObj("BtnUnReceive");
        _btnReceive.onClickFunc = OnBtnReceiveClick;
    }

    void OnBtnReceiveClick()
    {
        // With nothing unclaimed the click does nothing.
        if (_data.unReceiveDoIdList.Count > 0)
        {
            string doIds;
            if (_itemClass == ItemClass.Card)
            {
                // Claims only the first pending id, e.g. Type 2 and first id 105 give "2|105".
                doIds = Extension.Format("{0}|{1}", (int) _data.Type, _data.unReceiveDoIdList[0]);
                // When CanBindMobile is false the phone window gets the claim string. When it is
                // true, a dialog is shown whose OK opens UserInfoWindow, and no claim is sent.
                if (!ManagerBase<AccountManger, IAccountManger>.Instance.CanBindMobile())
                {
                    WindowManager.AddSubWindow<BoCakeRewardExchangeWindow>(true, true, doIds);
                    return;
                }
                else
                {
                    MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(2012), null);
                    MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(2013), OnBindMobile);
                    MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10580004), string.Empty, false);
                    return;
                }
            }
            else
            {
                // Non-card rewards use the literal "all" so every pending id of this type is
                // claimed at once.
                doIds = Extension.Format("{0}|all", (int) _data.Type);
            }

            // No phone number is sent for non-card claims.
            BoCakeManager.Instance.ReqOpActiReward(DataModule<DataBoCake>.Instance.ActivityId, doIds, string.Empty);
        }
    }

    void OnBindMobile()
    {
        WindowManager.AddWindow<UserInfoWindow>(CreateWinMode.CloseCurWin, true, true, null);
    }

    public override void Clear()
    {
        _data = null;
    }

    public override void init(object data)
    {
        _itemClass = ItemClass.Unknow;
        _data = (BoCakeHistoryItemModel) data;
    }

    public override void show()
    {
        if (_data.IsNullOrDestroyed())
        {
            return;
        }

        ImageEx.setPic(_awardType, "Atlas/BoCake/BoCake",
            Extension.Format("BoCake_Tittle{0}", (int) _data.Type));
        // Shows unclaimed over total, e.g. total 5 with 2 received gives "3/5".
        _times.text = (_data.totalRewardCount - _data.receiveRewardCount) + "/" + _data.totalRewardCount;
        // The receive button and the unreceived marker are mutually exclusive, both keyed on
        // pending ids.
        _btnReceive.gameObject.SetActive(_data.unReceiveDoIdList.Count > 0);
        _goNoReceive.SetActive(_data.unReceiveDoIdList.Count == 0);
        // Result arrives later in OnRecvReward, which fills the name and icon.
        ManagerBase<RewardManager, IRewardManager>.Instance.getReward(_data.RewardId, OnRecvReward);
    }

    void OnRecvReward(RewardData item)
    {
        if (item.rewardItems.Count > 0)
        {
            ManagerBase<ItemsManager, IItemsManager>.Instance.GetBackpackItemFromServer(item.rewardItem.itemId, 
                info =>
                {
                    if (info.IsNullOrDestroyed())
                    {
                        return;
                    }

                    _itemClass = info.itemClass;
                    // Card and Gold show only the name; other items append the amount, e.g. "Gem"
                    // with amount 10 gives "Gemx10".
                    if (_itemClass == ItemClass.Card || _itemClass == ItemClass.Gold)
                    {
                        _awardText.text = info.itemName;
                    }
                    else
                    {
                        _awardText.text = info.itemName + "x" + item.rewardItem.amount;
                    }

                    // A url containing "http" is loaded from the CDN; anything else is treated as
                    // a sprite name in the Shop atlas.
                    if (info.pngUrl.Contains("http"))
                    {
                        ImageEx.SetCdnImage(_awardIcon, info.pngUrl, true, true, null);
                    }
                    else
                    {
                        ImageEx.setPic(_awardIcon, "Atlas/Shop/Shop", info.pngUrl);
                    }
                });
        }
    }
}
