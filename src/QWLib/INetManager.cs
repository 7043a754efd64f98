/*
 * Declares the server kinds, the connection states and the network contract. The caller connects
 * to a server for each ServerType, checks the connection, sends messages and hands over or pulls
 * received packets. Calls that default their type use GAME_SERVER.
 */
using UnityEngine;
using ValbeRo;

namespace QWLib
{
	public enum ServerType:int
	{
		GAME_SERVER = 0,	//游戏服务器
		
		UPDATE_SERVER = 1, //更新服务器
		
		VERIFY_CODE_SERVER =2,//手机验证码服务器
	}

	/// <summary>
	/// States are numbered 0 to 6 in declaration order.
	/// </summary>
	public enum NetState
	{
		NOTCONNT = 0,
		
		CONNECTING = 1,
		
		CONNECTSUCC = 2,
		
		CONNECTFAILED = 3,
		
		ESTABLISHED = 4,
		
		DISCONNECT = 5,
		
		CLOSED = 6,
	}

	/// <summary>
	/// Non-public struct that pairs a server with an error message, so it can only be used inside
	/// this assembly.
	/// </summary>
	struct NetResult
	{
		public ServInfo server;
		
		public string strErrMsg;
	}

	public delegate void OnFuncConnect(ServInfo serv);

	/// <summary>
	/// Same signature as OnFuncConnect and differs only in case, but the two are separate delegate
	/// types and cannot be assigned to each other.
	/// </summary>
	public delegate void onFuncConnect(ServInfo serv);
	
	public interface INetManager
	{
		NetClient GetClient(ServerType type);
	
		void Connect(ServInfo serv);
		
		void Connect(string strServer, int port, ServerType type, bool autoReconn = false);
		
		void DisConnect(ServerType type);

		bool IsConn(ServerType type = ServerType.GAME_SERVER);
		
		bool SendMessage(FishStructs.MsgHead data, ServerType type = ServerType.GAME_SERVER);
		
		void RecvData(RecvPacket packet, ServerType type = ServerType.GAME_SERVER);
		
		RecvPacket GetPacket();
	}
}
