/*
 * Drives the logo scene. Awake records the start time and sets the next scene to UPDATE. Start
 * plays the background music, connects the update manager, then shows the network warning and
 * schedules the move to the next scene.
 */
using QWLib;
using static QWLib.Utility;
using UnityEngine;

public class LogoController : ControllerBase<LogoController>
{
    LogoPanel _logoPanel;

    long _startTime;

    /// <summary>
    /// 优先显示logo时间， 暂用作Logo闪现时间
    /// </summary>  
    private float _showLogoTime = 0;

    /// <summary> 显示联网提示时间 </summary>  
    protected float _showWarnTime = 0;


    protected override void onAwake()
    {
        base.onAwake();

        _startTime = System.DateTime.Now.Ticks;

        _nextScene = SCENE.UPDATE;
        _logoPanel = UITools.findChild<LogoPanel>(transform, "LogoPanel");
    }

    protected override void onStart()
    {
        base.onStart();

        // playMusic
        SoundManager.Instance.playBg("bgm/BGM1");
        UpdateManager.Instance.connect();

        init();
    }

    /// <summary> 处理联网提示弹出问题  </summary>  
    void init()
    {
        // With _showLogoTime at 0, any elapsed time of zero or more takes the first branch, so the
        // warning shows at once; a larger value delays it by the remainder.
        var passTime = DateTimeTool.TimePassed(_startTime);
        if (passTime >= _showLogoTime)
        {
            showWarn();
        }
        else
        {
            Invoke("showWarn", _showLogoTime - passTime);
        }
    }


    /// <summary>
    /// Invoke finds showWarn and goNext by their string names, so these names must stay unchanged.
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    protected virtual void showWarn()
    {
        Invoke("goNext", _showWarnTime);
        _logoPanel.showWarning();
    }

    [Beebyte.Obfuscator.SkipRename]
    protected void goNext()
    {
        MainController.Instance.goNextScene();
    }
}
