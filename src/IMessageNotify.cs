/*
 * Message dialog contract for one-button messages given as text or an int key. Button captions and
 * actions are set by button type, and the close callback, content fit and alignment can be
 * adjusted.
 */
using System;
using UnityEngine;

public interface IMessageNotify
{
    void hide();

    //展示单按钮的窗口
    void showMessageNotify(int keyContext, Action func = null);

    //显示单按钮的窗口
    void showMessageNotify(string message, Action func = null);
    /// <summary>
    /// Pairs a notifyBtnFunc callback with a param object instead of taking a plain Action.
    /// </summary>
    void showMessageNotifyWithParam(string message, notifyBtnFunc func, object param);

    /// <summary>
    /// The int overload takes content and title keys, with keyTitle defaulting to 0, the close
    /// button hidden and back-click allowed.
    /// </summary>
    void showNotify(int keyContext, int keyTitle = 0, bool showClose = false, bool canClickBack = true);
    void showNotify(string context, string title = "", bool showClose = false, bool canClickBack = true);

    //为btn的click事件关联响应
    void setButton(MessageNotify.ButtonType type, string btnText, Action func = null);
    /// <summary>
    /// Param variant of setButton: the notifyBtnFunc is paired with the given param object.
    /// </summary>
    void setButtonWithParam(MessageNotify.ButtonType type, string btnText, notifyBtnFunc func, object param);

    void setButton(MessageNotify.ButtonType type, int langkey, Action func = null);
    void SetCloseCallback(Action func);
    void SetContextFit(bool isFit);
    void SetContentAlignment(TextAnchor anchor);
}
