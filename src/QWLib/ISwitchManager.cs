/*
 * Requests switch data from the update or game server and receives it tagged with its ServerType.
 */
namespace QWLib
{
	public interface ISwitchManager
	{
		void ReqUpdateServer();
		
		void ReqGameServer();
		
		void OnRecvSwitch(FishStructs.SwitchData[] data, ServerType type);
	}
}
