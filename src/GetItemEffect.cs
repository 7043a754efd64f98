/*
 * Animates an item-gain marker. onAwake caches the child icon, count text and back object. Play
 * places the marker at the source position, sets its shop-atlas sprite and count, holds it for 2
 * seconds and moves it to the target over 2 seconds before hiding it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 获得道具效果
/// </summary>
public class GetItemEffect : BaseEffect
{
    /// <summary>
    /// 图标
    /// </summary>
    private Image _icon;
    /// <summary>
    /// 数量
    /// </summary>
    private Text _num;
    /// <summary>
    /// 背景
    /// </summary>
    private GameObject _back;

    protected override void onAwake()
    {
        base.onAwake();
        _back = _transform.FindChildObj("Icon/Back");
        _icon = _transform.FindChild<Image>("Icon/Icon");
        _num = _transform.FindChild<Text>("Text");
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    public void Play(Vector3 from, Vector3 to, string icon, int num)
    {
        gameObject.SetActive(true);

        gameObject.transform.position = from;

        ImageEx.setPic(_icon, "Atlas/Shop/Shop", icon);

        // For num 5 this shows "x5".
        _num.text = string.Format("x{0}", num.ToString());

        Sequence tween = DOTween.Sequence();
        // The interval keeps the marker still at from first, so the whole run lasts 4 seconds
        // before hide is called.
        tween.PrependInterval(2.0f);
        tween.Append(transform.DOMove(to, 2));
        tween.OnComplete(hide);
    }
}
