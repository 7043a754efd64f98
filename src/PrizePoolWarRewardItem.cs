/*
 * Shows one extra prize pool reward as an icon and a count. A RewardId of 0 shows only a localized
 * prefix plus the number; any other id is resolved asynchronously through ItemsManager to get its
 * name and icon.
 */
using UnityEngine;
using QWData;
using UnityEngine.UI;
using QWLib;

public class PrizePoolWarRewardItem : UITableItemBase
{
    private Image _awardIcon;
    private QWText _awardText;
    private PrizePoolWarOtherRewardModel _data;
    private ItemClass _itemClass;

    protected override void onAwake()
    {
        base.onAwake();
        _awardIcon = _transform.findChild<Image>("IconImage");
        _awardText = _transform.findChild<QWText>("Number");
        ResetView();
    }

    private void ResetView()
    {
        _awardText.text = "0";
    }

    public override void Clear()
    {
        _data = null;
    }

    public override void init(object data)
    {
        // Reset on each init so a reused row does not keep the previous item's class before the
        // lookup returns.
        _itemClass = ItemClass.Unknow;
        _data = (PrizePoolWarOtherRewardModel)data;
    }

    public override void show()
    {
        if (_data.IsNullOrDestroyed())
        {
            return;
        }

        // An id of 0 skips the item lookup entirely and leaves the icon unchanged.
        if (_data.RewardId == 0)
        {
            _awardText.text = LanguageManager.getValueEx(2047) + _data.Number;
            return;
        }

        uint _rewardType = _data.RewardId;

        QWDebug.Info(_rewardType + "");
        ItemsManager.Instance.GetBackpackItemFromServer(_data.RewardId, info =>
        {
            if (info.IsNullOrDestroyed())
                return;

            _itemClass = info.itemClass;
            // Gold shows only the item name, while other classes append the count, for example
            // name + "x5".
            if (_itemClass == ItemClass.Gold)
            {
                _awardText.text = info.itemName;
            }
            else
            {
                _awardText.text = info.itemName + "x" + _data.Number;
            }
            // Icons whose path contains "http" come from the CDN; anything else is a sprite in the
            // Shop atlas.
            if (info.pngUrl.Contains("http"))
            {
                ImageEx.SetCdnImage(_awardIcon, info.pngUrl, true, true);
            }
            else
            {
                _awardIcon.setPic("Atlas/Shop/Shop", info.pngUrl);
            }
        });
    }
}
