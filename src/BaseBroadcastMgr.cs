/*
 * Scrolls broadcast messages right to left across a masked strip, one item at a time. Awake finds
 * the "Mask" child and gives it an Image and this object a UIDepth if they lack one. It then calls
 * onAwake so subclasses can set tweenTime and _defaultMsg. Start calls play, which takes a pooled
 * item, puts it at the mask's right edge and tweens it past the left edge. When the tween ends,
 * onComplete recycles the item and calls play again, so the loop keeps running.
 */
using UnityEngine;
using QWLib;
using DG.Tweening;

public class BaseBroadcastMgr : MonoBehaviour {
    protected RectTransform _mask;
    private UIDepth _depth;

    protected int capacity;
    protected float tweenTime;

    protected string _defaultMsg;

    void Awake() {
        _mask = transform.FindChild("Mask").GetComponent<RectTransform>();

        var image = _mask.GetComponent<UnityEngine.UI.Image>();
        if (image == null) {
            image = _mask.gameObject.AddComponent<UnityEngine.UI.Image>();
        }

        _depth = gameObject.GetComponent<UIDepth>();
        if (_depth == null) {
            _depth = gameObject.AddComponent<UIDepth>();
        }

        onAwake();
    }

    protected virtual void onAwake() { }
    
    void Start() {
        play();
    }

    protected virtual string getMsg() { return string.Empty; }

    void play() {
        string msg = getMsg();
        // An empty result from getMsg falls back to _defaultMsg, so the strip keeps scrolling when
        // no broadcast is returned.
        if(msg.IsNullOrEmpty()) {
            msg = _defaultMsg;
        }
        var item = getItem();
        
        Vector3 pos = _mask.sizeDelta;
        // The item starts at half the mask width, the right edge: a width of 800 gives x = 400.
        pos = new Vector3(pos.x/2, 0, 0);

        if(item.init(pos, msg)) {
            // The end point is far enough left for the text's trailing edge to leave the mask: a
            // width of 800 and text of 300 give x = -400 - 300 = -700.
            Vector3 endPos = new Vector3(-_mask.sizeDelta.x/2 - item.lengthOfText(), 0, 0);
            play(item.gameObject, endPos);
        }
    }

    void play(GameObject obj, Vector3 pos) {
        // SetUpdate(true) runs the tween regardless of Time.timeScale, and the linear ease keeps
        // the scroll speed constant.
        var tween = obj.transform.DOLocalMove(pos, tweenTime).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() => {
            if(obj != null) {
                onComplete(obj);
            }
        });

        var sequence = DOTween.Sequence();
        sequence.Append(tween);
    }

    protected virtual BroadcastItem getItem() {
        GameObject obj;
        BroadcastItem item;

        obj = PoolManager.Instance.getGameObject("UIItem/BroadcastItem", 20);

        UITools.addChild(_mask.transform, obj, true);
        obj.SetActive(true);
        
        item = obj.GetComponent<BroadcastItem>();
        if(item == null) {
            item = obj.AddComponent<BroadcastItem>();
        }

        return item;
    }

    void onComplete(GameObject obj) {
        if(obj != null) {
            obj.SetActive(false);
            PoolManager.Instance.recycle(obj, 0);
            play();
        }
    }
}
