//游戏创建的窗口 MainController->WindowManager->window
using UnityEngine;
using System.Collections.Generic;
using QWLib;
/// <summary>
/// Keeps an ordered list of open windows under a "windowList" child and treats the list's last
/// entry as the top window. Whenever a window is opened, a CreateWinMode is applied to the previous
/// top. The static Add* and Get* helpers route calls to one of two instances held by the
/// MainController singleton, windowMgr or globalWindowMgr. Both instances share one static
/// prefab-path registry.
/// </summary>
public class WindowManager : QWMonoBehaviour , IWindowManager
{
    Transform _windowListTrans;
    WindowBase _curWindow;
    /// <summary>
    /// Open windows in opening order, where the last entry is the top window. Entries are looked up
    /// by key but removed by id. Sub-windows created through the current window are not stored
    /// here.
    /// </summary>
    List<WindowBase> _winCache = new List<WindowBase>();
    Transform _effectList;
    public Transform effectList
    {
        get
        {
            // Created on first use, and again if the object was destroyed. Moving it to last
            // sibling places it after windowList, so in UI draw order effects sit above the
            // windows.
            if (_effectList.IsNullOrDestroyed())
            {
                var effectListGo = UITools.addChild(_transform, "effectList");
                _effectList = effectListGo.transform;

                _effectList.SetAsLastSibling();
            }

            return _effectList;
        }
    }
    // 当前打开的窗口
    public WindowBase CurWindow
    {
        get
        {
            return _curWindow;
        } 
    }
    /// <summary>
    /// Invoked by CloseWindow with the closed window's key and the new top window's key, or
    /// string.Empty when no window remains. CloseAllWindow does not invoke it.
    /// </summary>
    OnCloseWindow _onCloseFunc;
    public OnCloseWindow onCloseFunc
    {
        get
        {
            return _onCloseFunc;
        }
        set
        {
            _onCloseFunc = value;
        }
    }

    /// <summary>
    /// Static, so registrations made once serve both the normal and the global manager. Keys are
    /// either full type names from TToString or names passed to RegistWindow(string, string), and
    /// the two forms only meet when the name equals the type's full name.
    /// </summary>
    static Dictionary<string, string> s_windowList = new Dictionary<string, string>();
    protected override void onAwake()
    {
        base.onAwake();

        // Reuses an existing "windowList" child if there is one, otherwise creates it. Every
        // window created here is parented under it.
        _windowListTrans = _transform.FindChild("windowList");
        if (_windowListTrans == null)
        {
            var windowsGo = UITools.addChild(_transform, "windowList"); //集合窗口
            _windowListTrans = windowsGo.transform;
        }
    }

    public WindowBase CreateWindow<T>(CreateWinMode mode = CreateWinMode.CloseCurWin, object param = null) where T : WindowBase
    {
        // The key is the type's full name and the path comes from the registry. T must therefore
        // have been registered with RegistWindow<T>, or under the same name, or the path is null.
        string windowName = TToString<T>();

        string prefabPath = GetWindowPath(windowName);
        return CreateWindow<T>(windowName, prefabPath, mode, param);
    }

   

    /// <summary>
    /// 调用创建界面前需要先调用window.cs类中的registWindow方法 把这个窗体的数据填写到 windowList中 
    /// 方法已检查空
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public WindowBase CreateWindow<T>(string name, string prefabPath = null, CreateWinMode mode = CreateWinMode.CloseCurWin, object param = null)
        where T : WindowBase
    {
        // An existing window with this key is reused rather than cloned again: it gets the new
        // param, is brought to the front and is moved to the end of the cache. Example: with cache
        // [A, B], reopening A with CloseCurWin removes A to leave [B], so B becomes the previous
        // top and is closed, and then A is appended.
        if (string.IsNullOrEmpty(name)) return null;
    
        WindowBase window = GetWindow(name);

        if (window != null)
        { 
            window.data = param;
            window.transform.SetAsLastSibling();

            int len = _winCache.Count;
            for (int i = 0; i < len; i++)
            {
                if (_winCache[i].id == window.id)
                {
                    _winCache.RemoveAt(i);
                    break;
                }
            }
            //有可能是全局窗口
            AddWinToCache(window, mode);
            // Unlike the new-window path, this returns the T component, which is null when the
            // cached window's object has no T.
            return window.gameObject.GetComponent<T>();
        }

        // An explicit prefab path wins; otherwise the registry is searched by name.
        string prefabPathTemp = prefabPath;
        if (string.IsNullOrEmpty(prefabPathTemp))
        {
            prefabPathTemp = GetWindowPath(name);
        }

        var clone = ResourceManager.Instance.getResourceClone(prefabPathTemp);
        // A failed load, or a prefab without a WindowBase component, ends in null, and nothing is
        // added to the cache.
        if (clone == null)
        {
            return null;
        }
        window =  clone.GetComponent<WindowBase>();

        if (window == null)
            return null;

        if (window.IsNullOrDestroyed())
            return null;

        window.data = param;
        window.windowMgr = this;
        window.key = name;
        // SetParent keeps the world position by default. Local position and scale are therefore
        // reset afterwards, placing the window at the container's origin with unit scale.
        window.transform.SetParent(_windowListTrans);
        window.transform.localPosition = Vector3.zero;
        window.transform.localScale = Vector3.one;
        window.transform.SetAsLastSibling();

        //将创建好的窗口返回回来.子窗口由子窗口type来判断
        AddWinToCache(window, mode);
        return window;
    }

