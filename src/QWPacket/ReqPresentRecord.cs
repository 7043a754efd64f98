/*
 * Requests present records of the given PresentRecodeType for the current user, sending the enum
 * to the game server as its uint value.
 */
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
	/// <summary>
	/// 赠送记录(请求)
	/// </summary>
	public class ReqPresentRecord : ReqMsgBase
	{
		public ReqPresentRecord ()
		{
		}

		public void Request ( PresentRecodeType type )
		{
			protoPresentRecordRequestV1 req = new protoPresentRecordRequestV1 ();
			req.uin = DataModule<DataUser>.Instance.uin;
			req.type = (uint)type;
			Send (req, ServerType.GAME_SERVER);
		}
	}
}
