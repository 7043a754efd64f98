/*
 * Runs one pooled fish in the game scene. init takes a DataFish, reuses or swaps in the movement
 * component for its move type, looks up the extra catch config by type id and turns animation on;
 * Update then moves the fish each frame until it dies. The catch handlers play the coin, score and
 * death effects and sounds named in that config, then call onDead. onDead marks the fish dead,
 * hands it to the pool with s_deadRelaytime and, at the next end of frame, stops animation and
 * calls FishEffect. Release instead removes the fish from the fish manager, clears its data and
 * recycles it with 0.
 */
using QWData;
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System.Linq;

using QWLib;
using LanvoVex;
using DG.Tweening;

public class GameFish : QWMonoBehaviour, IGameFish
{
    public static string defaultLayer = "Fishs";
    protected DataFish _data = null;
    protected bool _isDead = false;
    protected Transform _lockPointTrans = null;

    protected tDictFishEx _dataFishEx;
    protected GameFishMove _fishMove;
    protected FishColor _theColor;
    protected FishEffect _theEffect;

    /// <summary>
    /// Passed to the pool's recycle call in onDead; Release passes 0 instead.
    /// </summary>
    protected static float s_deadRelaytime = 4f;

    public DataFish data
    {
        get
        {
            return _data;
        }
    }

    public uint id
    {
        get
        {
            // Returns 0 once clear has nulled the data, or before init has run.
            if (_data == null)
                return 0;

            return _data.id;
        }
    }

    public FishType fishType { get; set; }

    public Vector3 position
    {
        get
        {
            return _transform.position;
        }
    }

    public Collider2D[] Colliders
    {
        get
        {
            // Returns a new array copied from FishEffect's body colliders on each call, or null
            // when FishEffect is missing or destroyed.
            if (!Extension.IsNullOrDestroyed(_theEffect))
                return _theEffect._bodyColliders.ToArray();

            return null;
        }
    }

    private void Awake()
    {
        // Found or added here so that onHurt, init and OnDeadProc can use these components; the
        // lockPoint child is optional.
        _theEffect = getMonoBehaviour<FishEffect>();
        _theColor = getMonoBehaviour<FishColor>();

        _lockPointTrans = _transform.Find("lockPoint");
    }

    public Vector3 lockPoint
    {
        get
        {
            if (Extension.IsNullOrDestroyed(_lockPointTrans))
                return _transform.position;

            return _lockPointTrans.position;
        }
    }

    public GameFish FishObj
    {
        get
        {
            return this;
        }
    }

    /// <summary>
    /// Reuses an existing component and adds one only when none exists, so repeated calls never
    /// stack duplicates.
    /// </summary>
    private T getMonoBehaviour<T>() where T : MonoBehaviour
    {
        var comp = _gameObject.GetComponent<T>();
        if (comp == null)
        {
            comp = _gameObject.AddComponent<T>();
        }

        return comp;
    }

    public bool isDead
    {
        get
        {
            return _isDead;
        }
    }

    virtual public void onHurt()
    {
        // Enabled before onHurt is called, so a FishColor that was switched off still reacts.
        _theColor.enabled = true;

        _theColor.onHurt();
    }

    virtual public void onCatch(uint uin, uint score, int gunLevel)
    {
        // Each effect or sound plays only when its config string is non-empty, and all are skipped
        // when no config was found; onDead runs in every case.
        if (_dataFishEx != null)
        {
            if (!string.IsNullOrEmpty(_dataFishEx.CoinEffect))
                showCoinEffect(uin, (int)score, gunLevel, _dataFishEx.CoinEffect);

            if (!string.IsNullOrEmpty(_dataFishEx.ScoreEffect))
                showScore(uin, score, _dataFishEx.ScoreEffect);

            if (!string.IsNullOrEmpty(_dataFishEx.Effect1))
                playDiedEffect(uin, score, _dataFishEx.Effect1);

            if (!string.IsNullOrEmpty(_dataFishEx.CoinSound))
                playSound(string.Format("hit/{0}", _dataFishEx.CoinSound));

            if (!string.IsNullOrEmpty(_dataFishEx.ScoreSound))
                playSound(string.Format("hit/{0}", _dataFishEx.ScoreSound));

            // The integer Range(0, 12) gives 0 to 11, six of them even, so Sound1 and Sound2 are
            // each chosen with even odds.
            bool isPlayed = UnityEngine.Random.Range(0, 12) % 2 == 0;

            if (isPlayed)
            {
                if (!string.IsNullOrEmpty(_dataFishEx.Sound1))
                    playSound(string.Format("fish/{0}", _dataFishEx.Sound1));
            }
            else
            {
                if (!string.IsNullOrEmpty(_dataFishEx.Sound2))
                    playSound(string.Format("fish/{0}", _dataFishEx.Sound2));
            }
        }

        onDead();
    }

