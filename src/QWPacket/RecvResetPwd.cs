/*
 * Decodes a password reset reply and passes its result code to PwdResetManager.OnRecvResetPwd.
 */
using QWLib;

namespace QWPacket
{
	public class RecvResetPwd : RecvMsgBase
	{
		public RecvResetPwd()
		{
		}

		protected override bool OnRecv()
		{
			var msg = new FishStructs.ResetPasswdNewRespone(msgdata);
			ManagerBase<PwdResetManager, IPwdResetManager>.Instance.OnRecvResetPwd(msg.result);
			return true;
		}
	}
}
