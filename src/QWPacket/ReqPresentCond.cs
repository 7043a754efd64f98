/*
 * Sends the game server a present-condition request with type fixed at 2; unlike the sibling
 * requests, it sets no uin.
 */
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
	/// <summary>
	/// 赠送条件
	/// </summary>
	public class ReqPresentCond : ReqMsgBase
	{
		public ReqPresentCond ()
		{
		}

		public void Request ()
		{
			protoPresentCondRequest req = new protoPresentCondRequest ();
			req.type = 2;
			Send (req, ServerType.GAME_SERVER);
		}
	}
}
