/*
 * Shows a lock marker on the fish one user has targeted. It also copies that fish's colliders
 * under a temporary root on the user's seat layer, tagged "Lock". LockFish clears any earlier lock
 * and takes a marker sprite from the pool only when none is held, then keeps it across locks and
 * hides it between them. It then finds the fish, builds a "LockRoot" child, records the fish id on
 * the room user and copies the colliders. OnMove keeps the marker and the root on the fish, and
 * isLock reports whether the target is still valid. ClearLock hides the marker and destroys the
 * root, and onDestroy returns the marker to the pool.
 */
using System;
using UnityEngine;
using QWLib;
using QWData;

public class UserLockFishBase : QWMonoBehaviour
{
    #region Layer与锁定区对应数组

    /// <summary>
    /// Indexed by seat value; GetLayerName only accepts 1 to 4, so index 0 is never returned.
    /// </summary>
    public static string[] s_LayerList = { "Unknow", "Lock1", "Lock2", "Lock3", "Lock4" };
    #endregion
    #region 字段定义

    [NonSerialized]
    public UInt32 uin;

    protected IRoomUser _user;
    protected GameObject _lockObj;
    private SpriteRenderer _render;
    /// <summary>
    /// 当前锁定的目标
    /// </summary>
    protected IGameFish _lockFishObj;
    protected Transform _LockMain;
    /// <summary>
    /// 显示的图片资源
    /// </summary>
    protected string _lockImageName;
    static string s_lockEffectObj = "GameScene/LockEffect/LockEffect";
    #endregion
    #region 属性定义

    /// <summary>
    /// Fetches the room user again by uin whenever the cached one is null or destroyed, so uin must
    /// be set before this is read.
    /// </summary>
    protected IRoomUser user
    {
        get
        {
            if (_user.IsNullOrDestroyed())
            {
                _user = DataModule<DataGame>.Instance.room.getUserByUin(uin);
            }
            return _user;
        }
    }
    #endregion


    protected override void onAwake()
    {
        base.onAwake();
    }
    protected override void onStart()
    {
        base.onStart();
    }

