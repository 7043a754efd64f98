/*
 * Lifecycle contract for managers. Init, Release and Clear manage setup and teardown, and the
 * hooks are called on connection changes, login and logout, and on entering or leaving the hall
 * and the game.
 */
using ValbeRo;
namespace QWLib
{
	public interface IManager
	{
		void Init();//在程序开始的时候调用，主要是操作sdk的时候如果有弹框，这个时候manager还没有生成

		void Release();

		void Clear();
		//Life
		void OnConnect(ServInfo serv);
		
		void OnDisconnect(ServInfo serv);
		
		void OnConnectFailed(ServInfo serv);
		
		void OnLogin();
		
		void OnLogout();
		
		void OnEnterHall();
		
		void OnLeaveHall();
		
		void OnEnterGame();
		
		void OnLeaveGame();
	}
}
