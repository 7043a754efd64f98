/*
 * Each row shows one prize tier of the prize pool: its share text, its tier label and medal, its
 * winner count and an optional second reward. The table calls init with a RewardsItemModel, then
 * show fills the row; Clear drops the model. Tier label and medal come from WinningType, and the
 * second reward is filled by nested asynchronous callbacks from RewardManager and, for non-ticket
 * rewards, ItemsManager.
 */
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using QWData;
public class PrizePoolWarItem : UITableItemBase
{
    /// <summary>
    /// Row model set by init and read by show; Clear nulls it, so show needs init called first.
    /// </summary>
    private RewardsItemModel _data;
    private QWText _number;
    private QWText _reward1;
    private GameObject _goReward2;
    private QWText _reward2Text;
    private Image _reward2Image;
    private Image _medal;

    protected override void onAwake()
    {
        base.onAwake();
        _number = _transform.FindChild<QWText>("NubPeople");
        _reward1 = _transform.FindChild<QWText>("RewardObject/Number");
        _goReward2 = _transform.FindChildObj("RewardObject/Reward");
        _reward2Text = _transform.FindChild<QWText>("RewardObject/Reward");
        _reward2Image = _transform.FindChild<Image>("RewardObject/Reward/IconGold");
        _medal = _transform.FindChild<Image>("Medal");
    }

    public override void Clear()
    {
        _data = null;
    }
    public override void init(object data)
    {
        _data = (RewardsItemModel)data;
    }
    public override void show()
    {
        // Reward1 is shown divided by 100 with a percent sign, so 2500 shows as "25%"; the
        // Finalist case below replaces this text.
        _reward1.text = string.Format(LanguageManager.getValueEx(10550034), _data.Reward1 / 100 + "%");
        WinningType winningType;
        string _PlayerWinningType;
        winningType = _data.PlayerWinningType;
        // Each known tier picks its localized label and a crown sprite (Crown1 to Crown5). An
        // unknown tier gets an empty label and keeps whatever medal sprite the row already had.
        switch (winningType)
        {
            case WinningType.GrandPrize:
                _PlayerWinningType = LanguageManager.getValueEx(10550001);
                _medal.setPic("Atlas/PrizePoolWar/PrizePoolWar", "Crown1");
                break;
            case WinningType.FirstPrize:
                _PlayerWinningType = LanguageManager.getValueEx(10550002);
                _medal.setPic("Atlas/PrizePoolWar/PrizePoolWar", "Crown2");
                break;
            case WinningType.SecondPrize:
                _PlayerWinningType = LanguageManager.getValueEx(10550003);
                _medal.setPic("Atlas/PrizePoolWar/PrizePoolWar", "Crown3");
                break;
            case WinningType.ThirdPrize:
                _PlayerWinningType = LanguageManager.getValueEx(10550004);
                _medal.setPic("Atlas/PrizePoolWar/PrizePoolWar", "Crown4");
                break;
            case WinningType.Finalist:
                _PlayerWinningType = LanguageManager.getValueEx(10550005);
                _medal.setPic("Atlas/PrizePoolWar/PrizePoolWar", "Crown5");
                // Finalists show the raw Reward1 value with no division and no percent sign.
                _reward1.text = _data.Reward1 + "";
                break;
            default:
                _PlayerWinningType = "";
                break;
        }
        // The tier label and winner count are both fed into one localized format string.
        _number.text = string.Format(LanguageManager.getValueEx(10550033), _PlayerWinningType, _data.Number);
        // Hidden before the asynchronous request so a reused row never shows a previous row's
        // reward; it is shown again only once a non-empty reward arrives.
        _goReward2.SetActive(false);
        ManagerBase<RewardManager, IRewardManager>.Instance.getReward(_data.Reward2, item =>
        {
            if (item.rewardItems.Count <= 0)
            {
                return;
            }
            _goReward2.SetActive(true);
            // Ticket rewards carry their own icon name in resName, while any other type needs a
            // backpack-item lookup to get its icon.
            if (item.rewardItem.type != RewardData.RewardType.Ticket)
            {
                ItemsManager.Instance.GetBackpackItemFromServer(item.rewardItem.itemId, info =>
                {
                    if (info.IsNullOrDestroyed())
                    {
                        return;
                    }
                    _reward2Text.text = "x" + item.rewardItem.amount;

                    // An icon path containing "http" is loaded from the CDN; any other value is
                    // treated as a sprite name in the Shop atlas.
                    if (info.pngUrl.Contains("http"))
                    {
                        ImageEx.SetCdnImage(_reward2Image, info.pngUrl, true, true);
                    }
                    else
                    {
                        _reward2Image.setPic("Atlas/Shop/Shop", info.pngUrl);
                    }
                });
            }
            else
            {
                _reward2Text.text = "x" + item.rewardItem.amount;
                if (item.rewardItem.resName.Contains("http"))
                {
                    ImageEx.SetCdnImage(_reward2Image, item.rewardItem.resName, true, true);
                }
                else
                {
                    _reward2Image.setPic("Atlas/Shop/Shop", item.rewardItem.resName);
                }
            }

        });
    }

}
