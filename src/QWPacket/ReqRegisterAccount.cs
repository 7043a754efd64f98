/*
 * Builds the registration request from the phone number, password and numeric code. It adds
 * source, channel, version, device id and current language from client state, then sends it to the
 * verify-code server.
 */
using QWLib;

namespace QWPacket
{
	public class ReqRegisterAccount : ReqMsgBase
	{
		public ReqRegisterAccount()
		{
		}

		public void Request(string phoneNum, string pwd, uint verifyCode)
		{
			var data = new FishStructs.protoRegisterRequest();
			data.password = pwd;
			data.verifyCode = verifyCode;
			data.msisdn = phoneNum;
			data.source = Singleton<ClientInfo>.Instance.source;
			data.channel = Singleton<ClientInfo>.Instance.channel;
			data.version = Singleton<ClientInfo>.Instance.verCode;
			data.deviceId = Singleton<ClientInfo>.Instance.deviceId;
			data.language = (uint)MonoManagerBase<LanguageManager, ILanguageManager>.Instance.getCurLangType().type;
			Send(data, ServerType.VERIFY_CODE_SERVER);
		}
	}
}
