// Stand-in for Tacticsoft's TableView (Unity UI list with cell reuse). Compiled with the game's
// code (Assembly-CSharp), since its data source interface, Tacticsoft.ITableViewDataSource, is there.
// ReloadData asks the data source for the row count and heights, then for a cell for each visible
// row (a cell is placed under the scroll content, or under the table when there is none) and
// raises onCellVisibilityChanged(row, true); rows that leave the view (as it scrolls, by scrollY or by its ScrollRect)
// go back to the reuse pool.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Tacticsoft
{
    public class TableView : MonoBehaviour
    {
        [Serializable]
        public class CellVisibilityChangeEvent : UnityEvent<int, bool> { }

        public CellVisibilityChangeEvent onCellVisibilityChanged = new CellVisibilityChangeEvent();

        ITableViewDataSource _dataSource;
        bool _requiresReload;
        bool _requiresRefresh;
        float[] _rowHeights = new float[0];
        readonly Dictionary<int, TableViewCell> _visibleCells = new Dictionary<int, TableViewCell>();
        readonly Dictionary<string, LinkedList<TableViewCell>> _reusableCells = new Dictionary<string, LinkedList<TableViewCell>>();
        Transform _reusableContainer;
        ScrollRect _scrollRect;

        public ITableViewDataSource dataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; _requiresReload = true; }
        }

        float _scrollY;

        /// <summary>Scroll offset from the top of the content, in the units of the row heights; the rows shown follow it
        /// at the end of the frame.</summary>
        public float scrollY
        {
            get { return _scrollY; }
            set { _scrollY = value; _requiresRefresh = true; }
        }

        void Awake()
        {
            // Dragging the scroll view moves its content up: that offset is the scroll.
            _scrollRect = GetComponent<ScrollRect>();
            if (_scrollRect != null)
                _scrollRect.onValueChanged.AddListener(v => scrollY = _scrollRect.content.anchoredPosition.y);
        }

        public void ReloadData()
        {
            _requiresReload = false;
            if (_dataSource == null)
                return;
            int rows = _dataSource.GetNumberOfRowsForTableView(this);
            _rowHeights = new float[rows];
            for (int i = 0; i < rows; i++)
                _rowHeights[i] = _dataSource.GetHeightForRowInTableView(this, i);
            foreach (int row in new List<int>(_visibleCells.Keys))
                HideRow(row);
            RefreshVisibleRows();
        }

        public TableViewCell GetCellAtRow(int row)
        {
            TableViewCell cell;
            _visibleCells.TryGetValue(row, out cell);
            return cell;
        }

        /// <summary>A cell handed back earlier with this identifier, or null when none is spare.</summary>
        public TableViewCell GetReusableCell(string reuseIdentifier)
        {
            LinkedList<TableViewCell> list;
            if (!_reusableCells.TryGetValue(reuseIdentifier, out list))
                return null;
            while (list.Count > 0)
            {
                var cell = list.First.Value;
                list.RemoveFirst();
                if (cell != null)
                    return cell;
            }
            return null;
        }

        public void NotifyCellDimensionsChanged(int row)
        {
            if (_dataSource == null || row < 0 || row >= _rowHeights.Length)
                return;
            _rowHeights[row] = _dataSource.GetHeightForRowInTableView(this, row);
            // Rows shown or hidden by the new height are handled at the end of the frame.
            _requiresRefresh = true;
        }

        void Update()
        {
            if (_requiresReload)
                ReloadData();
        }

        void LateUpdate()
        {
            if (_requiresRefresh)
                RefreshVisibleRows();
        }

        void RefreshVisibleRows()
        {
            _requiresRefresh = false;
            int first, last;
            VisibleRange(out first, out last);
            foreach (int row in new List<int>(_visibleCells.Keys))
            {
                if (row < first || row > last)
                    HideRow(row);
            }
            for (int row = first; row <= last; row++)
            {
                if (!_visibleCells.ContainsKey(row))
                    ShowRow(row);
            }
        }

        /// <summary>Rows that meet the view (a row of no height at its top edge too); every row when the view has no height yet.</summary>
        void VisibleRange(out int first, out int last)
        {
            first = 0;
            last = _rowHeights.Length - 1;
            var rt = transform as RectTransform;
            float viewHeight = rt != null ? rt.rect.height : 0;
            if (viewHeight <= 0)
                return;
            float top = 0;
            first = -1;
            for (int i = 0; i < _rowHeights.Length; i++)
            {
                float bottom = top + _rowHeights[i];
                if (bottom >= scrollY && top < scrollY + viewHeight)
                {
                    if (first < 0) first = i;
                    last = i;
                }
                top = bottom;
            }
            if (first < 0)
            {
                first = 0;
                last = -1;
            }
        }

        void ShowRow(int row)
        {
            var cell = _dataSource.GetCellForRowInTableView(this, row);
            if (cell == null)
                return;
            _visibleCells[row] = cell;
            cell.transform.SetParent(Content(), false);
            cell.gameObject.SetActive(true);
            onCellVisibilityChanged.Invoke(row, true);
        }

        void HideRow(int row)
        {
            TableViewCell cell;
            if (!_visibleCells.TryGetValue(row, out cell))
                return;
            _visibleCells.Remove(row);
            if (cell == null)
                return;
            cell.transform.SetParent(ReusableContainer(), false);
            string id = cell.reuseIdentifier;
            LinkedList<TableViewCell> list;
            if (!_reusableCells.TryGetValue(id, out list))
                _reusableCells[id] = list = new LinkedList<TableViewCell>();
            list.AddLast(cell);
            onCellVisibilityChanged.Invoke(row, false);
        }

        Transform Content()
        {
            if (_scrollRect == null)
                _scrollRect = GetComponent<ScrollRect>();
            if (_scrollRect != null && _scrollRect.content != null)
                return _scrollRect.content;
            return transform;
        }

        /// <summary>Spare cells wait under an inactive child, out of the view.</summary>
        Transform ReusableContainer()
        {
            if (_reusableContainer == null)
            {
                var go = new GameObject("ReusableCells");
                go.transform.SetParent(transform, false);
                go.SetActive(false);
                _reusableContainer = go.transform;
            }
            return _reusableContainer;
        }
    }
}
