/*
 * Holds the game scene's fish, bullet, net and skill managers and its effect managers, looks them
 * up once in Awake from child transforms, and exposes them through read-only properties. Each
 * frame, Update takes the scene data from DataGame, calls its onUpdate, and watches for two
 * false-to-true changes. When startMove turns true it sends the scene-start event and resumes
 * input. When nearEndtime turns true it sends the will-change event and pauses input unless the
 * local player is locking. initScene resets the start latch so the next scene fires its start
 * again, and regaining focus or resuming from pause sends a scene sync request.
 */
using QWData;
using QWLib;
using QWPacket;
using UnityEngine;

public class GameSceneMgr : QWMonoBehaviour, IGameSceneMgr
{
    private IGameFishMgr _fishList;
    private IGameBulletMgr _bulletList;
    private IGameNetMgr _netList;
    private IGameCoinEffectMgr _coinList;
    private IGameDiamondEffectMgr _diamondList;
    private IBombBurstMgr _bombBurstList;
    private IScoreEffectMgr _scoreEffect;
    private IDiedEffectMgr _diedEffectMgr;
    private IEnergyEffectMgr _energyEffectMgr;
    private ICoinColumnMgr _coinColumnMgr;
    private ILevelUpEffectMgr _levelUpEffectMgr;
    private ITypeBombEffectMgr _typeBombEffectMgr;
    private IWaveEffectMgr _waveEffectMgr;
    private IGetItemEffectMgr _getItemEffectMgr;
    private ITorpedoBombEfftMgr _torpedoBombEfftMgr;
    private IFrozenEffectMgr _frozenEffectMgr;
    private ISkillManager _skillManager;
    private IGodOfWealthEffectMgr _godOfWealthEffectMgr;

    private uint _curSceneId;
    /// <summary>
    /// Cached scene data from DataGame.Instance.scene; Update fetches it again whenever it is null
    /// or destroyed.
    /// </summary>
    private ISceneInfo _scene;
    /// <summary>
    /// Latch that stays false until startMove is first seen true, so onSceneStart runs once per
    /// scene; initScene clears it.
    /// </summary>
    private bool _startMove;
    #region 属性
    /// <summary>
    /// Goes through GameController rather than a static field, so it returns whichever scene
    /// manager the controller currently holds.
    /// </summary>
    public static IGameSceneMgr Instance
    {
        get
        {
            return GameController.getSceneMgr();
        }
    }
    public uint curSceneId
    {
        get { return _curSceneId; }
    }

    public IGameBulletMgr BulletMgr
    {
        get { return _bulletList; }
    }

    public IGameFishMgr FishMgr
    {
        get
        {
            return _fishList;
        }
    }

    public IGameNetMgr NetMgr
    {
        get { return _netList; }
    }

    public IGameCoinEffectMgr CoinEffectMgr
    {
        get { return _coinList; }
    }

    public IGameDiamondEffectMgr DiamondEffectMgr
    {
        get { return _diamondList; }
    }

    public IBombBurstMgr BombBurstMgr
    {
        get { return _bombBurstList; }
    }

    public IScoreEffectMgr ScoreEffectMgr
    {
        get { return _scoreEffect; }
    }

    public IDiedEffectMgr DiedEffectMgr
    {
        get { return _diedEffectMgr; }
    }

    public IEnergyEffectMgr EnergyEffectMgr
    {
        get { return _energyEffectMgr; }
    }

    public ICoinColumnMgr CoinColumnMgr
    {
        get { return _coinColumnMgr; }
    }

    public ILevelUpEffectMgr LevelUpEffectMgr
    {
        get
        {
            return _levelUpEffectMgr;
        }
    }

    public ITypeBombEffectMgr TypeBombEffectMgr
    {
        get
        {
            return _typeBombEffectMgr;
        }
    }

    public IWaveEffectMgr WaveEffectMgr
    {
        get
        {
            return _waveEffectMgr;
        }
    }


    public IGetItemEffectMgr GetItemEffectMgr
    {
        get
        {
            return _getItemEffectMgr;
        }
    }

    public ITorpedoBombEfftMgr TorpedoBombEfftMgr
    {
        get
        {
            return _torpedoBombEfftMgr;
        }
    }

    public IFrozenEffectMgr GameFrozenEffectMgr
    {
        get { return _frozenEffectMgr; }
    }

    public ISkillManager SkillMgr
    {
        get { return _skillManager; }
    }

    public IGodOfWealthEffectMgr GodOfWealthEffectMgr
    {
        get { return _godOfWealthEffectMgr; }
    }
    #endregion

