/*
 * Spawns notice items from the object pool under this manager's transform. getItem fetches an
 * object by the path field, which subclasses set in onAwake and the base leaves empty. It then
 * parents and activates the object and adds the requested ShowNotifyItem type if it is missing.
 * The overloads that take a path do the same for an explicit pool path.
 */
using UnityEngine;
using QWLib;

public class ShowNotifyMgr : QWMonoBehaviour, IShowNotifyMgr {

    protected string prefab;
    protected string path;

    protected override void onAwake() {
        path = string.Empty;
    }

    protected override void onStart() {
    }

    public virtual void show(string msg) {
        var item = getItem<ShowNotifyItem>();
        item.show(msg);
    }

    protected virtual GameObject getObj() {
        var obj = PoolManager.Instance.getGameObject(path, 20);
        return obj;
    }

    protected virtual GameObject getObj(string path) {
        var obj = PoolManager.Instance.getGameObject(path, 20);
        return obj;
    }

    protected T getItem<T>()
    where T: ShowNotifyItem {
        GameObject obj = getObj();
        if (obj == null) {
            Debug.Log("GameObject get null");
            return null;
        }
        UITools.addChild(transform, obj);
        // Activated before the component lookup, so a newly added item runs Awake, and therefore
        // onAwake, inside AddComponent and is ready for show.
        obj.SetActive(true);
        var item = obj.GetComponent<T>();
        if (item == null) {
            item = obj.AddComponent<T>();
        }
        return item;
    }

    protected T getItem<T>(string path)
        where T: ShowNotifyItem {
            GameObject obj = getObj(path);
            if (obj == null) {
                Debug.Log("GameObject get null");
                return null;
            }
            UITools.addChild(transform, obj);
            obj.SetActive(true);
            var item = obj.GetComponent<T>();
            if (item == null) {
                item = obj.AddComponent<T>();
            }
            return item;
    }
}
