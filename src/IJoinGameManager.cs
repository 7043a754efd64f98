/// <summary>
/// Joins a room quickly or by id, and handles room-entry and scene response messages along with a
/// join-on-entry flag.
/// </summary>
public interface IJoinGameManager
{
    bool isInGameToJoin { get; set; }
    
    void fastJoinGame();

    void joinGame(uint roomId);

    void onRecvRoomInfo(FishStructs.IntoGameRespone msg);

    void onRecvSceneInfo(FishStructs.SceneRespone msg);

    bool OnEnterGameRoom();
}
