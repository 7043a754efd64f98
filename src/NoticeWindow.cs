/*
 * Shows the notice list inside a WindowBase window with the same TableView data-source scheme as
 * the panel version. Cells are not filled when they are handed to the table; their content is set
 * only when the table reports that a row has become visible. Filling a cell measures its text and
 * raises its height event, which records the row height and asks the table to update that row.
 * When canCancel is false, the window's _cancelItem is unregistered from CancelManager as the
 * window starts.
 */
using QWData;
using QWLib;
using System;
using System.Collections.Generic;
using Tacticsoft;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 公告界面
/// </summary>
public class NoticeWindow : WindowBase, ITableViewDataSource
{
    public NoticeItemCell m_cellPrefab;
    public TableView m_tableView;
    private Dictionary<int, float> m_customRowHeights;

    private QWData.NoticeItem[] theList;
    private int m_numInstancesCreated;

    public NoticeWindow()
    {

    }

    protected override void OnInitView()
    {
        base.OnInitView();
        theList = QWData.DataModule<QWData.DataNotice>.Instance.getDataList();
        m_customRowHeights = new Dictionary<int, float>();
        m_tableView.dataSource = this;

        m_tableView.onCellVisibilityChanged.AddListener(TableViewCellVisibilityChanged);
    }

    /// <summary>
    /// 开始显示之前
    /// </summary>
    protected override void onStart()
    {
        base.onStart();
        if (!canCancel)
        {
            QWLib.MonoManagerBase<QWLib.CancelManager, QWLib.ICancelManager>.Instance.UnRegister(_cancelItem);
        }
    }

    #region ITableViewDataSource
    public int GetNumberOfRowsForTableView(TableView tableView)
    {
        return theList.Length;
    }

    public float GetHeightForRowInTableView(TableView tableView, int row)
    {
        return GetHeightOfRow(row);
    }

    public TableViewCell GetCellForRowInTableView(TableView tableView, int row)
    {
        NoticeItemCell cell = tableView.GetReusableCell(m_cellPrefab.reuseIdentifier) as NoticeItemCell;
        if (cell == null)
        {
            cell = UnityEngine.Object.Instantiate(m_cellPrefab);
            cell.name = "NoticeItemCellInstance_" + ++m_numInstancesCreated;
            // The listener is added only for newly instantiated cells, so reused cells keep
            // exactly one listener.
            cell.onCellHeightChanged.AddListener(OnCellHeightChanged);
        }
        cell.rowNumber = row;
        // Only the cached or default height is set here; the text and the measured height come
        // later from TableViewCellVisibilityChanged.
        cell.height = this.GetHeightOfRow(row);
        return cell;
    }
    #endregion

    /// <summary>
    /// 获得行高度
    /// </summary>
    /// <param name="row"></param>
    /// <returns></returns>
    private float GetHeightOfRow(int row)
    {
        if (m_customRowHeights.ContainsKey(row))
        {
            return m_customRowHeights[row];
        }

        return m_cellPrefab.height;
    }

    /// <summary>
    /// 刷新行高度
    /// </summary>
    /// <param name="row"></param>
    /// <param name="newHeight"></param>
    private void OnCellHeightChanged(int row, float newHeight)
    {
        if (GetHeightOfRow(row) != newHeight)
        {
            m_customRowHeights[row] = newHeight;

            m_tableView.NotifyCellDimensionsChanged(row);
        }
    }

    /// <summary>
    /// 单元格可见性改变
    /// </summary>
    /// <param name="row"></param>
    /// <param name="isVisible"></param>
    public void TableViewCellVisibilityChanged(int row, bool isVisible)
    {
        // Hidden rows are ignored. A row that becomes visible is refilled from theList at the same
        // index, and this may change its height.
        if (isVisible)
        {
            var cell = (NoticeItemCell)m_tableView.GetCellAtRow(row);
            cell.init(theList[row]);
        }
    }
}
