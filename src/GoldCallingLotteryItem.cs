/*
 * A lottery grid cell that shows a reward's label and icon and flashes a selection light.
 * OnInitView finds the children and hides the light. SetData fills the label and icon from
 * RewardManager for tickets, and from ItemsManager's backpack item for every other reward type.
 * SetSelectTrue and SetSelectTrue2 turn the light on and schedule SetSelectFalse by name, after
 * 0.1 or 0.5 seconds, giving a short or a long flash.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using DG.Tweening;

/// <summary>
/// 金猜卡抽奖单元
/// </summary>
public class GoldCallingLotteryItem : QWMonoBehaviour
{
    private GameObject _select;
    private GameObject _best;

    /// <summary>
    /// Public, but OnInitView overwrites it with the "QWText" child.
    /// </summary>
    public QWText _awardText;
    private Image _awardIcon;
    public bool IsGet;
    protected override void OnInitView()
    {
        base.OnInitView();

        _best = _transform.FindChildObj("TheBest");
        _select = _transform.FindChildObj("SelectLight");
        _awardText = _transform.FindChild<QWText>("QWText");
        _awardIcon = _transform.FindChild<Image>("Icon");
        _select.SetActive(false);
    }

    /// <summary>
    /// 设置显示数据
    /// </summary>
    public void SetData(uint rewardId)
    {
        RewardManager.Instance.getReward(rewardId, item =>
        {
            // An empty rewardItems list leaves the cell unchanged. The check is on rewardItems,
            // while the display below reads rewardItem.
            if (item.rewardItems.Count > 0)
            {
                // Tickets are shown from reward data alone, with the name and amount joined
                // without a separator. For example, name "Card" and amount 5 give "Card5".
                if (item.rewardItem.type == RewardData.RewardType.Ticket )
                {
                    _awardText.text = item.rewardItem.name + item.rewardItem.amount;
                    if (!item.rewardItem.resName.Contains("http"))
                    {
                        ImageEx.setPic(_awardIcon, "Atlas/Shop/Shop", item.rewardItem.resName);
                        return;
                    }
                    ImageEx.SetCdnImage(_awardIcon, item.rewardItem.resName);
                }
                else
                {
                    // Other reward types need the backpack item to get a display name and icon.
                    ItemsManager.Instance.GetBackpackItemFromServer(item.rewardItem.itemId, info =>
                    {
                        if (!info.IsNullOrDestroyed())
                        {
                            // Gold shows only the item name. Other classes append "x" and the
                            // amount, so amount 3 gives "Namex3".
                            if (info.itemClass == QWData.ItemClass.Gold)
                                _awardText.text = info.itemName;
                            else
                                _awardText.text = info.itemName + "x" + item.rewardItem.amount;
                            if (!info.pngUrl.Contains("http"))
                            {
                                ImageEx.setPic(_awardIcon, "Atlas/Shop/Shop", info.pngUrl);
                                return;
                            }
                            ImageEx.SetCdnImage(_awardIcon, info.pngUrl);
                        }
                    });
                }
            }

        });
    }
    /// <summary>
    /// 设置最佳状态
    /// </summary>
    public void SetBest(bool statu)
    {
        _best.SetActive(statu);

    }

    /// <summary>
    /// Sets the light directly. A SetSelectFalse already scheduled by SetSelectTrue still turns it
    /// off later.
    /// </summary>
    public void SetSelect(bool statu)
    {
        _select.SetActive(statu);
    }

    public void SetSelectTrue()
    {

        _select.SetActive(true);
        // Invoke finds the method by its string name, so renaming SetSelectFalse would break this
        // without a compile error.
        this.Invoke("SetSelectFalse",0.1f);
    }


    public void SetSelectTrue2()
    {

        _select.SetActive(true);
        // Same as SetSelectTrue, but with a 0.5 second delay for a longer flash.
        this.Invoke("SetSelectFalse", 0.5f);
    }


    public void SetSelectFalse()
    {

        _select.SetActive(false);
    }
}
