/*
 * Sends a verification-code request. Both overloads fill the same protoVerifyCodeRequestV2 fields.
 * FindPassWd requests go to VERIFY_CODE_SERVER and every other type goes to GAME_SERVER. The first
 * overload takes source and channel from ClientInfo, and the second takes all three values from
 * the supplied data.
 */
using QWLib;
using FishStructs;
namespace QWPacket
{
 	public class ReqVerifyCode : ReqMsgBase
	{
		public void Req(QWLib.ReqVerifyCodeType type,string phoneNum)
		{
			if(type == QWLib.ReqVerifyCodeType.FindPassWd)
			{			
				protoVerifyCodeRequestV2 req = new protoVerifyCodeRequestV2();
				// The request type enum goes on the wire as its numeric value.
				req.type = (uint)type;
				req.msisdn = phoneNum;
				req.source = ClientInfo.Instance.source;
				req.channel = ClientInfo.Instance.channel;
				Send(req,QWLib.ServerType.VERIFY_CODE_SERVER);
			}
			else
			{
				protoVerifyCodeRequestV2 req = new protoVerifyCodeRequestV2();
				req.type = (uint)type;
				req.msisdn = phoneNum;
				req.source = ClientInfo.Instance.source;
				req.channel = ClientInfo.Instance.channel;
				Send(req,QWLib.ServerType.GAME_SERVER);
			}
		}
		
		/// <summary>
		/// data is dereferenced without a check here; VerifyCodeManager skips the call when data is
		/// null or destroyed.
		/// </summary>
		public void Req(QWLib.ReqVerifyCodeType type,QWLib.ReqVerifyCodeInfo data)
		{
			if(type == QWLib.ReqVerifyCodeType.FindPassWd)
			{			
				protoVerifyCodeRequestV2 req = new protoVerifyCodeRequestV2();
				req.type = (uint)type;
				req.msisdn = data.phoneNum;
				req.source = data.source;
				req.channel = data.channel;
				Send(req,QWLib.ServerType.VERIFY_CODE_SERVER);
			}
			else
			{
				protoVerifyCodeRequestV2 req = new protoVerifyCodeRequestV2();
				req.type = (uint)type;
				req.msisdn = data.phoneNum;
				req.source = data.source;
				req.channel = data.channel;
				Send(req,QWLib.ServerType.GAME_SERVER);
			}
		}
	}
}