    public WindowBase CreateSubWindow<T>(object param = null) where T : WindowBase
    {
        // Sub-windows hang off the current window, so one must exist. The registry path for T goes
        // to the current window's AddSubWindow, and the result is not added to _winCache.
        if (_curWindow.IsNullOrDestroyed())
            return null;

        var windowName = TToString<T>();
        var prefabPath = GetWindowPath(windowName);

        return _curWindow.AddSubWindow(GetWindowPath<T>(), param);
    }

    public WindowBase CreateSubWindow<T>(string name, string prefabPath = "", object param = null) where T : WindowBase
    {
        if (string.IsNullOrEmpty(name)) return null;

        if (_curWindow.IsNullOrDestroyed())
            return null;

        var prefabPathTemp = prefabPath;
        // Same fallback as CreateWindow: an empty path is looked up in the registry by name.
        if (string.IsNullOrEmpty(prefabPathTemp))
        {
            prefabPathTemp = GetWindowPath(name);
        }

        return _curWindow.AddSubWindow(name, prefabPathTemp, param);
    }

    WindowBase GetWindow(string key)
    {
        // Linear scan that keeps going after a match, so with duplicate keys the entry nearest the
        // end of the cache is returned. Null when nothing matches.
        WindowBase wind = null;
        foreach (var item in _winCache)
        {
            if (item.key == key)
            {
                wind = item;
            }
        }
        return wind;
    }
    /// <summary>
    /// 用关闭掉那个窗口 可以用来关闭子窗口
    /// </summary>
    /// <param name="window"></param>
    public void CloseWindow(WindowBase window)
    {
        // Removes the first cache entry with the same id, destroys the window's object, then makes
        // the new last entry current and calls its reShow. Example: with cache [A, B, C], closing
        // C leaves [A, B], calls onCloseFunc(C.key, B.key) and reShows B. Closing A from [A, B]
        // leaves [B] and also reShows B. A window that is not in the cache is still destroyed.
        if (window == null)
        {
            return;
        }

        int len = _winCache.Count;
        for (int i = 0; i < len; i++)
        {
            if (_winCache[i].id == window.id)
            {
                _winCache.RemoveAt(i);
                break;
            }
        }

        _curWindow = null;
        // Unity's Destroy takes effect at the end of the frame, so window.key is still readable in
        // the callback below.
        Destroy(window.gameObject);

        WindowBase lastWin = GetLastWindow();

        // 自定义关闭窗口类型到外部的数据
        if (onCloseFunc != null)
        {
            if (lastWin != null)
            {
                onCloseFunc(window.key, lastWin.key);
            }
            else
            {
                onCloseFunc(window.key, string.Empty);
            }
        }

        // With an empty cache, _curWindow stays null.
        if (lastWin != null)
        {
            _curWindow = lastWin;
            lastWin.reShow();
        }
    }

    public void CloseAllWindow()
    {
        foreach (var item in _winCache)
        {
            // Objects are destroyed at once rather than at frame end, and neither the close
            // callback nor any window's Close runs for them.
            DestroyImmediate(item.gameObject);
        }
        _curWindow = null;
        _winCache.Clear();
    }

