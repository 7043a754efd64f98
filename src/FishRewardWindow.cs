/*
 * Shows localized message 10500033, with the fishing-reward ticket count from DataFishReward
 * filled in each time the window is shown.
 */
using UnityEngine;
using QWLib;
using QWData;

public class FishRewardWindow : WindowBase
{
    QWText _txtMessage;

    protected override void OnInitView()
    {
        base.OnInitView();
        _txtMessage = _window.FindChild<QWText>("MessageLabel");
    }

    protected override void onShow()
    {
        base.onShow();

        var ticket = (int)DataModule<QWData.DataFishReward>.Instance.FishRewardTicketNum;
        _txtMessage.text = string.Format(QWLib.LanguageManager.getValueEx(10500033), ticket);
    }
}
