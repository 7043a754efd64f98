/*
 * Shows the prize pool winner list. onStart requests the notice data and shows a wait window; when
 * the RecvOpActiNotice event arrives, the handler sets the period title and, if there are winners,
 * copies them into theList and attaches itself as the table's data source. Rows are bound lazily:
 * cells are only created or reused in GetCellForRowInTableView, and their data is filled when they
 * become visible.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using QWData;
using QWLib;
using TableView = Tacticsoft.TableView;
using TableViewCell = Tacticsoft.TableViewCell;

public class PrizePoolWarNameWindow : WindowBase, Tacticsoft.ITableViewDataSource
{
    Dictionary<int, float> m_customRowHeights;
    private QWText _currentPeriod;
    private GameObject _noData;

    /// <summary>
    /// Template cell used for both instantiation and row height.
    /// </summary>
    public PrizePoolWarAwardNameItem m_cellPrefab;
    public TableView m_tableView;
    /// <summary>
    /// Snapshot of the winner list that every row lookup indexes; it is set only when the list is
    /// non-empty.
    /// </summary>
    private WinningListItemModel[] theList;
    private int m_numInstancesCreated = 0;

    protected override void OnInitView()
    {
        base.OnInitView();
        _currentPeriod = _window.FindChild<QWText>("Title/PeriodText");
        _noData = _window.FindChildObj("NoData");
        _noData.SetActive(true);
        m_customRowHeights = new Dictionary<int, float>();
    }


    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_PrizePoolWar.RecvOpActiNotice, RecvOpActiNotice);
    }

    private void RecvOpActiNotice(int nEvent, object param)
    {
        // With no winners the period comes from the data module itself, and the NoData object
        // stays visible from OnInitView.
        if (DataModule<DataPrizePoolWar>.Instance.WinningList.Count <= 0)
        {
            _currentPeriod.text = string.Format(LanguageManager.getValueEx(10550042), DataModule<DataPrizePoolWar>.Instance.CurrentPeriod);
        }
        else
        {
            _currentPeriod.text = string.Format(LanguageManager.getValueEx(10550042), DataModule<DataPrizePoolWar>.Instance.WinningList[0].CurrentPeriod);
            _noData.SetActive(false);
            theList = DataModule<DataPrizePoolWar>.Instance.WinningList.ToArray();
            // Assigned only after theList is filled, because the row count is read from
            // theList.Length.
            m_tableView.dataSource = this;
            WaitWindow.Instance.hide();
            m_tableView.onCellVisibilityChanged.AddListener(TableViewCellVisibilityChanged);
        }
        WaitWindow.Instance.hide();
    }

    protected override void onStart()
    {
        base.onStart();
        MonoManagerBase<PrizePoolWarManager, IPrizePoolWarManager>.Instance.ReqOpActiNotice();
        WaitWindow.Instance.show();
        if (!canCancel)
        {
            MonoManagerBase<CancelManager, ICancelManager>.Instance.UnRegister(_cancelItem);
        }
    }

    #region TableView

    public int GetNumberOfRowsForTableView(TableView tableView)
    {
        return theList.Length;
    }
    public float GetHeightForRowInTableView(TableView tableView, int row)
    {
        // Every row uses the prefab's height, so all rows are the same size.
        return (m_cellPrefab.transform as RectTransform).rect.height;
    }
    public TableViewCell GetCellForRowInTableView(TableView tableView, int row)
    {
        var cell = tableView.GetReusableCell(m_cellPrefab.reuseIdentifier) as PrizePoolWarAwardNameItem;
        if (cell == null)
        {
            cell = Instantiate<PrizePoolWarAwardNameItem>(m_cellPrefab);
            // The counter only gives each new instance a unique name.
            cell.name = "NoticeItemCellInstance_" + (++m_numInstancesCreated);
        }
        cell.rowNumber = row;
        return cell;
    }

    public void TableViewCellVisibilityChanged(int row, bool isVisible)
    {
        if (isVisible)
        {
            // Data is bound here rather than at cell creation, so a reused cell gets the winner
            // entry for its new row.
            var _cell = (PrizePoolWarAwardNameItem)m_tableView.GetCellAtRow(row);
            _cell.InitData(theList[row]);
        }
    }
    #endregion
}
