/*
 * Builds present requests from the current user to another user and sends them to the game server.
 * One overload assembles the item list from two amounts and always uses type 3. The other takes a
 * prepared list and sends the PresentType as its uint value.
 */
using System.Collections.Generic;
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
	/// <summary>
	/// 赠送物品(请求)
	/// </summary>
	public class ReqPresentBarbette : ReqMsgBase
	{
		public ReqPresentBarbette ()
		{
		}

		public void Request ( uint targetUin, uint numGold, uint numSliver, string pwd )
		{
			// Each nonzero amount becomes one entry, numGold under id 4000003 before numSliver
			// under 4000002; amounts 5 and 0 give one entry, and 0 and 0 give an empty list that
			// is still sent.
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

			protoPresentRequest req = new protoPresentRequest ();
			req.uin = DataModule<DataUser>.Instance.uin;
			req.targetUin = targetUin;
			req.type = 3;
			req.vecPresent = infoList;
			req.passwd = pwd;
			Send (req, ServerType.GAME_SERVER);
		}

		public void Request ( uint targetUin, List<PresentInfo> infoList, PresentType presentType, string pwd )
		{
			protoPresentRequest req = new protoPresentRequest ();
			req.uin = DataModule<DataUser>.Instance.uin;
			req.targetUin = targetUin;
			req.type = (uint)presentType;
			req.vecPresent = infoList;
			req.passwd = pwd;
			Send (req, ServerType.GAME_SERVER);
		}
	}
}
