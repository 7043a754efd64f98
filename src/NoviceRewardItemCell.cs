/*
 * Shows one reward entry in a table row. init stores the RewardItem it is given, show fills the
 * icon and the name-and-amount text, and Clear drops the stored data. Item rewards ask the server
 * for their details first; other rewards use fields of the reward itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using QWData;
using QWLib;


/// <summary>
/// 奖励物品 
/// </summary>
public class NoviceRewardItemCell : UITableItemBase
{
    private Image _iconImage;
    private QWText _numberTxt;
    private RewardData.RewardItem _rewardData;

    protected override void onAwake()
    {
        _iconImage = UITools.findChild<Image>(_transform, "IconImage");
        _numberTxt = UITools.findChild<QWText>(_transform, "Number");
        // Until show runs, the row shows "0" as its number.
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
        SetData();
    }

    public override void init(object data)
    {
        // Data of any other type yields null here.
        _rewardData = data as RewardData.RewardItem;
    }

    #region 内部逻辑处理 

    private void SetData()
    {
        if (_rewardData.type == RewardData.RewardType.Item)
        {
            //向服务器请求物品信息
            ManagerBase<ItemsManager, IItemsManager>.Instance.GetBackpackItemFromServer(_rewardData.itemId, (info) =>
            {
                //设置图片
                if (info.pngUrl.Contains("http"))
                {
                    ImageEx.SetCdnImage(_iconImage, info.pngUrl);
                }
                else
                {
                    ImageEx.setPic(_iconImage, _rewardData.atlas, info.pngUrl);
                }

                // The text is filled only when the server reply arrives, so "0" stays until then.
                _numberTxt.text = string.Format("{0}x{1}", info.itemName, _rewardData.amount);
            });
        }
        else
        {
            ImageEx.setPic(_iconImage, _rewardData.atlas, _rewardData.resName);
            _numberTxt.text = string.Format("{0}x{1}", _rewardData.name, _rewardData.amount);
        }
    }

    #endregion 
}
