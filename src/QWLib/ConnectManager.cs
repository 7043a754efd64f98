/*
 * Opens and closes connections to the update, game and verify-code servers, and handles the
 * network's connect, connect-failed and disconnect events. Init must run first: it turns on
 * game-server auto-reconnect and registers three handlers, which take the ServInfo from each event
 * and pass it to ConnectSucc, ConnectFailed or Disconnect. A per-type server index of 1 or 2
 * selects the primary or backup host in GetServerConfig. A failed connection switches that index,
 * and a successful one saves it to settings. A shared attempt counter decides when a failed game
 * connection stops retrying at once and asks the user instead.
 */
using System;
using UnityEngine;
using Beebyte.Obfuscator;
using System.Collections.Generic;
using ValbeRo;

namespace QWLib
{
    public class ConnectManager : MonoManagerBase<ConnectManager, IConnectManager>,IConnectManager
    {
        /// <summary>
        /// Upper bound of the per-type server index; SwitchServerIndex cycles it through
        /// 1..MAX_SERVER_COUNT.
        /// </summary>
        public const int MAX_SERVER_COUNT = 2;
        /// <summary>
        /// Counts game-server connection attempts: Connect and ConnectSucc both raise it, and
        /// ConnectFailed resets it to 0 once it exceeds 3.
        /// </summary>
        private int _tryConnetTimes = 0;
        /// <summary>
        /// Debug data groups per server type, created on first use by DebugInfo.
        /// </summary>
        private Dictionary<ServerType, SRDebugDataGroup> _DebugDict = new Dictionary<ServerType, SRDebugDataGroup>();
        /// <summary>
        /// Server index per type, loaded from settings on first use and changed by
        /// SwitchServerIndex.
        /// </summary>
        private Dictionary<ServerType, int> _serverIndexDict = new Dictionary<ServerType, int>();
        public bool GameServerAutoReconnect{get;set;}
        /// <summary>
        /// Address family of the most recent game-server connect attempt.
        /// </summary>
        private IP_FAMILY _curNetType;
        private string _curIP;



        public override void Init()
        {
            // Auto-reconnect starts on; Disconnect relogs the user only while this is true.
            GameServerAutoReconnect = true;
            base.Init();
            // Each handler expects a ServInfo as the event parameter; the as cast yields null for
            // any other type.
            EventSystem.Register(Events.EventsNetState.Connect, OnConnect);
            EventSystem.Register(Events.EventsNetState.ConnectFailed, OnConnectFailed);
            EventSystem.Register(Events.EventsNetState.Disconnect, OnDisconnect);
        }

        private void OnConnect(int id, System.Object param)
        {
            ServInfo server = param as ServInfo;
            ConnectSucc(server);
        }

        private void OnConnectFailed(int id, System.Object param)
        {
            ServInfo server = param as ServInfo;
            ConnectFailed(server);
        }

        private void OnDisconnect(int id, System.Object param)
        {
            ServInfo server = param as ServInfo;
            Disconnect(server);
        }

        #region Connect
        private int GetServerIndex(ServerType type)
        {
            // The first lookup for a type reads the saved index from settings and falls back to 1
            // (the primary) when none is stored.
            if (!_serverIndexDict.ContainsKey(type))
            {
                _serverIndexDict[type] = Utility.SettingTool.ReadInt(type.ToString(), 1);
            }
            return _serverIndexDict[type];
        }
        public void SwitchServerIndex(ServerType type)
        {
            int curIndex = GetServerIndex(type);
            // Example: index 1 becomes 2, while index 2 or anything higher wraps back to 1.
            if (curIndex < MAX_SERVER_COUNT)
            {      
                _serverIndexDict[type] = curIndex + 1;
            }
            else
            {
                _serverIndexDict[type] = 1;
            }

        }

        /*  连接服务器
		 */
		public bool Connect(ServerType type, bool checkNetwork = true)
		{
			// With checkNetwork set and no reachability, CheckNetwork has already sent the user to
			// the error scene, so no attempt is made and false is returned.
			if (checkNetwork &&
				!CheckNetwork ()) 
			{
				return false;
			}
			ServInfo info = GetServerConfig (type);
			// Debug data for the type is cleared on every attempt so it shows only the current
			// target.
			DebugInfo(type).Clear ();
			DebugInfo (type).AddData ("Server Addr", info.strServer);
			DebugInfo (type).AddData ("Server Port", info.nPort);
			if (type == ServerType.GAME_SERVER)
			{
				// Only game-server attempts record the address family and count toward the retry
				// threshold used by ConnectFailed.
				_curNetType = info.ipFamily;
				_tryConnetTimes ++;
				DebugInfo (type).AddData ("tryConnetTimes",_tryConnetTimes);
			}
			// The result arrives later through the Connect or ConnectFailed net-state events, so
			// true means only that an attempt was started.
			NetManager.Instance.Connect (info);
			return true;
		}
        /// <summary>
        /// 获得服务器配置
        /// </summary>
		private ServInfo GetServerConfig(ServerType type)
		{
			ServInfo info = new ServInfo ();
            info.nType = type;
            int index = GetServerIndex(type);
            // Index 1 selects the primary config key and any other index selects the "_1" backup.
            // The verify-code server shares the game server's hosts; its ports are its own.
            switch (type)
            {
                case ServerType.UPDATE_SERVER:
                    if (index == 1)
                    {
                        info.strServer = ConfigManager.Instance.getString("UpdateServer");
                    }
                    else
                    {
                        info.strServer = ConfigManager.Instance.getString("UpdateServer_1");
                    }
                    info.InitPort(ConfigManager.Instance.getString("UpdateServerPorts"), 8081);
                    break;
                case ServerType.VERIFY_CODE_SERVER:
                case ServerType.GAME_SERVER:
                    if (index == 1)
                    {
                        info.strServer = ConfigManager.Instance.getString("GameServer");
                    }
                    else
                    {
                        info.strServer = ConfigManager.Instance.getString("GameServer_1");
                    }
                    info.InitPort(ConfigManager.Instance.getString(type == ServerType.VERIFY_CODE_SERVER ? "VerifyCodeServerPorts" : "GameServerPorts"), 18081);
                    break;
                // Other server types get a ServInfo with only nType set.
                default:
                    break;
            }
			
			return info;
		}
        #endregion
        #region DisConnect
        /*  断开服务器
		 */
        public bool Disconnect(ServerType type)
		{
			// The log manager is told about a game-server disconnect even when no client exists.
			if (type == ServerType.GAME_SERVER)
				Singleton<LogManager, ILogManager>.Instance.onDisconnect ("");
			NetClient client = NetManager.Instance.GetClient (type);
			// If there is no client, or the client has no server info, nothing is closed and the
			// MgrFunc disconnect callback is skipped.
			if (client.IsNullOrDestroyed())
			{
				return false;
			}
			if (client.server.IsNullOrDestroyed())
			{
				return false;
			}
			NetManager.Instance.DisConnect (type);
			Singleton<Manager>.Instance.MgrFunc.OnDisconnect(client.server);
			return true;
		}
        #endregion
       

