/*
 * Opens a help window whose scrolling text is filled once from a localized string when the view
 * initializes.
 */
using QWData;
using QWLib;
using UnityEngine;

public class BugHelpWindow : WindowBase
{
    private QWText _text;

    protected override void OnInitView()
    {
        base.OnInitView();
        _text = _window.FindChild<QWText>("TextView/Viewport/Content/QWText1");
        _text.text = LanguageManager.getValueEx(10230020);
    }
}
