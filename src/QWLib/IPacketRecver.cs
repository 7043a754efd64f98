/*
 * A handler that receives a packet id and its raw bytes and returns a bool.
 */
namespace QWLib
{
	public interface IPacketRecver
	{
		bool OnRecvPacket(int id, byte[] data);
	}
}
