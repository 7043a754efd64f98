/*
 * A Unity component that drives one seat at a game table. init finds the seat's child objects
 * under paths built from the seat's description, wires button clicks and registers event handlers.
 * Clear blanks the seat. initUser then shows either the join prompt (no user) or the occupant's
 * name, balance, gun, level, diamonds and gun-button row. The isSelf flag, which is copied into
 * the gun manager, decides which controls appear. Update runs a countdown that hides the
 * gun-button row, and the point properties return world positions of the seat's anchor transforms.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

using QWLib;
using static QWLib.Utility;
using QWData;
using LanvoVex;

public class BaseSeatInfo : QWMonoBehaviour, ISeatInfo
{
    public UserSeat seat { get; protected set; }
    public uint uin { get; set; }

    /// <summary>
    /// The setter also copies the flag into the gun manager when there is one. Before init, or when
    /// no "Guns" child was found, only the field changes.
    /// </summary>
    protected bool isSelf
    {
        get { return _isSelf; }
        set {
            _isSelf = value;
            if(_theGunMgr == null)
                return;

            _theGunMgr.isSelf = value;
        }
    }
    
    public Vector3 LotteryPoint
    {
        get
        {
            // The main UI's lottery point is used only for the local player's seat, and only while
            // the controller and its GameMainUI are both live. Every other case falls back to this
            // seat's gun point.
            if(!Extension.IsNullOrDestroyed(ControllerBase<GameController>.Instance) &&
                !Extension.IsNullOrDestroyed(ControllerBase<GameController>.Instance.GameMainUI) &&
                    isSelf)
                return ControllerBase<GameController>.Instance.GameMainUI.LotteryPoint;

            return this.gunPoint;
        }
    }

    public Vector3 coinPoint
    {
        get { return _coinCatchPoint.position; }
    }

    public Vector3 diamondPoint
    {
        get { return _coinCatchPoint.position; }
    }

    public Vector3 scorePoint
    {
        get{ return _scoreCatchPoint.position; }
    }

    public Vector3 bombCoinPoint
    {
        get { return _bombCoinPoint.position; }
    }
    
    /// <summary>
    /// The setter moves the anchor transform itself, so LotteryPoint's fallback and any other
    /// reader of _gunPoint see the new position.
    /// </summary>
    public Vector3 gunPoint
    {
        get{ return _gunPoint.position; }
        set{ _gunPoint.position = value; }
    }

    public Vector3 columnPoint
    {
        get{ return _columnPoint.position; }
    }
    
    public Vector3 herePoint
    {
        get { return _herePoint.position; }
    }

    public Vector3 notifyPoint
    {
        get { return _notifyPoint.position; }
    }
    
    public ISeatGunMgr theGun
    {
        get { return _theGunMgr; }
    }

    #region object
    // 炮台
    protected Transform _showUserTransIcon;
    protected Transform _showJoinTrans;
    protected Transform _seatBase;
    protected Transform _seatText;
    protected Transform _seatGun;
    protected QWButton _gunAdd;
    protected QWButton _gunSub;

    private GameObject _goGunButton;
    protected QWButton _btnGunEquip;
    protected QWButton _btnAutoFileOpen;
    protected QWButton _btnAutoFileClose;
    
    protected GameObject _gunSelf;
    protected GameObject _gunOther;

    // 玩家基本数据
    protected Text _userName;
    protected Text _scoreCount;
    protected Text _DiamondCount;
    protected Text _userLevel;
    protected GameObject _goUserLevel;
    protected Text _LotteryCount;
    protected Text _time;
    protected Text _gunLevel;

    protected Transform _Lottery;
    protected Transform _Diamond;

    protected bool _isSelf;
    protected ISeatGunMgr _theGunMgr;

    protected Transform _scoreCatchPoint;
    protected Transform _coinCatchPoint;
    protected Transform _diamondCatchPoint;
    protected Transform _bombCoinPoint;
    public Transform _gunPoint;
    protected Transform _columnPoint;
    protected Transform _herePoint;
    protected Transform _notifyPoint;
    protected QWButton _btnJoin;
    #endregion

    /// <summary>
    /// Must run before any other method, since all of them dereference the fields filled here. A
    /// missing required path (showUser, GunInfo children, TextInfo, showJoin, BtnJoin) leaves a
    /// null that throws on the next member access, either here or later.
    /// </summary>
    public void init(UserSeat userSeat)
    {
        seat = userSeat;
        string seatDescribe = seat.GetDescription();

        // Each seat owns parallel subtrees named by its description: IconInfo, SeatPoint,
        // TextInfo, Gunbase and Gun. The same segment picks this seat's node in each one.
        Transform iconTransform = _transform.FindChild(string.Format("IconInfo/{0}", seatDescribe));
        Transform pointTransform = _transform.FindChild(string.Format("SeatPoint/{0}", seatDescribe));

        //按钮
        _showUserTransIcon = iconTransform.FindChild("showUser");
        _btnGunEquip = UITools.findChild<QWButton>(_showUserTransIcon, "GunInfo/GunButton/BtnGunEquip", false);
        _btnAutoFileOpen = UITools.findChild<QWButton>(_showUserTransIcon, "GunInfo/GunButton/AutoFire/BtnOpen", false);
        // Both auto-fire buttons are optional, hence the null checks. The open button starts
        // visible and the close button hidden, which matches auto-fire being off until onAutoFire
        // says otherwise.
        if (null != _btnAutoFileOpen)
        {
            _btnAutoFileOpen.onClickFunc = OnBtnAutoFileOpenClick;

            _btnAutoFileOpen.gameObject.SetActive(true);
        }      
        _btnAutoFileClose = UITools.findChild<QWButton>(_showUserTransIcon, "GunInfo/GunButton/AutoFire/BtnClose", false);
        if (null != _btnAutoFileClose)
        {
            _btnAutoFileClose.onClickFunc = OnBtnAutoFileCloseClick;
            
            _btnAutoFileClose.gameObject.SetActive(false);
        }      
        _goGunButton = _showUserTransIcon.FindChild("GunInfo/GunButton").gameObject;
        _goGunButton.SetActive(true);

        _gunAdd = UITools.findChild<QWButton>(_showUserTransIcon, "GunInfo/gunAdd", false);
        _gunAdd.onClickFunc = onBtnGunAddClick;
        _gunSub = UITools.findChild<QWButton>(_showUserTransIcon, "GunInfo/gunSub", false);
        _gunSub.onClickFunc = onBtnGunSubClick;
        // The equip button is optional too. When present, it is shown only when DataSwitch reports
        // the GUN_EQUIP switch as on.
        if(null != _btnGunEquip)
        {
            _btnGunEquip.onClickFunc = OnBtnGunEquipClick;
            _btnGunEquip.gameObject.SetActive(DataSwitch.Instance.SwitchFlag(SwitchDefine.GUN_EQUIP, false));
        }
        

        _seatBase = _transform.FindChild(string.Format("Gunbase/{0}", seat.GetDescription()));
            
        _gunSelf = _showUserTransIcon.FindChild("GunInfo/gunSelf").gameObject;
        _gunOther = _showUserTransIcon.FindChild("GunInfo/gunOther").gameObject;
        _goUserLevel = _showUserTransIcon.FindChild("GunInfo/gunLevel").gameObject;
        // The level badge and the UserLevel text are hidden here and again in Clear. showUserLevel
        // only sets the text and never makes it visible.
        _goUserLevel.gameObject.SetActive(false);

        _seatText = _transform.FindChild(string.Format("TextInfo/{0}", seatDescribe));

        _userName = UITools.findChild<Text>(_seatText, "User/UserName", false);
        _scoreCount = UITools.findChild<Text>(_seatText, "User/ScoreCount", false);
        _DiamondCount = UITools.findChild<Text>(_seatText, "User/Diamonds", false); 
        _userLevel = UITools.findChild<Text>(_seatText, "UserLevel", false);
        _userLevel.gameObject.SetActive(false);
        _LotteryCount = UITools.findChild<Text>(_seatText, "User/LotteryCount", false);
        _time = UITools.findChild<Text>(_seatText, "User/Time", false);
        _gunLevel = UITools.findChild<Text>(_seatText, "GunLevel", false);

        _Lottery = _showUserTransIcon.FindChild("UserInfo/Lottery");
        _Diamond = _showUserTransIcon.FindChild("UserInfo/Diamonds");
        
        _seatGun = _transform.FindChild(string.Format("Gun/{0}", seatDescribe));

        // This may be null when no SeatGunMgr sits under "Guns". isSelf, Clear and showUserGun all
        // check for that.
        _theGunMgr = UITools.findChild<SeatGunMgr>(_seatGun, "Guns", false);

        _showJoinTrans = iconTransform.FindChild("showJoin");
        _btnJoin = UITools.findChild<QWButton>(_showJoinTrans, "BtnJoin", false);
        _btnJoin.onClickFunc = onBtnJoinClick;

        //端口
        _scoreCatchPoint = pointTransform.FindChild("ScoreCatchPoint");
        _coinCatchPoint = pointTransform.FindChild("CoinCatchPoint");
        _diamondCatchPoint = pointTransform.FindChild("DiamondCatchPoint");
        _bombCoinPoint = pointTransform.FindChild("BombCoinPoint");
        _gunPoint = pointTransform.FindChild("GunPoint");
        _columnPoint = pointTransform.FindChild("ColumnPoint");
        _herePoint = pointTransform.FindChild("HerePoint");
        _notifyPoint = pointTransform.FindChild("NotifyPoint");

        // Diamond refreshes come from account-info updates. The auto-fire buttons follow the
        // autoFire and autoFireAvailable game events, whose parameter is converted to bool.
        Register(Event_Commen.recvUpdateAccountInfo, UpdateUserDiamond);
        Register(Event_GAME.autoFire, onAutoFire);
        Register(Event_GAME.autoFireAvailable, onAutoFireAvailable);
    }

    /// <summary>
    /// Resetting isSelf here also resets the gun manager's flag through the property setter. The
    /// gun manager is cleared last, after the seat's own widgets are hidden and emptied.
    /// </summary>
    public virtual void Clear()
    { 
        uin = 0;
        _showUserTransIcon.gameObject.SetActive(false);

        isSelf = false;
        _gunSelf.SetActive(false);
        _gunOther.SetActive(false);

        _userName.text = String.Empty;
        _scoreCount.text = String.Empty;
        _LotteryCount.text = String.Empty;
        _userLevel.text = String.Empty;
        _gunLevel.text = String.Empty;
        _time.gameObject.SetActive(false);
        _Lottery.gameObject.SetActive(false);
        _Diamond.gameObject.SetActive(false);
        _gunSub.gameObject.SetActive(false);
        _gunAdd.gameObject.SetActive(false);

        _goGunButton.SetActive(false);
        _DiamondCount.gameObject.SetActive(false);
        _LotteryCount.gameObject.SetActive(false);
        _showJoinTrans.gameObject.SetActive(false);

        if(_theGunMgr != null)
            _theGunMgr.Clear();
    }

    /// <summary>
    /// A null user means an empty seat, so only the join prompt shows. Otherwise uin and isSelf are
    /// set first, because the show methods below read isSelf to decide visibility. The gun-button
    /// row then gets a 10-second countdown.
    /// </summary>
    public void initUser(IRoomUser user = null)
    {
        showUserCanJoin(user == null);

        if(user == null)
            return;

        uin = user.uin;
        isSelf = user.isSelf;

        showUserBaseInfo(user);
        showUserScore(user);
        showUserGun(user);
        showUserLevel(user);
        showUserLottery(user);
        showUserTime(user);
        showUserDiamond(user);
        showUserButton(user, 10);
    }

    private DateTime _dateTime;
    private float _countDown;
    private bool _bIsCountDown;
    /// <summary>
    /// The countdown uses wall-clock DateTime rather than Unity time. For example, with a countdown
    /// of 10 started at t0, a frame at t0+10.2s gives remain = -0.2. The row is hidden, and the
    /// local user's showGunButton is cleared so later showUserButton calls keep it hidden.
    /// </summary>
    void Update()
    {
        if(_bIsCountDown)
        {
            TimeSpan ts = DateTime.Now - _dateTime;
            float remain = _countDown - (float)ts.TotalSeconds;
            if(remain <= 0)
            { 
                IRoomUser self = DataModule<DataGame>.Instance.room.getSelf();
                if(self != null)
                    self.showGunButton = false;

                _goGunButton.SetActive(false);
                _bIsCountDown = false;
            }
        }
        
    }

    void showUserButton(IRoomUser user, float time)
    {
        if(Extension.IsNullOrDestroyed(user))
            return;

        // The row appears only on the local player's seat, and only while that user's
        // showGunButton is still true. Only then does a countdown start.
        bool isShow = isSelf ? user.showGunButton : false;
        _goGunButton.SetActive(isShow);
        if(isShow)
        {
            _countDown = time;
            _bIsCountDown = true;
            _dateTime = DateTime.Now;
        }
    }

    /// <summary>
    /// Unlike initUser, a null user is ignored here rather than turned into the empty-seat view.
    /// </summary>
    public void userJoin(IRoomUser user = null)
    {
        if(user == null)
            return;

        initUser(user);
    }

    public void showUserGun(IRoomUser user)
    {
        if(user == null)
            return;

        // The gun is not reloaded while the manager reports the Energy gun type. The add/sub
        // buttons, level text and self/other markers below still update.
        if(_theGunMgr != null && _theGunMgr.curSeatGunType != SeatGunType.Energy)
            _theGunMgr.loadGun(user);

        _gunAdd.gameObject.SetActive(isSelf);
        _gunSub.gameObject.SetActive(isSelf);

        //PreGun
        tDictGun preGun = DataModule<DataGame>.Instance.room.getSelfPreGun(user.curGun);
        tDictGun nextGun = DataModule<DataGame>.Instance.room.getSelfNextGun(user.curGun);
        if(preGun == null && nextGun == null)
        {
            _gunAdd.gameObject.SetActive(false);
            _gunSub.gameObject.SetActive(false);
        }

        if(user.curGun != null)
            _gunLevel.text = user.curGun.Gun_level.ToString();

        _gunSelf.SetActive(isSelf);
        _gunOther.SetActive(!isSelf);
    }

    public void showUserDiamond(IRoomUser user = null)
    {
        if(user == null)
            return;

        // Diamonds show only on the player's own seat, and only while the DIAMOND switch is on.
        // The count comes from DataUser, not from the user argument.
        bool isShow = DataSwitch.Instance.SwitchFlag(SwitchDefine.DIAMOND, false) ? isSelf : false;
        _Diamond.gameObject.SetActive(isShow);
        _DiamondCount.gameObject.SetActive(isShow);

        if(isShow)
        {
            _DiamondCount.text = DataUser.Instance.diamond.ToString();
        }
        else
        {
            _DiamondCount.text = String.Empty;
        }
    }

    /// <summary>
    /// This is the event-driven version of showUserDiamond, and it ignores its arguments. Other
    /// seats return at once, so their hidden diamond widgets stay untouched.
    /// </summary>
    public void UpdateUserDiamond(int id, object param)
    {
        if(!isSelf)
            return;

        bool isShow = isSelf ? DataSwitch.Instance.SwitchFlag(SwitchDefine.DIAMOND, false) : false;
        _Diamond.gameObject.SetActive(isShow);
        _DiamondCount.gameObject.SetActive(isShow);

        if(isShow)
        {
            _DiamondCount.text = DataUser.Instance.diamond.ToString(); 
        }
        else
        {
            _DiamondCount.text = String.Empty;
        }
    }

    public void showUserLottery(IRoomUser user = null)
    {
        if(user == null)
            return;

        // isShow is fixed at false, so this always hides the lottery widgets and blanks the count.
        bool isShow = false;
        _Lottery.gameObject.SetActive(isShow);
        _LotteryCount.gameObject.SetActive(isShow);
        if(isShow)
        {
            _LotteryCount.text = user.userLottery.ToString();
        }
        else
        {
            _LotteryCount.text = String.Empty;
        }
    }

    /// <summary>
    /// The base version always hides the timer. Subclasses may override it to show one.
    /// </summary>
    protected virtual void showUserTime(IRoomUser user = null)
    { 
        _time.gameObject.SetActive(false);
    }

    public void showUserLevel(IRoomUser user = null)
    { 
        if(user == null)
            return;

        // The text is a localized prefix from LanguageManager followed by the numeric user level.
        _userLevel.text = LanguageManager.getValueEx(2040) + user.userLevel;
    }

    public virtual void showUserScore(IRoomUser user = null)
    {
        if(user == null)
            return;

        _scoreCount.text = user.curBalance.ToString();
    }

    /// <summary>
    /// The join prompt and the occupied-seat widgets are mutually exclusive: true shows only the
    /// prompt, false shows the icon, text, gun and base.
    /// </summary>
    public virtual void showUserCanJoin(bool flag)
    {
        //判断是否可以显示点击坐下按钮
        _showJoinTrans.gameObject.SetActive(flag);
        _showUserTransIcon.gameObject.SetActive(!flag);
        _seatText.gameObject.SetActive(!flag);
        _seatGun.gameObject.SetActive(!flag);
        _seatBase.gameObject.SetActive(!flag);
    }

    void showUserBaseInfo(IRoomUser user)
    { 
        _showUserTransIcon.gameObject.SetActive(true);        
        _userName.text = user.name;  
    }

    void onBtnJoinClick()
    {
        // This asks to move into this seat within the current room. The room to request is passed
        // as 0, and the seat enum's value cast to byte gives the position.
        uint currRoom = DataModule<DataGame>.Instance.room.roomId;
        uint questRoom = 0;
        byte pos = (byte)seat;
        ChangeSeatMgr.changeSeat(currRoom, questRoom, pos);
    }

    /// <summary>
    /// The gun steps up and wraps to the minimum gun when there is no next one.
    /// </summary>
    protected virtual void onBtnGunAddClick()
    {
        if (!ChangeGunMgr.changeNextGun())
            ChangeGunMgr.changeMinGun();
    }

    /// <summary>
    /// The gun steps down and wraps to the maximum gun when there is no previous one.
    /// </summary>
    protected virtual void onBtnGunSubClick()
    {
        if (!ChangeGunMgr.changePreGun())
            ChangeGunMgr.changeMaxGun();
    }

    private void OnBtnGunEquipClick()
    {
        WindowManager.AddWindow<GunEquipWindow>(CreateWinMode.CloseCurWin, true);
    }
        
    private void OnBtnAutoFileOpenClick()
    {
        setAutoFire(true);
    }

    private void OnBtnAutoFileCloseClick()
    {
        setAutoFire(false);
    }

    /// <summary>
    /// The room's self user is passed to showUserButton, with a 5-second countdown instead of
    /// initUser's 10. The row still only appears if this seat is the player's own and showGunButton
    /// is true.
    /// </summary>
    public void ShowChangeGun()
    {
        IRoomUser self = DataModule<DataGame>.Instance.room.getSelf();
        this.showUserButton(self, 5);
    }

    /// <summary>
    /// The two buttons swap: when auto-fire is on, the close button shows and the open button
    /// hides, and the reverse when it is off.
    /// </summary>
    private void onAutoFire(int id, object param)
    {
        bool autoFire = Convert.ToBoolean(param);
        if (null != _btnAutoFileOpen)
        {
            _btnAutoFileOpen.gameObject.SetActive(!autoFire);
        }

        if (null != _btnAutoFileClose)
        {
            _btnAutoFileClose.gameObject.SetActive(autoFire);
        }
    }

    /// <summary>
    /// Availability affects only interactability. Visibility stays whatever onAutoFire last set.
    /// </summary>
    private void onAutoFireAvailable(int id, object param)
    {
        bool autoFireAvailable = Convert.ToBoolean(param);
        if (null != _btnAutoFileOpen)
        {
            _btnAutoFileOpen.interactable = autoFireAvailable;
        }

        if (null != _btnAutoFileClose)
        {
            _btnAutoFileClose.interactable = autoFireAvailable;
        }
    }

    /// <summary>
    /// This only writes the controller's input flag. Button visibility changes in onAutoFire, not
    /// here.
    /// </summary>
    private void setAutoFire(bool flag)
    {
        ControllerBase<GameController>.Instance.inputMgr.autoFire = flag;
    }
}
