/*
 * Factories for received-message handlers and for outgoing request messages.
 */
namespace QWLib
{
	interface IRecvMsgFactory
	{
		IRecvMsg Create();
	}

	public interface IReqMsgFactory
	{
		ReqMsgBase GetMsg();
	}
}
