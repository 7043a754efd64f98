/*
 * Keeps one active seat gun per seat under a "GunRoot" child, picked by SeatGunType. Each gun
 * lives on a child named "Gun_<type>", whose component class is "SeatGun<type>". getSeatGun
 * activates that child and finds or adds the component. loadGun takes the type from the user, and
 * changeSeatGun swaps guns, carrying the user, isSelf and direction across. Clear resets to
 * Normal. Aiming calls are dropped while isLockFish is set unless forced.
 */
using System;
using QWData;
using QWLib;
using UnityEngine;

#pragma warning disable 0618
#pragma warning disable 0219
#pragma warning disable 0108

public class SeatGunMgr : QWMonoBehaviour, ISeatGunMgr
{
    protected Transform _gunRootTrans;

    private SeatGunBase _curSeatGun;
    private SeatGunType _curSeatGunType;
    private SeatGunSkinType _curSeatGunSkinType;
    private SeatGunType _preSeatGunType;

    [HideInInspector]
    public bool isSelf
    {
        // Reading goes through curSeatGun, so it may build the gun on first use.
        get { return curSeatGun.isSelf; }
        set
        {
            if (curSeatGun != null)
                curSeatGun.isSelf = value;
        }
    }

    public IRoomUser curUser
    { get { return curSeatGun.curUser; } }

    public SeatGunBase curSeatGun
    {
        get
        {
            if (_curSeatGun == null)
            {
                // Built lazily from the current type; it stays null when no child matches that
                // type.
                _curSeatGun = getSeatGun(curSeatGunType);
            }
            return _curSeatGun;
        }
    }

    public SeatGunType curSeatGunType { get { return _curSeatGunType; } }

    public SeatGunSkinType curSeatGunSkinType { get { return _curSeatGunSkinType; } }

    public SeatGunType preSeatGunType { get { return _preSeatGunType; } }

    public bool isLockFish { get; set; }

    protected override void onAwake()
    {
        base.onAwake();
        isLockFish = false;
        _gunRootTrans = _transform.FindChild("GunRoot");
        foreach (Transform child in _gunRootTrans)
        {
            int index = child.gameObject.name.IndexOf("Gun_");
            // Only names that start with "Gun_" are hidden at startup, such as "Gun_Normal"; each
            // is shown again when getSeatGun selects it.
            if (index == 0)
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    private SeatGunBase getSeatGun(SeatGunType type)
    {
        string gunTypeStr = "";
        string typeName = "";
        // For type Energy this looks for a child "Gun_Energy" and a component class
        // "SeatGunEnergy".
        gunTypeStr = string.Format("SeatGun{0}", type.ToString());
        typeName = string.Format("Gun_{0}", type.ToString());
        Transform gunBoxTrans = _gunRootTrans.Find(typeName);
        if (gunBoxTrans != null)
        {
            gunBoxTrans.gameObject.SetActive(true);
        }
        else
        {
            return null;
        }
        SeatGunBase curSeatGun;
        if (Type.GetType(gunTypeStr).IsSubclassOf(typeof(SeatGunBase)))
        {
            curSeatGun = gunBoxTrans.GetComponent(gunTypeStr) as SeatGunBase;
        }
        else
        {
            Debug.Log(gunTypeStr + " is not subclass of SeatGunBase");
            return null;
        }
        if (curSeatGun == null)
        {
            // The child has no such component yet, so one is added on first use.
            curSeatGun = gunBoxTrans.gameObject.AddComponent(Type.GetType(gunTypeStr)) as SeatGunBase;
        }
        if (curSeatGun == null)
        {
            return null;
        }
        return curSeatGun;
    }

    public void changeSeatGun(SeatGunType type)
    {
        if (curSeatGunType == type)
        {
            return;
        }
        // Nothing happens when the type is unchanged or no gun has been loaded yet.
        if (_curSeatGun == null)
        {
            return;
        }
        SeatGunBase preGun = _curSeatGun;

        _preSeatGunType = _curSeatGunType;

        _curSeatGunType = type;

        SeatGunBase seatGun = getSeatGun(type);
        if (!Extension.IsNullOrDestroyed(seatGun))
        {
            // _curSeatGun still points to the old gun here, so isSelf and the user are copied from
            // it.
            seatGun.isSelf = isSelf;
            seatGun.loadGun(preGun.curUser);
            seatGun.setDirect(preGun.getDirect());
        }
        _curSeatGun = seatGun;
        // The old gun exits only after the new one is assigned as current.
        preGun.onExit();
    }

    public void setDuration(float duration)
    {
        // Uses the field directly, so it needs a gun already loaded and builds none lazily.
        _curSeatGun.duration = duration;
    }

    public void Clear()
    {
        _curSeatGunType = SeatGunType.Normal;
        _curSeatGunSkinType = SeatGunSkinType.None;
        // The next curSeatGun read rebuilds the Normal gun.
        _curSeatGun.Clear();
        _curSeatGun = null;
    }

    public void setDirect(Vector3 direction, bool force = false)
    {
        // While locked on a fish, aim changes are ignored unless force is true.
        if (force == false && isLockFish == true)
        {
            return;
        }
        curSeatGun.setDirect(direction);
    }

    public void setDirect(Vector2 worldPos, bool force = false)
    {
        if (force == false && isLockFish == true)
        {
            return;
        }
        curSeatGun.setDirect(worldPos.x, worldPos.y);
    }

    public void setDirect(float x, float y, bool force = false)
    {
        if (force == false && isLockFish == true)
        {
            return;
        }
        curSeatGun.setDirect(x, y);
    }

    public Vector3 getDirect()
    {
        return curSeatGun.getDirect();
    }

    public void shoot(uint order = 0)
    {
        MonoManagerBase<SoundManager, ISoundManager>.Instance.playGame("cannon/common_fire", 1f);
        curSeatGun.shoot(order);
    }

    public void loadGun(IRoomUser user)
    {
        // Skips loading when no seat object exists for the user's seat.
        if (Extension.IsNullOrDestroyed(GameController.getUserSeat(user.seat)))
        {
            return;
        }
        if (_curSeatGun != null)
            _curSeatGun.onExit();

        // The type must be set before getSeatGun, which reads curSeatGunType.
        _curSeatGunType = user.gunType;

        _curSeatGun = getSeatGun(curSeatGunType);
        // isSelf is assigned before loadGun, so the gun knows its owner while loading.
        isSelf = user.isSelf;
        curSeatGun.loadGun(user);
    }
}
