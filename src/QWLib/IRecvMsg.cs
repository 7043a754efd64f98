/*
 * A received-message handler that takes the MsgType id and the raw bytes and returns a bool.
 */
namespace QWLib
{
	public interface IRecvMsg
	{
		bool OnRecv(FishStructs.MsgType id, byte[] msg);
	}
}
