/*
 * Lists the backpack items of one type as cells in a UITable. SelBackpackItemType gets the items
 * from the DataBackpack module, wraps each in a BackpackItemCellModel that shares one ToggleGroup,
 * and marks the first as selected. When the list is empty, a no-data tip is shown instead.
 */
using System.Collections.Generic;
using DG.Tweening;
using QWData;

using QWLib;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using UnityEngine.UI;

public class BackpackPanel : QWMonoBehaviour {

    private GameObject _goTips;
    private ToggleGroup _toggGroup;

    private UITable _tableList;

    private BackpackItemInfoDetailView _backpackItemInfoView;


    private BackpackItemType _backpackItemType;

    private List<BackpackItemCellModel> _listBackpackItemCellModel;
    protected override void OnInitView()
    {
        base.OnInitView();

        this._toggGroup = _transform.FindChild<ToggleGroup>("TableList/Viewport/Content", false);

        this._tableList = _transform.FindChild<UITable>("TableList/Viewport/Content", false);

        this._tableList.SetItemPrefab("UIItem/BackpackItem", "BackpackItemCell");

        this._backpackItemInfoView = _transform.FindChild<BackpackItemInfoDetailView>("ItemInfo", false);

        this._goTips = _transform.FindChildObj("NoDataTips", false);
        // The no-data tip stays visible until a type with items is shown.
        this._goTips.SetActive(true);
    }

    public void SelBackpackItemType(BackpackItemType itemType, bool bRefresh = false)
    {
        if (!bRefresh)
        {
            // Choosing the type already shown does nothing unless bRefresh forces a rebuild.
            if (this._backpackItemType == itemType) return;
        }     

        this._backpackItemType = itemType;

        // The model list is reused across calls and only cleared, not recreated.
        if (this._listBackpackItemCellModel.IsNullOrDestroyed())
        {
            this._listBackpackItemCellModel = new List<BackpackItemCellModel>();
        } else {
            this._listBackpackItemCellModel.Clear();
        }

        List<BackpackItemInfoModel> list = QWData.DataModule<QWData.DataBackpack>.Instance.GetBackpackItemInfoModelListByType(itemType);
        BackpackItemCellModel model;

        for (int i = 0; i < list.Count; ++i)
        {
            model = new BackpackItemCellModel();

            model.backpackInfoModel = list[i];

            model.toggleGroup = this._toggGroup;

            // Only the first cell starts selected.
            if (i == 0)
            {
                model.isSelected = true;
            }
            
            this._listBackpackItemCellModel.Add(model);
        }

        this._goTips.SetActive(this._listBackpackItemCellModel.Count == 0);

        this._tableList.ShowTable(this._listBackpackItemCellModel.ToArray(), false);
    }
}
