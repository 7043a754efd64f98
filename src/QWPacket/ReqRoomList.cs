/*
 * Sends a room list request to the game server, either from explicit area and game ids or from the
 * stored entry for an area type.
 */
using QWLib;
using FishStructs;
using QWData;

namespace QWPacket
{
	public class ReqRoomList : ReqMsgBase
	{
		RoomListRequest _roomList = new RoomListRequest();
		
	
		public void getList(uint area_typeid, uint game_typeid)
		{
			_roomList.area_typeid = area_typeid;
			_roomList.game_typeid = game_typeid;
			Send(_roomList, ServerType.GAME_SERVER);
		}
		
		
		public void getList(QWData.AreaType type)
		{
			QWData.AreaItem item = QWData.DataModule<DataRoomList>.Instance.GetAreaItem(type);
			// An unknown area type sends nothing.
			if (item != null)
				getList(item.areaId, item.gameId);
		}
		
		
	}
	
}
