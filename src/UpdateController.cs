/*
 * Picks the scene to go to after updating, then leads the player through the real-name window, the
 * notice, the enter button and the agreement window. If the update is still running, onStart
 * registers for readSucc and shows the panel's waiting state; if not, it moves on at once. The
 * real-name step hides the update panel and registers for realNameSucc. That event's handler
 * unregisters itself, then shows the notice and the enter button.
 */
using DG.Tweening;
using QWData;
using QWLib;
using UnityEngine;

public class UpdateController : QWLib.ControllerBase<UpdateController>
{
    private UpdatePanel _updatePanel;

    public UpdateController()
    {
    }

    public UpdatePanel updatePanel
    {
        get
        {
            return this._updatePanel;
        }
    }

    protected override void onAwake()
    {
        base.onAwake();
        ValbeRo.LoginAccount loginAccount = new ValbeRo.LoginAccount();
        // AUTOLOGIN is kept when a stored login account reads back. Otherwise loginType picks a
        // login scene: for example, 3 selects LOGIN_SDKANDGUEST, and a value not handled here
        // leaves AUTOLOGIN.
        this._nextScene = QWLib.SCENE.AUTOLOGIN;
        if (!loginAccount.read())
        {
            if (Singleton<ClientInfo>.Instance.loginType == 2)
            {
                this._nextScene = QWLib.SCENE.LOGIN_YUENAN;
            }
            else if (Singleton<ClientInfo>.Instance.loginType == 3)
            {
                this._nextScene = QWLib.SCENE.LOGIN_SDKANDGUEST;
            }
            else if (Singleton<ClientInfo>.Instance.loginType == 4)
            {
                this._nextScene = QWLib.SCENE.LOGIN_WECHAT;
            }
        }
        // The panel is looked up here because onStart and every later step call it.
        this._updatePanel = UITools.findChild<UpdatePanel>(base.transform, "MainPanel", false);
    }

    protected override void onStart()
    {
        base.onStart();
        // While the update is unfinished, a later readSucc starts the real-name step. An update
        // that has already finished skips the wait.
        if (QWLib.MonoManagerBase<QWLib.UpdateManager, QWLib.IUpdateManager>.Instance.status != QWLib.UpdateManager.STATUS.Finish)
        {
            base.Register(Event_Update.readSucc, new QWLib.OnEventFunc(this.onRecvFinish));
            this._updatePanel.init();
        }
        else
        {
            this.showRealNamePanel();
        }
    }

    private void onRecvFinish(int id, object param)
    {
        this.showRealNamePanel();
    }

    private void shoNotice()
    {
        WindowBase base2 = WindowManager.AddWindow<NoticeWindow>(CreateWinMode.CloseCurWin, false, false, null);
        if (!Extension.IsNullOrDestroyed(base2))
        {
            base2.canCancel = false;
        }
    }

    private void showRealNamePanel()
    {
        // Any saved value other than 1, including the default 0 when nothing was saved, counts as
        // not yet confirmed. The window also needs the REAL_NAME_NOTIFY switch to be on.
        bool flag = QWLib.Utility.SettingTool.ReadInt("RealName_Notify", 0) != 1;
        if (flag && QWData.DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.REAL_NAME_NOTIFY, false))
        {
            this._updatePanel.Show(false);
            base.Register(Event_Update.realNameSucc, new QWLib.OnEventFunc(this.onRecvRealName));
            WindowManager.AddWindow<RealNameNotifyPanel>(CreateWinMode.HideCurWin, true, true, null);
        }
        else
        {
            this.ShowNoticeAndEnterGame();
        }
    }

    private void onRecvRealName(int id, object param)
    {
        // Unregistering first keeps a repeated realNameSucc from running the notice-and-enter
        // steps again.
        base.UnRegister(Event_Update.realNameSucc, new QWLib.OnEventFunc(this.onRecvRealName));
        this.ShowNoticeAndEnterGame();
    }

    private void ShowNoticeAndEnterGame()
    {
        // The panel is shown again because showRealNamePanel may have hidden it. Unless the
        // agreement was accepted (saved value 1), the agreement window then opens on top while the
        // current window is kept.
        this._updatePanel.Show(true);
        this.shoNotice();
        this._updatePanel.showEnter();
        bool flag = QWLib.Utility.SettingTool.ReadInt("isAcceptAgreement", 0) == 1;
        if (!flag)
        {
            WindowManager.AddGlobalWindow<AgreementNotifyWindow>(CreateWinMode.KeepCurWin, true, true, null);
        }
    }
}
