/*
 * Renders one chest row in a table from a QWData.BattleChestItemModel. The Schedule appears in a
 * localized caption and as the slider's maximum, and the Condition as the slider value and a
 * "Condition/Schedule" label. Rewards get a shop-atlas gold icon. The second reward slot starts
 * hidden and is revealed only from the RewardManager callback. All drawing happens in init, while
 * show does nothing and Clear only drops the data reference.
 */
using UnityEngine;
using System;

public class PrizePoolWarAwardBoxItem : UITableItemBase
{
    private QWText _number;
    private QWText _content;
    private UnityEngine.UI.Slider _level;
    private QWData.BattleChestItemModel _data;
    private QWText _prize1;
    private UnityEngine.UI.Image _prize1Img;
    private QWText _prize2;
    private UnityEngine.UI.Image _prize2Img;
    private GameObject _reward2;

    protected override void onAwake()
    {
        base.onAwake();
        _number = _transform.FindChild<QWText>("Number/Nub");
        _level = _transform.FindChild<UnityEngine.UI.Slider>("Level");
        _content = _transform.FindChild<QWText>("Level/content");
        _prize1 = _transform.FindChild<QWText>("Prize/Prize1/QWText");
        _prize1Img = _transform.FindChild<UnityEngine.UI.Image>("Prize/Prize1/Image");
        _prize2 = _transform.FindChild<QWText>("Prize/Prize2/QWText");
        _prize2Img = _transform.FindChild<UnityEngine.UI.Image>("Prize/Prize2/Image");
        _reward2 = _transform.FindChildObj("Prize/Prize2");
    }

    public override void Clear()
    { 
        _data = null;
    }

    public override void init(object data)
    {
        _data = (QWData.BattleChestItemModel) data;
        _number.text = string.Format(QWLib.LanguageManager.getValueEx(10550000), _data.Schedule); 
        // maxValue is set before value because a Unity Slider clamps value to its current range,
        // so Condition 8 against a leftover maximum of 5 would show as 5.
        _level.maxValue = _data.Schedule;
        _level.value = _data.Condition; 
        _content.text = _data.Condition + "/" + _data.Schedule; 
         
        _prize1.text = GlobalTool.formateMoney(_data.Rewards, GlobalTool.FormateMoneyType.TypeFloatW);
        // Index picks the icon tier, capped at gold10: index 3 gives "gold3" and index 14 gives
        // "gold10".
        string imgStr = _data.index <= 10 ? "gold" + _data.index : "gold10";
        ImageEx.setPic(_prize1Img, "Atlas/Shop/Shop", imgStr);
        // Hidden first, so a slot shown for earlier data stays off unless this data's reward
        // lookup returns items.
        _reward2.SetActive(false);

        QWLib.ManagerBase<QWLib.RewardManager, QWLib.IRewardManager>.Instance.getReward(_data.OtherReward, (item) =>
        {
            if (item.rewardItems.Count > 0)
            {
                _reward2.SetActive(true);
                // Ticket rewards carry their own image name in resName, while other types need the
                // item's pngUrl fetched from the server first; names containing "http" load from
                // the CDN, others from the shop atlas.
                if (item.rewardItem.type != QWLib.RewardData.RewardType.Ticket) 
                    QWLib.ManagerBase<QWLib.ItemsManager, QWLib.IItemsManager>.Instance.GetBackpackItemFromServer(item.rewardItem.itemId, (info) =>
                    {
                        if (info.IsNullOrDestroyed()) return;
                        _prize2.text = "x" + item.rewardItem.amount;
                        if (info.pngUrl.Contains("http"))
                            ImageEx.SetCdnImage(_prize2Img, info.pngUrl, true, true);
                        else
                            ImageEx.setPic(_prize2Img, "Atlas/Shop/Shop", info.pngUrl);
                    });
                else
                {
                    _prize2.text = "x" + item.rewardItem.amount;
                    if (item.rewardItem.resName.Contains("http"))
                        ImageEx.SetCdnImage(_prize2Img, item.rewardItem.resName, true, true);
                    else
                        ImageEx.setPic(_prize2Img, "Atlas/Shop/Shop", item.rewardItem.resName);
                }
            }
        });
    }

    public override void show()
    {
         
    }
} 
