/*
 * Keeps one lock-display component for each seated user, keyed by uin, and passes server lock
 * start and end events to it. On start it creates entries for whoever already sits in the four
 * seats, then subscribes to join, leave and lock events. Join and leave events for the local user
 * are ignored, so the local user's entry comes only from that first seat scan. Each lock event
 * looks up the entry by uin and calls LockFish or UnLockFish on it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QWLib;
using DG.Tweening;
using QWData;
using Random = UnityEngine.Random;

public class LockFishMgr : QWMonoBehaviour
{
    #region 字段定义

    /// <summary>
    /// Maps uin to the component on that user's own child object; CreateUser adds entries and
    /// RemoveUser takes them out and destroys the object.
    /// </summary>
    private Dictionary<uint, UserLockFishBase> _userLock = new Dictionary<uint, UserLockFishBase>();
    #endregion
    protected override void onAwake()
    {
        base.onAwake();
    }

    protected override void onStart()
    {
        // The seat scan runs before the subscriptions, so users already seated are covered here
        // and later arrivals come through onJoin.
        InitUserList();
        Register(Event_GAME.userJoin, onJoin);
        Register(Event_GAME.userLeave, onLeave);
        Register(Event_GAME.LockSkillStart, UpdateLockStartFromService);
        Register(Event_GAME.LockSkillEnd, UpdateLockEndFromService);
        base.onStart();
    }
    /// <summary>
    /// 收到锁定鱼的消息
    /// </summary>
    /// <param name="id"></param>
    /// <param name="param"></param>
    void UpdateLockStartFromService(int id, object param)
    {
        // The cast throws if param is not a LockFishData; a zero uin or zero fish id means no
        // target and is ignored.
        LockFishData lockFishData = (LockFishData)param;
        if (lockFishData.IsNullOrDestroyed()) return;
        if (lockFishData.uin == 0) return;
        if (lockFishData.fishInsId == 0) return;
        UserLockFishBase userLock = GetUserLock(lockFishData.uin);
        if (userLock.IsNullOrDestroyed()) return;
        userLock.LockFish(lockFishData.fishInsId);
    }
    /// <summary>
    /// 收到解锁的消息
    /// </summary>
    /// <param name="id"></param>
    /// <param name="param"></param>
    void UpdateLockEndFromService(int id, object param)
    {
        LockFishData lockFishData = (LockFishData)param;
        // An unknown uin gives null from GetUserLock, so the call returns without doing anything.
        UserLockFishBase userLock = GetUserLock(lockFishData.uin);
        if (userLock.IsNullOrDestroyed()) return;
        userLock.UnLockFish();
    }
    void InitUserList()
    {
        IRoomUser user;

        user = DataModule<DataGame>.Instance.room.getUserBySeat(UserSeat.leftTop);
        if (!user.IsNullOrDestroyed()) CreateUser(user.uin);

        user = DataModule<DataGame>.Instance.room.getUserBySeat(UserSeat.leftBottom);
        if (!user.IsNullOrDestroyed()) CreateUser(user.uin);

        user = DataModule<DataGame>.Instance.room.getUserBySeat(UserSeat.rightBottom);
        if (!user.IsNullOrDestroyed()) CreateUser(user.uin);

        user = DataModule<DataGame>.Instance.room.getUserBySeat(UserSeat.rightTop);
        if (!user.IsNullOrDestroyed()) CreateUser(user.uin);
    }
    void CreateUser(UInt32 uin)
    {
        if (uin == 0) return;
        // A duplicate uin destroys the old object first, so each uin has at most one child and one
        // entry.
        if (_userLock.ContainsKey(uin)) RemoveUser(uin);
        // The child is named from the uin, for example UserLock_1234 for uin 1234.
        GameObject lockObj = UITools.addChild(_transform, string.Format("UserLock_{0}", uin));
        UserLockFishBase userLock;
        // The local user's uin gets the self subclass; every other uin gets the others subclass.
        if (uin == DataModule<DataUser>.Instance.uin)
        {
            userLock = lockObj.AddComponent<UserLockFishSelf>();
        }
        else
        {
            userLock = lockObj.AddComponent<UserLockFishOthers>();
        }
        userLock.uin = uin;
        _userLock[uin] = userLock;
    }
    void RemoveUser(UInt32 uin)
    {
        UserLockFishBase userLock = GetUserLock(uin);
        // The entry is removed even when its component is already gone, so no dead reference stays
        // in the map.
        _userLock.Remove(uin);
        if (userLock.IsNullOrDestroyed()) return;
        UnityEngine.Object.Destroy(userLock.gameObject);
    }

    /// <summary>
    /// Returns null for an unknown uin; callers test the result with IsNullOrDestroyed.
    /// </summary>
    UserLockFishBase GetUserLock(UInt32 uin)
    {
        if (_userLock.ContainsKey(uin))
        {
            return _userLock[uin];
        }
        return null;
    }
    void onJoin(int id, object param)
    {
        UInt32 uin = Convert.ToUInt32(param);
        if (uin == 0) return;
        // The local user's own join is skipped, so the entry made for that user in InitUserList is
        // never replaced here.
        if (uin == DataModule<DataUser>.Instance.uin) return;

        CreateUser(uin);
    }

    void onLeave(int id, object param)
    {
        UInt32 uin = Convert.ToUInt32(param);
        if (uin == 0) return;
        if (uin == DataModule<DataUser>.Instance.uin) return;
        RemoveUser(uin);
    }
}
