/*
 * Table cell that shows one reward's icon and amount. init stores the reward, show draws it, and
 * Clear drops it, so show needs a preceding init with a RewardItem.
 */
using UnityEngine;
using UnityEngine.UI;
using QWLib;

public class RewardItemCell : UITableItemBase
{
    private Image _iconImage;
    private QWText _numberTxt;
    private RewardData.RewardItem _rewardData;

    protected override void onAwake()
    {
        _iconImage = UITools.findChild<Image>(_transform, "IconImage");
        _numberTxt = UITools.findChild<QWText>(_transform, "Number");

        ResetView();
    }

    private void ResetView()
    {
        _numberTxt.text = "0";
    }

    public override void Clear()
    {
        _rewardData = null;
    }

    public override void show()
    {
        SetRewardIcon();
        SetNumber();
    }


    public override void init(object data)
    {
        _rewardData = data as RewardData.RewardItem;
    }

    private void SetRewardIcon()
    {
        // Item rewards fetch their icon info from the server and set it in the callback, so the
        // image may change after show returns; other reward types use the reward's own atlas and
        // resource name.
        if (_rewardData.type == RewardData.RewardType.Item)
        {
            // 请求服务器
            ItemsManager.Instance.GetBackpackItemFromServer(_rewardData.itemId, info =>
            {
                // A url containing "http" is loaded from the CDN, and anything else is treated as
                // a sprite name in the reward's atlas.
                if (info.pngUrl.Contains("http"))
                {
                    ImageEx.SetCdnImage(_iconImage, info.pngUrl);
                }
                else
                {
                    ImageEx.setPic(_iconImage, _rewardData.atlas, info.pngUrl);
                }
            });
        }
        else
        {
            ImageEx.setPic(_iconImage, _rewardData.atlas, _rewardData.resName);
        }
        
    }

    private void SetNumber()
    {
        _numberTxt.text = _rewardData.amount.ToString();
    }
}
