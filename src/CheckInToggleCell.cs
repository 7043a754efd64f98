/*
 * A table cell whose toggle, when switched on, makes its activity type current in DataCheckInGame
 * and then requests that activity's details. SetTag must run before the toggle fires, or the
 * default type is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckInToggleCell : UITableItemBase
{
    private Toggle _toggle;
    private OpActivityType _tag;
    public CheckInToggleCell()
        : base()
    {
    }

    void Awake()
    {
        _toggle = _transform.GetComponent<Toggle>();
        _toggle.onValueChanged.AddListener(OnToggChange);
    }

    void OnToggChange(bool isOn)
    {
        // Switch-offs are ignored, so each selection sends only one request.
        if (isOn == false)
            return;
        QWData.DataModule<QWData.DataCheckInGame>.Instance.UpdateInfo(_tag);
        QWLib.CheckInGameManager.Instance.ReqOpActiDetial();
    }

    public override void Clear()
    {
    }

    public override void init(object data)
    {
    }

    public override void show()
    {
    }

    public void SetTag(OpActivityType tag)
    {
        _tag = tag;
    }
}
