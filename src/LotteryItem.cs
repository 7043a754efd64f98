/*
 * Displays one prize slot of the lucky draw. SetData resolves a reward id asynchronously into a
 * label and an icon. The other methods toggle the highlight and the claimed mask, and store
 * indices set by the caller. IsGet is set only by SetStatu; SetSelected shows the same mask
 * without setting it.
 */
using UnityEngine;
using UnityEngine.UI;
using QWData;
using QWLib;

public class LotteryItem : QWMonoBehaviour
{
    private GameObject _select;
    private GameObject _getMask;
    public QWText _awardText;
    private Image _awardIcon;
    public bool IsGet;

    public int RealIndex;
    public int RealTimeIndex;

    protected override void OnInitView()
    {
        base.OnInitView();
        _select = Extension.FindChildObj(_transform, "SelectLight");
        _getMask = Extension.FindChildObj(_transform, "GetMask");
        _awardText = Extension.FindChild<QWText>(_transform, "QWText");
        _awardIcon = Extension.FindChild<Image>(_transform, "Icon");
    }

    public void SetData(uint rewardId)
    {
        RewardManager.Instance.getReward(rewardId, item =>
        {
            // A reward with no items leaves the label and icon untouched.
            if (item.rewardItems.Count <= 0)
            {
                return;
            }
            if (item.rewardItem.type == RewardData.RewardType.Ticket)
            {
                _awardText.text = item.rewardItem.name + item.rewardItem.amount;
                // Icon names that contain "http" load from the CDN; any other name is read from
                // the Shop atlas.
                if (item.rewardItem.resName.Contains("http"))
                {
                    ImageEx.SetCdnImage(_awardIcon, item.rewardItem.resName, true);
                }
                else
                {
                    ImageEx.setPic(_awardIcon, "Atlas/Shop/Shop", item.rewardItem.resName);
                }
            }
            else
            {
                // Non-ticket rewards need a second lookup of the item info, and a null or
                // destroyed result leaves the slot unchanged.
                ItemsManager.Instance.GetBackpackItemFromServer(item.rewardItem.itemId, info =>
                {
                    if (!info.IsNullOrDestroyed())
                    {
                        // Gold shows only the item name, while other items append the amount, as
                        // in the name followed by "x5".
                        if (info.itemClass == ItemClass.Gold)
                        {
                            _awardText.text = info.itemName;
                        }
                        else
                        {
                            _awardText.text = info.itemName + "x" + item.rewardItem.amount;
                        }

                        if (info.pngUrl.Contains("http"))
                        {
                            ImageEx.SetCdnImage(_awardIcon, info.pngUrl, true);
                        }
                        else
                        {
                            ImageEx.setPic(_awardIcon, "Atlas/Shop/Shop", info.pngUrl);

                        }
                    }
                });
            }
        });
    }
    public void SetRealIndex(int index)
    {
        RealIndex = index;
    }

    public void SetRealTimeIndex(int index)
    {
        RealTimeIndex = index;
    }


    public void SetStatu()
    {
        _getMask.SetActive(true);
        IsGet = true;
    }

    public void SetSelectTrue()
    {
        _select.SetActive(true);
        // Invoke finds SetSelectFalse by name, so renaming that method silently stops the
        // 0.1-second flash from turning off.
        Invoke("SetSelectFalse", 0.1f);
    }

    public void SetSelectFalse()
    {
        _select.SetActive(false);
    }

    public void SetSelected()
    {
        _select.SetActive(true);
        _getMask.SetActive(true);
    }
}
