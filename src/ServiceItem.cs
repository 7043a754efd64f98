/*
 * A table row that shows one customer-service entry with a copy button. init stores the
 * ServiceInfoCell, show writes its name and content into the labels, and Clear drops it. onAwake
 * must run first to find the child widgets, and show and the copy click need init to have supplied
 * a cell.
 */
using UnityEngine;
using QWData;
using QWLib;
using UnityEngine.UI;
using Beebyte.Obfuscator;

public class ServiceItem : UITableItemBase
{
    private QWText _name;
    private Text _content;
    private QWButton _btnCopy;
    private ServiceInfoCell serviceInfo;

    public ServiceItem()
    {
      
    }

    protected override void onAwake()
    {
        base.onAwake();

        _name = UITools.findChild<QWText>(transform, "name", false);
        // The content label sits under the name object, so its path goes through "name".
        _content = UITools.findChild<Text>(transform, "name/content", false);
        _btnCopy = UITools.findChild<QWButton>(transform, "btnCopy", false);

        _btnCopy.onClickFunc = OnCopyClick;
    }

    public override void Clear()
    {
        serviceInfo = null;
    }

    private void OnCopyClick()
    {
        // Copies only the content, not the label, then shows a localized toast.
        GlobalTool.onCopyStr(serviceInfo.content);
        ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(2065));
    }

    public override void show()
    {
        _name.text = serviceInfo.name;
        _content.text = serviceInfo.content;
    }

    public override void init(object data)
    {
        serviceInfo = (ServiceInfoCell)data;
    }

}
