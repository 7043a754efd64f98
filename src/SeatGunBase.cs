/*
 * A fishing-style seat turret that aims a gun root, loads a gun model and fires bullets for one
 * room user. Awake caches the parent as the gun root and its "ShootPoint" child, and Start fetches
 * the bullet manager. loadGun must run before aiming or shooting: it stores the user, applies the
 * gun config, clones the model and wires the click button. The setDirect overloads rotate the gun
 * root. shoot spawns a bullet along the stored direction and triggers the "fire" animation. Clear
 * and onExit release the model and hide the seat.
 */
using System;
using UnityEngine;
using QWLib;
using QWData;


public class SeatGunBase : QWMonoBehaviour
{
   
    /** 是否为主用户的炮台 */
    [HideInInspector]
    public bool isSelf
    {
        get;
        set;
    }
    /// <summary>
    /// Set only in Start, so shoot does nothing until Start has run.
    /// </summary>
    protected IGameBulletMgr _BulletMgr;
    protected GameObject _curGun;
    /// <summary>
    /// gunRes, bulletRes and netRes are copied from the config in setCurGunConfig and used unless a
    /// gun skin replaces them.
    /// </summary>
    protected string gunRes;
    protected string bulletRes;
    protected string netRes;
    protected LanvoVex.tDictGun _curGunConfig;
    protected Transform _gunRootTrans;
    /// <summary>
    /// Found under the gun root in Awake; every bullet is placed at this point.
    /// </summary>
    private Transform _shootTrarns;
    private Animator _curGunAnimator;
    /** 炮台按钮 */
    protected QWButton _gunButton;

    protected Gun _theGunObj;

    /// <summary>
    /// When true and the user's gunSkinType is nonzero, the skin's bullet and net resources replace
    /// bulletRes and netRes.
    /// </summary>
    protected bool isNormalGun;
    public GameObject gun
    {
        get
        {
            return _curGun;
        }
    }
    public float duration
    {
        get;
        set;
    }

    public IRoomUser curUser
    {
        get
        {
            return _curUser;
        }
    }

    private void Awake()
    {
        _gunRootTrans = _transform.parent;
        _shootTrarns = _gunRootTrans.Find("ShootPoint");
        onAwake();
    }

    protected override void onAwake()
    {
    }

    private void Start()
    {
        _BulletMgr = GameController.getSceneMgr().BulletMgr;
    }

