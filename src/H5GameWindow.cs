/*
 * Hosts a web game in an embedded web view, loaded from a URL passed in as window data. onStart
 * checks the URL, mutes sound without saving, pauses the server heartbeat and loads the page.
 * onDestroy resumes the heartbeat and unmutes only if sound was on before. Close, back-key and
 * escape requests follow one exit rule: before the first page finishes loading, the window closes
 * at once. After that, the page is asked to run its onGameExit script, and an onExit message from
 * the page closes the window.
 */
using DG.Tweening;
using QWData;
using QWLib;
using QWPacket;
using System;
using UnityEngine;

/// <summary>
/// 网页游戏窗口
/// </summary>
public class H5GameWindow : WindowBase
{
    /// <summary>
    /// The mute state captured before this window muted sound, so onDestroy undoes only the change
    /// made here.
    /// </summary>
    bool _isMute;
    /// <summary>
    /// Set once a page finishes loading. It switches exit handling from closing directly to asking
    /// the page.
    /// </summary>
    bool _bInit;
    int _tryCount;
    UniWebView _webView;
    protected override void OnInitView()
    {
        base.OnInitView();
        _cancelItem.autoRelease = false;
        _webView = UITools.findChild<UniWebView>(_window, "WebView");
        // Handlers are attached once here, before onStart loads and shows the view.
        _webView.OnPageStarted += OnPageStarted;
        _webView.OnPageFinished += OnPageFinished;
        _webView.OnPageErrorReceived += OnPageErrorReceived;
        _webView.OnMessageReceived += OnMessageReceived;
        _webView.OnShouldClose += OnShouldClose;
        _webView.OnKeyCodeReceived += OnKeyCodeReceived;
        _webView.OnOrientationChanged += (webView, orientation) =>
         {
             QWDebug.Debug("H5GameWindow: OnOrientationChanged orientation=" + orientation);
         };
    }

    protected override void onStart()
    {
        base.onStart();
        string message = LanguageManager.getValueEx(2071);
        // Missing or destroyed data closes the window and shows the localized message fetched
        // above.
        if (_data.IsNullOrDestroyed())
        {
            QWDebug.Debug("H5GameWindow data is null");
            Close();
            MessageNotify.Instance.showMessageNotify(message);
            return;
        }
        string str = _data.ToString();
        // Only strings starting with http are loaded. For example, an https link also passes
        // because it shares that prefix.
        if (str.StartsWith("http"))
        {
            _webView.SetContentInsetAdjustmentBehavior(UniWebViewContentInsetAdjustmentBehavior.Never);

            // The current mute state is read before muting, so the restore in onDestroy can be
            // skipped when sound was already off.
            _isMute = MonoManagerBase<SoundManager, ISoundManager>.Instance.isMute;
            if (!_isMute)
            {
                MonoManagerBase<SoundManager, ISoundManager>.Instance.SetMuteNotSave(true);
            }

            // The heartbeat stays paused while the game runs and is resumed in onDestroy.
            ReqHeartBeatPause.sendRequest();

            _webView.Load(str);
            // The wait overlay is hidden when the show transition completes.
            _webView.Show(true, UniWebViewTransitionEdge.None, 0.8f, delegate ()
            {
                WaitWindow.Instance.hide();
            });

            // The close notification is registered only after a successful load, and it routes to
            // onClose.
            Register(Event_UI.NotifyCloseH5Game, OnNotifyCloseH5Game);
        }
        else
        {
            QWDebug.Debug("H5GameWindow url is not url");
            Close();
            MessageNotify.Instance.showMessageNotify(message);
        }
    }

    protected override void OnNotifySizeChange(int id, object param)
    {
        base.OnNotifySizeChange(id, param);
        // Keeps the web view frame matched to the window after a size change.
        _webView.UpdateFrame();
    }

    private void OnNotifyCloseH5Game(int id, object param)
    {
        onClose();
    }

    private void OnPageStarted(UniWebView webView, string url)
    {
        QWDebug.Debug("H5GameWindow: OnPageStarted url=" + url);
    }

    private void OnPageFinished(UniWebView webView, int statusCode, string url)
    {
        QWDebug.Debug("H5GameWindow: OnPageFinished url=" + url);
        _bInit = true;
    }

    private void OnPageErrorReceived(UniWebView webView, int errorCode, string errorMessage)
    {
        QWDebug.Debug("H5GameWindow: OnPageErrorReceived msg=" + errorMessage + " code=" + errorCode);
        // With _tryCount at zero, an error hides the wait overlay and closes the window.
        if (_tryCount < 1)
        {
            WaitWindow.Instance.hide();
            onClose();
        }
        else
        {
            _tryCount++;
            _webView.Reload();
        }
    }

    private void OnMessageReceived(UniWebView webView, UniWebViewMessage message)
    {
        QWDebug.Debug("H5GameWindow: OnMessageReceived = " + message.RawMessage);
        // Only the onExit message path closes the window. Any other message is only logged.
        if (message.Path.Equals("onExit"))
        {
            onClose();
        }
    }

    protected override void onDestroy()
    {
        base.onDestroy();
        WaitWindow.Instance.hide();
        // Pairs with the heartbeat pause sent in onStart.
        ReqHeartBeatResume.sendRequest();
        _webView = null;

        if (!_isMute)
        {
            MonoManagerBase<SoundManager, ISoundManager>.Instance.SetMuteNotSave(false);
        }
    }

    /// <summary>
    /// Hides the web view without a fade on pause and shows it again on resume. It does nothing
    /// once onDestroy has cleared the view.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (_webView != null)
        {
            if (pause)
            {
                _webView.Hide(false);
            }
            else
            {
                _webView.Show(false);
            }
        }
    }


    protected override void OnEscape()
    {
        QWDebug.Debug("H5GameWindow: OnEscape");
        // Before the page has loaded there is no script to ask, so the base escape handling runs
        // instead.
        if (_bInit)
        {
            QWDebug.Debug("H5GameWindow: true");
            _webView.EvaluateJavaScript("onGameExit()");
        }
        else
        {
            QWDebug.Debug("H5GameWindow: false");
            base.OnEscape();
        }
    }

    bool OnShouldClose(UniWebView view)
    {
        QWDebug.Debug("H5GameWindow: OnShouldClose");
        // Returning true lets the view close after onClose. Returning false keeps it open so the
        // page's onGameExit script can handle leaving.
        if (!_bInit)
        {
            onClose();
            return true;
        }
        else
        {
            QWDebug.Debug("H5GameWindow: OnShouldClose true");
            _webView.EvaluateJavaScript("onGameExit()");
            return false;
        }
    }

    private void OnKeyCodeReceived(UniWebView view, int keyCode)
    {
        QWDebug.Debug("H5GameWindow: OnKeyCodeReceived keyCode=" + keyCode);
        // Only key code 4 is handled, using the same loaded or not-loaded rule as OnShouldClose.
        if (keyCode == 4)
        {
            if (!_bInit)
            {
                onClose();
            }
            else
            {
                QWDebug.Debug("H5GameWindow: OnKeyCodeReceived true");
                _webView.EvaluateJavaScript("onGameExit()");
            }
        }
    }
}
