/*
 * Window listing the high room's tables. It looks up the room from DataRoomList on first use and
 * shows DataRoomTable's sorted tables when it opens. Quick join enters the room directly. Refresh
 * re-requests the table list while a once-per-second countdown keeps the refresh button disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using QWPacket;
using QWLib;
using QWData;
using Beebyte.Obfuscator;

public class RoomTableWindow : WindowBase
{
    RoomItem _roomitem;
    UITable _tableList;
    QWButton _btnFresh;
    Text _btnFreshText;
    /// <summary>
    /// Seconds left on the refresh countdown; onFresh sets it and onFreshClick counts it down.
    /// </summary>
    int num;

    protected override void OnInitView()
    {
        base.OnInitView();

        QWButton.initButton(_window, "btnQuickJoin", onQuickJoin);
        _btnFresh = QWButton.initButton(_window, "btnFresh", onFresh);
        _tableList = UITools.findChild<UITable>(_window, "TableList/Content");
        _tableList.SetItemPrefab("UIItem/TableItem", "TableItem");
        _btnFreshText = UITools.findChild<Text>(_window, "btnFresh/QWText");
        _btnFreshText.text = LanguageManager.getValueEx(10500044);
    }

    void init()
    {
        // The room is looked up only while it is still null; if none is found, both buttons do
        // nothing.
        if (_roomitem == null)
        {
            _roomitem = DataModule<DataRoomList>.Instance.GetNormalItem(NORMAL_ROOMLEVEL.HIGH);
        }
    }

    void onQuickJoin()
    {
        init();
        if (_roomitem != null)
        {
            MonoManagerBase<JoinGameManager, IJoinGameManager>.Instance.joinGame(_roomitem.id);
        }
    }

    void onFresh()
    {
        init();
        if (_roomitem != null)
        {
            num = 3;
            // The first tick runs at once. With num 3 the button shows 3, then 2, then 1. On the
            // fourth tick num is 0, so the button is re-enabled and the timer is cancelled.
            InvokeRepeating("onFreshClick", 0, 1);
            ReqMsgBase.GetNewItem<ReqRoomTable>().req(_roomitem.id);
        }
    }

    protected override void onShow()
    {
        base.onShow();
        _tableList.ShowTable(DataModule<DataRoomTable>.Instance.getTableList());
    }
    [SkipRename]
    void onFreshClick()
    {
        if (num <= 0)
        {
            _btnFresh.interactable = true;
            _btnFreshText.text = LanguageManager.getValueEx(10500044);
            // InvokeRepeating and CancelInvoke find this method by its name string, so renaming it
            // breaks the countdown.
            CancelInvoke("onFreshClick");
        }
        else
        {
            _btnFresh.interactable = false; 
            _btnFreshText.text = string.Format("{0}", num);
            num--;
        }
    }
}
