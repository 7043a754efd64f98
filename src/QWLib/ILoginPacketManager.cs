/*
 * Registers and unregisters outgoing message types by generic type, and incoming message types by
 * int id.
 */
using UnityEngine;
namespace QWLib
{
	public interface ILoginPacketManager
	{
		void addSendMsg<T>()where T : ReqMsgBase, new();
		
		void removeSendMsg<T>()where T : ReqMsgBase, new();
		
		void addRecvMsg(int type);
		
		void removeRecvMsg(int type);
	}
}