    /// <summary>
    /// Same as onCatch but without the score effect and the score sound.
    /// </summary>
    virtual public void onCatchByTorpedo(uint uin, uint score, int gunLevel)
    {
        if (_dataFishEx != null)
        {
            if (!string.IsNullOrEmpty(_dataFishEx.CoinEffect))
                showCoinEffect(uin, (int)score, gunLevel, _dataFishEx.CoinEffect);

            if (!string.IsNullOrEmpty(_dataFishEx.Effect1))
                playDiedEffect(uin, score, _dataFishEx.Effect1);

            if (!string.IsNullOrEmpty(_dataFishEx.CoinSound))
                playSound(string.Format("hit/{0}", _dataFishEx.CoinSound));

            bool isPlayed = UnityEngine.Random.Range(0, 12) % 2 == 0;

            if (isPlayed)
            {
                if (!string.IsNullOrEmpty(_dataFishEx.Sound1))
                    playSound(string.Format("fish/{0}", _dataFishEx.Sound1));
            }
            else
            {
                if (!string.IsNullOrEmpty(_dataFishEx.Sound2))
                    playSound(string.Format("fish/{0}", _dataFishEx.Sound2));
            }
        }

        onDead();
    }

    virtual public void onItemCatched(uint uin, int itemTypeId, int num)
    {
        // Item catches only kill the fish, with no effects or sounds.
        onDead();
    }

