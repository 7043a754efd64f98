/*
 * Sends the game server a compound-info request carrying the current user's uin and the caller's
 * list of item ids, assigned to the request as given.
 */
using System.Collections.Generic;
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
	/// <summary>
	/// 道具信息
	/// </summary>
	public class ReqItemCompoundInfo : ReqMsgBase
	{
		public ReqItemCompoundInfo ()
		{
		}

		public void Request ( List<uint> itemList )
		{
			protoItemCompoundInfoRequest req = new protoItemCompoundInfoRequest ();
			req.uin = DataModule<DataUser>.Instance.uin;
			req.itemList = itemList;
			Send (req, ServerType.GAME_SERVER);
		}
	}
}
