/*
 * Persistent singleton entry point that applies device settings in Init. StartGame then finds the
 * GlobalUI child and runs a coroutine that waits a frame, rebuilds the GlobalManagers container
 * and registers the managers. InitFinish runs the after-init hooks and loads the logo scene. The
 * class also exposes the current scene controller, a lazily created global window manager, and
 * scene changes through the load-scene manager. Quitting prefers an SDK channel exit and otherwise
 * asks for confirmation. s_isQuit, set on application quit, stops manager setup during shutdown.
 */
using System.Collections;
using System.Collections.Generic;
using QWLib;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ValbeRo;

public class MainController : SingletonMonoBehaviorNoDestroy<MainController, IMainController>, IMainController
{
    /// <summary>
    /// Set once in OnApplicationQuit and never reset, so any later InitMgrList call returns early.
    /// </summary>
    private static bool s_isQuit = false;
    public static bool isQuit
    {
        get { return s_isQuit; }
    }

    public bool isUseSkin
    {
        get
        {
            return false;
        }
    }

    private IController _curContr;
    public IController curController
    {
        get
        {
            return _curContr;
        }
        set
        {
            _curContr = value;
        }
    }

    private Transform _globalUITrans;
    public Transform GlobalUITrans
    {
        get
        {
            return _globalUITrans;
        }
    }

    public IWindowManager windowMgr
    {
        get
        {
            // Null whenever no controller is set, so callers must check before use.
            return _curContr != null ? _curContr.windowMgr : null;
        }
    }

    private IWindowManager _globalWindowMgr;
    public IWindowManager globalWindowMgr
    {
        get
        {
            // Created on first access. If GlobalUI has not been found yet (StartGame not run), the
            // current empty field is returned and nothing is created, so a later call can still
            // build it.
            if (_globalWindowMgr.IsNullOrDestroyed())
            {
                if (_globalUITrans.IsNullOrDestroyed())
                {
                    return _globalWindowMgr;
                }
                GameObject go = new GameObject("GlobalWindowManger");
                UITools.addChild(_globalUITrans, go, true);
                // Placed first among GlobalUI's children, ahead of anything already there.
                go.transform.SetAsFirstSibling();
                _globalWindowMgr = go.AddComponent<WindowManager>();
            }
            return _globalWindowMgr;
        }
    }

    protected override void Init()
    {
        // Keeps the screen awake, caps the frame rate at 30 and turns client debug output off.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 30;
        Singleton<ClientInfo>.Instance.enableDebug = false;
    }

    public void StartGame()
    {
        // Must run before globalWindowMgr can create its manager, since that getter needs this
        // transform.
        _globalUITrans = _transform.Find("GlobalUI");
        base.StartCoroutine(InitAsync());
    }

    IEnumerator InitAsync()
    {
        // Waits one frame and then the end of the next frame before the init hooks. Order matters:
        // beforeInit, then the manager list, then ClientManager is added to it.
        yield return null;
        yield return new WaitForEndOfFrame();
        MainControllerInit.beforeInit();
        InitMgrList();
        Singleton<Manager>.Instance.MgrList.AddMonoManager<ClientManager>();
    }

    void InitMgrList()
    {
        if (s_isQuit)
        {
            return;
        }
        Transform managerTrans = _transform.FindChild("GlobalManagers");
        if (managerTrans != null)
        {
            // DestroyImmediate removes the old container now rather than at frame end, so the new
            // one created next is the only child with that name.
            DestroyImmediate((managerTrans as Transform).gameObject);
        }
        GameObject go = new GameObject("GlobalManagers");
        go.transform.SetParent(this.transform);
        Singleton<Manager>.Instance.MgrList.Init(go);
    }

    public void InitFinish()
    {
        StartLogin();
    }

    public void StartLogin()
    {
        MainControllerInit.afterInit();
        loadScene(SCENE.LOGO);
    }

    protected override void onDestroy()
    {
        base.onDestroy();
        // Manager functions are released after the base class cleanup.
        Singleton<Manager>.Instance.MgrFunc.Release();
    }

    public void loadScene(SCENE scene)
    {
        MonoManagerBase<LoadSceneManager, ISceneManager>.Instance.changeScene(scene);
    }

    public void goNextScene()
    {
        if (curController != null)
            loadScene(curController.nextScene);
    }

    public void quitGame(bool needConfirm = true)
    {
        // When the SDK exists and reports its own channel exit, that path is taken and needConfirm
        // is ignored.
        if (!Extension.IsNullOrDestroyed(MonoManagerBase<SdkManager, ISdkManager>.Instance.Sdk))
        {
            if (MonoManagerBase<SdkManager, ISdkManager>.Instance.Sdk.HasChannelExitGame())
            {
                MonoManagerBase<SdkManager, ISdkManager>.Instance.Sdk.ExitGame();
                return;
            }
        }
        if (!needConfirm)
        {
            OnQuit();
            return;
        }
        // Cancel gets no callback and OK calls OnQuit; all texts come from LanguageManager by id.
        MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(2023), null);
        MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(2022), OnQuit);
        MessageNotify.Instance.showNotify(LanguageManager.getValueEx(1043), string.Empty, false, true);
    }

    public void JumpErrorScene(LoadSceneFinish func)
    {
        if (func != null)
        {
            // A null func leaves whatever callback the scene manager already had, and the jump to
            // IDLE still happens.
            MonoManagerBase<LoadSceneManager, ISceneManager>.Instance.FinishCallBack = func;
        }
        QWDebug.Debug("loadScene test = {0}", SCENE.IDLE);
        MonoManagerBase<LoadSceneManager, ISceneManager>.Instance.changeScene(SCENE.IDLE);
    }

    private void OnQuit()
    {
        Application.Quit();
    }

    public void AutoUpdate(string url)
    {
        // Calls AutoUpdate with the url on the current Android activity through UnityPlayer, then
        // shows an in-progress notice.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("AutoUpdate", url);
            }
        }

        MessageNotify.Instance.showNotify("自动升级中...", string.Empty, false, false);
    }
    protected void OnApplicationQuit()
    {
        s_isQuit = true;
    }
}