    virtual protected void playCatchEffect(uint uin)
    {
        // Returns without tweening when the user or their seat cannot be found.
        var user = QWData.DataModule<QWData.DataGame>.Instance.room.getUserByUin(uin);
        if (Extension.IsNullOrDestroyed(user))
            return;

        var seatInfo = GameController.getUserSeat(user.seat);
        if (Extension.IsNullOrDestroyed(seatInfo))
            return;

        // Over 1.5 seconds the fish flies to the seat's gun point while shrinking to 0.01 scale
        // and rotating to 180 degrees on z; OnComplete runs at the end.
        var theSeq = DOTween.Sequence();
        theSeq.Append(_transform.DOMove(seatInfo.gunPoint, 1.5f));
        theSeq.Insert(0, _transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 1.5f));
        theSeq.Insert(0, _transform.DORotate(new Vector3(0, 0, 180), 1.5f));
        theSeq.OnComplete(OnComplete);
    }

    protected void OnComplete()
    {
        // Resets the scale the tween shrank, so that a pooled fish reused later is not left tiny.
        _transform.localScale = Vector3.one;

        _gameObject.SetActive(false);
    }

    virtual public void init(DataFish data)
    {
        // Null data is ignored and the previous state stays as it was.
        if (data == null)
            return;

        _data = data;

        _isDead = false;

        initMoveObj(data);

        _gameObject.SetActive(true);

        // May find no config, in which case the catch handlers skip all their effects.
        _dataFishEx = QWLib.ManagerBase<LanvoVex.DictManager, LanvoVex.IDictManager>.Instance.getConfigById<tDictFishEx>(tDictFishEx.ItemDefine.TypeID, data.typeid);

        // EnableAnmator runs after SetActive(true), so its first call finds animators on the now
        // active hierarchy.
        _theColor.init();

        EnableAnmator(true);
    }

    virtual protected void initMoveObj(DataFish data)
    {
        // A mover of the same moveType is kept and re-initialised; a different one is destroyed
        // and replaced. For example, a fish pooled with Along and reused as CircularRotate gets a
        // GameFishMoveCircle.
        if (_fishMove != null)
        {
            if (_fishMove.moveType != data.moveType)
            {
                Destroy(_fishMove);

                _fishMove = null;
            }
        }

        if (_fishMove == null)
        {
            // CircularRotate maps to the circle mover, and every other move type maps to
            // GameFishMoveAlong.
            if (data.moveType == DataFish.MoveType.CircularRotate)
                _fishMove = getMonoBehaviour<GameFishMoveCircle>();
            else
                _fishMove = getMonoBehaviour<GameFishMoveAlong>();
        }

        if (_fishMove != null)
        {
            _fishMove.moveType = data.moveType;
            _fishMove.scene = QWData.DataModule<QWData.DataGame>.Instance.scene;
            _fishMove.init(data);
        }
    }

    virtual protected void onDead()
    {
        // Set first so that Update stops moving the fish from the next frame on.
        _isDead = true;

        QWLib.MonoManagerBase<QWLib.PoolManager, QWLib.IPoolManager>.Instance.recycle(base.gameObject, s_deadRelaytime);

        StartCoroutine(OnDeadProc());
    }

    IEnumerator OnDeadProc()
    {
        EnableAnmator(false);

        // Animation is stopped at once, while FishEffect.onDead waits until the end of the frame.
        yield return new WaitForEndOfFrame();

        _theEffect.onDead();
    }

    virtual public void Release()
    {
        clear();

        QWLib.MonoManagerBase<QWLib.PoolManager, QWLib.IPoolManager>.Instance.recycle(base.gameObject, 0);
    }

    protected void clear()
    {
        // Reads id before _data is nulled, so removeFish receives the real id and not 0.
        GameController.getSceneMgr().FishMgr.removeFish(id);

        _data = null;

        _dataFishEx = null;

        if (_fishMove != null)
        {
            _fishMove.Clear();
        }
    }

    virtual protected void Update()
    {
        if (isDead)
            return;

        if (_fishMove != null)
        {
            // Movement is ticked from here, so a fish with no mover simply stays still.
            _fishMove.onUpdate();
        }
    }

    protected void showCoinEffect(uint uin, int score, int gunLevel, string prefab)
    {
        if (string.IsNullOrEmpty(prefab))
            return;

        var seatInfo = GameController.getUserSeat(uin);
        if (Extension.IsNullOrDestroyed(seatInfo))
            return;

        // The prefab name is passed by ref, so the manager may replace it before the effect plays.
        GameController.getSceneMgr().CoinEffectMgr.SetPrefab(uin, ref prefab);

        // Coins fly from the fish's position to the catching seat's coin point.
        GameController.getSceneMgr().CoinEffectMgr.playEffect(_transform.position, seatInfo.coinPoint, score, gunLevel, prefab);
    }

    protected void showScore(uint uin, uint score, string prefab)
    {
        if (string.IsNullOrEmpty(prefab))
            return;

        ((IBaseEffectMgr)GameController.getSceneMgr().ScoreEffectMgr).playEffect(_transform.position, uin, (int)score, prefab);
    }

    protected void playDiedEffect(uint uin, uint score, string prefab)
    {
        if (string.IsNullOrEmpty(prefab))
            return;

        ((IBaseEffectMgr)GameController.getSceneMgr().DiedEffectMgr).playEffect(_transform.position, uin, (int)score, prefab);

    }

    protected void playSound(string sound)
    {
        if (string.IsNullOrEmpty(sound))
            return;

        QWLib.SoundManager.Instance.playGame(sound, 0.8f);
    }

    protected UnityEngine.Animator[] _animators;
    protected UnityEngine.Animation[] _animations;
    public void EnableAnmator(bool flag)
    {
        if (_animators == null)
        {
            // Cached on the first call, so the arrays hold only the components that existed then
            // and were on active objects, the default for GetComponentsInChildren; children added
            // later are never toggled.
            _animators = _gameObject.GetComponentsInChildren<UnityEngine.Animator>();
        }
        for (int i = 0; i < _animators.Length; i++)
        {
            _animators[i].enabled = flag;
        }
        //---------animation-------------
        if (_animations == null)
        {
            _animations = _gameObject.GetComponentsInChildren<UnityEngine.Animation>();
        }
        for (int i = 0; i < _animations.Length; i++)
        {
            _animations[i].enabled = flag;
        }
    }
}
