/*
 * Sends the game server a present-check request for the current user, with no target user and no
 * password. Its overloads mirror ReqPresentBarbette's: one builds the item list from two amounts
 * with type 3, and the other takes a prepared list and a PresentType.
 */
using System.Collections.Generic;
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
	/// <summary>
	/// 赠送物品-检测(请求)
	/// </summary>
	public class ReqPresentBarbetteCheck : ReqMsgBase
	{
		public ReqPresentBarbetteCheck ()
		{
		}

		public void Request ( uint numGold, uint numSliver )
		{
			// Nonzero amounts each add one entry, numGold's before numSliver's, so zero for both
			// sends an empty list with type 3.
			List<PresentInfo> infoList = new List<PresentInfo> ();

			if ( numGold > 0 )
			{
				PresentInfo info2 = new PresentInfo ();
				info2.id = 4000003;
				info2.num = numGold;
				infoList.Add (info2);
			}

			if ( numSliver > 0 )
			{
				PresentInfo info1 = new PresentInfo ();
				info1.id = 4000002;
				info1.num = numSliver;
				infoList.Add (info1);
			}

			protoPresentCheckRequest req = new protoPresentCheckRequest ();
			req.uin = DataModule<DataUser>.Instance.uin;
			req.type = 3;
			req.vecPresent = infoList;
			Send (req, ServerType.GAME_SERVER);
		}

		public void Request ( List<PresentInfo> infoList, PresentType presentType )
		{
			protoPresentCheckRequest req = new protoPresentCheckRequest ();
			req.uin = DataModule<DataUser>.Instance.uin;
			req.type = (uint)presentType;
			req.vecPresent = infoList;
			Send (req, ServerType.GAME_SERVER);
		}
	}
}
