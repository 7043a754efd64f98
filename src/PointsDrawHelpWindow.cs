/*
 * Fills the help label on init with a localized template. The template is formatted with the
 * target number and the name of the target fish, which is looked up in the fish config by
 * TargetFishId. A null name is shown as an empty string.
 */
using QWData;
using QWLib;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PointsDrawHelpWindow : WindowBase
{
    QWText _text;

    protected override void OnInitView()
    {
        base.OnInitView();

        _text = _window.FindChild<QWText>("Scroll View/Viewport/Content/Label2");
        LanvoVex.tDictFish model = QWLib.ManagerBase<LanvoVex.DictManager, LanvoVex.IDictManager>.Instance.getConfigById<LanvoVex.tDictFish>((Enum)LanvoVex.tDictFish.ItemDefine.FishTypeID, QWData.DataModule<QWData.DataPointsDraw>.Instance.TargetFishId);

        string FishName = model.Name == null ? string.Empty : model.Name;
        // Placeholder {0} receives TargetNumber and {1} receives the fish name.
        _text.text = string.Format(LanguageManager.getValueEx(10570003), DataModule<DataPointsDraw>.Instance.TargetNumber, FishName);

    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
    }

    protected override void onStart()
    {
        base.onStart();
    }
}
