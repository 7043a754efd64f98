/*
 * Holds one table cell's data and, while the cell is visible, one prefab instance taken from the
 * pool for prefabPath. show asks the pool asynchronously, and the callback parents the instance,
 * sizes it to this cell and hands the data to its QWUILogic. Clear pushes the instance back to the
 * pool. The data setter forwards new data to the logic only while an instance is held. canShow is
 * the visibility test that UITable uses to choose between show and Clear.
 */
using QWLib;
using UnityEngine;

public class UITableItemContainer : QWMonoBehaviour {
    private bool _isBlank;
    private string _prefabPath;
    private Vector2 _size;
    private object _data;
    private QWUILogic _logic;
    private GameObject _goItem;
    
    public bool isBlank {
        get {
            return isNull();
        }
    }

    public string prefabPath {
        get { return _prefabPath; }
        set {
            _prefabPath = value;
            // An empty path marks the cell blank, so createPrefab never asks the pool.
            _isBlank = string.IsNullOrEmpty(_prefabPath);
        }
    }

    public Vector2 size {
        get { return _size; }
        set { _size = value; }
    }

    public object data {
        get { return _data; }
        set {
            _data = value;
            if (_logic != null) {
                _logic.setData(_data);
                _logic.show();
            }
        }
    }

    public bool isNull() {
        return _isBlank || IsNullOrDestroyed();
    }

    private void createPrefab() {
        if (_isBlank) {
            return;
        }

        // The pool answers through a callback that may run after this object has changed state,
        // hence the checks inside it.
        MonoManagerBase<PoolManager, IPoolManager>.Instance.poolPop(_prefabPath, (QWComponent obj) => {
            // A second answer for the same cell, for example after show ran again while the held
            // instance was inactive, returns its object to the pool instead of replacing the held
            // one.
            if (_goItem != null) {
                MonoManagerBase<PoolManager, IPoolManager>.Instance.poolPush(_prefabPath, obj as GameObject);
                return;
            }

            if (this.IsNullOrDestroyed()) {
                MonoManagerBase<PoolManager, IPoolManager>.Instance.poolPush(_prefabPath, obj as GameObject);
                return;
            }

            GameObject itemGO = obj as GameObject;
            // The pooled object's own scale is saved and restored after parenting, so the
            // temporary reset to one does not stick.
            Vector3 localScale = itemGO.transform.localScale;

            RectTransform rt = itemGO.transform as RectTransform;
            rt.anchoredPosition = Vector2.zero;
            itemGO.SetParent(GetComponent<RectTransform>());
            itemGO.transform.localScale = Vector3.one;

            RectTransform rootRT = GetComponent<RectTransform>();
            // The instance takes this cell's size, which the table's layout sets.
            rt.sizeDelta = rootRT.sizeDelta;

            _goItem = itemGO;
            _goItem.transform.localScale = localScale;
            _logic = itemGO.GetComponentInChildren<QWUILogic>();
            if (_logic != null) {
                _logic.setData(data);
                _logic.show();
            }
        });
    }

    public void show() {
        // An active instance is kept; an absent or inactive one triggers another pool request.
        if (_goItem != null && _goItem.activeInHierarchy) {
            return;
        }

        createPrefab();
    }

    public void Clear() {
        if(_goItem != null) {
            // Dropping the logic first stops the data setter from pushing data into an instance
            // that is back in the pool.
            _logic = null;
            MonoManagerBase<PoolManager, IPoolManager>.Instance.poolPush(_prefabPath, _goItem);
            _goItem = null;
        }
    }

    protected override void onDestroy() {
        base.onDestroy();

        Clear();
    }

    /// <summary>
    /// Shifts the given position left and up by half the cell size, then tests the four corners of
    /// an area-sized box centred there against this cell's own rect. Example: pos (0,0), size
    /// (100,100) and area (400,600) give corners (-250,350), (150,350), (-250,-250) and (150,-250);
    /// the cell counts as visible if any corner lies inside.
    /// </summary>
    public bool canShow(Vector2 pos, Vector2 area) {
        pos.x -= _size.x / 2;
        pos.y += _size.y / 2;
        Vector3 offset = new Vector3(area.x / 2, -area.y / 2);

        return isShow(new Vector2(pos.x - offset.x, pos.y - offset.y)) ||
            isShow(new Vector2(pos.x + offset.x, pos.y - offset.y)) ||
            isShow(new Vector2(pos.x - offset.x, pos.y + offset.y)) ||
            isShow(new Vector2(pos.x + offset.x, pos.y + offset.y));
    }

    private bool isShow(Vector2 pos) {
        Vector2 area = GetComponent<RectTransform>().sizeDelta;
        // The rect runs from 0 to the width in x and from 0 down to minus the height in y, edges
        // included.
        return pos.x >= 0 && pos.x <= area.x &&
            pos.y <= 0 && pos.y >= -area.y;
    }
}
