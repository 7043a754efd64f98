/*
 * Feeds the DataNotice list into a TableView as its data source, creating or reusing
 * NoticeItemCell rows and filling each one when the table asks for it. Each row's height starts as
 * the prefab's height. Once a cell reports its measured height, that value replaces the default
 * for the row and the table is told to recompute that row.
 */
using System.Collections.Generic;
using Tacticsoft;
using UnityEngine;

/// <summary>
/// 公告界面
/// </summary>
public class NoticePanel : QWMonoBehaviour, ITableViewDataSource
{
    public NoticeItemCell m_cellPrefab;
    public TableView m_tableView;
    /// <summary>
    /// Maps a row index to its measured height; rows not present here use the prefab height.
    /// </summary>
    private Dictionary<int, float> m_customRowHeights;

    private QWData.NoticeItem[] theList;
    private int m_numInstancesCreated;

    public NoticePanel()
    {

    }
    private void Awake()
    {
        theList = QWData.DataModule<QWData.DataNotice>.Instance.getDataList();
        m_customRowHeights = new Dictionary<int, float>();
        m_tableView.dataSource = this;
    }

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
            cell = Instantiate(m_cellPrefab);
            cell.name = "NoticeItemCellInstance_" + ++m_numInstancesCreated;
            // The listener is added only when an instance is created, so a reused cell never gets
            // a second listener.
            cell.onCellHeightChanged.AddListener(OnCellHeightChanged);
        }
        cell.rowNumber = row;
        cell.height = this.GetHeightOfRow(row);
        cell.init(theList[row]);
        return cell;
    }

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
        // Only a changed height is stored and notified, so a cell reporting the height already
        // recorded causes no further relayout.
        if (GetHeightOfRow(row) != newHeight)
        {
            m_customRowHeights[row] = newHeight;

            m_tableView.NotifyCellDimensionsChanged(row);
        }
    }
}
