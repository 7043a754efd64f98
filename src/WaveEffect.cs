/*
 * Moves a wave from one local position to another over duritation, then hides it, with a sound at
 * the start. Its height is kept at the screen's full height: set at view init, on every
 * size-change event, and again before each play.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using LanvoVex;
using QWPacket;
using QWLib;

public class WaveEffect : BaseEffect {

    protected override void OnInitView()
    {
        base.OnInitView();

        SetSizeDelta();

        Register(Event_UI.NotifySizeChange, OnNotifySizeChange);
    }

    /// <summary>
    /// 窗口大小发生变化
    /// </summary>
    /// <param name="id"></param>
    /// <param name="param"></param>
    protected virtual void OnNotifySizeChange(int id, object param)
    {
        SetSizeDelta();
    }

    private void SetSizeDelta()
    {
        // Only the height changes; the current width is kept.
        float x = transform.GetComponent<RectTransform>().sizeDelta.x;
        transform.GetComponent<RectTransform>().sizeDelta = new Vector2(x, ScreenInfo.Instance.fullHeight);
    }

    public override void play(Vector3 from, Vector3 to, object parm = null) {
        SetSizeDelta();
		base.gameObject.transform.GetComponent<RectTransform>().localPosition = from;
		Sequence sequence = DOTween.Sequence();
		sequence.Append(transform.DOLocalMove(to, this.duritation, false));
		sequence.OnComplete(new TweenCallback(this.hide));
		MonoManagerBase<SoundManager, ISoundManager>.Instance.playGame(string.Format("game/wave", new object[0]), 1f);
    }
}
