/*
 * Fills the check-in help text with the entry price and its currency name, the sign-in time, and a
 * per-VIP maximum-times value for each VIP label that was found.
 */
using UnityEngine;
using System.Collections.Generic;
using QWData;
using QWLib;

public class CheckInHelpWindow : WindowBase
{
    private QWText _step1;
    private QWText _step2;
    private List<QWText> _vip = new List<QWText>();

    protected override void OnInitView()
    {
        base.OnInitView();
        _step1 = _window.FindChild<QWText>("TextView/Viewport/Content/QWText1");
        _step2 = _window.FindChild<QWText>("TextView/Viewport/Content/QWText2");
        // Looks for up to nine Vip labels and skips any that are missing, so _vip can hold fewer
        // than nine.
        for(var i= 0;i<9;i++)
        {
            QWText vipItem = _window.FindChild<QWText>("TextView/Viewport/Content/Image" + i + "/Vip");
            if(!vipItem.IsNullOrDestroyed())
            {
                _vip.Add(vipItem);
            }
        }
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
    }

    protected override void onStart()
    {
        base.onStart();
        string curType = CheckInGameManager.Instance.GetCurType();
        _step1.text = string.Format(LanguageManager.getValueEx((uint)Language.signIn1), DataCheckInGame.Instance.Price + curType);
        _step2.text = string.Format(LanguageManager.getValueEx((uint)Language.signIn2), DataCheckInGame.Instance.SignInTime);
        // Labels are filled by their position in _vip, so when an image is missing, every later
        // label takes the MaxTimes entry one slot earlier.
        for(var i=0;i<_vip.Count;i++)
        {
            _vip[i].text = DataCheckInGame.Instance.MaxTimes[i];
        }
    }
}
