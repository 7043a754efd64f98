/*
 * Shows one shared modal notice dialog with a title, message text, up to three buttons and an
 * optional close button, cloned lazily from the UIPanel/MessageNotify prefab. Callers configure
 * buttons with setButton or setButtonWithParam first, then call showNotify. Each button remembers
 * the show index current when it was set, so showNotify reveals only buttons set since the
 * previous showing. Clicking a button, the close button or the back key hides the dialog and
 * clears all button state. While it is shown, a CancelManager registration routes the back key to
 * OnEscape.
 */
using System;
using System.Runtime.CompilerServices;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using QWLib;

public class MessageNotify : QWMonoBehaviour,IMessageNotify
{
    public enum ButtonType
    {
        OK,
        Cancel,
        Confirm,
        // Other names for the three buttons: two-button dialogs pair OK with Cancel, one-button dialogs use Confirm.
        left = OK,
        right = Cancel,
        center = Confirm,
        /// <summary>
        /// BuyItemForCoin shares the OK value, so the switches below treat it as the OK button.
        /// </summary>
        BuyItemForCoin = OK,
    }

    // inner class
    private class CButton
    {
        private Text    _btnText;
        private QWButton _btn;
        private bool _isInit;

        private object      _param;
        /// <summary>
        /// When set, _paramFunc wins over _func in onClick and is called with _param.
        /// </summary>
        private notifyBtnFunc _paramFunc;

        private Action  _func;

        /// <summary>
        /// The dialog's show counter at the last Set call; show compares it to decide whether this
        /// button belongs to the coming showing.
        /// </summary>
        private long    _showIndex;
        
        /// <summary>
        /// Looks up the button and its label under root, routes clicks to onClick and starts
        /// hidden; Clear uses both lookups, so init must run before any other member.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void init(Transform root, string btnPath, string textPath)
        {
            _btnText = UITools.findChild<Text>(root, textPath);

            _btn = UITools.findChild<QWButton>(root, btnPath);
            _btn.onClickFunc = onClick;
            Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            _isInit = false;
            
            _param = null;
            _paramFunc = null;

            _btn.gameObject.SetActive(false);
            _btnText.gameObject.SetActive(false);
            _btnText.text = string.Empty;
        }

