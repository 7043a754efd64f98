/*
 * Sends the game server a buy request that pairs the current user's uin with an item type id and a
 * quantity passed straight through.
 */
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
	/// <summary>
	/// 购买道具
	/// </summary>
	public class ReqBuyBackpackItem : ReqMsgBase
	{
		public ReqBuyBackpackItem ()
		{
		}

		public void Request ( uint itemTypeId, uint count )
		{
			protoBuyItemRequest req = new protoBuyItemRequest ();
			req.uin = DataModule<DataUser>.Instance.uin;
			req.item_typeid = itemTypeId;
			req.num = count;
			Send (req, ServerType.GAME_SERVER);
		}
	}
}
