/*
 * Sends the game server a torpedo-use request carrying the current user's uin, an item type id and
 * the target fish instance ids.
 */
using System.Collections.Generic;
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
	/// <summary>
	/// 使用鱼雷请求
	/// </summary>
	public class ReqSendTorpedo : ReqMsgBase
	{
		public ReqSendTorpedo ()
		{
		}

		public void Request ( uint itemTypeId, List<uint> fishList )
		{
			protoUseTorpedoItemRequest req = new protoUseTorpedoItemRequest ();
			req.uin = DataModule<DataUser>.Instance.uin;
			req.itemTypeId = itemTypeId;
			// The count is fixed at 1, however many fish ids are listed.
			req.num = 1;
			req.vecFishInsId = fishList;

			Send (req, ServerType.GAME_SERVER);
		}
	}
}
