/*
 * Feeds a TableView with the filtered red envelope list and keeps it in step with minesweeper
 * events. Most handlers rebuild theList as an array snapshot of
 * MinesweeperManager.Instance.GetFilterRedEnvelope() and call ReloadData, so row counts and row
 * data come from that snapshot. Cells are only created or reused in GetCellForRowInTableView, and
 * their data is filled when a row becomes visible. Removing an envelope has two phases: the entry
 * is flagged willBeDisappear and coin effects play, then after 3.2 seconds RemoveUI deletes it
 * from DataMinesweeper.RedEnvelopePool and reloads.
 */
using System.Collections;
using System.Collections.Generic;
using QWData;
using QWLib;
using Tacticsoft;
using UnityEngine;
using UnityEngine.UI;

public class MinesweeperRedEnvelopePoolLayout : QWMonoBehaviour, ITableViewDataSource
{
    public MinesweeperItem m_cellPrefab;
    public TableView m_tableView;

    private RedEnvelopePoolModel[] theList;
    /// <summary>
    /// Counts cells made by Instantiate; it is pre-incremented, so the first cell is named
    /// MinesweeperItemCellInstance_1.
    /// </summary>
    int m_numInstancesCreated = 0;


    protected override void AddEventListeners()
    {

        base.AddEventListeners();
        Register(Event_Minesweeper.RecvOpActiDetial, RecvOpActiDetial);
        // A filter change uses the same handler, which re-reads the filtered list.
        Register(Event_Minesweeper.FilterConfirm, RecvOpActiDetial);
        Register(Event_Minesweeper.AddRedEnvelope, AddRedEnvelope);
        Register(Event_Minesweeper.RemoveRedEnvelope, OnRemoveRedEnvelope);
        Register(Event_Minesweeper.RobRedEnvelope, OnRobRedEnvelope);
        // ReturnRedEnvelop removes the entry at once through RemoveUI, with no coin animation and
        // no delay.
        Register(Event_Minesweeper.ReturnRedEnvelop, OnRemoveRedEnvelopeUI);

    }


    protected override void onStart()
	{

		base.onStart ();
		// The data source must be set before any reload so the table can ask this object for rows;
		// the visibility listener is what fills cells with data.
		m_tableView.dataSource = this;
		m_tableView.onCellVisibilityChanged.AddListener(TableViewCellVisibilityChanged);
	}

    //抢红包成功，更新数据
    private void OnRobRedEnvelope(int nEvent, object param)
    {
        uint RedEnvelopeId = (uint)param;
        // Only the first entry with a matching id is marked isRob.
        for (int i = 0; i < MinesweeperManager.Instance.GetFilterRedEnvelope().Count; i++)
        {
            if (RedEnvelopeId == MinesweeperManager.Instance.GetFilterRedEnvelope()[i].RedEnvelopeId)
            {
                MinesweeperManager.Instance.GetFilterRedEnvelope()[i].isRob = true;
                break;
            }

        }

        // Re-snapshot so the cells pick up the changed isRob flag on reload.
        theList = MinesweeperManager.Instance.GetFilterRedEnvelope().ToArray();
        m_tableView.ReloadData();
    }

    //刷新红包
    private void OnRemoveRedEnvelope(int nEvent, object param)
    {
        uint RedEnvelopeId = (uint)param;
        for (int i = 0; i < DataModule<DataMinesweeper>.Instance.RedEnvelopePool.Count; i++)
        {
            RedEnvelopePoolModel item = DataModule<DataMinesweeper>.Instance.RedEnvelopePool[i];
            if (RedEnvelopeId != item.RedEnvelopeId)
            {
                continue;
            }

            QWDebug.Info(string.Format("{0}={1}={2}={3}", i, item.PlayerName, item.ThunderPoint, item.RedEnvelopeAmount));
            // The cell is looked up at index i, the same index the matching entry has in
            // RedEnvelopePool.
            MinesweeperItem nowItem = (MinesweeperItem)m_tableView.GetCellAtRow(i);
            // With no live cell for that row, the entry is dropped right away, with no animation
            // and no delayed removal.
            if (nowItem.IsNullOrDestroyed())
            {
                DataModule<DataMinesweeper>.Instance.RedEnvelopePool.RemoveAt(i);
                break;
            }
            QWDebug.Info(string.Format("{0}={1}={2}={3}", i, nowItem.data.PlayerName, nowItem.data.ThunderPoint, nowItem.data.RedEnvelopeAmount));
            // The entry stays in the pool, flagged, until OnDelayRemoveUI removes it later.
            item.willBeDisappear = true;
            ShowAnimator(nowItem.transform.position, RedEnvelopeId);
            break;
        }

        theList = MinesweeperManager.Instance.GetFilterRedEnvelope().ToArray();
        m_tableView.ReloadData();
    }

