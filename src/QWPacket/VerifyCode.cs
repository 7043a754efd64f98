/*
 * Pairs a verification-code request type with its integer code.
 */
namespace QWPacket
{
	public class VerifyCode
	{
		public QWLib.ReqVerifyCodeType type;

		public int code;
	}
}
