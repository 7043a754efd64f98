/*
 * Shows a scrolling help page whose sections appear only for features that are switched on.
 * OnInitView finds the six section objects under the scroll content. onStart then sets each one's
 * visibility from its DataSwitch flag, with a single flag covering all three chest sections.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QWData;
using QWLib;
using QWPacket;

/// <summary>
/// 帮助页面
/// </summary>
public class HelpWindow : WindowBase
{
    GameObject _chest1;
    GameObject _chest2;
    GameObject _chest3;
    GameObject _guessing;
    GameObject _redPacket;
    GameObject _pirateBoat;
    protected override void OnInitView()
    {
        base.OnInitView();
        // These paths must match the window's hierarchy under the scroll view content.
        _chest1 = _window.FindChild("Scroll View/Viewport/Content/chest1").gameObject;
        _chest2 = _window.FindChild("Scroll View/Viewport/Content/chest2").gameObject;
        _chest3 = _window.FindChild("Scroll View/Viewport/Content/chest3").gameObject;
        _guessing = _window.FindChild("Scroll View/Viewport/Content/Guessing").gameObject;
        _redPacket = _window.FindChild("Scroll View/Viewport/Content/RedPacket").gameObject;
        _pirateBoat = _window.FindChild("Scroll View/Viewport/Content/PirateBoat").gameObject;
    }

    protected override void onStart()
    {
        base.onStart();
        // The one chest flag drives three sections at once through ShowChests.
        ShowChests(DataSwitch.Instance.SwitchFlag(SwitchDefine.CHEST_FISH));
        _guessing.SetActive(DataSwitch.Instance.SwitchFlag(SwitchDefine.GUESSING_FISH));
        _redPacket.SetActive(DataSwitch.Instance.SwitchFlag(SwitchDefine.RED_BAG_FISH));
        _pirateBoat.SetActive(DataSwitch.Instance.SwitchFlag(SwitchDefine.BOAT_FISH));
    }

    /// <summary>
    /// Gives all three chest sections the same visibility.
    /// </summary>
    void ShowChests(bool isShow)
    {
        _chest1.SetActive(isShow);
        _chest2.SetActive(isShow);
        _chest3.SetActive(isShow);
    }
}
