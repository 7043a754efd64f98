/*
 * Builds a package-list request that pairs the current user's uin with the caller's label, page
 * and getAll values, then sends it to the game server.
 */
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
	/// <summary>
	/// 获取背包道具
	/// </summary>
	public class ReqBackpackItemList : ReqMsgBase
	{
		public ReqBackpackItemList ()
		{
		}

		public void Request ( uint label, uint page, uint getAll )
		{
			protoPackageListRequest req = new protoPackageListRequest ();
			req.uin = DataModule<DataUser>.Instance.uin;
			req.label = label;
			req.page = page;
			req.getAll = getAll;

			Send (req, ServerType.GAME_SERVER);
		}
	}
}
