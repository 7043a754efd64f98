/*
 * Renders one prize-history row. init only stores a QWData.HistoryListItemModel, and show writes
 * the period, a localized winning-type label with its gold icon tier, the prize number and the
 * first reward amount. The second reward slot is hidden, then shown from the RewardManager
 * callback when the reward resolves to at least one item. For non-ticket rewards, the item info is
 * fetched from the server first. Since init draws nothing, show must run after init, and show
 * after Clear would dereference a null _data.
 */
using UnityEngine;
using System;
 
public class PrizePoolWarAwardItem : UITableItemBase
{ 
    private QWData.HistoryListItemModel _data;
    private QWText _currentPeriod;
    private QWText _winningType;
    private QWText _prizeNumber;
    private QWText _prize1;
    private UnityEngine.UI.Image _prize1Img;
    private QWText _prize2;
    private UnityEngine.UI.Image _prize2Img;
    private GameObject _reward2;

    protected override void onAwake()
    {
        base.onAwake();
        _currentPeriod = _transform.FindChild<QWText>("Rank");
        _winningType = _transform.FindChild<QWText>("Name");
        _prizeNumber = _transform.FindChild<QWText>("Score");
        _prize1 = _transform.FindChild<QWText>("Prize/Prize1/QWText");
        _prize1Img = _transform.FindChild<UnityEngine.UI.Image>("Prize/Prize1/Image");
        _prize2 = _transform.FindChild<QWText>("Prize/Prize2/QWText");
        _prize2Img = _transform.FindChild<UnityEngine.UI.Image>("Prize/Prize2/Image");
        _reward2 = _transform.FindChildObj("Prize/Prize2");
        // The prize number starts as "0" so the row shows a value before show first runs.
        ResetView();
    } 

    void ResetView()
    { 
        _prizeNumber.text = "0"; 
    }

    public override void Clear()
    {
        _data = null;
    }

    public override void init(object data)
    {
        _data = (QWData.HistoryListItemModel)data;
    }

    public override void show()
    {
        _currentPeriod.text = _data.CurrentPeriod+"";

        var type = _data.PlayerWinningType;
        // Winning type maps to a label and a descending icon tier: GrandPrize uses gold5, each
        // lower prize one step less, down to gold1 for Finalist.
        switch (type)
        {
            case QWData.WinningType.GrandPrize: _winningType.text = QWLib.LanguageManager.getValueEx(10550001);
                ImageEx.setPic(_prize1Img, "Atlas/Shop/Shop", "gold5");
                break;
            case QWData.WinningType.FirstPrize: _winningType.text = QWLib.LanguageManager.getValueEx(10550002);
                ImageEx.setPic(_prize1Img, "Atlas/Shop/Shop", "gold4");
                break;
            case QWData.WinningType.SecondPrize: _winningType.text = QWLib.LanguageManager.getValueEx(10550003);
                ImageEx.setPic(_prize1Img, "Atlas/Shop/Shop", "gold3");
                break;
            case QWData.WinningType.ThirdPrize: _winningType.text = QWLib.LanguageManager.getValueEx(10550004);
                ImageEx.setPic(_prize1Img, "Atlas/Shop/Shop", "gold2");
                break;
            case QWData.WinningType.Finalist: _winningType.text = QWLib.LanguageManager.getValueEx(10550005);
                ImageEx.setPic(_prize1Img, "Atlas/Shop/Shop", "gold1");
                break;
            // Unlisted types blank the label but leave the first prize icon as an earlier show set
            // it.
            default: _winningType.text = string.Empty;
                break;
        }

        // Concatenating string.Empty turns the numbers into text.
        _prizeNumber.text = _data.PrizeNumber + string.Empty;
        _prize1.text = _data.Reward1 + string.Empty;
        // Reset before the asynchronous lookup so a second reward from earlier data does not
        // linger when this data has none.
        _reward2.SetActive(false);
        QWLib.ManagerBase<QWLib.RewardManager, QWLib.IRewardManager>.Instance.getReward(_data.Reward2, (item) =>
        {
            if (item.rewardItems.Count > 0)
            {
                _reward2.SetActive(true);
                if (item.rewardItem.type != QWLib.RewardData.RewardType.Ticket) 
                    QWLib.ManagerBase<QWLib.ItemsManager, QWLib.IItemsManager>.Instance.GetBackpackItemFromServer(item.rewardItem.itemId, (info) =>
                    {
                        // A null or destroyed item info ends the callback with the slot visible
                        // but its text and icon unchanged.
                        if (info.IsNullOrDestroyed()) return;
                        _prize2.text = item.rewardItem.amount + string.Empty;
                        if (info.pngUrl.Contains("http"))
                            ImageEx.SetCdnImage(_prize2Img, info.pngUrl, true, true);
                        else
                            ImageEx.setPic(_prize2Img, "Atlas/Shop/Shop", info.pngUrl);
                    });
                else
                {
                    // Amounts here are shown bare, without the "x" prefix the chest rows use;
                    // "http" names load from the CDN, others from the shop atlas.
                    _prize2.text = item.rewardItem.amount + string.Empty;
                    if (item.rewardItem.resName.Contains("http"))
                        ImageEx.SetCdnImage(_prize2Img, item.rewardItem.resName, true, true);
                    else
                        ImageEx.setPic(_prize2Img, "Atlas/Shop/Shop", item.rewardItem.resName);
                }
            }
        });
    }
}
