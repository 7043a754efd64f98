/*
 * A reward cell that finds its best marker, icon and name children when its view is initialized,
 * and shows "0" as the name until data arrives. SetData asks RewardManager for the reward and, for
 * rewards not of Item type, shows the reward's own name and atlas icon. For a nonzero item id it
 * then asks ItemsManager for the backpack item and overwrites the name and icon from it. Icons
 * whose path contains "http" load from the CDN, and all others load from the shop atlas. SetBest
 * only toggles the marker and relies on OnInitView having run first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using QWData;

/// <summary>
/// 金猜卡getitem单元
/// </summary>
public class GoldCallingDrawItem : QWMonoBehaviour
{
    private Image _itemIcon;
    private QWText _itemName;

    /// <summary>
    /// Set in OnInitView; SetBest uses it, so SetBest must not be called before the view is
    /// initialized.
    /// </summary>
    private GameObject _best;
    protected override void OnInitView()
    {
        base.OnInitView();
        _best = _transform.FindChildObj("TheBest");
        _itemIcon = _transform.FindChild<Image>("Icon");
        _itemName = _transform.FindChild<QWText>("QWText");

        // ResetView writes to _itemName, so it has to come after the child lookups above.
        ResetView();
    }
    /// <summary>
    /// 重置
    /// </summary>
    void ResetView()
    {
        // Placeholder name that stays until a reward lookup callback writes a real name.
        _itemName.text = "0";
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
    }

    protected override void onStart()
    {
        base.onStart();
    }

    /// <summary>
    /// 设置显示数据
    /// </summary>
    public void SetData(uint rewardId)
    {
        // Name and icon are written only inside the getReward and GetBackpackItemFromServer
        // callbacks, so the cell changes when those callbacks run, not when SetData returns.
        RewardManager.Instance.getReward(rewardId, item =>
        {
            // For Item-type rewards nothing is shown at this step; their name and icon come only
            // from the backpack lookup below.
            if (item.rewardItem.type != RewardData.RewardType.Item)
            {
                _itemName.text = item.rewardItem.name;
                ImageEx.setPic(_itemIcon, "Atlas/Shop/Shop", item.rewardItem.resName);
            }
            // An item id of 0 skips the backpack lookup, so the reward-level name and icon, if
            // any, are the final display.
            if (item.rewardItem.itemId == 0)
                return;
            // All four branches below do the same work, whatever the item class. If info is null
            // or destroyed, no branch runs and the display keeps its earlier values.
            ItemsManager.Instance.GetBackpackItemFromServer(item.rewardItem.itemId, info =>
            {
                if (!info.IsNullOrDestroyed() && info.itemClass == ItemClass.Gold)
                {
                    _itemName.text = info.itemName;
                    // A pngUrl containing "http" goes to SetCdnImage; any other value is treated
                    // as a sprite name in the shop atlas. The return only skips the CDN call.
                    if (!info.pngUrl.Contains("http"))
                    {
                        ImageEx.setPic(_itemIcon, "Atlas/Shop/Shop", info.pngUrl);
                        return;
                    }
                    ImageEx.SetCdnImage(_itemIcon, info.pngUrl);
                }
                else if (!info.IsNullOrDestroyed() && info.itemClass == ItemClass.Diamond)
                {
                    _itemName.text = info.itemName;
                    if (!info.pngUrl.Contains("http"))
                    {
                        ImageEx.setPic(_itemIcon, "Atlas/Shop/Shop", info.pngUrl);
                        return;
                    }
                    ImageEx.SetCdnImage(_itemIcon, info.pngUrl);
                }
                else if (!info.IsNullOrDestroyed() && info.itemClass == ItemClass.Ticket)
                {
                    _itemName.text = info.itemName;
                    if (!info.pngUrl.Contains("http"))
                    {
                        ImageEx.setPic(_itemIcon, "Atlas/Shop/Shop", info.pngUrl);
                        return;
                    }
                    ImageEx.SetCdnImage(_itemIcon, info.pngUrl);
                }
                else if (!info.IsNullOrDestroyed())
                {
                    _itemName.text = info.itemName;
                    if (!info.pngUrl.Contains("http"))
                    {
                        ImageEx.setPic(_itemIcon, "Atlas/Shop/Shop", info.pngUrl);
                        return;
                    }
                    ImageEx.SetCdnImage(_itemIcon, info.pngUrl);
                }


            });
        });
    }
    /// <summary>
    /// 设置最佳状态
    /// </summary>
    public void SetBest(bool statu)
    {
        // Throws if _best was never assigned, because OnInitView had not run.
        _best.SetActive(statu);
    }
}
