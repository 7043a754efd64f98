/*
 * Decodes a registration reply and hands its result code to PwdResetManager.OnRecvRegisterAccount.
 */
using UnityEngine;
using QWLib;

namespace QWPacket
{
	public class RecvRegisterAccount : RecvMsgBase
	{
		public RecvRegisterAccount()
		{
		}

		protected override bool OnRecv()
		{
			var msg = new FishStructs.protoRegisterResponse(msgdata);
			ManagerBase<PwdResetManager, IPwdResetManager>.Instance.OnRecvRegisterAccount(msg.result);
			return true;
		}
	}
}
