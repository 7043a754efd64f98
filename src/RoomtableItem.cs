/*
 * One row of the table list, with four seat slots keyed by UserSeat. Each slot shows either a join
 * button for an empty seat or the seated player's name and coins. init stores the RoomTable, and
 * show fills every slot from it and sets the numbered table label. Pressing join sends a seat
 * request for the high room, using the table's server index and the slot's seat.
 */
using UnityEngine;
using UnityEngine.UI;
using QWData;
using QWPacket;
using System;
using System.Collections.Generic;
using QWLib;

public class RoomtableItem : UITableItemBase
{
    QWText _tableIndex;
    RoomTable _data;
    /// <summary>
    /// Filled in onAwake with one entry for each of the four seats.
    /// </summary>
    Dictionary<UserSeat, ItemUser> _userList = new Dictionary<UserSeat, ItemUser>();

    class ItemUser
    {
        Text _name;
        Text _coin;
        Transform _join;
        Transform _player;
        uint _index;
        ushort _seat;

        public ItemUser()
        {

        }

        /// <summary>
        /// Expects children named join and player under root; the closing Clear hides both until
        /// show is called.
        /// </summary>
        public void init(Transform root, UserSeat seat)
        {
            _join = root.FindChild("join");
            QWButton.initButton(_join, "btnJoin", onJoin);
            _player = root.FindChild("player");
            _name = UITools.findChild<Text>(_player, "name");
            _coin = UITools.findChild<Text>(_player, "textCoin");
            // The seat's enum value is kept as the ushort sent in the join request.
            _seat = Convert.ToUInt16(seat);

            Clear();
        }

        /*
        index 桌子索引
        user 玩家
        */
        public void show(int index, RoomTableUser user)
        {
            // Keeps the table's server index so onJoin knows which table to ask for.
            _index = (uint)index;

            // A null user means the seat is empty, so only the join button is shown.
            if (user == null)
            {
                _join.gameObject.SetActive(true);
                _player.gameObject.SetActive(false);
                return;
            }

            _join.gameObject.SetActive(false);
            _player.gameObject.SetActive(true);

            _name.text = user.name;
            NumText.setNumber(_coin, user.coinCount);
        }

        public void onJoin()
        {
            WaitWindow.Instance.show(0, false);
            ReqMsgBase.GetNewItem<ReqJoinSpecifyTable>().req(DataModule<DataRoomTable>.Instance.HighRoomID, _index, _seat);
        }

        /// <summary>
        /// Takes object arguments and casts them to Transform and string; returns null when the
        /// named child is absent.
        /// </summary>
        public static ItemUser getUserItem(object root, object name, UserSeat seat)
        {
            Transform temp = ((Transform)root).FindChild((string)name);
            if (temp == null) return null;

            ItemUser user = new ItemUser();
            user.init(temp, seat);

            return user;
        }

        public void Clear()
        {
            _index = 0;
            _join.gameObject.SetActive(false);
            _player.gameObject.SetActive(false);
        }
    }

    protected override void onAwake()
    {
        _tableIndex = UITools.findChild<QWText>(_transform, "tableCount");

        Transform ul = _transform.FindChild("UserList");
        _userList[UserSeat.leftTop] = ItemUser.getUserItem(ul, "leftTop", UserSeat.leftTop);
        _userList[UserSeat.leftBottom] = ItemUser.getUserItem(ul, "leftBottom", UserSeat.leftBottom);
        _userList[UserSeat.rightBottom] = ItemUser.getUserItem(ul, "rightBottom", UserSeat.rightBottom);
        _userList[UserSeat.rightTop] = ItemUser.getUserItem(ul, "rightTop", UserSeat.rightTop);
    }

    public override void Clear()
    {
        _data = null;
        foreach (var key in _userList)
        {
            key.Value.Clear();
        }
    }

    public override void init(object data)
    {
        // The as cast yields null for any argument that is not a RoomTable.
        _data = data as RoomTable;
    }

    public override void show()
    {
        if (_data.IsNullOrDestroyed()) return;

        foreach (var key in _userList)
        {
            // Each slot gets the table's user for its seat; when that is null, the slot shows its
            // join button.
            key.Value.show(_data.index, _data.getUser(key.Key));
        }

        // The localized label uses the 1-based display number, not the server index.
        _tableIndex.text = string.Format(LanguageManager.getValueEx(10500050), _data.num);
    }

    /// <summary>
    /// Returns null for a seat that has no slot.
    /// </summary>
    ItemUser getUser(UserSeat seat)
    {
        if (_userList.ContainsKey(seat))
        {
            return _userList[seat];
        }

        return null;
    }
}
