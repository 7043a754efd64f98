/*
 * Base behaviour for UI windows. On awake it finds the optional "mask", "window" and "btnClose"
 * children, hides them, sizes the root to the full screen, and registers an Escape handler and a
 * size-change listener. show and hide switch those children on and off and call the onShow and
 * onHide hooks. A window made through AddSubWindow is placed under a fresh "subWindow" node and
 * linked to its parent: showing it pauses and disables the parent's particle systems, and closing
 * it replays them before the manager closes it. Top-level windows close through their
 * WindowManager instead.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using QWLib;

public abstract class WindowBase : QWMonoBehaviour
{

    protected WindowManager _mgrRoot;   //归属的windows管理器

    protected string _key;  //窗口的唯一名字

    protected Transform _window;    //窗口主界面

    protected QWButton _btnClose;   //窗口的关闭按钮
    protected Image _bgMask;        //窗口的背景蒙板
    protected bool _showMask = false;   //记录当前窗口是否有蒙板
    protected bool _showClose = false;  //记录当前窗口是否有close按钮
    protected bool _canCancel = true;   //是否支持escape键关闭

    public  WindowManager windowMgr { set { _mgrRoot = value; } }   //归属的windows管理器
    public string key { get { return _key; } set { _key = value; this.OnSetKey(); }}    //窗口的唯一名字

    public bool canCancel { get { return _canCancel; } set { _canCancel = value; } }

    protected QWLib.CancelItem _cancelItem = null;

    protected GameObject _subWindow = null;
    protected bool _isSubwindow = false;
    protected WindowBase _parentWindow = null;
    protected object _data;
    public object data { get { return _data; } set { _data = value; } }

    protected ParticleSystem[] _particleList = null;


    protected override void onAwake()
    {
        base.onAwake();

        // The returned handle is kept so that onClose and onDestroy can unregister the same entry.
        _cancelItem = QWLib.CancelManager.Instance.Register(OnEscape, false);
        _bgMask = _transform.findChild<Image>("mask");      //1级菜单默认使用mask作为背景蒙板
        _window = _transform.Find("window");
        _btnClose = _transform.findChild<QWButton>("btnClose");			//1级菜单默认使用btnClose作为关闭按钮
        if (_btnClose == null)      //直接下级没有btnClose，那么搜寻它的下级窗口
            _btnClose = _window.findChild<QWButton>("btnClose");
        if (_btnClose != null) {
            _btnClose.onClickFunc = clickClose;
        }

        // Because hide runs here, subclasses get onHide once during awake, before any show, and
        // their overrides must cope with that.
        hide(); //默认隐藏窗口

        // The same full-screen size is applied again by OnNotifySizeChange whenever the UI
        // size-change event fires.
        _transform.GetComponent<RectTransform>().sizeDelta = new Vector2 (ScreenInfo.Instance.fullWidth, ScreenInfo.Instance.fullHeight);
        this.Register(Event_UI.NotifySizeChange, OnNotifySizeChange);
    }

    protected virtual void OnNotifySizeChange(int id, object param)
    {
        _transform.GetComponent<RectTransform>().sizeDelta = new Vector2(ScreenInfo.Instance.fullWidth, ScreenInfo.Instance.fullHeight);
    }

    /// <summary>
    /// The id comes from the transform's instance id, so it differs between live copies of the same
    /// window, while key can be shared.
    /// </summary>
    public int id { get { return _transform.GetInstanceID(); } }

    protected virtual void OnSetKey()
    {

    }


    public WindowBase AddSubWindow(string prefabPath, object param = null)
    {
        if (prefabPath.IsNullOrEmpty())
            return null;

        // Only one sub window is kept at a time. The previous container is destroyed at once,
        // together with the window inside it, before a new empty container is added as the last
        // sibling so it draws on top.
        if (!_subWindow.IsNullOrDestroyed())
            UnityEngine.Object.DestroyImmediate(_subWindow);
        _subWindow = UITools.addChild(_transform, "subWindow");
        _subWindow.transform.SetAsLastSibling();

        var prefabChild = ResourceManager.Instance.getResourceClone(prefabPath);
        if (prefabChild.IsNullOrDestroyed())
            return null;

        var windowBase = prefabChild.GetComponent<WindowBase>();
        // When the clone has no WindowBase, null is returned and the new empty container stays in
        // place.
        if (windowBase == null)
            return null;

        UITools.addChild(_subWindow.transform, windowBase.gameObject, true);

        //设置父窗口
        windowBase._parentWindow = this;
        // These flags make onClose go to the parent's SubWindowClose rather than to a
        // WindowManager.
        windowBase._isSubwindow = true;
        windowBase.data = param;
        return windowBase;
    }

    /// <summary>
    /// An empty name is rejected before any container is built. Setting key afterwards also runs
    /// OnSetKey on the new window.
    /// </summary>
    public WindowBase AddSubWindow(string name, string prefabPath, object param = null)
    {
        if (name.IsNullOrEmpty())
            return null;

        var windowBase = AddSubWindow(prefabPath, param);
        if (windowBase != null)
            windowBase.key = name;
        return windowBase;
    }

    protected virtual void clickClose()
    {
        onClose();
    }

    protected virtual void SubWindowClose(WindowBase subWindow)
    {
        // If SubWindowShow never filled the list, this returns here, and the CloseWindow call
        // further down is not reached.
        if (_particleList.IsNullOrDestroyed())
            return;

        //播放粒子
        for (var index = 0; index < _particleList.Length; index++)
        {
            _particleList[index].gameObject.SetActive(true);
            _particleList[index].Play();
        }

        if (_mgrRoot.IsNullOrDestroyed())
            return;

        _mgrRoot.CloseWindow(subWindow);
    }

    protected virtual void SubWindowShow(WindowBase subWindow)
    {
        // Collected only on the first sub window show and cached; it covers every ParticleSystem
        // under this window except the sub window's own, which keep playing while it is shown.
        if (_particleList.IsNullOrDestroyed())
            _particleList = Array.FindAll(_gameObject.GetComponentsInChildren<ParticleSystem>(), p => !p.transform.IsChildOf(subWindow.transform));
        if (_particleList.IsNullOrDestroyed())
            return;

        //暂停粒子
        for (var index = 0; index < _particleList.Length; index++)
        {
            _particleList[index].Pause();
            _particleList[index].gameObject.SetActive(false);
        }
    }
    public virtual void reShow()
    {
        // Reuses the close-button and mask choices from the last show call.
        show(_showClose, _showMask);
    }
    public void show(bool initClose = true, bool initMask = true)
    {
        _showClose = initClose;
        _showMask = initMask;
        if (_bgMask != null)    //有背景蒙板，那么设置背景蒙板
            _bgMask.gameObject.SetActive(initMask);
        if (_btnClose != null)  //有关闭按钮，那么设置关闭按钮
            _btnClose.gameObject.SetActive(initClose);
        if (_window != null)        //有窗口，那么显示界面上的窗口
            _window.gameObject.SetActive(true);

        // The parent is told only after the child's own onShow has run.
        onShow();
        if (!_parentWindow.IsNullOrDestroyed())
            _parentWindow.SubWindowShow(this);
    }
    public void hide()
    {

        if (_btnClose != null)  //有关闭按钮，那么隐藏关闭按钮
        {
            _btnClose.gameObject.SetActive(false);
        }
        if (_window != null)    //有窗口，那么隐藏界面上的窗口
            _window.gameObject.SetActive(false);
        if (_bgMask != null)    //有背景蒙板，那么隐藏界面上的背景蒙板
        {
            _bgMask.gameObject.SetActive(false);
        }
        
        onHide();
    }

    public void Close()
    {
        onClose();
    }

    protected override void onDestroy() 
	{
        base.onDestroy();
        // Checking for an existing instance first means that reaching Instance during teardown
        // does not create a new CancelManager.
        if (CancelManager.IsCreatedInstance())
        {
            QWLib.CancelManager.Instance.UnRegister(_cancelItem);
        }		
	}
	
	//触发关闭窗口的时候调用
	protected virtual void onClose()
	{
        // Unregistering is skipped while quitting. onDestroy unregisters later if the manager
        // still exists.
        if (!MainController.isQuit)
            QWLib.CancelManager.Instance.UnRegister(_cancelItem);
        if (this._isSubwindow)
        {
            if (!this._parentWindow.IsNullOrDestroyed())
                this._parentWindow.SubWindowClose(this);
        } else
        {
            if (!_mgrRoot.IsNullOrDestroyed())
            {
                _mgrRoot.CloseWindow(this);
            }
        }

        
    }

    protected virtual void onShow()
    {

    }
    protected virtual void onHide()
    {

    }

    protected virtual void OnEscape()
    {
        // With canCancel false, Escape does nothing, but the close button still closes the window.
        if (_canCancel)
        {
            clickClose();
        }
    }   
}
