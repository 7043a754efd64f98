/*
 * Drives a scroll list of five pre-placed torpedo cells. OnInitView caches the cells and hides
 * them. SetTorpedoList then shows one cell per item and attaches a TorpedoListCell that receives
 * the item and the shared selection callback.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TorpedoListPanel : QWMonoBehaviour
{
    private List<GameObject> _goTorpedoListCells = new List<GameObject>();
    /// <summary>
    /// SetTorpedoList copies this into each cell, so it must be assigned before that call; later
    /// changes don't reach cells already set up.
    /// </summary>
    public OnToggleSelected OnToggleSelectedChange;

    protected override void OnInitView()
    {
        base.OnInitView();
        for (var i = 0; i < 5; i++)
        {
            var tfTorpedoListCell = string.Format("Viewport/Content/TorpedoListCell{0}", i + 1);
            var goPropsListCell = _transform.FindChild(tfTorpedoListCell).gameObject;
            goPropsListCell.SetActive(false);
            _goTorpedoListCells.Add(goPropsListCell);
        }
    }

    public void SetTorpedoList(List<QWData.BackpackItemInfoModel> propsInfoList)
    {
        for (var i = 0; i < propsInfoList.Count; i++)
        {
            var goPropsListCell = _goTorpedoListCells[i];
            goPropsListCell.SetActive(true);
            var torpedoListCell = goPropsListCell.AddComponent<TorpedoListCell>();
            torpedoListCell.OnToggleSelectedChange = OnToggleSelectedChange;
            torpedoListCell.CurPropsInfo = propsInfoList[i];
        }
    }
}