        /// <summary>
        /// Null or empty text leaves the button cleared, so it stays hidden at the next show; the
        /// index is recorded either way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Set(long index, string text,notifyBtnFunc fun,object param)
        {
            Clear();
            _showIndex = index;
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            _isInit = true;
            _btnText.text = text;
            _paramFunc = fun;
            _param = param;
            _func = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Set(long index,string text, Action func)
        {
            Clear();
            _showIndex = index;
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            _isInit = true;
            _btnText.text = text;
            _func = func;
            _paramFunc = null;
            _param = null;
        }

        /// <summary>
        /// A button last set for an earlier showing holds a smaller index and is cleared here.
        /// Example: with _showIndex 5, setButton(OK) stores 5, showNotify shows OK and moves the
        /// counter to 6; a Cancel last set at 3 is cleared and hidden.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void show(long index)
        {
            if (index != _showIndex)
            {
                Clear();
            }
            _btn.gameObject.SetActive(_isInit);
            _btnText.gameObject.SetActive(_isInit);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onClick()
        {
            // The fields are copied first because hide clears every button, which would null them
            // before the callback runs.
            object param = _param;
            notifyBtnFunc paramFunc = _paramFunc;
            Action func = _func;

            MessageNotify.Instance.hide();
            // A button choice drops the close callback, so it cannot fire on a later close.
            MessageNotify.s_instance._closeCallBack = null;
            
            // With neither callback set, the click only closes the dialog.
            if (null != paramFunc)
            {
                paramFunc(param);
            }
            else if (null != func)
            {
                func();
            }
        }
    }

    private Text    _context;
    private Text    _title;

    private long   _showIndex;

    private QWButton _buttonClose;
    private Transform _window;

    /// <summary>
    /// Gates the back key in OnEscape; showNotify sets it and hide resets it to false.
    /// </summary>
    private bool    _canClickBack;
    private Action _closeCallBack;


    private CButton _btnOk = new CButton();
    private CButton _btnCancel = new CButton();
    private CButton _btnConfirm = new CButton();

    private CancelItem  _cancelItem;


    private static MessageNotify s_instance;

    private static bool s_useSkin;
    public static IMessageNotify Instance
    {
        // If the skin setting changed since the last instance was built, a live instance is
        // destroyed so a fresh one is cloned below; a failed load returns null.
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            if (s_useSkin != MainController.Instance.isUseSkin)
            {
                if (Extension.IsNullOrDestroyed(s_instance))
                {
                    s_useSkin = MainController.Instance.isUseSkin;
                }
                else
                {
                    UnityEngine.Object.Destroy(s_instance.gameObject);
                    s_instance = null;
                    s_useSkin = MainController.Instance.isUseSkin;
                }
            }
            if (Extension.IsNullOrDestroyed(s_instance))
            {
                var root = ResourceManager.Instance.getResourceClone("UIPanel/MessageNotify");
                if (!Extension.IsNullOrDestroyed(root))
                {
                    UITools.addChild(MainController.Instance.GlobalUITrans, root, true);
                    // As first sibling under the global UI root it draws beneath later siblings.
                    root.transform.SetAsFirstSibling();
                    s_instance = root.GetComponent<MessageNotify>();
                }
            }
            return s_instance;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        _window = _transform.FindChild("window");
        _context = UITools.findChild<Text>(_window, "TextInfo/context");
        _title = UITools.findChild<Text>(_window, "TextInfo/title");

        _buttonClose = UITools.findChild<QWButton>(_window, "Icon/btnClose");
        
        // Buttons are initialised before hide, because hide clears them.
        _btnOk.init(_window, "Icon/btnOK", "TextInfo/textOK");
        _btnCancel.init(_window, "Icon/btnCancel", "TextInfo/textCancel");
        _btnConfirm.init(_window, "Icon/btnConfirm", "TextInfo/texConfirm");

        hide();

        _buttonClose.onClickFunc = OnClickClose;

        Register(Event_UI.NotifySizeChange, OnNotifySizeChange);
    }

    /// <summary>
    /// Stores a callback plus argument on one button, tied to the current show index; call it
    /// before showNotify for the button to appear.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void setButtonWithParam(ButtonType type, string btnText, notifyBtnFunc func,object param)
    {
        switch (type)
        {
            case ButtonType.OK:
                _btnOk.Set(_showIndex,btnText, func,param);
                break;
            case ButtonType.Cancel:
                _btnCancel.Set(_showIndex,btnText, func,param);
                break;
            case ButtonType.Confirm:
                _btnConfirm.Set(_showIndex,btnText, func,param);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// A null func gives a button that only closes the dialog.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void setButton(ButtonType type, string btnText, Action func = null)
    {
        switch (type)
        {
            case ButtonType.OK:
                _btnOk.Set(_showIndex,btnText, func);
                break;
            case ButtonType.Cancel:
                _btnCancel.Set(_showIndex,btnText, func);
                break;
            case ButtonType.Confirm:
                _btnConfirm.Set(_showIndex, btnText, func);
                break;
            default:
                break;
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void setButton(ButtonType type, int langkey, System.Action func = null)
    {
        setButton(type, LanguageManager.getValueEx(langkey), func);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void showMessageNotify(string message, Action func = null)
    {
        // The Confirm label comes from language key 2013; other buttons appear only if set since
        // the previous showing.
        setButton(ButtonType.Confirm, LanguageManager.getValueEx(2013), func);
        showNotify(message);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void showMessageNotify(int keyContext, Action func = null)
    {
        showMessageNotify(LanguageManager.getValueEx(keyContext), func);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void showMessageNotifyWithParam(string message, notifyBtnFunc func, object param)
    {
        setButtonWithParam(ButtonType.Confirm, LanguageManager.getValueEx(2013), func,param);
        showNotify(message);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void showNotify(int keyContext, int keyTitle = 0 ,bool showClose = false,bool canClickBack = true)
    {
        string context;
        string title;
        context = LanguageManager.getValueEx(keyContext);
        // A zero title key means no title rather than a lookup.
        if (0 == keyTitle)
        {
            title = string.Empty;
        }
        else
        {
            title = LanguageManager.getValueEx(keyTitle);
        }
        showNotify(context,title,showClose,canClickBack);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void showNotify(string context, string title = "", bool showClose = false, bool canClickBack = true)
    {
        _canClickBack = canClickBack;

        _buttonClose.gameObject.SetActive(showClose);

        // Buttons set for this showing are revealed, then the index advances so their settings
        // count as stale for the next one.
        _btnOk.show(_showIndex);
        _btnCancel.show(_showIndex);
        _btnConfirm.show(_showIndex);
        _showIndex++;

        // Stretches the root to the full screen size; OnNotifySizeChange repeats this when the
        // size event fires.
        transform.GetComponent<RectTransform>().sizeDelta = new Vector2(Singleton<ScreenInfo>.Instance.fullWidth, Singleton<ScreenInfo>.Instance.fullHeight);
        _title.text = title;
        _context.text = context;

        WaitWindow.Instance.hide();

        _window.gameObject.SetActive(true);
        _transform.gameObject.SetActive(true);

        // The previous registration is dropped before a new one is added, so calling showNotify
        // twice keeps one back-key handler.
        CancelManager.Instance.UnRegister(_cancelItem);
        _cancelItem = CancelManager.Instance.Register(OnEscape);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnNotifySizeChange(int id, object param)
    {
        transform.GetComponent<RectTransform>().sizeDelta = new Vector2(Singleton<ScreenInfo>.Instance.fullWidth, Singleton<ScreenInfo>.Instance.fullHeight);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void hide()
    {
        // Text fit and alignment return to defaults here, so SetContextFit and SetContentAlignment
        // last only until the dialog closes.
        _canClickBack = false;

        _context.text = string.Empty;
        _context.resizeTextForBestFit = false;
        _context.alignment = TextAnchor.MiddleCenter;
        _title.text = string.Empty;
        _buttonClose.gameObject.SetActive(false);

        _btnOk.Clear();
        _btnCancel.Clear();
        _btnConfirm.Clear();

        _window.gameObject.SetActive(false);
        _transform.gameObject.SetActive(false);

        CancelManager.Instance.UnRegister(_cancelItem);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnEscape()
    {
        // The back key is ignored when the notice was shown with canClickBack false.
        if (!_canClickBack)
        {
            return;
        }
        OnClickClose();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnClickClose()
    {
        // Hiding first lets the callback show a new notice without this close hiding it; the
        // callback is cleared afterwards, so it fires at most once.
        hide();
        if (!Extension.IsNullOrDestroyed(_closeCallBack))
        {
            _closeCallBack();
        }
        _closeCallBack = null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetCloseCallback(Action func)
    {
        _closeCallBack = func;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetContextFit(bool isFit)
    {
        _context.resizeTextForBestFit = isFit;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetContentAlignment(TextAnchor anchor)
    {
        _context.alignment = anchor;
    }
}
