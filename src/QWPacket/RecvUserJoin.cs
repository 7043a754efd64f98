/*
 * Builds a RoomUser from a join message, adds it to the room, and raises userJoin with its uin.
 */
using FishStructs;
using QWData;
using QWLib;
using static QWLib.Utility;

namespace QWPacket
{
	public class RecvUserJoin : RecvMsgBase
	{
		protected override bool OnRecv()
		{
			PlayerJoinRespone info = null;
			RoomUser user = null;
			
			info = new PlayerJoinRespone(msgdata);
			if (info == null)
			{
				return false;
			}
			
			user = new RoomUser();
			user.uin = info.uin;
			user.name = info.name;
			// Unknow is passed as the fallback seat for the conversion.
			user.seat = EnumTool.GetEnumValue<UserSeat>((int)info.seatid, UserSeat.Unknow);
			user.gunid = (uint)info.gunid;
			user.coin = info.bullet;
			// The message's score field is stored as the user's vipLevel.
			user.vipLevel = info.score;
			DataModule<DataGame>.Instance.room.addUser(user);
			EventSystem.SendEvent(Event_GAME.userJoin, user.uin);
			return true;
		}
	}
}
