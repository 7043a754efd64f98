/*
 * One card in a points-draw flop round. Clicking it sends a draw request built from the current
 * gear and this card's index, then broadcasts FlopCard, which makes every card stop taking clicks.
 * When a successful result arrives, each card fills in its prize from the reward-list entry at its
 * own index. The card whose index matches the selected number plays Select and, two seconds later,
 * broadcasts PlayEnd with its index. On PlayEnd every other card turns its mask on and plays Open.
 */
using QWData;
using QWLib;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PointsDrawFlopItem : QWMonoBehaviour
{

    QWButton _button;
    Animator _animator;
    /// <summary>
    /// Used both to build the request string and to pick this card's entry from RewardList, so it
    /// must be a valid index into that list.
    /// </summary>
    public int index;
    Image _itemIcon;
    QWText _itemName;
    QWText _unitPrice;
    GameObject _mask;

    protected override void onAwake()
    {
        base.onAwake();
        _animator = _transform.GetComponent<Animator>();
        _mask = _transform.FindChildObj("Mask");
        _button = _transform.GetComponent<QWButton>();
        _itemIcon = _transform.findChild<Image>("Prize/ItemIcon");
        _itemName = _transform.findChild<QWText>("Prize/ItemName");
        _unitPrice = _transform.findChild<QWText>("Prize/UnitPrice");

        _button.interactable = true;
    }

    protected override void AddEventListeners()
    {
        _button.onClickFunc = OnOpenClick;
        Register(Event_PointsDraw.RecvOpActiDo, onRecvOpActiDo);
        Register(Event_PointsDraw.PlayEnd, onPlayEnd);
        Register(Event_PointsDraw.FlopCard, onFlopCard);
        base.AddEventListeners();
    }

    void onFlopCard(int nEvent, object param)
    {
        // This also runs when the window auto-picks on timeout, so no card can be clicked after a
        // pick has been made.
        _button.interactable = false;
    }

    void onPlayEnd(int nEvent, object param)
    {
        // The payload is the selected card's index, sent as a boxed int by Play.
        int selectNum = (int)param;
        // The selected card keeps its Select state; only the other cards are revealed.
        if (selectNum == index)
        {
            return;
        }
        _mask.SetActive(true);
        _animator.SetTrigger("Open");
    }

    void onRecvOpActiDo(int nEvent, object param)
    {
        DoResultModel doRes = param as DoResultModel;
        // A non-zero result leaves the card unchanged; the window closes in that case.
        if (doRes.Result != 0)
        {
            return;
        }
        // Every card hides its mask here, and the unselected cards turn it back on at PlayEnd.
        _mask.SetActive(false);
        // The lookup is asynchronous, so the labels may be filled in after the Select animation
        // has already started.
        ManagerBase<RewardManager, IRewardManager>.Instance.getReward(doRes.RewardList[index], (item) =>
        {
            if (item.rewardItems.Count <= 0)
            {
                return;
            }
            // The reward amount is shown first. For Gold, Diamond and Ticket items, the backpack
            // lookup below replaces it with reverse2.
            _unitPrice.text = $"{item.rewardItem.amount}";
            // For non-item rewards, the name and icon come from the reward data itself. Item
            // rewards get them from the backpack lookup below.
            if (item.rewardItem.type != RewardData.RewardType.Item)
            {
                _itemName.text = item.rewardItem.name;
                _itemIcon.setPic("Atlas/Shop/Shop", item.rewardItem.resName);
            }
            if(item.rewardItem.itemId> 0)
            {
                // This second asynchronous lookup runs only for a positive itemId, and it
                // overrides the name and icon with server data.
                ManagerBase<ItemsManager, IItemsManager>.Instance.GetBackpackItemFromServer(item.rewardItem.itemId, (info) => {
                    if (!info.IsNullOrDestroyed())
                    {
                        if (info.itemClass == ItemClass.Gold)
                        {
                            _unitPrice.text = $"{info.reverse2}";
                        }
                        else if (info.itemClass == ItemClass.Diamond)
                        {
                            _unitPrice.text = $"{info.reverse2}";
                        }
                        else if (info.itemClass == ItemClass.Ticket)
                        {
                            _unitPrice.text = $"{info.reverse2}";
                        }
                        _itemName.text = info.itemName;
                        // A pngUrl containing "http" is loaded from the CDN; any other value is
                        // used as a sprite name in the shop atlas.
                        if (info.pngUrl.Contains("http"))
                        {
                            ImageEx.SetCdnImage(_itemIcon, info.pngUrl);
                        }
                        else
                        {
                            _itemIcon.setPic("Atlas/Shop/Shop", info.pngUrl);
                        }
                    }
                });
            }
        });
        // Only the matching card starts Play, and it starts without waiting for the reward
        // callbacks.
        if (doRes.SelectNumber == index)
        {
            _animator.SetTrigger("Select");
            base.StartCoroutine("Play");
        }
    }

    void OnOpenClick()
    {
        string param = "";
        {
            // The request takes the form "gear,index", so gear 2 with card 3 gives "2,3".
            param =  $"{DataModule<DataPointsDraw>.Instance.CurrentGear},{index}";
        }

        MonoManagerBase<PointsDrawManager, IPointsDrawManager>.Instance.ReqOpActiDo(param);
        // Broadcasting FlopCard disables every card and stops the window's countdown.
        EventSystem.SendEvent(Event_PointsDraw.FlopCard);
    }

    protected override void OnInitView()
    {
        base.OnInitView();
    }

    protected override void onDestroy()
    {
        base.onDestroy();
    }

    protected override void onStart()
    {
        base.onStart();
    }


    IEnumerator Play()
    {
        // PlayEnd fires two seconds after the Select trigger.
        yield return new WaitForSeconds(2);
        QWLib.EventSystem.SendEvent(Event_PointsDraw.PlayEnd, index);
    }

}
