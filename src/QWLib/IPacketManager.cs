/*
 * Maps message ids to handler types built with new(), and accepts raw packet bytes by id. Ids can
 * be given as a uint or as a MsgType, and IPacketRecver instances can be added and removed.
 */
namespace QWLib
{
	public interface IPacketManager
	{
		void AddUnPacket<T>(uint id) where T : IRecvMsg, new();
		
		void AddUnPacket<T>(FishStructs.MsgType id) where T:IRecvMsg,new();
		
		void RemoveUnPacket(uint id);
		
		void RemoveUnPacket(FishStructs.MsgType id);
		
		bool OnRecvPacket(int id, byte[] data);
		
		void AddPacketRecver(IPacketRecver Recver);
		
		void RemovePacketRecver(IPacketRecver Recver);
	}
}
