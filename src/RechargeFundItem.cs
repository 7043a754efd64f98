/*
 * Shows one day of a fund as a row of the window's table. onAwake looks up the child nodes once.
 * init stores the RechargeFundDayModel, and show writes the day and coin texts and picks which
 * claim-state node is visible, so init must run before show.
 */
using QWData;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary> 元宝基金条目 </summary>
public class RechargeFundItem : UITableItemBase
{
    /// <summary> 今日 </summary>
    private QWText _txtDay;

    /// <summary> 元宝数 </summary>
    private QWText _txtCoin;

    /// <summary> 未领取节点 </summary>
    private GameObject _goReceive;

    /// <summary> 已领取节点 </summary>
    private GameObject _goReceived;

    /// <summary> 数据 </summary>
    private RechargeFundDayModel _data;

    /// <summary> 构造函数 </summary>
    public RechargeFundItem()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void onAwake()
    {
        base.onAwake();

        _txtDay = UITools.findChild<QWText>(_transform, "Day");
        _txtCoin = UITools.findChild<QWText>(_transform, "Coin");
        // The prefab must contain Received and Receive children, or reading .gameObject from the
        // missing Transform throws.
        _goReceived = _transform.FindChild("Received").gameObject;
        _goReceive = _transform.FindChild("Receive").gameObject;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Clear()
    {
        _data = null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void init(object data)
    {
        // Any object that is not a RechargeFundDayModel makes this cast throw
        // InvalidCastException.
        _data = (RechargeFundDayModel)data;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void show()
    {
        _txtDay.text = _data.Day.ToString();
        _txtCoin.text = _data.Coin.ToString();
        // A status other than Available or AlreadyReceived hides both nodes.
        _goReceive.SetActive(_data.Status == (int)RechargeFundInfoStatus.Available);
        _goReceived.SetActive(_data.Status == (int)RechargeFundInfoStatus.AlreadyReceived);
    }
}
