/*
 * Spawns, tracks and queries the fish objects of a game scene. Each frame Update asks the scene
 * for its current shoal and starts a coroutine that builds one formation per frame. For each fish
 * id, createFish checks the scene data and gets a pooled GameObject through createFishObject. That
 * object gets the GameFish subclass matching its type and is stored in _dictFish. The query
 * methods find fish by 2D physics overlap on the fish layer, taking the parent of each hit
 * collider as the fish. changeScene releases every fish and coroutine before taking the new scene
 * from the game data.
 */
using QWLib;
using QWData;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameFishMgr : QWMonoBehaviour, IGameFishMgr
{
    /// <summary>
    /// Parent of every spawned fish; Awake creates a child named FishList when none exists, so
    /// later reparenting always has a target.
    /// </summary>
    private GameObject _fishList;
    private ISceneInfo _scene;
    /// <summary>
    /// Live fish keyed by id: filled by createFish, emptied by getFish with remove set, removeFish
    /// and release.
    /// </summary>
    private Dictionary<uint, IGameFish> _dictFish = new Dictionary<uint, IGameFish>();
    private UIDepth _depth;
    private int _fishLayer;
    /// <summary>
    /// Together with _rightBottom, these are the corners of the area treated as the full screen by
    /// the fullscreen queries and FishIsInArea.
    /// </summary>
    private Transform _leftTop;
    private Transform _rightBottom;


    void Awake()
    {
        Transform fishlist = transform.FindChild("FishList");
        if (fishlist == null)
        {
            _fishList = UITools.addChild(_transform, "FishList");
        }
        else
        {
            _fishList = fishlist.gameObject;
        }

        _depth = gameObject.GetComponent<UIDepth>();
        // Holds a bit mask, not a layer index, as the Physics2D overlap calls expect; if the layer
        // were number 9 the mask would be 1 << 9 = 512.
        _fishLayer = 1 << LayerMask.NameToLayer("Fishs");
        _leftTop = transform.FindChild("Border/leftTop");
        _rightBottom = transform.FindChild("Border/rightBottom");
    }
    void Start()
    {
    }
    /// <summary>
    /// Returns null for an unknown id. With remove set, the entry is dropped even when missing,
    /// which is a no-op, and the fish object itself is left untouched.
    /// </summary>
    public IGameFish getFish(uint id, bool remove = false)
    {
        IGameFish fish = null;
        if (_dictFish.ContainsKey(id))
        {
            fish = _dictFish[id];
        }

        if (remove)
        {
            _dictFish.Remove(id);
        }

        return fish;
    }
    public void changeScene()
    {
        // release runs first so it stops old coroutines before the new one starts;
        // StopAllCoroutines would otherwise cancel it too.
        release();
        StartCoroutine(initNewSceneProc());
        this._scene = QWData.DataModule<QWData.DataGame>.Instance.scene;
    }
    IEnumerator initNewSceneProc()
    {
        yield return new WaitForEndOfFrame();
    }
    public void removeFish(UInt32 fishid)
    {
        _dictFish.Remove(fishid);
    }
    public void release()
    {
        _dictFish.Clear();
        StopAllCoroutines();
        clearAllFish();
    }
    void Update()
    {
        // Until changeScene has set a scene, Update does nothing.
        if (_scene.IsNullOrDestroyed())
        {
            return;
        }
        var soal = _scene.getCurShoal();
        if (!soal.IsNullOrDestroyed())
        {
            // The scene takes a shoal out of its list as it hands it back, so each shoal is
            // built once; createSoalProc clears it after all its formations are built.
            StartCoroutine(createSoalProc(soal));
        }
    }
    /// <summary>
    /// Only active children are found by this call, so fish already deactivated are not released
    /// here; the walk runs from the last component back to the first.
    /// </summary>
    void clearAllFish()
    {
        GameFish[] ff = gameObject.GetComponentsInChildren<GameFish>();
        for (int i = ff.Length - 1; i >= 0; i--)
        {
            ff[i].Release();
        }
    }
    /// <summary>
    /// Building one formation per frame spreads the spawning cost. The shoal is cleared even when
    /// its formation list is null.
    /// </summary>
    IEnumerator createSoalProc(IShoalInfo soal)
    {
        FormationInfo[] fl = soal.getFormationList();


        if (fl != null)
        {
            for (int i = 0; i < fl.Length; i++)
            {
                createFormation(fl[i]);
                yield return new WaitForEndOfFrame();
            }
        }

        soal.Clear();

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Returns false only for a null formation. A fish that fails to build is logged and skipped,
    /// and CreateFishFinish is sent only for fish that were built.
    /// </summary>
    private bool createFormation(FormationInfo formation)
    {
        if (formation == null)
        {
            return false;
        }
        var fishList = formation.getFishList();
        if (fishList == null)
        {
            return true;
        }
        int lenth = fishList.Length;
        for (int i = 0; i < lenth; i++)
        {
            uint fishid = fishList[i];
            var state = createFish(fishid);
            if (!state)
            {
                QWLib.QWDebug.Warn("createFish failed:id = {0},formation id ={1}", fishid, formation.id);
                continue;
            }
            EventSystem.SendEvent(Event_GAME.CreateFishFinish, fishid);
        }
        return true;
    }
    /// <summary>
    /// Rejects a fish the scene reports as dead, a missing or already dead fish entry, and an entry
    /// without config; any of these gives false.
    /// </summary>
    private bool createFish(uint fishId)
    {

        if (_scene.isDead(fishId))
        {
            return false;
        }
        var fishdata = _scene.getFish(fishId);
        //鱼死亡过
        if (fishdata == null || fishdata.isDeaded())
        {
            return false;
        }

        if (fishdata.config == null)
        {
            //invalid fish data
            return false;
        }

        var fish = createFishObject(fishdata.config.Type, fishdata.config.Res);
        if (fish.IsNullOrDestroyed())
        {
            return false;
        }

        fish.init(fishdata);
        // Keyed by the id that init gave the fish, so a second fish with the same id replaces the
        // first entry.
        _dictFish[fish.id] = fish;
        // The animator starts off when the scene is frozen.
        fish.EnableAnmator(!_scene.isFrozen);

        return true;
    }
    /// <summary>
    /// Returns null when res is empty, when type maps to no FishType (None is the fallback), when
    /// the pool returns nothing, or when the type has no case below. The pool path is
    /// "GameScene/Fish/" plus res.
    /// </summary>
    private IGameFish createFishObject(int type, string res)
    {
        if (string.IsNullOrEmpty(res))
        {
            return null;
        }
        FishType ft = QWLib.Utility.EnumTool.GetEnumValue<FishType>(type, FishType.None);
        if (ft == FishType.None)
        {
            return null;
        }
        string respath = string.Format("GameScene/Fish/{0}", res);

        GameObject fish = QWLib.MonoManagerBase<PoolManager, IPoolManager>.Instance.getGameObject(respath, 20u);
        if (fish == null)
        {
            return null;
        }
        IGameFish fishcomponet = null;

        if (_depth != null)
        {
            // Copies this manager's sorting layer and order onto the fish so every fish draws at
            // the same depth.
            UITools.setDepth(fish, _depth.sortLayerNameKey, _depth.order);
        }

        switch (ft)
        {
            case FishType.Group:
                fishcomponet = addGameFishObj<GameFishGroup>(fish);
                break;

            case FishType.Normal:
                fishcomponet = addGameFishObj<GameFishNormal>(fish);
                break;
            case FishType.Chest:
                fishcomponet = addGameFishObj<GameFishChest>(fish);
                break;
            case FishType.TypeBomb:
                fishcomponet = addGameFishObj<GameFishTypeBomb>(fish);
                break;
            case FishType.Guessing:
                fishcomponet = addGameFishObj<GameFishGuessing>(fish);
                break;
            case FishType.Card:
                fishcomponet = addGameFishObj<GameFishCard>(fish);
                break;
            case FishType.TreasureShip:
                fishcomponet = addGameFishObj<GameFishTreasureShip>(fish);
                break;
            case FishType.Boat:
                fishcomponet = addGameFishObj<GameFishDeathless>(fish);
                break;
            case FishType.GodOfWealth:
                fishcomponet = addGameFishObj<GameFishGodOfWealth>(fish);
                break;
            case FishType.RedBag:
                fishcomponet = addGameFishObj<GameFishRedBag>(fish);
                break;
            case FishType.FreezenBomb:
                fishcomponet = addGameFishObj<GameFishFreezenBomb>(fish);
                break;
            case FishType.Fullscreen:
                fishcomponet = addGameFishObj<GameFishFullScreen>(fish);
                break;
            case FishType.CardShip:
                fishcomponet = addGameFishObj<GameFishCardShip>(fish);
                break;
        }
        if (fishcomponet == null)
        {
            return null;
        }
        fishcomponet.fishType = ft;
        fish.SetActive(true);
        // Placed under FishList at its origin with zero rotation before createFish calls init.
        fish.transform.SetParent(_fishList.transform);
        fish.transform.localPosition = Vector3.zero;
        fish.transform.rotation = Quaternion.Euler(Vector3.zero);
        return fishcomponet;
    }
    /// <summary>
    /// A pooled object may still carry a GameFish component of another subclass from earlier use.
    /// It is reused if it is already T; otherwise it is destroyed and a T is added. Unity destroys
    /// the old component at the end of the frame, so both exist until then.
    /// </summary>
    private IGameFish addGameFishObj<T>(GameObject fish) where T : GameFish
    {
        if (fish == null)
        {
            return null;
        }
        GameFish dummy = fish.GetComponent<GameFish>();
        if (dummy != null)
        {
            if (dummy is T)
            {
                return dummy;
            }

            GameObject.Destroy(dummy);
        }

        return fish.AddComponent<T>();
    }


    /// <summary>
    /// Colliders sit on child objects, and the GameFish is on their parent. Dead fish and fish
    /// without data are skipped. The list is cleared first, and a fish with several colliders in
    /// range is added once per collider.
    /// </summary>
    public void getInCircleFish(ref List<GameFish> outfishList, Vector3 pos, float fRadius)
    {
        Collider2D[] cols = Physics2D.OverlapCircleAll(pos, fRadius, _fishLayer);
        int len = cols.Length;
        outfishList.Clear();
        for (int i = 0; i < len; i++)
        {
            GameObject dummy = cols[i].gameObject;
            GameObject fishObj = dummy.transform.parent.gameObject;
            GameFish fish = fishObj.GetComponent<GameFish>();
            if (fish == null || fish.isDead || fish.data == null)
            {
                continue;
            }
            outfishList.Add(fish);
        }
    }
    public void getInFullscreenFish(ref List<GameFish> outfishList)
    {
        getInAreaFish(ref outfishList, _leftTop.position, _rightBottom.position);
    }
    public void getInAreaFish(ref List<GameFish> outfishList, Vector3 pt1, Vector3 pt2)
    {

        // pt1 and pt2 are opposite corners of the rectangle searched.
        Collider2D[] cols = Physics2D.OverlapAreaAll(pt1, pt2, _fishLayer);
        int len = cols.Length;
        outfishList.Clear();
        for (int i = 0; i < len; i++)
        {
            GameObject dummy = cols[i].gameObject;
            GameObject fishObj = dummy.transform.parent.gameObject;
            GameFish fish = fishObj.GetComponent<GameFish>();

            if (fish == null)
            {
                continue;
            }

            if (fish.isDead)
            {
                continue;
            }

            if (fish.data == null)
            {
                continue;
            }

            outfishList.Add(fish);
        }
    }
    /// <summary>
    /// Same filter as getInCircleFish, but it returns a new list instead of filling the caller's.
    /// </summary>
    public List<GameFish> getInCircleFishAdapter(Vector3 pos, float fRadius)
    {
        List<GameFish> list = new List<GameFish>();
        Collider2D[] cols = Physics2D.OverlapCircleAll(pos, fRadius, _fishLayer);
        int len = cols.Length;
        for (int i = 0; i < len; i++)
        {
            GameObject dummy = cols[i].gameObject;
            GameObject fishObj = dummy.transform.parent.gameObject;
            GameFish fish = fishObj.GetComponent<GameFish>();
            if (fish == null || fish.isDead || fish.data == null)
            {
                continue;
            }
            list.Add(fish);
        }
        return list;
    }
    public List<GameFish> getInFullscreenFishAdapter()
    {
        List<GameFish> list = new List<GameFish>();
        // Reuses getInAreaFish with the border corners, so the filter is the same as
        // getInFullscreenFish.
        this.getInAreaFish(ref list, this._leftTop.position, this._rightBottom.position);
        return list;
    }
    public List<GameFish> getInAreaFishAdapter(Vector3 pt1, Vector3 pt2)
    {
        List<GameFish> list = new List<GameFish>();
        Collider2D[] cols = Physics2D.OverlapAreaAll(pt1, pt2, _fishLayer);
        int len = cols.Length;
        for (int i = 0; i < len; i++)
        {
            GameObject dummy = cols[i].gameObject;
            GameObject fishObj = dummy.transform.parent.gameObject;
            GameFish fish = fishObj.GetComponent<GameFish>();
            if (fish == null || fish.isDead || fish.data == null)
            {
                continue;
            }
            list.Add(fish);
        }
        return list;
    }
 
    /// <summary>
    /// The layer argument goes straight to OverlapAreaAll as a mask, so callers pass a value such
    /// as 1 &lt;&lt; n, not a layer index; any collider on it counts, fish or not.
    /// </summary>
    public bool FishIsInArea(int layer)
    {
        // Make a square between the points
        Collider2D[] cols = Physics2D.OverlapAreaAll(_leftTop.position, _rightBottom.position, layer);
        return cols.Length > 0;
    }
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // Corners are found again here so the gizmos draw in the editor even when Awake has not
        // run.
        _leftTop = transform.FindChild("Border/leftTop");
        _rightBottom = transform.FindChild("Border/rightBottom");
        Gizmos.DrawSphere(_leftTop.position, 0.1f);
        Gizmos.DrawSphere(_rightBottom.position, 0.1f);
    }
    /// <summary>
    /// Splits on ';' and keeps only the parts that parse as uint: "3;x;7" gives [3, 7]. An empty
    /// target gives an empty list.
    /// </summary>
    private List<uint> getTypeIds(string target)
    {
        List<uint> list = new List<uint>();
        if (target.IsNullOrEmpty())
        {
            return list;
        }
        string[] ids = target.Split(new char[] { ';' });
        foreach (var strid in ids)
        {
            uint typeid = 0;
            if (uint.TryParse(strid, out typeid))
            {
                list.Add(typeid);
            }
        }
        return list;
    }
    /// <summary>
    /// Only living fish with data inside the fullscreen border are considered, matched on their
    /// data's typeid.
    /// </summary>
    private List<IGameFish> getTypeFishes(uint typeId)
    {
        List<GameFish> list = new List<GameFish>();
        getInFullscreenFish(ref list);
        List<IGameFish> result = new List<IGameFish>();
        foreach (var fish in list)
        {
            if (fish.data.typeid == typeId)
            {
                result.Add(fish);
            }
        }
        return result;

    }
    /// <summary>
    /// Runs one full-area query per id, and repeated ids repeat fish: "3;3" returns every type-3
    /// fish twice.
    /// </summary>
    private List<IGameFish> getTypeFishes(List<uint> typeIds)
    {
        List<IGameFish> list = new List<IGameFish>();
        foreach (var id in typeIds)
        {
            var templist = getTypeFishes(id);
            list.AddRange(templist);
        }
        return list;
    }
    public List<IGameFish> getTypeFishes(string target)
    {
        List<uint> list = getTypeIds(target);
        return getTypeFishes(list);

    }
}
