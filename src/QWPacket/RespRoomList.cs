/*
 * Parses a room list message, adds each room to the shared room list data, then raises the hall
 * event, so listeners find the rooms already stored.
 */
namespace QWPacket
{
    using QWData;
    using QWLib;

    public class RespRoomList : RecvMsgBase 
    {
		// 里面存有room_list
		protected override bool OnRecv()
		{
			FishStructs.RoomListRespone roomList = new FishStructs.RoomListRespone(msgdata);
			if ( null == roomList) return false;
			foreach(FishStructs.RoomListData d in roomList.room_data)
			{
                DataModule<DataRoomList>.Instance.AddRoom(d);
			}
            EventSystem.SendEvent(Event_Hall.recvRoomList);
			return true;
		}
    }
}
