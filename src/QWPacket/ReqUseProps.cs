/*
 * Sends the game server a use-item request with the current user's uin, the item type id and the
 * count given by the caller.
 */
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
	/// <summary>
	/// 使用道具
	/// </summary>
	public class ReqUseProps : ReqMsgBase
	{
		public ReqUseProps ()
		{
		}

		public void Request ( uint itemTypeId, uint count )
		{
			protoUseItemRequest req = new protoUseItemRequest ();
			req.uin = DataModule<DataUser>.Instance.uin;
			req.itemTypeId = itemTypeId;
			req.num = count;
			Send (req, ServerType.GAME_SERVER);
		}
	}
}