    void AddWinToCache(WindowBase window, CreateWinMode mode)
    {
        if (window == null)
            return;

        // If the window is already the top entry nothing changes, which keeps it from being
        // appended twice.
        WindowBase curWin = GetLastWindow();
        if (curWin == window)
        {
            return;
        }

        switch (mode)
        {
            // Does not destroy the incoming window, because it is not in the cache yet: both
            // CreateWindow paths either create it fresh or remove it before this call.
            case CreateWinMode.CloseAllWin:
                CloseAllWindow();
                break;
            case CreateWinMode.CloseCurWin:
                if (curWin != null)
                {
                    curWin.Close();
                }
                break;
            // A hidden window keeps its cache entry. When the window above it closes, CloseWindow
            // finds it as the last entry and calls reShow on it.
            case CreateWinMode.HideCurWin:
                if (curWin != null)
                {
                    curWin.hide();
                }
                break;
            case CreateWinMode.KeepCurWin:
                break;
            default:
                break;
        }

        _curWindow = window;

        _winCache.Add(window);
    }

    WindowBase GetLastWindow()
    {
        // Null for an empty cache; otherwise the entry added most recently.
        int len = _winCache.Count;
        if (len == 0)
        {
            return null;
        }
        return _winCache[len - 1];
    }

    //注册窗口数据
    public static void RegistWindow<T>(string path) where T : WindowBase
    {
        // An empty path is ignored, and registering the same key again replaces the earlier path.
        if (string.IsNullOrEmpty(path))
        {
            return;
        }
        string key = TToString<T>();
        s_windowList[key] = path;
    }

