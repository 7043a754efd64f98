/*
 * Keeps bullets grouped by seat. onAwake creates one child container for each corner seat and
 * listens for user-leave events. createBullet takes a pooled prefab from GameScene/Bullet, gives
 * it this manager's sorting depth and parents it under that seat's container. A seat's bullet
 * count is therefore just the container's child count. When a user leaves, the Bullets under that
 * user's seat container are released. The local user is read in onStart, so getSelfCount returns 0
 * until then.
 */
using QWData;
using QWLib;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class GameBulletMgr : QWMonoBehaviour, IGameBulletMgr
{
    // 存储子弹的座位子物体
    private System.Collections.Generic.Dictionary<UserSeat, Transform> _userTransList = new System.Collections.Generic.Dictionary<UserSeat, Transform>();
    // 自己的信息
    private IRoomUser _selfInfo;
    // 深度组件
    private UIDepth _depth;

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void onAwake()
    {
        base.onAwake();
        _depth = base.gameObject.GetComponent<UIDepth>();
        _userTransList[UserSeat.leftTop] = UITools.addChild(_transform, "leftTop").transform;
        _userTransList[UserSeat.leftBottom] = UITools.addChild(_transform, "leftBottom").transform;
        _userTransList[UserSeat.rightTop] = UITools.addChild(_transform, "rightTop").transform;
        _userTransList[UserSeat.rightBottom] = UITools.addChild(_transform, "rightBottom").transform;
        Register((Enum)Event_GAME.userLeave, (OnEventFunc)onLeave);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void onStart()
    {
        base.onStart();
        _selfInfo = DataModule<DataGame>.Instance.room.getSelf();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onLeave(int id, object param)
    {
        // The event parameter carries the leaving user's uin.
        uint uin = Convert.ToUInt32(param);
        IRoomUser userByUin = DataModule<DataGame>.Instance.room.getUserByUin(uin);
        if (Extension.IsNullOrDestroyed(userByUin))
        {
            return;
        }
        if (!_userTransList.ContainsKey(userByUin.seat))
        {
            return;
        }
        // GetComponentsInChildren without arguments returns only active objects, so inactive
        // bullets under the container are not released. The array is a snapshot, so releases
        // during the loop do not change what is iterated.
        Bullet[] componentsInChildren = _userTransList[userByUin.seat].GetComponentsInChildren<Bullet>();
        int num = componentsInChildren.Length;
        for (int i = 0; i < num; i++)
        {
            componentsInChildren[i].Release();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int getCount(UserSeat seat)
    {
        if (!_userTransList.ContainsKey(seat))
        {
            return 0;
        }
        // Counts every child, including inactive ones and any non-bullet object parented under the
        // seat.
        return _userTransList[seat].childCount;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Transform GetUserSeat(UserSeat seat)
    {
        if (!_userTransList.ContainsKey(seat))
        {
            return null;
        }
        return _userTransList[seat];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int getSelfCount()
    {
        if (_selfInfo == null)
        {
            return 0;
        }
        return getCount(_selfInfo.seat);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Bullet createBullet(UserSeat seat, string bullerRes)
    {
        if (string.IsNullOrEmpty(bullerRes))
        {
            return null;
        }
        if (!_userTransList.ContainsKey(seat))
        {
            return null;
        }
        string path = string.Format("GameScene/Bullet/{0}", bullerRes);
        GameObject gameObject = MonoManagerBase<PoolManager, IPoolManager>.Instance.getGameObject(path, 20u);
        if (gameObject == null)
        {
            return null;
        }
        Bullet bullet = gameObject.GetComponent<Bullet>();
        // A prefab without a Bullet component gets one added, so any object the pool returns
        // yields a Bullet.
        if (bullet == null)
        {
            bullet = gameObject.AddComponent<Bullet>();
        }
        if (_depth != null)
        {
            UITools.setDepth(gameObject, _depth.sortLayerNameKey, _depth.order);
        }
        // SetParent keeps world transform by default, which rescales the bullet against the
        // container's scale. For example, a container scale of 0.5 would give a local scale of 2,
        // so the next line resets it to 1.
        bullet.transform.SetParent(_userTransList[seat]);
        bullet.transform.localScale = Vector3.one;
        return bullet;
    }
}
