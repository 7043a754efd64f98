/*
 * Coordinates entering a game room. A join request clears earlier server replies, then the room
 * and scene replies may arrive in either order. Each is stored and, once the loading controller
 * exists and is initialised, OnEnterGameRoom is tried, which proceeds only when both are held.
 */
using FishStructs;
using QWLib;
using QWPacket;

public class JoinGameManager : MonoManagerBase<JoinGameManager, IJoinGameManager>, IJoinGameManager
{
    private bool _isInGameToJoin;
    private IntoGameRespone roomMsg;
    private SceneRespone sceneMsg;

    public bool isInGameToJoin
    {
        get
        {
            return this._isInGameToJoin;
        }
        set
        {
            this._isInGameToJoin = value;
        }
    }

	public void fastJoinGame()
	{
        this.roomMsg = null;
		this.sceneMsg = null;
        // Records whether a game was already running when the request went out; entering the room
        // clears it again.
        this._isInGameToJoin = GameController.isInGame();
        ReqMsgBase.GetNewItem<ReqFastEnterRoom>().req();
	}

	public void joinGame(uint roomId)
	{
        this.roomMsg = null;
		this.sceneMsg = null;
        this._isInGameToJoin = GameController.isInGame();
        ReqMsgBase.GetNewItem<ReqEnterGame>().req(roomId);
	}

	public void onRecvRoomInfo(IntoGameRespone msg)
	{
		this.roomMsg = msg;
		// Before loading is ready the reply is only stored, so entry waits for a later
		// OnEnterGameRoom call.
		if (LoadingController.Instance.IsNullOrDestroyed() || !LoadingController.Instance.isInit)
		{
			return;
		}
		this.OnEnterGameRoom();
	}

	public void onRecvSceneInfo(SceneRespone msg)
	{
		this.sceneMsg = msg;
		if (LoadingController.Instance.IsNullOrDestroyed() || !LoadingController.Instance.isInit)
		{
			return;
		}
		this.OnEnterGameRoom();
	}

	public bool OnEnterGameRoom()
	{
		// Whichever reply arrives first gets false here, because the other is still null.
		if (this.roomMsg == null)
		{
			return false;
		}
		if (this.sceneMsg == null)
		{
			return false;
		}
		IntoGameRespone roomInfo = this.roomMsg;
		RecvEnterRoom room = new RecvEnterRoom();
        room.makeRoom(roomInfo);
		SceneRespone sceneInfo = this.sceneMsg;
		if (sceneInfo != null)
		{
			RecvSceneInfo scene = new RecvSceneInfo();
			scene.makeScene(sceneInfo);
		}
		// The stored replies stay set; only a new join request resets them.
		this._isInGameToJoin = false;
        MainController.Instance.loadScene(SCENE.GAME);
		return true;
	}
}
