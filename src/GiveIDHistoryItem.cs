/*
 * Shows one remembered give-ID entry as a table row: init stores the UserInfo, show writes its
 * giveUin, and the back button sends that same entry with recvSelectGiveIdNotify.
 */
using System.Runtime.CompilerServices;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class GiveIDHistoryItem : UITableItemBase
{
    private Text _textID;
    private QWButton _btnBack;

    private QWData.DataGiveIDHistory.UserInfo _cellModel;

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void onAwake()
    {
        base.onAwake();
        _textID = UITools.findChild<Text>(_transform, "Text");
        _btnBack = UITools.findChild<QWButton>(_transform, "BtnBack");
        // Children are looked up only here, so onAwake must run before show.
        _btnBack.onClickFunc = OnBtnBackClick;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnBtnBackClick()
    {
        // Sends the stored entry, or null if Clear ran before the click.
        EventSystem.SendEvent(Event_UI.recvSelectGiveIdNotify, _cellModel);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Clear()
    {
        _cellModel = null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void init(object data)
    {
        _cellModel = (QWData.DataGiveIDHistory.UserInfo)data;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void show()
    {
        // Needs a non-null UserInfo from init; after Clear this throws.
        _textID.text = _cellModel.giveUin.ToString();
    }
}
