/*
 * Pooled text notice. init activates the object and its Text child, restores alpha and sets the
 * message. play then runs a DOTween sequence that holds for duration minus disappear seconds,
 * fades alpha to zero over disappear seconds, and finally hides and recycles the object. With the
 * defaults of 5 and 2, the notice stays solid for 3 seconds and fades over 2.
 */
using UnityEngine;
using QWLib;
using UnityEngine.UI;
using DG.Tweening;

public class ShowNotifyItem : QWMonoBehaviour {

    protected Text text;
    protected CanvasGroup canvasGroup;
    protected Sequence sequence;

    public float duration = 5;
    public float disappear = 2;

    // Use this for initialization
    void Awake () {
        onAwake();
    }

    protected override void onAwake() {
        text = UITools.findChild<Text>(transform ,"Text");
        canvasGroup = transform.GetComponent<CanvasGroup>();
        if (canvasGroup == null)
            canvasGroup = this.gameObject.AddComponent<CanvasGroup>();
    }

    protected virtual void init(string msg) {
        this.gameObject.SetActive(true);
        text.gameObject.SetActive(true);
        canvasGroup.alpha = 1;
        text.text = msg;
    }

    public void show(string msg, Vector3 pos) {
        this.transform.position = pos;
        show(msg);
    }

    public virtual void show(string msg) {
        // A null or empty message starts no animation and changes no text.
        if (msg.IsNullOrEmpty())
            return ;
        init(msg);
        play();
    }

    protected virtual void play() {
        if (sequence != null) {
            // Repeated shows while playing restart the same timeline, so tweens do not stack; a
            // finished sequence is replaced with a new one.
            if (sequence.IsPlaying()) {
                sequence.Restart();
                return;
            }
        }
        var step = DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 0, disappear);
        sequence = DOTween.Sequence();
        sequence.PrependInterval(duration - disappear);
        sequence.Append(step);
        sequence.OnComplete(hide);
    }

    protected virtual void hide() {
        // Deactivated before being handed back to the pool.
        this.gameObject.SetActive(false);
        PoolManager.Instance.recycle(this.gameObject);
    }
}
