/*
 * Shows one pooled countdown item under this object once s_timeout has passed since the last shot
 * recorded by GameShootManager, and removes it when a newer shot arrives. Update polls canShow
 * every frame, and show acts only when the wanted state differs from isShowing, so the item is
 * added or recycled once per change rather than every frame.
 */
using UnityEngine;
using QWLib;
using static QWLib.Utility;

public class CountDownMgr : MonoBehaviour {

    public static float s_timeout = 60;
    bool isShowing = false;
    long _lastShootTime;

	// Use this for initialization
	void Awake () {
		
	}	

    // Update is called once per frame
    void Update() {
        show(canShow());
    }

    bool canShow () {
        // A newer shot time is copied in and reported as not showing for this frame, so the
        // timeout is measured from that shot starting next frame.
        if (GameShootManager.Instance.lastShootTime > _lastShootTime) {
            _lastShootTime = GameShootManager.Instance.lastShootTime;
            return false;
        }
        var timePassed = DateTimeTool.TimePassed(_lastShootTime);
        return timePassed >= s_timeout;
    }

    void show(bool beShow) {
        if (isShowing == beShow)
            return ;
        isShowing = beShow;
        if (beShow) {
            addItem();
        } else {
            removeItem();
        }
    }

    void addItem() {
        GameObject obj = PoolManager.Instance.getGameObject("GameScene/CountDown/CountDownItem", 20);
        UITools.addChild(transform, obj);
        obj.SetActive(true);
        CountDownItem item = obj.GetComponent<CountDownItem>();
        if (item.IsNullOrDestroyed())
        {
            item = obj.AddComponent<CountDownItem>();
        }
    }

    void removeItem() {
        // Recycles every child of this transform, not only the countdown item.
        foreach (Transform trans in transform) {
            PoolManager.Instance.recycle(trans.gameObject);
        }
    }
}
