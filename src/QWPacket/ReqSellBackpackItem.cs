/*
 * Sends the game server a sell request for the current user, with an item type id and the number
 * to sell passed through unchanged.
 */
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
	/// <summary>
	/// 出售道具(请求)
	/// </summary>
	public class ReqSellBackpackItem : ReqMsgBase
	{
		public ReqSellBackpackItem ()
		{
		}

		public void Request ( uint itemTypeId, uint itemNum )
		{
			protoSellItemRequest req = new protoSellItemRequest ();
			req.uin = DataModule<DataUser>.Instance.uin;
			req.itemTypeId = itemTypeId;
			req.num = itemNum;
			Send (req, ServerType.GAME_SERVER);
		}
	}
}