    /// <summary>
    /// In the editor Awake may not have run, so missing transforms are looked up by the child names
    /// "GunRoot" and "ShootPoint".
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        if(_gunRootTrans == null)
        {
            _gunRootTrans = transform.FindChild("GunRoot");
        }
        Gizmos.DrawSphere(_gunRootTrans.position, 0.1f);
        Gizmos.color = Color.green;
        if(_shootTrarns == null)
        {
            _shootTrarns = _gunRootTrans.FindChild("ShootPoint");
        }
        Gizmos.DrawSphere(_shootTrarns.position, 0.1f);
    }

    /// <summary>
    /// Normalized aim direction; zero means unset, and loadGun then fills in the seat default.
    /// </summary>
    private UnityEngine.Vector3 _direction;

    private IRoomUser _curUser;

    /// <summary>
    /// Turns a direction into a z rotation from up. For example, (1,1,0) normalizes to about
    /// (0.707,0.707,0) and gives z = 315. Bottom seats use 315, and every other seat uses 315 - 180
    /// = 135 because their turret faces the other way. Without a user it does nothing, not even
    /// store the direction.
    /// </summary>
    public void setDirect(UnityEngine.Vector3 direction)
    {
        if (_curUser == null)
        {
            return;
        }
        _direction = direction;
        _direction.Normalize();
        Quaternion Q = Quaternion.FromToRotation(Vector3.up, _direction);
        UnityEngine.Vector3 vct = Q.eulerAngles;
        //变换坐标，调整为适合各个方向上的炮台
        if (_curUser.seat == UserSeat.leftBottom)
        {
            _gunRootTrans.localEulerAngles = new UnityEngine.Vector3(0, 0, vct.z);
        }
        else if (_curUser.seat == UserSeat.rightBottom)
        {
            _gunRootTrans.localEulerAngles = new UnityEngine.Vector3(0, 0, vct.z);
        }
        else
        {
            _gunRootTrans.localEulerAngles = new UnityEngine.Vector3(0, 0, vct.z-180);
        }
    }

    public void setDirect(Vector2 worldPos)
    {
        setDirect(worldPos.x, worldPos.y);
    }

    /// <summary>
    /// Aims at a world point, ignoring z. For example, with the root at (2,0) and a target at
    /// (2,5), the direction is (0,5,0), which gives z = 0 for a bottom seat.
    /// </summary>
    public void setDirect(float x, float y)
    {
        if (_curUser == null)
        {
            return;
        }
        Vector3 worldPos = new Vector3(x, y, 0);
        Vector3 direction = worldPos - new Vector3(_gunRootTrans.position.x, _gunRootTrans.position.y, 0);
        setDirect(direction);
    }

    public Vector3 getDirect()
    {
        return _direction;
    }

    /// <summary>
    /// Fires only when the manager, user, config and animator all exist. `order` is copied onto the
    /// bullet unchanged.
    /// </summary>
    public void shoot(uint order = 0)
    {
        if (_BulletMgr == null) return;

        if (_curUser == null) return;

        if (_curGunConfig == null)
        {
            return;
        }

        if (_curGunAnimator == null)
        {
            return;
        }
      
        Bullet theBullet = getBulletObj();

        if (theBullet == null)
        {
            return;
        }

        // Resets the bullet before any of its fields are set for this shot.
        theBullet.Clear();
        theBullet.isSelf = isSelf;
        // Bullet rotation follows the gun root, with the same -180 offset for top seats as in
        // setDirect.
        if (_curUser.seat == UserSeat.leftBottom || _curUser.seat == UserSeat.rightBottom)
        {
            theBullet.transform.eulerAngles = _gunRootTrans.eulerAngles;
        }
        else
        {
            theBullet.transform.eulerAngles = new Vector3(_gunRootTrans.eulerAngles.x, _gunRootTrans.eulerAngles.y, _gunRootTrans.eulerAngles.z - 180);
        }
        theBullet.setPostion(_shootTrarns.position);
        theBullet.gameObject.SetActive(true);
        theBullet.order = order;
        theBullet.gameObject.layer = LayerMask.NameToLayer("Bullets");
        theBullet.uin = _curUser.uin;

        if (isNormalGun && _curUser.gunSkinType != 0)
        {
            theBullet.shoot(_direction, _curUser.gunSKin.curGun.Net_Res, 10f);
        }
        else
        {
            theBullet.shoot(_direction, netRes, 10f);
        }

        _curGunAnimator.SetTrigger("fire");
    }

    /// <summary>
    /// Virtual so subclasses can supply their own bullet; the base picks the skin or the config
    /// resource by the same rule as shoot.
    /// </summary>
    protected virtual Bullet getBulletObj()
    {
        if (isNormalGun && _curUser.gunSkinType != 0)
        {
            return _BulletMgr.createBullet(_curUser.seat, _curUser.gunSKin.curGun.Bullet_Res);
        }
        return _BulletMgr.createBullet(_curUser.seat, bulletRes);
    }

    /// <summary>
    /// Order matters: user, then default direction, config, seat gun point, activation, model,
    /// onInit and the click button. A null user or config, or a failed model load, ends early;
    /// after the first of these, setDirect and shoot become no-ops.
    /// </summary>
    public void loadGun(IRoomUser user)
    {
        _curUser = user;
        if (_curUser == null)
        {
            return;
        }

        if (_direction == UnityEngine.Vector3.zero)
        {
            _direction = getDefaultDirection(_curUser.seat);
        }

        setCurGunConfig(user.curGun);
        if (_curGunConfig == null)
        {
            return;
        }

        ISeatInfo seatInfo = GameController.getUserSeat(user.seat);
        seatInfo.gunPoint = _transform.position;
        base.gameObject.SetActive(true);

        if(!getGunObj(gunRes))
        {
            return;
        }

        onInit();
        InitGunClick();
    }

    /// <summary>
    /// Requires _curGun to be loaded. Only the own seat keeps the button; on other seats the button
    /// component is destroyed so they can't be clicked.
    /// </summary>
    protected bool InitGunClick()
    {
        _gunButton = _curGun.GetComponentInChildren<QWButton>();
        if (_gunButton.IsNullOrDestroyed())
        {
            return false;
        }

        if (isSelf)
        {
            // pc上鼠标点击
            _gunButton.SetEnable(true, true);
            _gunButton.onClickFunc = OnGunClick;
        }
        else
        {
            GameObject.Destroy(_gunButton);
            _gunButton = null;
        }

        return true;
    }

    /// <summary>
    /// Each click flips showGunButton and calls ShowChangeGun.
    /// </summary>
    protected virtual void OnGunClick()
    {
        ISeatInfo seatInfo = GameController.getUserSeat(_curUser.seat);
        if (seatInfo != null)
        {
            curUser.showGunButton = !curUser.showGunButton;
            seatInfo.ShowChangeGun();
        }
    }


    protected virtual void onInit()
    {
    }

    public virtual void onExit()
    {
        ReleaseGun();
        
        _gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Clearing the animator and Gun references makes shoot return early until a new model is
    /// loaded.
    /// </summary>
    private void ReleaseGun()
    {
        if (_curGun.IsNullOrDestroyed())
        {
            return;
        }
        DestroyImmediate(_curGun);
        _curGun = null;
        _theGunObj = null;
        _curGunAnimator = null;
    }

    /// <summary>
    /// Keeps the current model when its name equals the name from loadGunResName. Otherwise it
    /// releases the model and clones a new one, adding a Gun component if the prefab lacks one.
    /// </summary>
    protected bool getGunObj(string gunResPath)
    {
        string gunResName = loadGunResName(gunResPath);

        if (!_curGun.IsNullOrDestroyed())
        {
            if (_curGun.name.Equals(gunResName))
            {
                return true;
            }
        }
        ReleaseGun();

        string gunResNamePath = loadGunResPath(gunResPath);

        _curGun = loadGun(gunResNamePath);//加载炮台模型
        if (_curGun.IsNullOrDestroyed())
        {
            return false;
        }

        _curGun.SetActive(true);
        _curGun.transform.SetParent(_transform);
        _curGun.transform.position = _transform.position;

        // Resets local rotation and scale so the model lines up with this object.
        _curGun.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);
        _curGun.transform.localScale = UnityEngine.Vector3.one;

        _curGunAnimator = _curGun.GetComponent<Animator>();
        _theGunObj = _curGun.GetComponent<Gun>();
        if (null == _theGunObj)
        {
            _theGunObj = _curGun.AddComponent<Gun>();
        }

        _theGunObj.SetUser(_curUser);
        return true;

    }

    /// <summary>
    /// The base returns an empty path, which makes loadGun return null and getGunObj fail unless a
    /// subclass overrides this.
    /// </summary>
    protected virtual string loadGunResPath(string gunResPath)
    {
        return string.Empty;
    }

    protected virtual string loadGunResName(string gunResPath)
    {
        return string.Empty;
    }



    /** Loads a gun. */
    protected GameObject loadGun(string gunResPath)
    {

        if (string.IsNullOrEmpty(gunResPath))
            return null;

        // Removes every existing child, whatever it is, before the new clone is made.
        foreach (Transform child in base.transform)
        {
            Destroy(child.gameObject);
        }

        return ManagerBase<ResourceManager, IResourceManager>.Instance.getResourceClone(gunResPath);
    }

    /** Sets the current gun configuration. */
    protected virtual void setCurGunConfig(LanvoVex.tDictGun gunConfig)
    {
        // The config is stored even when null, so shoot stops firing; the resource strings keep
        // their old values.
        _curGunConfig = gunConfig;
        if (gunConfig == null)
        {
            return;
        }
        gunRes = gunConfig.Gun_Res;
        bulletRes = gunConfig.Bullet_Res;
        netRes = gunConfig.Net_Res;
    }
	
    /// <summary>
    /// Zeroing the direction makes the next loadGun apply the seat default again.
    /// </summary>
    public virtual void Clear()
    {
        _direction = UnityEngine.Vector3.zero;
        gameObject.SetActive(false);
        _gunRootTrans.localEulerAngles = UnityEngine.Vector3.zero;
        ReleaseGun();
    }

    /// <summary>
    /// Top seats face down and bottom seats face up; any other seat gets zero, which leaves the
    /// direction unset.
    /// </summary>
    private UnityEngine.Vector3 getDefaultDirection(UserSeat seat)
    {
        if((seat == UserSeat.leftTop)||(seat == UserSeat.rightTop))
        {
            return UnityEngine.Vector3.down;
        }
        else if(seat == UserSeat.leftBottom)
        {
            return UnityEngine.Vector3.up;
        }
        else if(seat == UserSeat.rightBottom)
        {
            return UnityEngine.Vector3.up;
        }
        return UnityEngine.Vector3.zero;
    }

}
