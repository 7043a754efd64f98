/*
 * Shows one reward entry of a points-draw gear. `init` stores the model and `show` requests the
 * reward by id. `OnRewardLoaded` fills the amount, and for non-item rewards it also fills the name
 * and the atlas icon. When the reward carries a nonzero item id, it asks for that item's info, and
 * `OnItemInfoLoaded` overwrites the name, the icon and, for some item classes, the price.
 */
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using QWData;


public class PointsDrawItem : UITableItemBase
{
    private Image _itemIcon;
    private QWText _itemName;
    private QWText _unitPrice;

    private PointsDrawRewardModel _rewardmodel;

    protected override void onAwake()
    {
        base.onAwake();
        // The trailing false is passed for each lookup; the three widgets are cached once here and
        // reused by both load callbacks.
        this._itemIcon = UITools.findChild<Image>(this._transform, "ItemIcon", false);
        this._itemName = UITools.findChild<QWText>(this._transform, "ItemName", false);
        this._unitPrice = UITools.findChild<QWText>(this._transform, "UnitPrice", false);
    }

    public override void Clear()
    {
    }

    public override void init(object data)
    {
        // `as` leaves `_rewardmodel` null when the data is not a `PointsDrawRewardModel`.
        this._rewardmodel = data as PointsDrawRewardModel;
    }

    public override void show()
    {
        // The widgets are filled later in `OnRewardLoaded`, not during `show`.
        RewardManager.Instance.getReward(_rewardmodel.RewardId, OnRewardLoaded);
        Debug.Log(_rewardmodel.RewardId);
    }

    void OnRewardLoaded(RewardData item)
    {
        if (item.rewardItems.Count > 0)
        {
            _unitPrice.text = item.rewardItem.amount + "";
            // Item-type rewards skip this step; their name and icon come from the item-info lookup
            // below instead.
            if (item.rewardItem.type != RewardData.RewardType.Item)
            {
                _itemName.text = item.rewardItem.name;
                ImageEx.setPic(_itemIcon, "Atlas/Shop/Shop", item.rewardItem.resName);
            }
            if (item.rewardItem.itemId != 0)
                ItemsManager.Instance.GetBackpackItemFromServer(item.rewardItem.itemId, OnItemInfoLoaded);
        }
    }

    void OnItemInfoLoaded(ItemInfoModel info)
    {
        // A null or destroyed info leaves the reward values already written in place.
        if (Extension.IsNullOrDestroyed(info))
            return;

        // Only Gold, Ticket and Diamond replace the price with `reverse2`; other classes keep the
        // reward amount.
        if (info.itemClass == ItemClass.Gold || info.itemClass == ItemClass.Ticket)
            _unitPrice.text = info.reverse2 + "";
        else
        {
            if (info.itemClass == ItemClass.Diamond)
                _unitPrice.text = info.reverse2 + "";
        }
        _itemName.text = info.itemName;

        // A `pngUrl` containing "http" is loaded remotely; any other value is treated as a sprite
        // name in the Shop atlas.
        if (info.pngUrl.Contains("http"))
            ImageEx.SetCdnImage(_itemIcon, info.pngUrl, true);
        else
            ImageEx.setPic(_itemIcon, "Atlas/Shop/Shop", info.pngUrl);
    }
}
