/*
 * Handles the server's table-list reply. It hides the wait window and rebuilds DataRoomTable for
 * the high-level room from the message's table map, then opens RoomTableWindow to show the result.
 * If the room list has no high room, nothing is stored and false is returned.
 */
using FishStructs;
using UnityEngine;
using QWLib;
using QWData;
using static QWLib.Utility;

namespace QWPacket
{
    public class RecvRoomTable : RecvMsgBase
    {
        public RecvRoomTable()
        {
        }

        protected override bool OnRecv()
        {
            WaitWindow.Instance.hide();

            RoomTableRespone msg = new RoomTableRespone(msgdata);
            RoomItem room = DataModule<DataRoomList>.Instance.GetNormalItem(NORMAL_ROOMLEVEL.HIGH);
            // This returns before Clear, so the old tables stay when the high room is missing.
            if (room == null) return false;

            DataModule<DataRoomTable>.Instance.Clear();
            DataModule<DataRoomTable>.Instance.HighRoomID = room.id;

            int tableNumber = 1;
            foreach (var key in msg.table)
            {
                RoomTable data = new RoomTable();
                data.index = key.Key;
                foreach (var user in key.Value)
                {
                    // A seat ID that maps to no UserSeat value falls back to Unknow, and that user
                    // is skipped.
                    UserSeat seat = EnumTool.GetEnumValue<UserSeat>(user.seatId, UserSeat.Unknow);
                    if (seat == UserSeat.Unknow) continue;

                    data.addUser(seat, new RoomTableUser(user.nick, user.coin));
                }

                // num is a display number counted from 1 in the message's iteration order, apart
                // from the server key held in index; three tables get 1, 2 and 3.
                data.num = tableNumber;
                tableNumber++;
                DataModule<DataRoomTable>.Instance.addTable(data);
            }

            showTablePanel();
            return true;
        }

        void showTablePanel()
        {
            WindowManager.AddWindow<RoomTableWindow>(CreateWinMode.CloseCurWin, true, true);
        }
    }
}
