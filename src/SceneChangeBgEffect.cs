/*
 * Scene-change transition that shows a sprite inside a mask whose width shrinks over time.
 * OnInitView finds Mask and Mask/Image, hides the object, fixes the duration at 5 seconds and
 * sizes both to the screen. Size-change events resize them again. play(sprite) shows the effect at
 * the origin, resizes, sets the sprite, tweens the mask width down to -293 and then calls hide.
 * hide only deactivates, so the same instance is reused on each play.
 */
using DG.Tweening;
using DG.Tweening.Core;
using QWLib;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class SceneChangeBgEffect : BaseEffect
{
    // 遮罩
    private RectTransform _transMask;
    /// <summary>
    /// Image inside the mask, always sized to the full screen, while the mask is 154 units wider.
    /// </summary>
    private RectTransform _transMaskImage;
    private Image _maskImage;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SceneChangeBgEffect()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnInitView()
    {
        base.OnInitView();
        _transMask = base.transform.Find("Mask").GetComponent<RectTransform>();
        _transMaskImage = base.transform.Find("Mask/Image").GetComponent<RectTransform>();
        _maskImage = base.transform.Find("Mask/Image").GetComponent<Image>();
        base.gameObject.SetActive(false);
        // Replaces any inspector value, and play uses it as the tween length.
        duritation = 5f;
        SetMaskSize();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register((System.Enum)Event_UI.NotifySizeChange, (OnEventFunc)OnNotifySizeChange);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnNotifySizeChange(int id, object param)
    {
        SetMaskSize();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetMaskSize()
    {
        // With a 1920 by 1080 screen, the mask becomes 2074 by 1080 and the image 1920 by 1080.
        // play then tweens the width from 2074 to -293.
        _transMask.sizeDelta = new Vector2((float)Singleton<ScreenInfo>.Instance.fullWidth + 154f, Singleton<ScreenInfo>.Instance.fullHeight);
        _transMaskImage.sizeDelta = new Vector2(Singleton<ScreenInfo>.Instance.fullWidth, Singleton<ScreenInfo>.Instance.fullHeight);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void play(Sprite sprite)
    {
        if (sprite == null)
        {
            return;
        }
        base.gameObject.SetActive(true);
        // Sets the world position, not the local one, to the origin.
        base.gameObject.transform.position = Vector3.zero;
        SetMaskSize();
        _maskImage.sprite = sprite;
        // The getter and setter drive only the x of sizeDelta, so the tween changes width and
        // leaves height alone.
        Tween t = DOTween.To(new DOGetter<float>(getter), new DOSetter<float>(setter), -293f, duritation);
        Sequence s = DOTween.Sequence();
        TweenSettingsExtensions.Append(s, t);
        // hide runs on tween completion instead of through Invoke. onPlay is never called here, so
        // no timed hide is scheduled.
        TweenSettingsExtensions.OnComplete(s, new TweenCallback(hide));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private float getter()
    {
        return _transMask.sizeDelta.x;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void setter(float width)
    {
        _transMask.sizeDelta = new Vector2(width, _transMask.sizeDelta.y);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void hide()
    {
        base.gameObject.SetActive(false);
    }
}
