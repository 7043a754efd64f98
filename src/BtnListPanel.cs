/*
 * Wires a panel's child buttons to actions when its view initializes: one flips an Animator's
 * "show" flag, one leaves the game scene through the GameController, and three open the settings,
 * help or pirate ship help window through WindowManager, each closing the current window.
 * OnInitView must run before any click, since it finds the Animator and buttons under _transform
 * and assigns their onClickFunc handlers.
 */
using QWLib;
using QWData;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

// 按钮列表
public class BtnListPanel : QWMonoBehaviour
{
    private QWButton _btnShow;
    private QWButton _btnExit;
    private QWButton _btnSettings;
    private QWButton _btnHelp;
    private QWButton _btnPirateShipHelp;

    private UnityEngine.Animator _animator;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public BtnListPanel()
    : base()
    { }

    // 初始化
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnInitView()
    {
        base.OnInitView();
        // The Animator is looked up on the panel's own transform, and onBtnShowClick does nothing
        // if none is found.
        _animator = _transform.GetComponent<UnityEngine.Animator>();

        // Child paths are relative to the panel, and the first three buttons are optional: one
        // that is not found simply gets no handler.
        _btnShow = _transform.FindChild<QWButton>("Button");
        if (!_btnShow.IsNullOrDestroyed())
        {
            _btnShow.onClickFunc = onBtnShowClick;
        }
        _btnExit = _transform.FindChild<QWButton>("Container/BtnExit");
        if (!_btnExit.IsNullOrDestroyed())
        {
            _btnExit.onClickFunc = onExit;
        }
        _btnPirateShipHelp = _transform.FindChild<QWButton>("Container/Game");
        if (!_btnPirateShipHelp.IsNullOrDestroyed())
        {
            _btnPirateShipHelp.onClickFunc = OnBtnPirateShipHelp;
        }
        _btnSettings = _transform.FindChild<QWButton>("Container/Settings");
        _btnSettings.onClickFunc = onBtnSettingsClick;
        _btnHelp = _transform.FindChild<QWButton>("Container/Help");
        _btnHelp.onClickFunc = onBtnHelpClick;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void onBtnShowClick()
    {
        if (!_animator.IsNullOrDestroyed())
        {
            // Each click inverts the bool, so repeated clicks alternate the "show" parameter:
            // false, true, false. The Animator's transitions decide what that displays.
            _animator.SetBool("show", !_animator.GetBool("show"));
        }
    }

    // 退桌
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onExit()
    {
        // With no GameController instance, the click does nothing.
        if (ControllerBase<GameController>.Instance != null)
        {
            ControllerBase<GameController>.Instance.exitGameScene(true);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void onBtnSettingsClick()
    {
        WindowManager.AddWindow<SettingWindow>(CreateWinMode.CloseCurWin);
    }

    // 帮助
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void onBtnHelpClick()
    {
        WindowManager.AddWindow<HelpWindow>(CreateWinMode.CloseCurWin);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnBtnPirateShipHelp()
    {
        WindowManager.AddWindow<PirateShipHelpWindow>(CreateWinMode.CloseCurWin);
    }
}
