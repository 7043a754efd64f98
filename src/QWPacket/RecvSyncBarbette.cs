/*
 * Applies an equipped-item sync to each listed user found in the room and skips users it cannot
 * find. A missing or empty item list clears the gun skin, and otherwise the first item chooses it.
 * For the local player, EquipBarbetteType is updated too. Each found user's skin is then recorded
 * through AddUserEquip and announced with userChgGun.
 */
using System;
using FishStructs;
using QWData;
using QWLib;
using static QWLib.Utility;

namespace QWPacket
{
	public class RecvSyncBarbette : RecvMsgBase
	{
		protected override bool OnRecv()
		{
			protoWearedItemsSync protoWearedItemsSync = new protoWearedItemsSync(msgdata);
			
			IRoomUser room = null;
			PropsType propsType;
			foreach (UserWearedItems userWearedItems in protoWearedItemsSync.syncList)
			{
				room = DataModule<DataGame>.Instance.room.getUserByUin(userWearedItems.uin);
				if (!room.IsNullOrDestroyed())
				{
					if (userWearedItems.itemList.IsNullOrDestroyed() || userWearedItems.itemList.Count <= 0)
					{
						room.gunSkinType = SeatGunSkinType.None;
						if (DataModule<DataUser>.Instance.uin == room.uin)
						{
							DataModule<DataProps>.Instance.EquipBarbetteType = PropsType.TYPE_UNKNOWN;
						}
					}
					else
					{
						// Only the first item is used, and TYPE_UNKNOWN is passed as the fallback
						// value for the conversion.
						propsType = EnumTool.GetEnumValue<PropsType>((int)userWearedItems.itemList[0], PropsType.TYPE_UNKNOWN);
						room.gunSkinType = DataModule<DataProps>.Instance.GetBarbetteGunID(propsType);
						if (DataModule<DataUser>.Instance.uin == room.uin)
						{
							DataModule<DataProps>.Instance.EquipBarbetteType = propsType;
						}
					}
					DataModule<DataGame>.Instance.room.AddUserEquip(room.uin, room.gunSkinType);
					EventSystem.SendEvent(Event_GAME.userChgGun, userWearedItems.uin);
				}
			}
			return true;
		}
	}
}
