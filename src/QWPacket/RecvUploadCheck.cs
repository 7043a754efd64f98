/*
 * Parses the upload-token reply. A zero result with a non-empty token is broadcast as an event;
 * otherwise any server description is shown and the wait window is closed.
 */
using FishStructs;
using QWLib;

namespace QWPacket
{
	public class RecvUploadCheck : RecvMsgBase
	{
		public RecvUploadCheck()
		{
		}

		protected override bool OnRecv()
		{
			protoRspGetUploadToken protoRspGetUploadToken = new protoRspGetUploadToken(this.msgdata);
			if (protoRspGetUploadToken.result == 0u && !protoRspGetUploadToken.token.IsNullOrEmpty())
			{
				EventSystem.SendEvent(Event_Hall.recvUploadCheck, protoRspGetUploadToken.token);
			}
			else if (!protoRspGetUploadToken.desc.IsNullOrEmpty())
			{
				MessageNotify.Instance.showMessageNotify(protoRspGetUploadToken.desc, null);
				WaitWindow.Instance.hide();
			}
			return true;
		}
	}
}
