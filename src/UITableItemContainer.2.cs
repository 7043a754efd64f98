/*
 * Manages one table cell slot. On show it takes an instance of prefabPath from the pool, stretches
 * it over this slot's RectTransform, and passes data to its UITableItemBase. Clear sends the
 * instance back to the pool, while release destroys it and clears the item. canShow checks whether
 * the slot, shifted by a move, still overlaps the table area.
 */
using UnityEngine;
using QWLib;

public class UITableItemContainer : MonoBehaviour {

    public string prefabPath;

    public object data;
    
    GameObject _itemGameObj;

    RectTransform _transRect;

    UITableItemBase _item;

    /// <summary>
    /// Slot width and height; canShow uses half of each as the margin outside the table edges.
    /// </summary>
    public Vector2 size;

	void Awake () {
        _transRect = gameObject.GetComponent<RectTransform>();
	}
	
	void Start () {
        
	}

    UITableItemBase createItem()
    {
        // Only a fresh instance taken from the pool is parented and reset; an existing one is just
        // reactivated.
        if (_itemGameObj == null)
        {
            _itemGameObj = MonoManagerBase<PoolManager, IPoolManager>.Instance.getGameObject(prefabPath, 20);
            if (_itemGameObj == null)
            {
                return null;
            }
            
            _itemGameObj.transform.SetParent(transform);
            _itemGameObj.layer = gameObject.layer;

            RectTransform rect = _itemGameObj.GetComponent<RectTransform>();
            if (rect == null)
            {
                rect = _itemGameObj.AddComponent<RectTransform>();
            }
            // Anchors at 0..1 with a zero sizeDelta make the item fill this container exactly,
            // whatever size the pooled object had.
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.pivot = Vector2.zero;
            rect.sizeDelta = Vector2.zero;
            rect.anchoredPosition3D = Vector3.zero;
            rect.localScale = Vector3.one;
        }

        _itemGameObj.SetActive(true);

        // Returns null if the prefab has no UITableItemBase, and show then skips init and show.
        return _itemGameObj.GetComponent<UITableItemBase>();
    }

    public void show()
    {
        // Once an instance exists, show does nothing, so new data is only applied after Clear or
        // release.
        if (_itemGameObj != null)
        {
            return;
        }
        _item = createItem();
        if (_item == null)
        {
            return;
        }
        _item.init(data);
        _item.show();
    }

    public void release()
    {
        if (_itemGameObj != null)
        {
            // Destroyed rather than recycled, so this instance never goes back to the pool.
            Destroy(_itemGameObj);
        }
        _itemGameObj = null;
        if (_item != null)
        {
            _item.Clear();
        }
    }

    public void Clear()
    {
        if (_itemGameObj != null)
        {
            // Recycled with zero delay; unlike release, this does not call the item's Clear.
            MonoManagerBase<PoolManager, IPoolManager>.Instance.recycle(_itemGameObj, 0f);
        }
        _itemGameObj = null;
    }

    public bool canShow(Vector2 move, Vector2 tableSize)
    {
        // Example: tableSize (400,300) and size (100,50) accept x from -50 to 450 and y from -325
        // to 25, so y runs downward as negative values.
        Vector2 newV = _transRect.anchoredPosition + move;
        if (newV.x > tableSize.x + size.x * 0.5f)
        {
            return false;
        }

        if (newV.x + size.x * 0.5f < 0f)
        {
            return false;
        }

        if (newV.y > size.y * 0.5f)
        {
            return false;
        }

        if (newV.y < -(tableSize.y + size.y * 0.5f))
        {
            return false;
        }

        return true;
    }
}