    public static void RegistWindow(string name, string path)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        if (string.IsNullOrEmpty(path))
        {
            return;
        }
        s_windowList[name] = path;
    }

    static string GetWindowPath<T>() where T : WindowBase
    {
        string key = TToString<T>();
        return GetWindowPath(key);
    }
    static string GetWindowPath(object name)
    {
        // The argument is cast to string, so callers must pass a string, and a null name makes the
        // dictionary lookup throw ArgumentNullException. An unregistered name returns null.
        if (s_windowList.ContainsKey((string)name))
        {
            return s_windowList[(string)name];
        }

        return null;
    }

    /// <summary>
    /// 当在TTW下,新开启一个结算窗口时(mode - CloseAllWin), 如果因为BUG出现结算窗口已经打开了
    /// 此时会出现新开的结算窗口 和 已经打开的结算窗口重复出现的情况
    /// 做这个修改, 如果已经打开了, 不会再出现.
    /// </summary>
    /// <param name="mode"></param>
    /// <returns></returns>
    public static WindowBase AddWindow<WT>(CreateWinMode mode = CreateWinMode.CloseCurWin, bool initClose = true, bool initMask = true, object param = null) where WT : WindowBase
    {

        // Returns null when the MainController singleton or its windowMgr is missing or destroyed.
        // Otherwise it creates the window through the instance method and calls show, with the
        // close and mask flags, on any window returned.
        if (SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.IsNullOrDestroyed() ||
            SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.windowMgr.IsNullOrDestroyed())
        {
            return null;
        }

        WindowBase wind = SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.windowMgr.CreateWindow<WT>(mode, param);
        if (wind != null)
        {
            wind.show(initClose, initMask);
        }
        return wind;
    }

    public static WindowBase AddWindow<WT>(string name, string prefabPath = null, CreateWinMode mode = CreateWinMode.CloseCurWin, bool initClose = true, bool initMask = true, object param = null) where WT : WindowBase
    {
        if (string.IsNullOrEmpty(name)) return null;
        if (SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.IsNullOrDestroyed() ||
           SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.windowMgr.IsNullOrDestroyed())
        {
            return null;
        }

        WindowBase wind = SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.windowMgr.CreateWindow<WT>(name, prefabPath, mode, param);
        if (wind != null)
        {
            wind.show(initClose, initMask);
        }
        return wind;
    }

    public static WindowBase AddSubWindow<WT>(bool initClose = true, bool initMask = true, object param = null) where WT : WindowBase
    {
        // While the global manager's top window exists and is active in the hierarchy, the
        // sub-window is attached to it instead of to the normal manager's current window.
        if(!GetGlobalCurWindow().IsNullOrDestroyed() && GetGlobalCurWindow().gameObject.activeInHierarchy)
        {
            return AddGlobalSubWindow<WT>(initClose, initMask, param);
        }
        if (SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.IsNullOrDestroyed() ||
            SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.windowMgr.IsNullOrDestroyed())
        {
            return null;
        }

        WindowBase wind = SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.windowMgr.CreateSubWindow<WT>(param);
        if (wind != null)
        {
            wind.show(initClose, initMask);
        }
        return wind;
    }

    public static WindowBase AddSubWindow<WT>(string name, string prefabPath = null, bool initClose = true, bool initMask = true, object param = null) where WT : WindowBase
    {
        // The global check runs before the name check, but AddGlobalSubWindow also rejects an
        // empty name, so both paths return null for it.
        if (!GetGlobalCurWindow().IsNullOrDestroyed() && GetGlobalCurWindow().gameObject.activeInHierarchy)
        {
            return AddGlobalSubWindow<WT>(name, prefabPath, initClose, initMask, param);
        }
        if (string.IsNullOrEmpty(name)) return null;
        if (SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.IsNullOrDestroyed() ||
            SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.windowMgr.IsNullOrDestroyed())
        {
            return null;
        }

        WindowBase wind = SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.windowMgr.CreateSubWindow<WT>(name, prefabPath, param);
        if (wind != null)
        {
            wind.show(initClose, initMask);
        }
        return wind;
    }


    public static WindowBase AddGlobalWindow<WT>(CreateWinMode mode = CreateWinMode.CloseCurWin, bool initClose = true, bool initMask = true, object param = null) where WT : WindowBase
    {

        // Same as AddWindow but through globalWindowMgr, a separate instance with its own cache
        // and current window.
        if (SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.IsNullOrDestroyed() ||
         SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.globalWindowMgr.IsNullOrDestroyed())
        {
            return null;
        }

        WindowBase wind = SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.globalWindowMgr.CreateWindow<WT>(mode, param);
        if (wind != null)
        {
            wind.show(initClose, initMask);
        }
        return wind;
    }

    public static WindowBase AddGlobalWindow<WT>(string name, string path = null, CreateWinMode mode = CreateWinMode.CloseCurWin, bool initClose = true, bool initMask = true, object param = null) where WT : WindowBase
    {
        if (string.IsNullOrEmpty(name)) return null;
        if (SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.IsNullOrDestroyed() ||
           SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.globalWindowMgr.IsNullOrDestroyed())
        {
            return null;
        }

        WindowBase wind = SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.globalWindowMgr.CreateWindow<WT>(name, path, mode, param);
        if (wind != null)
        {
            wind.show(initClose, initMask);
        }
        return wind;
    }

    public static WindowBase AddGlobalSubWindow<WT>(string name, string prefabPath = null, bool initClose = true, bool initMask = true, object param = null) where WT : WindowBase
    {
        if (string.IsNullOrEmpty(name)) return null;
        if (SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.IsNullOrDestroyed() ||
            SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.globalWindowMgr.IsNullOrDestroyed())
        {
            return null;
        }

        WindowBase wind = SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.globalWindowMgr.CreateSubWindow<WT>(name, prefabPath, param);
        if (wind != null)
        {
            wind.show(initClose, initMask);
        }
        return wind;
    }

    public static WindowBase AddGlobalSubWindow<WT>(bool initClose = true, bool initMask = true, object param = null) where WT : WindowBase
    {
        if (SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.IsNullOrDestroyed() ||
           SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.globalWindowMgr.IsNullOrDestroyed())
        {
            return null;
        }

        // Attaches the sub-window, using the type-registered path, to globalWindowMgr's current
        // window.
        WindowBase wind = SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.globalWindowMgr.CreateSubWindow<WT>(param);
        if (wind != null)
        {
            wind.show(initClose, initMask);
        }
        return wind;
    }

    public static void ClearCacheWindows()
    {
        // Only the normal manager's windows are destroyed; globalWindowMgr's windows stay open.
        if (!SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.IsNullOrDestroyed() &&
            !SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.windowMgr.IsNullOrDestroyed())
        {
            SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.windowMgr.CloseAllWindow();
        }
    }

    public static WindowBase GetCurWindow()
    {
        // Returns null when the controller or its manager is missing, and also when no window is
        // current.
        if (SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.IsNullOrDestroyed() ||
           SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.windowMgr.IsNullOrDestroyed())
        {
            return null;
        }
        return SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.windowMgr.CurWindow;
    }

    public static WindowBase GetGlobalCurWindow()
    {
        if (SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.IsNullOrDestroyed() ||
           SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.globalWindowMgr.IsNullOrDestroyed())
        {
            return null;
        }
        return SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.globalWindowMgr.CurWindow;
    }

    static string TToString<T>() where T : class
    {
        // Type.ToString returns the namespace-qualified name, for example "MyNs.ShopWindow", and
        // uses "+" for nested types. String names given to the name-based overloads must use this
        // exact form to reach the same registry entry.
        System.Type t = typeof(T);
        string typeName = t.ToString();
        return typeName;
    }
}