        #region OnConnect
        
        private void ConnectFailed (ServInfo server)
		{
            // Game and verify-code failures switch host and retry; any other type only reaches the
            // MgrFunc callback below.
            switch (server.nType)
            {
                case ServerType.VERIFY_CODE_SERVER:
                case ServerType.GAME_SERVER:
                    // The index switches before the retry, so consecutive failures alternate
                    // between primary and backup hosts.
                    SwitchServerIndex(server.nType);
                    // Example: when the fourth attempt fails, the counter is 4, so it resets to 0
                    // and a dialog lets the user retry; the earlier failures retry immediately.
                    if (_tryConnetTimes > 3)
                    {
                        _tryConnetTimes = 0;
                        MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm,LanguageManager.getValueEx(1044), onReTry); 
                        MessageNotify.Instance.showNotify(LanguageManager.getValueEx(1013), "");
                    }
                    else
                    {
                        onReTry();
                    }
                    break;
                default:
                    break;
            }

            Singleton<Manager>.Instance.MgrFunc.OnConnectFailed(server);
		}
        /// <summary>
        /// Connects to the game server with the reachability check, whatever type failed.
        /// </summary>
        private void onReTry()
        {
            Connect(ServerType.GAME_SERVER, true);
        }

		private void ConnectSucc (ServInfo server)
		{
			// Saving the index that worked makes the next launch start with the same host.
			var index = GetServerIndex (server.nType);
			Utility.SettingTool.Save (server.nType.ToString(), index);
            if (server.nType == ServerType.GAME_SERVER)
            {
                _tryConnetTimes++;
                // The game-server success event is sent before the MgrFunc connect callback runs.
                EventSystem.SendEvent (Event_Login.connectSucc, null);
            }
            Singleton<Manager>.Instance.MgrFunc.OnConnect(server);
		}

		private void Disconnect(ServInfo server)
		{
            // Only game and update server drops reach the MgrFunc callback, and only game drops
            // can trigger auto-relogin.
            if (server.IsNullOrDestroyed())
                return;
            if (server.nType != ServerType.GAME_SERVER && server.nType != ServerType.UPDATE_SERVER)
            {
                return;
            }
            Singleton<Manager>.Instance.MgrFunc.OnDisconnect(server);
            if (server.nType != ServerType.GAME_SERVER)
            {
                return;
            }
			// With auto-reconnect off, a game drop is only reported to MgrFunc.
			if (GameServerAutoReconnect)
            {
                MessageNotify.Instance.showNotify(LanguageManager.getValueEx(1045), "");
				ManagerBase<LoginManager, ILoginManager>.Instance.AutoRelogin();
            }
		}

        public bool CheckNetwork()
        {
			// Only NotReachable counts as offline; the error scene's callback shows a dialog whose
			// confirm button calls AutoRelogin.
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				MainController.Instance.JumpErrorScene(
					delegate()
                    {
                        MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(1032), ManagerBase<LoginManager, ILoginManager>.Instance.AutoRelogin);
                        MessageNotify.Instance.showNotify(LanguageManager.getValueEx(1013), "");
				    } 
                );
				return false;
			}
			return true;
		}
        #endregion
        #region Itls
		/// <summary>
		/// Drops both the update and game connections, starts the update connection again and loads
		/// the update scene.
		/// </summary>
		public void ReStart()
		{
			Disconnect (ServerType.UPDATE_SERVER);
			Disconnect (ServerType.GAME_SERVER);
			MonoManagerBase<UpdateManager, IUpdateManager>.Instance.connect();
			MainController.Instance.loadScene (SCENE.UPDATE);
		}
		public SRDebugDataGroup DebugInfo(ServerType type)
		{
			// A group is named after its server type and created the first time it is requested.
			if (!_DebugDict.ContainsKey (type)) 
			{
				_DebugDict [type] = new SRDebugDataGroup (type.ToString ());
			}
			return _DebugDict [type];
		}

        void OnApplicationFocus(bool isFocus)
        {

        }
        [SkipRename]
        private void onIPAddressChanged(string ip)
        {
            Debug.Log("Cur IP is:" + _curIP + " New IP is:" + ip);
        }
        #endregion
    }
}
