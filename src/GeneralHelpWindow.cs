/*
 * Fills one text view with a localized string looked up by the id passed in as window data.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QWData;
using QWLib;
using QWPacket;

/// <summary>
/// 通用帮助页面
/// </summary>
public class GeneralHelpWindow : WindowBase
{
    QWText _text;
    protected override void OnInitView()
    {
        base.OnInitView();
        _text = _window.FindChild<QWText>("TextView/Viewport/Content/QWText1");
    }

    protected override void onStart()
    {
        base.onStart();
        // The data must unbox to an int. With null data the text keeps its authored content.
        if (data != null)
            _text.text = LanguageManager.getValueEx((int)data);
    }
}
