/*
 * Runs the in-game screen. On awake it looks up the UI camera, background, seat panel, scene
 * manager, input and text panels and caustics animator under its own transform, then resets the
 * shooting state. On start it hides waiting and notice windows. Unless game data marks the player
 * as quitting, it listens for scene changes and loads the first scene when none is loaded yet;
 * when quitting, it hands control to the main controller. Leaving goes through a confirm dialog
 * and ends in exitRoom, which sends the quit request. Static helpers give other code null-guarded
 * access to the seat and scene managers through the singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using QWData;
using QWPacket;

public class GameController : QWLib.ControllerBase<GameController>
{
    public IGameMainPanel GameMainUI { get; set; }

    private IGameBackMgr _backgroundMgr;
    public IGameBackMgr backgroundMgr
    {
        get { return _backgroundMgr; }
    }

    private IUserSeatMgr _userSeatMgr;
    public IUserSeatMgr userSeatMgr
    {
        get { return _userSeatMgr; }       
    }

    private IGameSceneMgr _sceneMgr;
    private IGameSceneMgr sceneMgr
    {
        get { return _sceneMgr; }
    }

    private IUserInputMgr _inputMgr;
    public IUserInputMgr inputMgr
    {
        get { return _inputMgr; }      
    }

    private Camera _theUICamera;
    public Camera theUICamera
    {
        get { return _theUICamera; }      
    }

    private IShowTextMgr _showTextMgr;
    public IShowTextMgr showTextMgr
    {
        get { return _showTextMgr; }
    }
      
    protected override void onAwake()
    {    
        base.onAwake();

        _nextScene = QWLib.SCENE.HALL;

        // The camera is optional: if no GameCamera child exists, theUICamera stays null.
        Transform trans = _transform.FindChild("GameCamera");
        if (trans != null)
        {
            _theUICamera = trans.gameObject.GetComponent<Camera>();
        }

        _backgroundMgr = UITools.findChild<GameBackPanel>(_transform, "GameBackground/GameBackPanel", false);
        _userSeatMgr = UITools.findChild<UserSeatPanel>(_transform, "GameUI/UserSeatPanel", false);
        
        _sceneMgr = UITools.findChild<GameSceneMgr>(_transform, "GameSceneMgr", false);

        _inputMgr = UITools.findChild<UserInputPanel>(_transform, "GameUI/InputPanel", false);
        _showTextMgr = UITools.findChild<ShowTextMgr>(_transform, "GameUI/ShowTextPanel", false);       
        // PauseGame and ResumeGame use this animator, so they depend on onAwake having run.
        _causticsAnimator = _transform.FindChild<Animator>("GameUI/Caustics_UI");

        // Resets the bullet index to 1 and stamps the last shot time to now, so the shot cooldown
        // counts from entering the game.
        GameShootManager.Instance.initGame();
    }

    protected override void onStart()
    {
        base.onStart();

        WaitWindow.Instance.hide();

        MessageNotify.Instance.hide();

        // The scene-change handler is registered only on this path, so a quitting player never
        // reacts to sceneChange events.
        if (!DataModule<DataGame>.Instance.isQuit)
        {
            Register(Event_GAME.sceneChange, onChgScene);

            Manager.Instance.MgrFunc.OnEnterGame();

            // A curSceneId of 0 means no scene is loaded yet; later scenes arrive through the
            // sceneChange event instead.
            if (_sceneMgr.curSceneId == 0)
            {
                changeScene();      
            }
        }
        else
        {
            QWLib.SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.goNextScene();
        }
        
        SoundManager.Instance.playBg("bgm/BGM2", 1f);
    }

    /// <summary>
    /// The event id and param are ignored; the scene to load is always read from DataGame.
    /// </summary>
    void onChgScene(int id, object param)
    {
        changeScene();
    }

    public void startGame()
    { 
        
    }

    public void changeScene()
    {
        ISceneInfo sceneInfo = DataModule<DataGame>.Instance.scene;
        // The second argument is true only for the first scene load, when the scene manager still
        // reports id 0.
        _backgroundMgr.setBackPic(sceneInfo.backPic, _sceneMgr.curSceneId == 0);
           
        _sceneMgr.initScene(sceneInfo.id);
    }

    protected override void onDestroy()
    {
        base.onDestroy();

        // Only these four managers are cleared; the camera, text manager and caustics animator
        // references are left as they are.
        _backgroundMgr = null;
        _userSeatMgr = null;
        _sceneMgr = null;
        _inputMgr = null;

        Manager.Instance.MgrFunc.OnLeaveGame();

        // The track switches back only if a SoundManager instance already exists at teardown.
        if (SoundManager.IsCreatedInstance())		
			SoundManager.Instance.playBg("bgm/BGM1", 1f);
    }

    /// <summary>
    /// The back action always goes through the confirmation path, because bShowNotify defaults to
    /// true.
    /// </summary>
    protected override void onBack()
    {
        exitGameScene();
    }

    Animator _causticsAnimator;

    public void PauseGame()
    {
        _causticsAnimator.enabled =false;
    }

    public void ResumeGame()
    {
        _causticsAnimator.enabled = true;
    }

    public void exitGameScene(bool bShowNotify=true)
    {
        // Passing false skips every dialog and sends the quit request at once.
        if (bShowNotify)
        {
            // The ticket-exchange switch selects a dedicated exit window over the generic
            // two-button notice.
            if (DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.TICKET_EXCHANGE))
            {
                WindowManager.AddWindow<ExitRoomConfirmWindow>(CreateWinMode.CloseCurWin);
            }
            else
            {
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(2023), null);
                // Only OK leads to exitRoom; Cancel has no callback and just closes the notice.
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(2022), exitRoom);

                MessageNotify.Instance.showNotify(LanguageKeyDefine.GoHall);
            }
        }
        else
        {
            exitRoom();
        }
    }

   
    public void exitRoom()
    {
        // The wait window is shown before the request is sent; onStart hides it again when a game
        // screen starts.
        WaitWindow.Instance.show();
        ReqQuitRoom.sendRequest();            
    }

    /// <summary>
    /// Returns null when no controller exists, so callers outside the game screen must check the
    /// result.
    /// </summary>
    public static IUserSeatMgr getUserSeatMgr()
    {
        if (GameController.Instance == null)
            return null;

        return GameController.Instance.userSeatMgr;
    }

    public static IGameSceneMgr getSceneMgr()
    {
        if (GameController.Instance == null)
            return null;

        return GameController.Instance.sceneMgr;
    }

    /// <summary>
    /// Returns null when the seat manager is null or destroyed according to IsNullOrDestroyed,
    /// instead of calling into it.
    /// </summary>
    public static ISeatInfo getUserSeat(UserSeat seat)
    {
        var mgr = getUserSeatMgr();
        if (mgr.IsNullOrDestroyed())
            return null;

        return mgr.getUserSeat(seat);
    }

    public static ISeatInfo getUserSeat(uint uin)
    {
        var mgr = getUserSeatMgr();
        if (mgr.IsNullOrDestroyed())
            return null;

        return mgr.getUserSeat(uin);
    }

    public static ISeatInfo getSelfSeat()
    {
        var mgr = getUserSeatMgr();
        if (mgr.IsNullOrDestroyed())
            return null;

        return mgr.getSelfSeat();
    }

    /// <summary>
    /// True only while a GameController instance exists and has not been destroyed.
    /// </summary>
    public static bool isInGame()
    {
        return !GameController.Instance.IsNullOrDestroyed();
    }
}
