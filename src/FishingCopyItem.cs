/*
 * Shows one room entry with its online count and gold range, and handles clicks on it. SetData
 * stores the room and fills the labels, or hides the entry on null; the click handler does nothing
 * until a room has been stored.
 */
using UnityEngine;
using QWLib;
using QWData;
using QWPacket;

public class FishingCopyItem : QWMonoBehaviour 
{
    RoomItem                    _itemData;
    QWButton                    _joinBtn;
    QWText _onlineNumber;
    QWText _limitNumber;

    protected override void onAwake()
    {
        base.onAwake();
        _onlineNumber   = _transform.FindChild<QWText>("Lottery/Count");
        _limitNumber    = _transform.FindChild<QWText>("GoldLimit/Text");
        _joinBtn        = gameObject.GetComponent<QWButton>();
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        _joinBtn.onClickFunc = OnJoinBtnClick;
    }

    void OnJoinBtnClick()
    {
        if (_itemData != null)
		{
			QWDebug.Debug( string.Format("roomd id = {0}", _itemData.id ));
			// Rooms whose showTable() is true send a table request with the room id; all other
			// rooms are joined straight away by id.
			if(_itemData.showTable())
			{
				ReqRoomTable packet = ReqMsgBase.GetNewItem<ReqRoomTable>();
				packet.req(_itemData.id);
			}
			else
			{
				JoinGameManager.Instance.joinGame(_itemData.id);
			}
		}
    }

    public void SetData( RoomItem item )
    {
        if( null == item)
        {
            gameObject.SetActive( false );
            return;
        }
        gameObject.SetActive(true);
        _itemData = item;
        _onlineNumber.text = string.Format(LanguageManager.getValueEx(10020001) , item.onlineCount);
        _limitNumber.text = getGoldLimitText(item.minGoldLimit, item.maxGoldLimit);
    }
    
    /// <summary>
    /// Builds the gold range label and sets whether it is visible. Min 0 with max 0 or
    /// long.MaxValue means no limit, so the label is hidden and an empty string is returned. A max
    /// of 0 or long.MaxValue counts as no upper bound: min 0, max 5000 gives ≤ and the
    /// short-formatted 5000; min 1000, max 0 gives ≥ and the short-formatted 1000; min 1000, max
    /// 5000 gives both amounts joined by a dash.
    /// </summary>
    string getGoldLimitText(long min, long max)
    {
        string lowGoldText = string.Empty;
        if (min == 0 && (max == 0 || max == long.MaxValue))
        {// 无限制
            _limitNumber.gameObject.SetActive(false);
        }
        else
        {
            _limitNumber.gameObject.SetActive(true);
            if (min == 0)
            {//小于多少
                lowGoldText = string.Format("≤{0}", GlobalTool.formateMoney(max, GlobalTool.FormateMoneyType.TypeChinessForShort));
            }
            else if (max == long.MaxValue || max == 0)// 大于多少
            {
                lowGoldText = string.Format("≥{0}",GlobalTool.formateMoney( min, GlobalTool.FormateMoneyType.TypeChinessForShort));
            }
            else
            {
                lowGoldText = string.Format("{0}-{1}", GlobalTool.formateMoney(min, GlobalTool.FormateMoneyType.TypeChinessForShort), GlobalTool.formateMoney(max, GlobalTool.FormateMoneyType.TypeChinessForShort));
            }
        }
        return lowGoldText;
    }
}
