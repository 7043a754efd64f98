/*
 * Sends an upload-token request for the current user to the game server. Each call builds a fresh
 * request object.
 */
using FishStructs;
using QWData;
using QWLib;

namespace QWPacket
{
	public class ReqUploadCheck : ReqMsgBase
	{
		private void sendRequest()
		{
			this.req.uin = DataModule<DataUser>.Instance.uin;
			this.Send(this.req, ServerType.GAME_SERVER);
		}

		public static void sendReq()
		{
			ReqUploadCheck reqUploadCheck = new ReqUploadCheck();
			reqUploadCheck.sendRequest();
		}

		private protoReqGetUploadToken req = new protoReqGetUploadToken();
	}
}
