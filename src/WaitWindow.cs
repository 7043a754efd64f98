/*
 * Lazily created singleton overlay that blocks cancelling while it is shown and can fire callbacks
 * after a timeout. Instance clones a prefab and places it under the global UI transform. Each show
 * variant first calls Clear, then stores its callback. OnShow records the start time and activates
 * the window, and CanCancel is set to false. Update compares the elapsed time with the wait. When
 * the wait is passed, it hides the window and then runs the callbacks; until then it can show the
 * remaining time.
 */
using System;
using QWLib;
using static QWLib.Utility;
using UnityEngine;
using UnityEngine.UI;

// 等待界面不用窗口系统，其地位在父窗口之上，且有如下不同：
// 1.不排队，直接显示
// 2.隐藏但不关闭，加快速度
public class WaitWindow : QWMonoBehaviour,IWaitWindow
{
    private Transform _window;

    private float _waitTIme;

    /// <summary>
    /// DateTime.Now ticks at show time; 0 means no timeout is running, and Update then does
    /// nothing.
    /// </summary>
    private long _showStartTime;

    private Text _showTime;

    private QWText _txtDexc;

    /// <summary>
    /// Set only when a positive wait was given; it enables the countdown text in Update.
    /// </summary>
    private bool _showTimeFlag = false;

    private GameObject _waitObj;

    private GameObject _prefab;

    private static WaitWindow s_instance;
    
    private Action _callBack;

    private OnWaitFunc _callBackWithParam;
    private object _prarm;

    public static IWaitWindow Instance
    {
		get {
			// A destroyed instance is also recreated here from the prefab.
			if(Extension.IsNullOrDestroyed(s_instance)){
				GameObject go = ResourceManager.Instance.getResourceClone("UIPanel/WaitWindow");
				if(Extension.IsNullOrDestroyed(go)){
				    // The clone failed, so the null or destroyed instance is returned and callers
				    // must handle it.
				    return s_instance;
				}
				s_instance = go.GetComponent<WaitWindow>();
				UITools.addChild(SingletonMonoBehaviorNoDestroy<MainController,IMainController>.Instance.GlobalUITrans, go, true);
				// Made the last sibling so it draws above the other children of the global UI
				// transform.
				go.transform.SetAsLastSibling();
			}
			return s_instance;
		}
    }

	public static bool IsCreatedInstance()
	{
		return !Extension.IsNullOrDestroyed (s_instance);
	}

	void Awake() {
        _window = _transform.FindChild("window");
        _txtDexc = UITools.findChild<QWText>(_window, "Describe", false);
        _showTime = UITools.findChild<Text>(_window, "Time", false);
        // Clear here leaves the fresh clone hidden until a show call.
        Clear();
		Register(Event_UI.NotifySizeChange , OnNotifySizeChange);
    }

    public void showWithParam(float waitTime, bool showTime, OnWaitFunc timefunc, object param = null)
    {
        Clear();

        _callBackWithParam = timefunc;
        _prarm = param;
        OnShow(waitTime,showTime);
        CancelManager.Instance.CanCancel = false;
    }

    void OnShow(float waitTime = 0, bool showTime = false)
    {
        // Example: a wait of 0 keeps the start time at 0, so Update never times out and the window
        // stays until hide is called.
        if (waitTime <= 0)
        {
            _showTimeFlag = false;
            _showStartTime = 0;
            _waitTIme = 0;
        }
        else
        {
            _waitTIme = waitTime;
            _showTimeFlag = showTime;
            _showStartTime = System.DateTime.Now.Ticks;
        }

        _window.gameObject.SetActive(true);
        _gameObject.SetActive(true);

		// Stretched to the full screen size; OnNotifySizeChange repeats this when the screen size
		// changes.
		transform.GetComponent<RectTransform> ().sizeDelta = new Vector2 (ScreenInfo.Instance.fullWidth, ScreenInfo.Instance.fullHeight);
    }

	void OnNotifySizeChange(int id,object param)
	{
		transform.GetComponent<RectTransform> ().sizeDelta = new Vector2 (ScreenInfo.Instance.fullWidth, ScreenInfo.Instance.fullHeight);
	}

    public void show(float waitTime = 0, bool showTime = false,Action timefunc = null) {

        Clear();

        _callBack = timefunc;
		OnShow(waitTime, showTime);
        CancelManager.Instance.CanCancel = false;
    }

    /// <summary>
    /// This variant never shows the countdown, because OnShow gets its default showTime of false.
    /// </summary>
    public void show(string desc, float waitTime = 0, Action timeFunc = null)
    {
        Clear();

        _callBack = timeFunc;
        OnShow(waitTime);
        CancelManager.Instance.CanCancel = false;

        // The description is set after Clear, which would otherwise empty it.
        _txtDexc.text = desc;
    }

    public void hide()
    {
        // Restores cancelling, which every show variant turns off.
        CancelManager.Instance.CanCancel = true;
        Clear();
    }

    void Clear()
    {
        _prarm = null;
        _showStartTime = 0;

        _callBackWithParam = null;
        _txtDexc.text = string.Empty;
        _window.gameObject.SetActive(false);
        _gameObject.SetActive(false);
        _callBack = null;

        _waitTIme = 0;
        _showTime.text = string.Empty;
    }

    void Update()
    {
        if (_showStartTime > 0)
        {
            float passTime = DateTimeTool.TimePassed(_showStartTime);
            if (passTime > _waitTIme)
            {
                // The callbacks and param are copied before hide clears them, so a callback can
                // call show again without its new state being wiped.
                Action callBack = _callBack;
                OnWaitFunc callBackWithParam = _callBackWithParam;
                object param = _prarm;
                hide();
                if (!Extension.IsNullOrDestroyed(callBack))
                {
                    callBack();
                }
                if (!Extension.IsNullOrDestroyed(callBackWithParam))
                {
                    callBackWithParam(param);
                }
            }
            else
            {
                if (_showTimeFlag)
                {
                    // Example: a wait of 5 with 2.3 passed displays 2, because the cast truncates;
                    // the value is never negative on this branch.
                    uint time = (uint)(_waitTIme - passTime);
                    _showTime.text = time.ToString();
                }
            }
        }
    }
}