    void Awake()
    {
        // If the EffectMgr child is missing, Awake returns before any lookup, leaving every
        // manager property null.
        Transform parent = _transform.FindChild("EffectMgr");
        if (null == parent) return;

        var canvas = parent.GetComponent<Canvas>();
        // The effect container's canvas is disabled while playing and enabled only outside play
        // mode.
        if (null != canvas) canvas.enabled = !Application.isPlaying;

        // These four managers are found by fixed child names with the flag false, while the effect
        // managers below are found under EffectMgr with the flag true.
        _fishList = UITools.findChild<GameFishMgr>(_transform, "FishMgr", false);
        _bulletList = UITools.findChild<GameBulletMgr>(_transform, "BulletMgr", false);
        _netList = UITools.findChild<GameNetMgr>(_transform, "NetMgr", false);
        _skillManager = UITools.findChild<SkillManager>(_transform, "SkillMgr", false);
        _coinList = getEffectMgr<GameCoinEffectMgr, IGameCoinEffectMgr>(parent);
        _diamondList = getEffectMgr<GameDiamondEffectMgr, IGameDiamondEffectMgr>(parent);
        _bombBurstList = getEffectMgr<BombBurstMgr, IBombBurstMgr>(parent);
        _scoreEffect = getEffectMgr<ScoreEffectMgr, IScoreEffectMgr>(parent);
        _diedEffectMgr = getEffectMgr<DiedEffectMgr, IDiedEffectMgr>(parent);
        _energyEffectMgr = getEffectMgr<EnergyEffectMgr, IEnergyEffectMgr>(parent);
        _coinColumnMgr = getEffectMgr<CoinColumnMgr, ICoinColumnMgr>(parent);
        _levelUpEffectMgr = getEffectMgr<LevelUpEffectMgr, ILevelUpEffectMgr>(parent);
        _typeBombEffectMgr = getEffectMgr<TypeBombEffectMgr, ITypeBombEffectMgr>(parent);
        _waveEffectMgr = getEffectMgr<WaveEffectMgr, IWaveEffectMgr>(parent);
        _getItemEffectMgr = getEffectMgr<GetItemEffectMgr, IGetItemEffectMgr>(parent);
        _torpedoBombEfftMgr = getEffectMgr<TorpedoBombEfftMgr, ITorpedoBombEfftMgr>(parent);
        _frozenEffectMgr = getEffectMgr<FrozenEffectMgr, IFrozenEffectMgr>(parent);
        _godOfWealthEffectMgr = getEffectMgr<GodOfWealthEffectMgr, IGodOfWealthEffectMgr>(parent);
    }

    /// <summary>
    /// Same lookup as getEffectMgr: finds the child of parent named after T and returns it as IT,
    /// which the constraint T : IT allows.
    /// </summary>
    private IT addEffectMgr<T, IT>(Transform parent) where T : MonoBehaviour, IT
    {
        var name = typeof(T).ToString();
        
        return UITools.findChild<T>(parent, name, true);
    }

    /// <summary>
    /// Type.ToString gives the full type name; for example, FrozenEffectMgr is looked up as a child
    /// named "FrozenEffectMgr", so renaming the class also means renaming the scene object.
    /// </summary>
    private IT getEffectMgr<T, IT>(Transform parent) where T : MonoBehaviour, IT
    {
        var name = typeof(T).ToString();

        return UITools.findChild<T>(parent, name, true);
    }
    /// <summary>
    /// After the base teardown, drops the fish, bullet and net managers and the coin, diamond,
    /// bomb, score, died and energy effect managers.
    /// </summary>
    protected override void onDestroy()
    {
        base.onDestroy();
        _fishList = null;
        _bulletList = null;
        _netList = null;
        _coinList = null;
        _diamondList = null;
        _bombBurstList = null;
        _scoreEffect = null;
        _diedEffectMgr = null;
        _energyEffectMgr = null;
    }
    
    /// <summary>
    /// Clearing the latch lets the next startMove change fire onSceneStart again, and the fish
    /// manager changes scene only if it was found and not destroyed.
    /// </summary>
    public void initScene(uint id)
    {
        _startMove = false;
        _curSceneId = id;
        if (!_fishList.IsNullOrDestroyed())
        {
            _fishList.changeScene();
        }
    }

    /// <summary>
    /// 处理所有游戏场景的更新
    /// </summary>
    void Update()
    {
        // Checked every frame so that a replaced or destroyed scene object is picked up before it
        // is used below.
        if (_scene.IsNullOrDestroyed()) 
            _scene = DataGame.Instance.scene;

        if (!_startMove && _scene.startMove)
        {
            _startMove = true;
            onSceneStart();
        }

        // nearEndtime is read before onUpdate and compared afterwards, so onWillChangeScene fires
        // only on the frame where onUpdate turns it from false to true.
        bool startChange = _scene.nearEndtime;
        _scene.onUpdate();
        if (!startChange && _scene.nearEndtime)
        {
            onWillChangeScene();
        }
    }

    private void onWillChangeScene()
    {
        EventSystem.SendEvent(Event_GAME.SceneWillChange);
        // With no local player, only the event is sent; with a locking player, input stays active
        // through the change.
        if (!DataGame.Instance.room.getSelf().IsNullOrDestroyed())
        {
            if (!DataGame.Instance.room.getSelf().isLocking)
            {
                GameController.Instance.inputMgr.pause();
            }
        }
    }

    private void onSceneStart()
    {
        // Counterpart of the pause in onWillChangeScene: input resumes once the new scene starts
        // moving.
        EventSystem.SendEvent(Event_GAME.SceneEndChange);
        GameController.Instance.inputMgr.resume();
    }

    void OnApplicationFocus(bool isFocus)
    {
        Debug.Log(this.GetType() + " OnApplicationFocus:" + isFocus);
        // True means the app regained focus, which triggers a scene sync request.
        if (isFocus)
        {
            ReqSyncScene.sendRequest();
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log(this.GetType() + " OnApplicationPause:" + pauseStatus);
        // False means the app resumed, which also sends a sync request; if both callbacks fire on
        // resume, the request goes out twice.
        if (!pauseStatus)
        {
            ReqSyncScene.sendRequest();
        }
    }
}
