/*
 * Copies gun id, coin and score from a change message onto a known room user and ignores users it
 * cannot find. It raises userChgGun when the gun id differs and userChgBalance when either coin or
 * score differs.
 */
using FishStructs;
using QWData;
using QWLib;

namespace QWPacket
{
	public class RecvUserChangeInfo : RecvMsgBase
	{
		protected override bool OnRecv()
		{
			PlayerInfoChangeRespone info = null;
			IRoomUser user = null;
			
			info = new PlayerInfoChangeRespone(msgdata);
			user = DataModule<DataGame>.Instance.room.getUserByUin(info.uin);
			if (user != null)
			{
				// Both change checks run before the assignments below overwrite the old values.
				bool isGunChange = user.gunid != info.gunid;
				bool flag;
				if (user.coin != info.bullet)
				{
					flag = true;
				}
				else
				{
					flag = user.score != info.score;
				}
				user.gunid = info.gunid;
				user.coin = info.bullet;
				user.score = info.score;
				if (isGunChange)
				{
					EventSystem.SendEvent(Event_GAME.userChgGun, info.uin);
				}
				if (flag)
				{
					EventSystem.SendEvent(Event_GAME.userChgBalance, info.uin);
				}
			}
			return false;
		}
	}
}