    private void ShowAnimator(Vector3 from, uint redEnvelopeId)
    {
        EventSystem.SendEvent(Event_Minesweeper.OnRemoveRedEnvelopeUIStart, redEnvelopeId);
        // Coins fly to the player positions only when exactly four are known; otherwise only the
        // start event and the delayed removal happen.
        if (DataModule<DataMinesweeper>.Instance.PlayerPositonList.Count == 4)
        {
				MonoManagerBase<CoinEffectManager,ICoinEffectManager>.Instance.PlayCoin(from, DataModule<DataMinesweeper>.Instance.PlayerPositonList[0], 2, 1);
				MonoManagerBase<CoinEffectManager,ICoinEffectManager>.Instance.PlayCoin(from, DataModule<DataMinesweeper>.Instance.PlayerPositonList[1], 2, 1);
				MonoManagerBase<CoinEffectManager,ICoinEffectManager>.Instance.PlayCoin(from, DataModule<DataMinesweeper>.Instance.PlayerPositonList[2], 2, 1);
				MonoManagerBase<CoinEffectManager,ICoinEffectManager>.Instance.PlayCoin(from, DataModule<DataMinesweeper>.Instance.PlayerPositonList[3], 2, 1);
        }
        StartCoroutine(OnDelayRemoveUI(redEnvelopeId));
    }

    IEnumerator OnDelayRemoveUI(uint redEnvelopeId) {
        // Removal waits 3.2 seconds after the start event and the coin effects.
        yield return new WaitForSeconds(3.2f);
        RemoveUI(redEnvelopeId);
    }

    void RemoveUI(uint redEnvelopeId)
    {
        // flag records whether the id was still in the pool, so an id already removed, for example
        // by a ReturnRedEnvelop event before the delay ends, causes no reload.
        bool flag = false;
        for (int i = 0; i < DataModule<DataMinesweeper>.Instance.RedEnvelopePool.Count; i++)
        {
            RedEnvelopePoolModel item = DataModule<DataMinesweeper>.Instance.RedEnvelopePool[i];
            if (redEnvelopeId != item.RedEnvelopeId)
            {
                continue;
            }
            //找到匹配的数据，从列表中移除

            DataModule<DataMinesweeper>.Instance.RedEnvelopePool.RemoveAt(i);
            flag = true;
            break;
        }
        if (flag)
        {
            theList = MinesweeperManager.Instance.GetFilterRedEnvelope().ToArray();
			m_tableView.ReloadData();
        }
    }

    private void OnRemoveRedEnvelopeUI(int nEvent, object param)
    {
        uint RedEnvelopeId = (uint)param;
        RemoveUI(RedEnvelopeId);



    }

    // 增加红包
    private void AddRedEnvelope(int nEvent, object param)
    {
        theList = MinesweeperManager.Instance.GetFilterRedEnvelope().ToArray();
        m_tableView.ReloadData();
    }

    private void RecvOpActiDetial(int nEvent, object param)
    {
        theList = MinesweeperManager.Instance.GetFilterRedEnvelope ().ToArray ();
		m_tableView.ReloadData();
    }

    #region TableView implementation

    public int GetNumberOfRowsForTableView(TableView tableView)
    {
        if (theList != null)
            return theList.Length;
        return 0;
    }

    public float GetHeightForRowInTableView(TableView tableView, int row)
    {
        // Every row has the prefab's height, so row is not used.
        return (m_cellPrefab.transform as RectTransform).rect.height;
    }

    public TableViewCell GetCellForRowInTableView(TableView tableView, int row)
    {
        // A reused cell keeps the old row's data until TableViewCellVisibilityChanged calls
        // InitData.
        MinesweeperItem cell = tableView.GetReusableCell(m_cellPrefab.reuseIdentifier) as MinesweeperItem;
        
        if (cell == null)
        {
            cell = GameObject.Instantiate(m_cellPrefab);
            cell.name = "MinesweeperItemCellInstance_" + (++m_numInstancesCreated);
        }
        cell.rowNumber = row;

        return cell;
    }

    #endregion

    #region Row events

    void TableViewCellVisibilityChanged(int row, bool isVisible)
    {
        if (isVisible)
        {
            MinesweeperItem nowItem = (MinesweeperItem)m_tableView.GetCellAtRow(row);
            // theList is indexed by row, so it must be the same snapshot the table last reloaded
            // with.
            nowItem.InitData(theList[row]);
        }
    }
    #endregion

}
