/*
 * Drives one skill button: it finds its child widgets on awake, draws a cooldown mask that Update
 * shrinks until the cooldown ends, and forwards clicks to OnclickFunc only while the button is
 * interactable. Scene-change events pause and resume it, and pause and cooldown combine so the
 * button is clickable again only when neither is active. New users see a tip and arrow that hide
 * after eight seconds or on click, and a long press shows the skill description.
 */
using UnityEngine;


using UnityEngine.UI;
using QWData;
using static QWLib.Utility;

public class SkillButton : QWMonoBehaviour
{
    protected float _fCDTime;
    protected Image _SkillCD;
    protected Image _btnIcon;
    protected QWText _SkillNum;
    protected QWButton _Btn;
    protected QWText _CurrenyNum;
    protected Image _CurrenyIcon;

    /// <summary>
    /// Start time in DateTime ticks; it is zero when no cooldown runs.
    /// </summary>
    protected long _Begintime;
    protected bool _isCd;
    protected bool _isPause;
    bool _bVisible;

    public System.Action OnEnd;
    //技能点击的方法
    public System.Action OnclickFunc { get; set; }

    LongPressOrClickEventTrigger _trigger;
    QWText _txtTips;

    GameObject _goTips;

    GameObject _goArrow;

    bool _isInLongPress;


    protected override void onAwake()
    {
        base.onAwake();

        _SkillCD = UITools.findChild<Image>(_transform, "SkillCD", false);
        _Btn = UITools.findChild<QWButton>(_transform, "Button", false);
		_btnIcon = UITools.findChild<Image>(_transform, "Button", false);
        _SkillNum = UITools.findChild<QWText>(_transform, "ItemCount", false);
		NumText.setNumber(_SkillNum, string.Empty);
		_CurrenyIcon = UITools.findChild<Image>(_transform, "Diamonds", false);
		// The count text is looked up under the currency icon, so that icon must exist or this
		// line fails.
		_CurrenyNum = UITools.findChild<QWText>(_CurrenyIcon.transform, "Count", false);
        NumText.setNumber(_CurrenyNum, string.Empty);
        _trigger = UITools.findChild<LongPressOrClickEventTrigger>(_transform, "Button", false);

        _bVisible = DataSwitch.Instance.SwitchFlag(SwitchDefine.FISHING_SKILLS);

        Register(Event_GAME.SceneWillChange, SceneWillChange);
        Register(Event_GAME.SceneEndChange, SceneEndChange);

        _txtTips = UITools.findChild<QWText>(_transform, "Tips/QWText", false);
        _goTips = _transform.Find("Tips").gameObject;
        _goArrow = _transform.Find("SkillArrow").gameObject;

        _goTips.SetActive(DataUser.Instance.isNewUser);
        _goArrow.SetActive(DataUser.Instance.isNewUser);

        if (DataUser.Instance.isNewUser)
        {
            // Invoke looks up the method by name, so renaming TimerHide silently stops the tips
            // from hiding.
            Invoke("TimerHide", 8);
        }

        _trigger.onLongPress.AddListener(OnLongPress);
        _trigger.onLongPressEnd.AddListener(OnLongPressEnd);

        _trigger.onClick.AddListener(OnClickButton);
    }

    [Beebyte.Obfuscator.SkipRename]
    void TimerHide()
    {
        DataUser.Instance.isNewUser = false;
        // During a long press the tips stay up, and OnLongPressEnd hides them instead.
        if (!_isInLongPress)
        {
            _goTips.SetActive(false);
            _goArrow.SetActive(false);
        }
    }

    void SceneWillChange(int id, object param)
    {
        Pause();
    }

    void SceneEndChange(int id, object param)
    {
        Resume();
    }

    protected void Update()
    {
        if (_isCd)
        {
            // Remaining time in the same unit as _fCDTime; for example, InitCD(5000) gives 5, and
            // 2 elapsed leaves 3, so the mask fills to 0.6.
            float timePass = _fCDTime - DateTimeTool.TimePassed(_Begintime);
            if (timePass > 0)
            {
                _SkillCD.fillAmount = timePass / _fCDTime;
            }
            else
            {
                _SkillCD.fillAmount = 0;
                if (!Extension.IsNullOrDestroyed(OnEnd))
                {
                    OnEnd();
                }
                StopCD();
            }
        }
    }

    public void InitButton(bool flag)
    {
        // The feature switch is read once on awake, so a true flag still hides the button when the
        // switch is off.
        this.gameObject.SetActive(flag && _bVisible);
    }

    public void SetAvailable(bool flag)
    {
        _Btn.SetEnable(flag);
    }

    public void InitCD(float time)
    {
        // A zero or negative time is ignored, so an already running cooldown is left unchanged.
        if (time > 0)
        {
            _fCDTime = time / 1000;
            _Begintime = System.DateTime.Now.Ticks;
            _isCd = true;
            _SkillCD.fillAmount = 1;
            _Btn.interactable = false;
        }
    }

    public void StopCD()
    {
        _isCd = false;
        _fCDTime = 0;
        _Begintime = 0;
        // If paused, the button stays locked and the mask stays full; Resume later unlocks it
        // because _isCd is now false.
        if (_isPause)
        {
            _SkillCD.fillAmount = 1;
        }
        else
        {
            _Btn.interactable = true;
        }
    }

    public void SetSkillNumer(uint count)
    {
        _SkillNum.gameObject.SetActive(true);
        _CurrenyIcon.gameObject.SetActive(false);
        NumText.setNumber(_SkillNum, count);
    }

    public void Pause()
    {
		_isPause = true;
		// A running cooldown keeps going while paused, and StopCD keeps the lock when it finishes.
		if (!_isCd)
		{
			_SkillCD.fillAmount = 1;
			_Btn.interactable = false;
		}
    }

    public void Resume()
    {
		_isPause = false;
		if (!_isCd)
		{
            _Btn.interactable = true;
			_SkillCD.fillAmount = 0;
		}
    }

	public void SetPrice(string atlas, string image, uint count)
	{
        _CurrenyIcon.setPic(atlas, image);
        NumText.setNumber(_CurrenyNum, count);
	}

	public void SetIcon(string atlas, string image)
	{
		if (Extension.IsNullOrDestroyed(_btnIcon))
		{
			return;
		}
        _btnIcon.setPic(atlas, image);
    }

    public void SetDesc(string desc)
    {
        if (Extension.IsNullOrDestroyed(_txtTips))
        {
            return;
        }
        _txtTips.text = desc;
    }

    private void OnLongPress()
    {
        _isInLongPress = true;
        _goTips.SetActive(true);
        Debug.Log("onLongPress");
    }

    private void OnLongPressEnd()
    {
        _isInLongPress = false;
        _goTips.SetActive(false);
    }

    private void OnClickButton()
    {
        _goTips.SetActive(false);
        _goArrow.SetActive(false);
        // The interactable check drops clicks made during a cooldown or a pause, while the tips
        // and arrow still hide.
        if (_Btn.interactable)
        {
            if (!Extension.IsNullOrDestroyed(OnclickFunc))
                OnclickFunc();
        }
    }
}
