/*
 * Lays out one UITableItemContainer child per data entry under this RectTransform, and loads
 * pooled item prefabs only into the containers that fall inside the parent's visible area.
 * ShowTable builds or reuses the children, keyed in _itemList by sibling index. A coroutine then
 * calls onDrag once the frame ends, and the ScrollRect's value-changed event calls it on every
 * scroll. _minIndex and _maxIndex hold the run of indices currently shown. When both are zero, no
 * run is known, so the next onDrag scans every child; otherwise it walks from one end of the run
 * in the scroll direction.
 */
using QWLib;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UITable : QWMonoBehaviour {
    private string _prefabName;
    private string _prefabPath;

    private RectTransform _transRect;
    private Vector2 _tableSize;
    private Vector2 _cellSize;
    /// <summary>
    /// Content position at the previous onDrag; its difference from the current position decides
    /// the scroll direction.
    /// </summary>
    private Vector2 _prePos;
    /// <summary>
    /// Bounds of the shown run of child indices; 0 and 0 together mean no run is known yet, and a
    /// walk that finds nothing visible leaves both at -1.
    /// </summary>
    private int _minIndex;
    private int _maxIndex;
    public ScrollRect scrollRect;

    /// <summary>
    /// Keyed by sibling index at creation, which matches the data index because each item is
    /// appended as the last child.
    /// </summary>
    private Dictionary<int, UITableItemContainer> _itemList = new Dictionary<int, UITableItemContainer>();

    private void Awake() {
        _transRect = gameObject.GetComponent<RectTransform>();

        // The visible area is the parent's rect size, measured once here, so a later resize of the
        // parent is not picked up.
        RectTransform parent = _transRect.parent.GetComponent<RectTransform>();
        if(scrollRect == null) {
            scrollRect = gameObject.GetComponentInParent<ScrollRect>();
        }

        if (scrollRect != null) {
            scrollRect.onValueChanged.AddListener(OnScrollValueChanged);
        }

        _tableSize = parent.sizeDelta;
        _tableSize.x = parent.rect.width;
        _tableSize.y = parent.rect.height;

        GridLayoutGroup grid = _transRect.GetComponent<GridLayoutGroup>();
        if (grid != null) {
            // Without a GridLayoutGroup the cell size stays zero, so canShow shifts the position
            // by nothing.
            _cellSize = grid.cellSize;
        }
    }

    private void Start() {
        
    }

    public void SetItemPrefab(string path, string name) {
        _prefabPath = path;
        _prefabName = name;
    }

    /// <summary>
    /// Stretch anchors fill the parent until a layout group sizes the cell; the container only
    /// receives data and the prefab path here and loads nothing until show is called.
    /// </summary>
    private void AddItem(object data) {
        GameObject goItem = new GameObject(_prefabName);
        goItem.layer = _transRect.gameObject.layer;

        RectTransform rItem = goItem.AddComponent<RectTransform>();
        rItem.SetParent(_transRect);
        rItem.SetAsLastSibling();

        rItem.anchorMin = Vector2.zero;
        rItem.anchorMax = Vector2.one;
        rItem.pivot = new Vector2(.5f, .5f);
        rItem.localScale = Vector3.one;

        UITableItemContainer itemContainer = goItem.AddComponent<UITableItemContainer>();
        itemContainer.data = data;
        itemContainer.prefabPath = _prefabPath;
        itemContainer.size = _cellSize;

        _itemList[goItem.transform.GetSiblingIndex()] = itemContainer;
        
    }

    private void ModifyItem(int index, object data) {
        Transform itemTransform = _transRect.GetChild(index);
        if (itemTransform.IsNullOrDestroyed()) {
            return;
        }

        UITableItemContainer container = itemTransform.gameObject.GetComponent<UITableItemContainer>();
        if (container.IsNullOrDestroyed()) {
            return;
        }

        container.data = data;
        // The held item goes back to the pool first, as show keeps an item it already holds, so
        // the cell is shown again with the new data.
        container.Clear();
        container.show();
    }

    private void RemoveItem(int index) {
        _itemList.Remove(index);
        // Destroy takes effect at the end of the frame, so the remaining children keep their
        // indices while ShowTable's loop still reaches them with GetChild.
        Destroy(_transRect.GetChild(index).gameObject);
    }

    //传入数据进行显示
    public void ShowTable(object[] data, bool userCacheItem = false) {
        if (data == null) {
            return;
        }

        if (data.Length == 0) {
            Clear();
            return;
        }

        // Without caching, every child is rebuilt; Clear destroys immediately, so the new children
        // start again at sibling index 0.
        if (!userCacheItem) {
            Clear();

            int length = data.Length;
            for (int i = 0; i < length; i++) {
                AddItem(data[i]);
            }

            // Visibility is tested only after the frame ends, once the layout has placed the new
            // children.
            StartCoroutine(Show());
            return;
        }

        int count = data.Length;
        int childCount = _transRect.childCount;
        // Shrinking reuses the first count children, drops the rest, and resets the run so the
        // next onDrag rescans everything.
        if (count < childCount) {
            for (int i = 0; i < childCount; i++) {
                if (i >= count) {
                    RemoveItem(i);
                } else {
                    ModifyItem(i, data[i]);
                }
            }

            _maxIndex = 0;
            _minIndex = 0;
            return;
        }

        // Growing reuses every existing child and appends the rest; the run is left as it was, so
        // new children load their prefab only when onDrag next reaches them.
        for (int i = 0; i < count; i++) {
            if (i >= childCount) {
                AddItem(data[i]);
            } else {
                ModifyItem(i, data[i]);
            }
        }
    }

    //传入数量进行显示
    public void ShowTable(int count, bool userCacheItem = false) {
        if (count == 0) {
            Clear();
            return;
        }

        if (!userCacheItem) {
            Clear();

            for (int i = 0; i < count; i++) {
                // Each item's data is its one-based position, so a count of 3 gives 1, 2 and 3.
                AddItem(i + 1);
            }

            StartCoroutine(Show());
            return;
        }

        int length = count;
        int childCount = _transRect.childCount;
        if (length < childCount) {
            for (int i = 0; i < childCount; i++) {
                if (i < length) {
                    ModifyItem(i, i + 1);
                } else {
                    RemoveItem(i);
                }
            }

            _maxIndex = 0;
            _minIndex = 0;
            return;
        }

        for (int i = 0; i < length; i++) {
            if (i >= childCount) {
                AddItem(i + 1);
            } else {
                ModifyItem(i, i + 1);
            }
        }
    }

    //显示在可见范围内的Item
    IEnumerator Show() {
        yield return new WaitForEndOfFrame();

        onDrag();
    }

    //清除所有Item
    public void Clear() {
        foreach (KeyValuePair<int, UITableItemContainer> item in _itemList) {
            item.Value.release();
            // DestroyImmediate removes the children at once, so childCount is zero before any
            // AddItem that follows.
            DestroyImmediate(item.Value.gameObject);
        }
        _itemList.Clear();
        _minIndex = 0;
        _maxIndex = 0;
    }

    protected override void onDestroy() {
        base.onDestroy();

        Clear();

        // The pool for the prefab path is released only if the pool manager instance already
        // exists.
        if (MonoManagerBase<PoolManager, IPoolManager>.IsCreatedInstance()) {
            MonoManagerBase<PoolManager, IPoolManager>.Instance.releasePool(_prefabPath);
        }
    }

    public void onDrag() {
        if (_maxIndex == 0 && _minIndex == 0) {
            InitList();
        } else {
            Vector2 curPos = _transRect.anchoredPosition;
            float disX = curPos.x - _prePos.x;
            float disY = curPos.y - _prePos.y;

            // A negative x or positive y change means later items come into view, so the run is
            // walked forward from its start; otherwise it is walked backward from its end.
            // Example: moving from (0,100) to (0,180) gives disY 80 and calls goTail.
            if (disX < 0 || disY > 0) {
                goTail();
            } else {
                goHeader();
            }
        }

        _prePos = new Vector2(_transRect.anchoredPosition.x, _transRect.anchoredPosition.y);
    }

    private void InitList() {
        UITableItemContainer firstItem = null;
        int childCount = _transRect.childCount;

        int minIndex = 0;
        int maxIndex = 0;

        // Hidden items before the first visible one are skipped and the first hidden one after it
        // ends the scan, so only one contiguous run is shown.
        for (int i = 0; i < childCount; i++) {
            UITableItemContainer item = getItem(i);
            if(item == null) {
                continue;
            }

            if (!item.canShow(_transRect.anchoredPosition, _tableSize)) {
                if(firstItem != null) {
                    break;
                }
                continue;
            }

            if (firstItem == null) {
                minIndex = i;
                firstItem = item;
            }

            maxIndex = i;
            item.show();
        }

        _maxIndex = maxIndex;
        _minIndex = minIndex;
    }

    /// <summary>
    /// Walks forward from the old start, returning out-of-view items to the pool and showing
    /// in-view ones, and stops at the first hidden item after a visible run; items before the old
    /// start are not revisited.
    /// </summary>
    private void goTail() {
        int childCount = _transRect.childCount;
        int _nextBegin = -1;
        int _nextEnd = -1;

        int index = _minIndex;
        UITableItemContainer itemContainer = null;
        while(index < childCount) {
            itemContainer = getItem(index);
            if(itemContainer != null) {
                if(!itemContainer.canShow(_transRect.anchoredPosition, _tableSize)) {
                    itemContainer.Clear();
                    if (_nextBegin >= 0) {
                        break;
                    }
                } else {
                    if (_nextBegin == -1) {
                        _nextBegin = index;
                    }
                    _nextEnd = index;
                    itemContainer.show();
                }
            }

            index++;
        }

        _minIndex = _nextBegin;
        _maxIndex = _nextEnd;
    }

    /// <summary>
    /// Mirrors goTail by walking backward from the old end, so _nextEnd is the first visible index
    /// met and _nextBegin the last.
    /// </summary>
    private void goHeader() {
        int index = _maxIndex;
        int _nextBegin = -1;
        int _nextEnd = -1;

        while (index >= 0) {
            UITableItemContainer item = getItem(index);
            if (item != null) {
                if (!item.canShow(_transRect.anchoredPosition, _tableSize)) {
                    item.Clear();
                    if(_nextEnd >= 0) {
                        break;
                    }
                } else {
                    if(_nextEnd == -1) {
                        _nextEnd = index;
                    }
                    _nextBegin = index;
                    item.show();
                }
            }
            index--;
        }

        _minIndex = _nextBegin;
        _maxIndex = _nextEnd;
    }

    private UITableItemContainer getItem(int index) {
        return _itemList.ContainsKey(index) ? _itemList[index] : null;
    }

    private void OnScrollValueChanged(Vector2 position) {
        onDrag();
    }
}
