/*
 * Sends the game server a limit request carrying the current user's uin and a fixed type code.
 */
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
	public class ReqIAlnonixLimit : ReqMsgBase
	{
		public ReqIAlnonixLimit() : base()
		{
		}


		public void Request()
		{
			protoIappAlnonixLimitRequest protoIappAlnonixLimitRequest = new protoIappAlnonixLimitRequest();
			protoIappAlnonixLimitRequest.uin = DataModule<DataUser>.Instance.uin;
			// The type is hard-coded, so every call asks for the same code.
			protoIappAlnonixLimitRequest.type = 1016;
			Send(protoIappAlnonixLimitRequest, ServerType.GAME_SERVER);
		}
	}
}
