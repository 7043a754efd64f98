/*
 * Connection control per ServerType: connect (checking the network by default), disconnect, switch
 * server index, restart, debug info, and an auto-reconnect flag for the game server.
 */
namespace QWLib
{
    public interface IConnectManager
    {
        bool GameServerAutoReconnect { get; set; }
        bool Disconnect(ServerType type);
        bool Connect(ServerType type, bool checkNetwork = true);
        bool CheckNetwork();
        void ReStart();
        void SwitchServerIndex(ServerType type);
        SRDebugDataGroup DebugInfo(ServerType type);
    }

}
