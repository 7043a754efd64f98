/*
 * Two table row views for mail entries. init stores a QWData.MailItem, show copies its title,
 * sender and formatted send time into labels, and Clear drops the reference. MailItemPanel sends a
 * read request when its "bg" button is clicked. MailItemPanel_lieYu uses a Toggle instead: when it
 * turns on, it records the selection in DataMail and then sends the read request.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Text;
using DG.Tweening;
using QWLib;
using QWData;

public class MailItemPanel : UITableItemBase
{
    private QWText _title;
    private QWText _sender;
    private QWText _time;

    private QWData.MailItem _mailInfo;
    private QWButton _itemButton;

    protected override void onAwake()
    {
        _title = UITools.findChild<QWText>(transform, "MailTitle");
        _sender = UITools.findChild<QWText>(transform, "senderLabel");
        _time = UITools.findChild<QWText>(transform, "TimeLabel");
        _itemButton = transform.FindChild("bg").GetComponent<QWButton>();
        _itemButton.onClickFunc = OnMailClick;
    }

    public override void show()
    {
        _title.text = _mailInfo.title;
        _sender.text = _mailInfo.senderName;
        _time.text = TransformTimeInfo();
    }

    /// <summary>
    /// The first 14 characters are split 4-2-2-2-2-2, so "YYYYMMDDhhmmss" becomes "YYYY.MM.DD
    /// hh:mm:ss".
    /// </summary>
    private string TransformTimeInfo()
    {
        if (_mailInfo.sendTime.IsNullOrEmpty())
        {
            return string.Empty;
        }
        string time = _mailInfo.sendTime;
        StringBuilder sb = new StringBuilder();
        
        // A shorter string returns empty instead of making Substring throw, and characters after
        // the 14th are ignored.
        if (time.Length < 14)
        {
            return string.Empty;
        }
        sb.Append(time.Substring(0, 4) + ".");
        sb.Append(time.Substring(4, 2) + ".");
        sb.Append(time.Substring(6, 2) + " ");
        sb.Append(time.Substring(8, 2) + ":");
        sb.Append(time.Substring(10, 2) + ":");
        sb.Append(time.Substring(12, 2));
        return sb.ToString();

    }

    private void OnMailClick()
    {
        MailManager.Instance.SendReadMailReq(_mailInfo.mailId);
    }

    public override void Clear()
    {
        _mailInfo = null;
    }

    /// <summary>
    /// Because of the as cast, an argument that is not a MailItem leaves _mailInfo null.
    /// </summary>
    public override void init(System.Object data) { _mailInfo = data as QWData.MailItem; }
}

public class MailItemPanel_lieYu : UITableItemBase
{
    private QWText _title;
    private QWText _sender;
    private QWText _time;

    private QWData.MailItem _data;
    private Toggle _toggle;

    protected override void onAwake()
    {
        _title = UITools.findChild<QWText>(transform, "MailTitle");

        _toggle = _transform.GetComponent<Toggle>();
        _sender = UITools.findChild<QWText>(transform, "senderLabel");
        _time = UITools.findChild<QWText>(transform, "TimeLabel");
        _toggle.onValueChanged.AddListener(OnToggChange);
    }

    public override void Clear()
    {
        _data = null;
    }
    public override void init(object data)
    {
        _data = data as QWData.MailItem;
    }

    public override void show()
    {
        _gameObject.SetActive(false);
        _title.text = _data.title;
        _sender.text = _data.senderName;
        _time.text = TransformTimeInfo();
        // Setting isOn to a new value raises onValueChanged, so a row drawn as selected runs
        // OnToggChange and sends a read request.
        _toggle.isOn = _data.isSelected;
        // The group is assigned after isOn is set.
        _toggle.group = _data.toggleGroup;
        _gameObject.SetActive(true);
    }
    private void OnToggChange(bool isOn)
    {
        // Switching a row off does nothing; only the row that turns on records the selection and
        // requests the mail.
        if (isOn)
        {
            DataModule<DataMail>.Instance.SetSelectedMailItem(_data.mailId);
        }
        else
            return;

        MailManager.Instance.SendReadMailReq(_data.mailId);
    }

    /// <summary>
    /// This uses the same 14-character layout and empty-string rules as
    /// MailItemPanel.TransformTimeInfo.
    /// </summary>
    private string TransformTimeInfo()
    {
        if (_data.sendTime.IsNullOrEmpty())
        {
            return string.Empty;
        }
        string time = _data.sendTime;
        StringBuilder sb = new StringBuilder();

        if (time.Length < 14)
        {
            return string.Empty;
        }
        sb.Append(time.Substring(0, 4) + ".");
        sb.Append(time.Substring(4, 2) + ".");
        sb.Append(time.Substring(6, 2) + " ");
        sb.Append(time.Substring(8, 2) + ":");
        sb.Append(time.Substring(10, 2) + ":");
        sb.Append(time.Substring(12, 2));
        return sb.ToString();
    }
}
