/*
 * Fades a marker out: with duration 3 and disappear 1 it stays fully visible for 2 seconds, then
 * alpha falls to zero over 1 second. Afterwards it is only deactivated, not returned to the pool
 * as the base item is.
 */
using QWLib;
using DG.Tweening;
using QWData;
using static QWLib.Utility;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// 近点标记
/// </summary>
public class HereMaskItem : ShowNotifyItem {

    protected override void onAwake() {
        if (canvasGroup == null) {
            canvasGroup = transform.GetComponent<CanvasGroup>();
        }
        if (canvasGroup == null)
            canvasGroup = this.gameObject.AddComponent<CanvasGroup>();
        duration = 3.0f;
        disappear = 1.0f;
    }

    /// <summary>
    /// Alpha is reset first, so a call during the fade starts again from full visibility.
    /// </summary>
    public void show() {
        canvasGroup.alpha = 1;
        play();
    }

    protected override void play() {
        if (sequence != null) {
            // A running sequence is restarted instead of building a second one.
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

    protected override void hide() {
        this.gameObject.SetActive(false);
    }
}
