/*
 * Shows one mail in a popup with a greeting, the body and up to four reward slots. On confirm it
 * requests the reward, removes the mail from local mail data and raises a mail-list event. onAwake
 * caches the UI and hides the window; ShowMailInfo stores the mail used by the click handler.
 * Slots fill in the order coin, ticket, money, then items from a semicolon-separated string,
 * sharing one running index. Item icons load through the item manager's callback, and one
 * particular id draws from a different atlas.
 */
using QWData;
using QWLib;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 邮件信息
/// </summary>
public class MailInfoPanel_lieYu : QWMonoBehaviour
{
    private GameObject _window;
    private QWButton _btnSure;
    private QWText _txtMailInfo;


    private List<GameObject> _goNormalRewardList = new List<GameObject>();

    /// <summary>
    /// The id of the shown mail is used at confirm for both the reward request and the local
    /// removal.
    /// </summary>
    private CurrentMailInfo _mailInfo;

    protected override void onAwake()
    {
        base.onAwake();
        _window = _transform.FindChild("Window").gameObject;
        _btnSure = UITools.findChild<QWButton>(_window.transform, "BtnSure", false);
        _txtMailInfo = UITools.findChild<QWText>(_window.transform, "MailInfoLabel", false);
        InitGoRewardList();
        _window.SetActive(false);
        _btnSure.onClickFunc = OnBtnSureClick;
    }
    #region UI展示
    /// <summary>
    /// 展示邮件信息
    /// </summary>
    /// <param name="info"></param>
    public void ShowMailInfo(CurrentMailInfo info)
    {
        _window.SetActive(true);
        // Hides slots shown for an earlier mail before the new rewards are filled.
        HideReward();
        string mailAddresser = string.Empty;
        _mailInfo = info;
        mailAddresser = LanguageManager.getValueEx(10130002) + DataModule<DataUser>.Instance.nick + ":\n";
        _txtMailInfo.text = mailAddresser+"     "+ _mailInfo.content;
        // Any non-zero amount or a non-empty items string selects the reward label. An items value
        // of "0" lands here but adds no item slot.
        if (_mailInfo.coin != 0 || _mailInfo.money != 0|| _mailInfo.ticket != 0 || _mailInfo.items != string.Empty)
        {
            SetReward(_mailInfo.coin, _mailInfo.money, _mailInfo.ticket, _mailInfo.items);
            _btnSure.Text.text = LanguageManager.getValueEx(2008);
        }
        else
        {
            _btnSure.Text.text = LanguageManager.getValueEx(2013);
        }
    }

    /// <summary>
    /// 设置奖励
    /// </summary>
    /// <param name="coin"></param>
    /// <param name="money"></param>
    /// <param name="ticket"></param>
    /// <param name="item"></param>
    private void SetReward(int coin, int money, int ticket, string item)
    {
        // For example, coin 0, ticket 3 and money 0 put the lottery icon in slot 0, and items
        // begin at slot 1.
        int showIndex = 0;

        if (coin != 0)
        {
            AddNormalReward("Icon_Gold", coin, showIndex);
            showIndex++;
        }
        if (ticket != 0)
        {
            AddNormalReward("Icon_Lottery", ticket, showIndex);
            showIndex++;
        }
        if (money != 0)
        {
            AddNormalReward("Icon_Diamonds", money, showIndex);
            showIndex++;
        }
        if (item != string.Empty && item != "0")
        {
            ShowItemReward(item, showIndex);
        }
    }

    private void HideReward()
    {
        for (int i = 0; i < _goNormalRewardList.Count; i++)
        {
            _goNormalRewardList[i].SetActive(false);
        }
    }

    private void AddNormalReward(string spriteName, int count, int index)
    {
        // The index must be less than the slot count built in InitGoRewardList.
        GameObject go = _goNormalRewardList[index];
        go.SetActive(true);
        QWText txtCount = go.transform.FindChild("QWText").GetComponent<QWText>();
        txtCount.text = count.ToString();
        // The icon is the Image on the slot object itself, not on a child.
        Image img = go.transform.GetComponent<Image>();
        ImageEx.setPic(img, "Atlas/Common/Common2", spriteName);
    }

    private void AddItemReward(uint itemId,string strCount,int index)
    {
        GameObject go = _goNormalRewardList[index];
        go.SetActive(true);
        QWText txtCount = go.transform.FindChild("QWText").GetComponent<QWText>();
        txtCount.text = strCount;
        Image img = go.transform.GetComponent<Image>();
        //获取并设置图片
        QWLib.ManagerBase<ItemsManager, IItemsManager>.Instance.GetBackpackItemFromServer(itemId, x =>
        {
            // Item id 5999999 takes its sprite from the GameScene gun atlas; every other id uses
            // the shop atlas.
            if(itemId == 5999999u)
            {
                ImageEx.setPic(img, "Atlas/GameScene/Gun", x.pngUrl);
            }
            else
            {
                ImageEx.setPic(img, "Atlas/Shop/Shop", x.pngUrl);
            }
            
        });
    }
    private void ShowItemReward(string item, int index)
    {
        // Entries have the form "id:count", so "7:1;8:3" fills two slots showing "1" and "3".
        string[] oneItemList = item.Split(';');
        for (int i = 0; i < oneItemList.Length; i++)
        {
            // Stops once all four looked-up slots are used, logging the whole item string.
            if (index == 4)
            {
                Debug.LogError(string.Format("Item = {0} Outof Range", item));
                break;
            }
            string[] list = oneItemList[i].Split(':');
            if (list.Length != 2)
            {
                Debug.LogError(string.Format("ItemName = {0} is error formate", oneItemList[i]));
                continue;
            }
            uint itemId = uint.MinValue;
            // A non-numeric id is skipped silently, with no log and no slot used.
            if (!uint.TryParse(list[0], out itemId))
            {
                continue;
            }
            AddItemReward(itemId, list[1], index);
            // Only successful adds advance the slot.
            index++;
        }
    }
    #endregion

    #region 事件处理
    private void OnBtnSureClick()
    {
        QWLib.ManagerBase<MailManager, IMailManager>.Instance.SendMailRewardReq(_mailInfo.id);
        _window.SetActive(false);
        //移除邮件
        DataModule<DataMail>.Instance.RemoveMail(_mailInfo.id);
        EventSystem.SendEvent(Event_UI.recvMailList, null);
	}
	#endregion

	#region 私有函数

	private void InitGoRewardList()
    {
        GameObject go = null;
        // Checks the four children NormalReward0 to NormalReward3.
        for (int i = 0; ;i++)
        {
            if (i >= 4)
            {
                break;
            }
            go = _transform.FindChild("Window/NormalReward/NormalReward"+i).gameObject;
            // Skipped slots are not added, so the list can hold fewer than four entries.
            if (Extension.IsNullOrDestroyed(go))
            {
                continue;
            }
            go.SetActive(false);
            _goNormalRewardList.Add(go);

        }
    }
    #endregion
}
