/*
 * Fills two fixed room entries from the room lists when the window starts. Both entries are hidden
 * during view setup. Each is shown only when its list holds enough rooms and its switch flag is
 * on.
 */
using UnityEngine;
using QWLib;
using QWData;

public class FishingCopyWindow : WindowBase 
{
    FishingCopyItem _item1;
    FishingCopyItem _item2;

    protected override void OnInitView()
    {
        base.OnInitView();

        _item1 = _window.FindChild<FishingCopyItem>("ConsecutiveDays/Viewport/Content/Room_GodOfWealth");
        _item2 = _window.FindChild<FishingCopyItem>("ConsecutiveDays/Viewport/Content/Room_PirateBoat");
        _item1.SetData(null);
        _item2.SetData(null);
    }

    protected override void onStart()
    {
        base.onStart();
        ShowItem();
    }
    
    void ShowItem()
    {
        RoomItem[] data1 = DataModule<DataRoomList>.Instance.getRoomList(RoomType.Normal);
        // The list must hold at least four normal rooms, because the entry shows the room at index
        // 3.
        if (data1.Length >= 4 && DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.GOD_OF_WEALTH_SESSION))
        {
            _item1.SetData(data1[3]);
        }

        RoomItem[] data2 = DataModule<DataRoomList>.Instance.getRoomList(RoomType.PirateShip);
        if (data2.Length < 1)
        {
            return;
        }
        if (DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.PIRATE_SHIP))
        {
            _item2.SetData(data2[0]);
        }
    }
}
