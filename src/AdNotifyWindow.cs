/*
 * Shows a popup whose image is loaded from the background URL in DataAdNotify. Clicking that image
 * hands the stored jump type and content to FuncJumpManager.
 */
using QWLib;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using QWData;
using static QWLib.Utility;


public class AdNotifyWindow : WindowBase
{
    private Image _image;

    protected override void OnInitView()
    {
        base.OnInitView();
        _image = UITools.findChild<Image>(_window, "Image");
        // The same "Image" child is used both as the displayed picture and as the clickable
        // button.
        UITools.findChild<QWButton>(_window, "Image").onClickFunc = OnImageClicked;
        ImageEx.SetCdnImage(_image, DataAdNotify.Instance.bgUrl);
    }

    private void OnImageClicked()
    {
        // For every jump type except opening a web view, the start-window list is cleared before
        // the jump runs.
        if (DataAdNotify.Instance.type != FuncJumpType.OpenWebView)
        {
            ManagerBase<StartWindowMgr, IStartWindowMgr>.Instance.ClearList();
        }

        ManagerBase<FuncJumpManager, IFuncJumpManager>.Instance.FuncJump(DataAdNotify.Instance.type, DataAdNotify.Instance.content);
    }
}
