/*
 * One entry in a room list. setData fills the online count and gold range from a RoomItem, or
 * hides the entry for null. A click either requests the room's tables or joins the game directly.
 * Switch flags read in Awake choose which count label shows and whether the animation child shows.
 */
using System;
using DG.Tweening;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// 房间item
/// </summary>
public class RoomListItem : QWMonoBehaviour
{
    /// <summary>
    /// Both count labels are written by setData, but only the group matching the TICKET switch is
    /// visible.
    /// </summary>
    private Text _textCount_NoLottery;
    private Text _textCount_Lottery;
    private RoomItem _itemData;

    private Vector3 _sourcePt;
    private Vector3 _destPt;
    private QWText _textGoldLimit;

    private GameObject _goAnimation;

    protected override void onAwake()
    {
        base.onAwake();
        QWButton.initButton(_transform, "back", onClick);

        _textCount_NoLottery = UITools.findChild<Text>(_transform, "back/NoLottery/Count");
        _textCount_Lottery = UITools.findChild<Text>(_transform, "back/Lottery/Count");
        _textGoldLimit = UITools.findChild<QWText>(_transform, "back/GoldLimit/Text");
        // Stays hidden until getGoldLimitText finds a bound to show.
        _textGoldLimit.gameObject.SetActive(false);

        _goAnimation = _transform.FindChildObj("back/Animation");

        // Exactly one of the two count groups is active, chosen by the TICKET switch.
        _textCount_NoLottery.transform.parent.gameObject.SetActive(
            !DataSwitch.Instance.SwitchFlag(SwitchDefine.TICKET));
        _textCount_Lottery.transform.parent.gameObject.SetActive(
            DataSwitch.Instance.SwitchFlag(SwitchDefine.TICKET));
        // The animation child may be absent; when present it shows only while the THEME switch is
        // off.
        if (!_goAnimation.IsNullOrDestroyed())
            _goAnimation.SetActive(!DataSwitch.Instance.SwitchFlag(SwitchDefine.THEME));
    }

    protected override void onStart()
    {
        base.onStart();
        // World positions 0.1 units above and below the item, read once at Start, so later moves
        // of the item are not reflected.
        _sourcePt = new Vector3(_transform.position.x, _transform.position.y + 0.1f, _transform.position.z);
        _destPt = new Vector3(_transform.position.x, _transform.position.y - 0.1f, _transform.position.z);
    }

    #region 公开

    /// <summary>
    /// 动画展示     
    /// </summary>
    private void showEffect()
    {
        /*
     * DOTween.Sequence()会按顺序执行:先T1,然后T2,然后T3
     * 
     */
        var t = 2 + Random.Range(-0.2f, 0.2f);
        // Each leg lasts t, between 1.8 and 2.2 seconds. OnComplete calls showEffect again, so the
        // down-and-up cycle repeats with a fresh random duration.
        var sequence = DOTween.Sequence();

        sequence.Append(_transform.DOMove(_destPt, t));
        sequence.Append(_transform.DOMove(_sourcePt, t));
        sequence.OnComplete(showEffect);
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="item"></param>
    public virtual void setData(RoomItem item)
    {
        // A null item hides the entry but leaves the previous _itemData in place.
        if (item == null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
            _itemData = item;
            _textCount_NoLottery.text = string.Format(LanguageManager.getValueEx(10020001), item.onlineCount);
            _textCount_Lottery.text = string.Format(LanguageManager.getValueEx(10020001), item.onlineCount);

            _textGoldLimit.text = getGoldLimitText(item.minGoldLimit, item.maxGoldLimit);
        }
    }

    #endregion

    #region 事件

    private void onClick()
    {
        if (_itemData != null)
        {
            QWDebug.Debug(string.Format("roomd id = {0}", _itemData.id));
            // Rooms with showTable true get a table request by room id; the rest are joined at
            // once.
            if (_itemData.showTable())
                ReqMsgBase.GetNewItem<QWPacket.ReqRoomTable>().req(_itemData.id);
            else
                JoinGameManager.Instance.joinGame(_itemData.id);
        }
    }

    #endregion

    #region 内部范围显示

    /// <summary>
    /// 获取最小最大值显示文本
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    private string getGoldLimitText(Int64 min, Int64 max)
    {
        String str;

        // A max of 0 or Int64.MaxValue both mean no upper bound. With min 0, max 5000 the text is
        // "≤" and the short form of 5000. With min 100 and no upper bound it is "≥" and the short
        // form of 100. With both bounds it is "min-max".
        if (min == 0 && (max == 0 || max == Int64.MaxValue))
        {
            _textGoldLimit.gameObject.SetActive(false);
            return String.Empty;
        }
        else if (min == 0)
            str = String.Format("≤{0}",
                GlobalTool.formateMoney(max, GlobalTool.FormateMoneyType.TypeChinessForShort));
        else if (max == 0 || max == Int64.MaxValue)
            str = String.Format("≥{0}",
                GlobalTool.formateMoney(min, GlobalTool.FormateMoneyType.TypeChinessForShort));
        else
            str = String.Format("{0}-{1}", GlobalTool.formateMoney(min, GlobalTool.FormateMoneyType.TypeChinessForShort),
                GlobalTool.formateMoney(max, GlobalTool.FormateMoneyType.TypeChinessForShort));
        // The label shows only when at least one bound exists; the no-bound branch has already
        // hidden it and returned an empty string.
        _textGoldLimit.gameObject.SetActive(true);
        return str;
    }

    #endregion
}
