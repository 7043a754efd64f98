/*
 * Shows one mail in a popup with a greeting line, the body text and up to four reward slots, and
 * sends a reward request for that mail when the confirm button is pressed. onAwake caches the
 * window, button, label and slot objects, then hides the window. ShowMailInfo stores the mail that
 * OnBtnSureClick later reads, so it must run before the button is used. Rewards fill slots in the
 * order coin, ticket, money, then parsed items, with one running slot index passed from SetReward
 * into ShowItemReward. HideReward turns every slot off before each display.
 */
using System.Collections.Generic;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 邮件信息
/// </summary>
public class MailInfoPanel : QWMonoBehaviour
{
    private GameObject _window;
    QWButton _btnSure;
    QWText _txtMailInfo;


    /// <summary>
    /// Reward slot objects in slot order, filled once by InitGoRewardList and addressed by the
    /// running slot index.
    /// </summary>
    private List<GameObject> _goNormalRewardList = new List<GameObject>();

    private CurrentMailInfo _mailInfo;

    protected override void onAwake()
    {
        base.onAwake();
        _window = _transform.FindChild("Window").gameObject;
        _btnSure = UITools.findChild<QWButton>(_window.transform, "BtnSure", false);
        _txtMailInfo = UITools.findChild<QWText>(_window.transform, "MailInfoLabel", false);
        InitGoRewardList();
        // The panel stays hidden until ShowMailInfo opens it.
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
        // Slots left visible by the previously shown mail are cleared before the new rewards are
        // placed.
        HideReward();
        string mailAddresser = string.Empty;
        _mailInfo = info;
        // The text is a localized prefix, the user's nickname and a colon, then a newline; the
        // body follows, indented by five spaces.
        mailAddresser = LanguageManager.getValueEx(10130002) + DataModule<DataUser>.Instance.nick + ":\n";
        _txtMailInfo.text = mailAddresser+"     "+ _mailInfo.content;
        // A mail counts as reward-free only when all three amounts are zero and items is exactly
        // empty. An items value of "0" still takes the reward branch but adds no item slot.
        if (_mailInfo.money == 0 && _mailInfo.ticket == 0 && _mailInfo.coin == 0 && _mailInfo.items == string.Empty)
        {
            _btnSure.Text.text = LanguageManager.getValueEx(2013);
        }
        else
        {
            SetReward(_mailInfo.coin, _mailInfo.money, _mailInfo.ticket, _mailInfo.items);
            _btnSure.Text.text = LanguageManager.getValueEx(2008);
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
        // Each non-zero amount uses the next slot. For example, coin 100, ticket 0 and money 5 put
        // gold in slot 0 and diamonds in slot 1, and items then start at slot 2.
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
    /// <summary>
    /// 隐藏奖励
    /// </summary>
    private void HideReward()
    {
        for (int i = 0; i < _goNormalRewardList.Count; i++)
        {
            _goNormalRewardList[i].SetActive(false);
        }
    }

    /// <summary>
    /// 添加普通奖励
    /// </summary>
    /// <param name="spriteName"></param>
    /// <param name="count"></param>
    /// <param name="index"></param>
    private void AddNormalReward(string spriteName, int count, int index)
    {
        // The caller's index must be less than the number of slots InitGoRewardList found.
        GameObject go = _goNormalRewardList[index];
        go.SetActive(true);
        QWText txtCount = go.transform.FindChild("QWText").GetComponent<QWText>();
        txtCount.text = count.ToString();
        Image img = go.transform.FindChild("Image").GetComponent<Image>();
        ImageEx.setPic(img, "Atlas/Common/Common2", spriteName);
    }
    /// <summary>
    /// 添加道具奖励
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="strCount"></param>
    /// <param name="index"></param>
    private void AddItemReward(uint itemId,string strCount,int index)
    {
        GameObject go = _goNormalRewardList[index];
        go.SetActive(true);
        QWText txtCount = go.transform.FindChild("QWText").GetComponent<QWText>();
        //设置数量
        txtCount.text = strCount;
        Image img = go.transform.FindChild("Image").GetComponent<Image>();
        //获取并设置图片
        QWLib.ManagerBase<ItemsManager, IItemsManager>.Instance.GetBackpackItemFromServer(itemId, x =>
        {
            ImageEx.setPic(img, "Atlas/Shop/Shop", x.pngUrl);
        });
    }

    /// <summary>
    /// 展示道具奖励
    /// </summary>
    /// <param name="item"></param>
    /// <param name="index"></param>
    private void ShowItemReward(string item, int index)
    {
        // Items are "id:count" pairs separated by semicolons. For example, "1001:2;1002:5" fills
        // two slots showing "2" and "5".
        string[] oneItemList = item.Split(';');
        for (int i = 0; i < oneItemList.Length; i++)
        {
            // Four is the number of slots InitGoRewardList looks up; any remaining entries are
            // logged and dropped.
            if (index == 4)
            {
                //array index is out range
                Debug.LogError(string.Format("Item = {0}  Outof Range", item));
                break;
            }
            string[] list = oneItemList[i].Split(':');
            // An entry without exactly one colon is logged and skipped without using a slot.
            if (list.Length != 2)
            {
                Debug.LogError(string.Format("ItemName = {0} is error formate", oneItemList[i]));
                continue;
            }
            uint itemId = uint.MinValue;
            //如果道具id转换成无符号整数失败就不执行添加奖励的操作
            if (!uint.TryParse(list[0], out itemId))
            {
                continue;
            }
            //添加道具奖励
            AddItemReward(itemId, list[1], index);
            // The slot advances only after an item is added, so skipped entries leave no gaps.
            index++;
        }
    }
    #endregion

    #region 事件处理
    private void OnBtnSureClick()
    {
		// The request goes out even for a mail without rewards; then the window closes.
		QWLib.ManagerBase<MailManager, IMailManager>.Instance.SendMailRewardReq(_mailInfo.id);
		_window.SetActive(false);
	}
	#endregion

	#region 私有函数

	/// <summary>
	/// 初始化普通奖励预制体
	/// </summary>
	private void InitGoRewardList()
    {
        GameObject go = null;
        // Runs for i from 0 to 3, looking up NormalReward0 through NormalReward3 under
        // Window/NormalReward.
        for (int i = 0; ;i++)
        {
            if (i >= 4)
            {
                break;
            }
            go = _transform.FindChild("Window/NormalReward/NormalReward"+i).gameObject;
            // A slot judged null or destroyed is not added, so later slots move down one place in
            // the list.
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
