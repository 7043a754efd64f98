/*
 * Drives a pooled projectile. shoot sets its velocity, and if the owning room user has a live
 * locked fish, it moves the bullet to a per-seat layer and fixes its speed at 15; Update then
 * steers it toward that fish each frame. Lock state is checked again through IsLock before
 * steering, on collision and when a catch is requested. A hit on a fish or property spawns a net
 * and sends a catch request, but only for the local player's bullet. It then plays a sound and
 * returns the object to the pool through Release, which clears all per-shot state.
 */
using QWData;
using UnityEngine;
using DG.Tweening;
using System;
using QWLib;
using LanvoVex;

public class Bullet : QWMonoBehaviour
{
    /// <summary>
    /// Indexed by the owner's seat when locked; entry 0 is the plain layer that UnLock restores,
    /// and a seat above 4 throws IndexOutOfRangeException in Initlock.
    /// </summary>
    public static string[] s_LayerList = {
        "Bullets", 
        "LockBullet1", 
        "LockBullet2", 
        "LockBullet3", 
        "LockBullet4" 
    };
    private Rigidbody2D _rg2d;

    private Transform _shootPt;
    private string _netName;
    /// <summary>
    /// order, isSelf and uin must be assigned before shoot, because Initlock reads uin and
    /// OnExplode sends order.
    /// </summary>
    public uint order { get; set; }
    public bool isSelf { get; set; }
    public uint uin { get; set; }
    private IRoomUser _user;
    protected IGameFish _lockFishObj; 
    protected bool _isLock; 
    /// <summary>
    /// Launch speed kept so that Update can hold the same magnitude while steering.
    /// </summary>
    private float _speed;
    protected override void onAwake()
    {
        base.onAwake();
        _rg2d = gameObject.GetComponent<Rigidbody2D>();
        _shootPt = _transform.FindChild("shoot");
    }
    protected override void onStart()
    {
        base.onStart();
    }
    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        if (_shootPt == null)
        {
            _shootPt = transform.FindChild("shoot");
        }
        Gizmos.DrawSphere(_shootPt.position, 0.05f);
    }
    // Update is called once per frame
    void Update()
    {
        if (IsLock() && !_lockFishObj.IsNullOrDestroyed())
        {
            Vector3 dir = _lockFishObj.lockPoint - _transform.position;
            dir.Normalize();
            _rg2d.velocity = dir * _speed;
            // The -90 offset turns the sprite so its local up axis points along dir; for example,
            // dir (1,0) gives angle 0 and a z rotation of -90.
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            _transform.rotation = Quaternion.Euler(0f, 0f, angle - 90);
        }
    }
    // 发射基础方法
    public void shoot(Vector3 direct, string netName, float speed = 10f)
    {
        if (_rg2d == null)
        {
            return;
        }
        // Derives the net name from the bullet name, so "Bullet3" becomes "Net3".
        _netName = netName.Replace("Bullet", "Net");
        // Must run before the speed choice; a locked shot always flies at 15, whatever argument is
        // passed.
        Initlock();
        if (IsLock())
        {
            speed = 15f;
        }
        // direct is not normalized here, so its length scales the speed.
        _rg2d.velocity = direct * speed;
        _speed = speed;
    }
    //初始化子弹锁定目标
    private void Initlock() 
    {
        _isLock = false;
        _user = DataModule<DataGame>.Instance.room.getUserByUin(uin);
        if (_user.IsNullOrDestroyed())
        {
            return;
        }
        IGameFish lockFishOBJ = GameSceneMgr.Instance.FishMgr.getFish(_user.lockFishId);
        if (lockFishOBJ.IsNullOrDestroyed() || lockFishOBJ.isDead)
        {
            return;
        }
        _lockFishObj = lockFishOBJ;
        _isLock = true;
        gameObject.layer = LayerMask.NameToLayer(s_LayerList[(int)_user.seat]);
    }
    //判断子弹是否处于锁定状态
    bool IsLock()
    {
        // Each failed check calls UnLock, so calling this can reset the layer as a side effect; a
        // bullet whose user switches targets stops following instead of retargeting.
        if (!_isLock)
        {
            return false;
        }
        if (_user.IsNullOrDestroyed()) {
            UnLock();
            return false;
        }
        if (_lockFishObj.IsNullOrDestroyed()) {
            UnLock();
            return false;
        }
        if (_lockFishObj.id != _user.lockFishId) {
            UnLock();
            return false;
        }
        if (_user.lockFishId == 0){
            UnLock();
            return false;
        }
        if (_user.isLeft){
            UnLock();
            return false;
        }
        if (_lockFishObj.isDead)
        {
            UnLock();
            return false; 
        }
        return _isLock; 
    }
    // 解锁状态
    void UnLock()
    {
        gameObject.layer = LayerMask.NameToLayer(s_LayerList[0]);
        _isLock = false;
    }
    //碰撞
    void OnCollisionEnter2D(Collision2D collision)
    {
        GameObject obj = collision.gameObject;
        // A locked bullet also explodes on objects tagged Lock; an unlocked bullet ignores them.
        if (IsLock())
        {
            if (obj.CompareTag("Lock") || obj.CompareTag("Fish") || obj.CompareTag("Property"))
            {
                OnExplode(collision);
                return;
            }
        }
        else if (obj.CompareTag("Fish") || obj.CompareTag("Property"))
        {
            OnExplode(collision);
            return;
        }
        // Also reached when a locked bullet hits an object that does not match; here the lock is
        // dropped and the sprite is turned to the bounced velocity.
        if (obj.CompareTag("Border_H") || obj.CompareTag("Border_V"))
        {
            UnLock();
            setRotation(_rg2d.velocity);
        }
    }
    //碰撞后挂载网
    void OnExplode(Collision2D collision)
    {
        Net net = GameController.getSceneMgr().NetMgr.createNet(_netName);
        if (net == null)
        {
            // The bullet is recycled even when no net could be created.
            Release();
            return;
        }
        // Places the net at the first contact point, falling back to the position of the object
        // that was hit.
        if (collision.contacts.Length > 0)
        {
            net.transform.position = (Vector3)collision.contacts[0].point;
        }
        else
        {
            net.transform.position = collision.transform.position;
        }
        net.gameObject.SetActive(true);
        if (isSelf)
        {
            // IsLock is checked again here, so a lock lost before the hit sends fish id 0.
            if (IsLock())
            {
                Singleton<GameShootManager, IGameShootManager>.Instance.reqCatch(net.transform.position, order, _lockFishObj.id);
            }
            else
            {
                Singleton<GameShootManager, IGameShootManager>.Instance.reqCatch(net.transform.position, order, 0);
            }
        }
        MonoManagerBase<SoundManager, ISoundManager>.Instance.playGame("cannon/common_net");
        // Comes after the catch request, because Clear resets order and the lock target.
        Release();
    }
    //释放
    public void Release()
    {
        Clear();
        MonoManagerBase<PoolManager, IPoolManager>.Instance.recycle(gameObject);
    }
    public void Clear()
    {
        order = 0;
        uin = 0;           
        isSelf = false;
        _user = null;
        _lockFishObj = null; 
        _netName = null;
        // Restores the plain layer, so a reused bullet starts unlocked.
        UnLock();
    }
    public void setPostion(Vector3 pos)
    {
        _transform.position = pos;
        if (_shootPt != null)
        {
            // Because _shootPt moves with the transform, this shift lands the shoot point exactly
            // on pos; for example, an offset of (0,1) moves the root to pos-(0,1).
            _transform.position += pos - _shootPt.position;
        }
    }
    void setRotation(Vector3 to)
    {
        Vector3 lRotation= _transform.localEulerAngles;
        lRotation.z = GlobalTool.angle(to);
        // A zero duration makes DOTween apply the angle immediately.
        _transform.DORotate(lRotation,0);
    }
}