    public virtual bool LockFish(UInt32 fishId)
    {
        // Clearing first destroys the previous root and hides the marker, so a failed lock leaves
        // nothing shown.
        ClearLock();
        try
        {
            if (_lockObj.IsNullOrDestroyed())
            {
                _lockObj = MonoManagerBase<PoolManager, IPoolManager>.Instance.getGameObject(s_lockEffectObj, 20);
                if (!_lockObj.IsNullOrDestroyed())
                {
                    _render = _lockObj.transform.GetComponent<SpriteRenderer>();
                    // The image is applied only when the marker is first fetched, so
                    // SetLockImgName must run before the first LockFish.
                    ImageEx.setPic(_render, "Atlas/GameScene/Gun", _lockImageName);
                    _lockObj.transform.SetParent(this.transform);
                    _lockObj.transform.localScale = Vector3.one;
                    _lockObj.layer = LayerMask.NameToLayer(GetLayerName(user.seat));
                    // Stays hidden until a living fish is found below.
                    _lockObj.SetActive(false);
                }
            }
            IGameFish lockObj = GameSceneMgr.Instance.FishMgr.getFish(fishId, false);
            // A missing or dead fish returns false without changing user.lockFishId.
            if (lockObj.IsNullOrDestroyed()) return false;
            if (lockObj.isDead) return false;
            // A new root is made for each lock and given the marker's seat layer, so the copied
            // colliders share that layer.
            _LockMain = UITools.addChild(_transform, "LockRoot").transform;
            _LockMain.gameObject.layer = _lockObj.layer;
            _lockFishObj = lockObj;
            // isLock reads this value back, and UnLockFish resets it to zero.
            user.lockFishId = fishId;
            // The marker sits on the fish's lock point, while the collider root follows the fish's
            // position.
            _lockObj.transform.position = lockObj.lockPoint;
            _LockMain.position = lockObj.position;
            CopyFishCollider2D();
            _lockObj.SetActive(true);
            return true;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(string.Format("UserLockFishBase LockFish Exception = {0}", ex.Message));
            // Logs the error and clears again, so no half-built root remains.
            ClearLock();
        }
        return false;
    }
    /// <summary>
    /// 获取鱼身上的碰撞体，复制一个新的碰撞体，添加到我做的锁定区下面
    /// </summary>
    void CopyFishCollider2D()
    {
        if (_lockFishObj.IsNullOrDestroyed()) return;
        if (_lockObj.IsNullOrDestroyed()) return;
        // Each collider becomes a new object named after the fish object. It takes the collider
        // transform's world position and rotation and the fish object's local scale.
        int count = _lockFishObj.Colliders.Length;
        for (int i = 0; i < count; i++)
        {
            Collider2D collider = _lockFishObj.Colliders[i];
            GameObject cpGameObject = new GameObject(_lockFishObj.FishObj.name);
            cpGameObject.transform.SetParent(_LockMain);
            cpGameObject.transform.position = collider.transform.position;
            cpGameObject.transform.rotation = collider.transform.rotation;
            cpGameObject.transform.localScale = _lockFishObj.FishObj.transform.localScale;
            cpGameObject.layer = _lockObj.layer;
            cpGameObject.tag = "Lock";

            CopyCollider2D(collider, cpGameObject);
        }
    }
    /// <summary>
    /// Only box and circle shapes are copied; for any other type the object gets no collider.
    /// </summary>
    void CopyCollider2D(Collider2D obj, GameObject dest)
    {
        if (obj is BoxCollider2D)
        {
            BoxCollider2D boxCollider = obj as BoxCollider2D;
            BoxCollider2D cpCollider = dest.AddComponent<BoxCollider2D>();
            cpCollider.offset = boxCollider.offset;
            cpCollider.size = boxCollider.size;
            return;
        }
        if (obj is CircleCollider2D)
        {
            CircleCollider2D circleCollider = obj as CircleCollider2D;
            CircleCollider2D cpCollider = dest.AddComponent<CircleCollider2D>();
            cpCollider.offset = circleCollider.offset;
            cpCollider.radius = circleCollider.radius;
            return;
        }
    }
    /// <summary>
    /// 物体位置
    /// </summary>
    protected void OnMove()
    {
        // Does nothing when there is no target; the marker and the root are each moved only if
        // they still exist.
        if (!_lockFishObj.IsNullOrDestroyed())
        {
            if (!_lockObj.IsNullOrDestroyed()) _lockObj.transform.position = _lockFishObj.lockPoint;
            if (_LockMain.IsNullOrDestroyed()) return;
            _LockMain.transform.position = _lockFishObj.position;
        }
    }
    protected string GetLayerName(UserSeat seat)
    {
        int _seat = (int)seat;
        // For example, seat 3 gives "Lock3"; any value outside 1 to 4 gives an empty string.
        if (_seat > 0 && _seat < 5) //游戏中暂定4个位置吧
        {
            return s_LayerList[_seat];
        }
        return string.Empty;
    }
    /// <summary>
    /// False when the target is gone or dead, when the user has left, or when no fish id is
    /// recorded.
    /// </summary>
    protected bool isLock()
    {
        if (_lockFishObj.IsNullOrDestroyed()) return false;
        if (_lockFishObj.isDead) return false;
        if (user.isLeft) return false;
        if (user.lockFishId <= 0) return false;
        return true;
    }

    protected virtual void SetGunDirect()
    {

    }
    /// <summary>
    /// 解锁
    /// </summary>
    public void UnLockFish()
    {
        // Resetting the id here is what separates an unlock from a plain ClearLock, which keeps
        // the recorded id.
        user.lockFishId = 0;
        ClearLock();
    }
    protected virtual void ClearLock()
    {
        // The marker is only hidden so the next LockFish can reuse it; the root is destroyed
        // because its colliders belong to one fish.
        _lockFishObj = null;
        if (!_lockObj.IsNullOrDestroyed()) //隐藏锁的显示
        {
            _lockObj.SetActive(false);
        }
        if (!_LockMain.IsNullOrDestroyed())
        {
            UnityEngine.Object.Destroy(_LockMain.gameObject);
            _LockMain = null;
        }
    }

    protected override void onDestroy()
    {
        base.onDestroy();
        if (!_lockObj.IsNullOrDestroyed())
        {
            // The marker is returned only while the pool instance still exists.
            if (MonoManagerBase<PoolManager, IPoolManager>.IsCreatedInstance())
            {
                MonoManagerBase<PoolManager, IPoolManager>.Instance.recycle(_lockObj, 0f);
            }
            _lockObj = null;
        }
    }

    public void SetLockImgName(string imgName)
    {
        _lockImageName = imgName;
    }
}
