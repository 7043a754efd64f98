/*
 * Parses the user-level reply and hands the whole response to the account manager unchanged.
 */
using FishStructs;
using QWLib;

namespace QWPacket
{
	public class RecvUserLevel : RecvMsgBase
	{
		public RecvUserLevel()
		{
		}

		protected override bool OnRecv()
		{
			protoUserLevelResponse rsp = new protoUserLevelResponse(this.msgdata);
			ManagerBase<AccountManger, IAccountManger>.Instance.SetUserLevelResponse(rsp);
			return true;
		}
	}
}
