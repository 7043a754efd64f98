/*
 * Shows a gained-card marker. onAwake caches its icon and count text. PlayCardColor places the
 * marker at the source position, sets the sprite from the PirateTreasureShip atlas and the count
 * text, then hands the target to the serialized DoTweenMoveEffect. ReceiveArtComplete hides the
 * marker.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QWLib;

/// <summary>
/// 获得道具效果
/// </summary>
public class GetPokerCardEffect : BaseEffect
{
    /// <summary>
    /// 获得道具脚本
    /// </summary>
    [Header("DoTweenMoveEffect")]
    [SerializeField]
    private DoTweenMoveEffect doTweenMoveEffect;

    /// <summary>
    /// 图标
    /// </summary>
    private Image _icon;
    /// <summary>
    /// 数量
    /// </summary>
    private Text _num;

    protected override void onAwake()
    {
        base.onAwake();
        _icon = _transform.FindChild<Image>("Icon");
        _num = _transform.FindChild<Text>("Text");
    }
    /// <summary>
    /// 播放动画
    /// </summary>
    public void PlayCardColor(Vector3 from, Vector3 to, string icon, int num)
    {
        gameObject.SetActive(true);

        gameObject.transform.position = from;

        ImageEx.setPic(_icon, "Atlas/PirateTreasureShip/Fish_306Icom", icon);

        _num.text = string.Format("x{0}", num.ToString());

        // Without the move component, the marker is still shown at from with its icon and count,
        // but it gets no target and an error is logged.
        if (doTweenMoveEffect.IsNullOrDestroyed())
        {
            QWDebug.Error("GetPokerCardEffect doTweenMoveEffect is null");
            return;
        }
        // Only the destination is set here; the movement itself is left to doTweenMoveEffect.
        doTweenMoveEffect.toPos = to;
    }

   
    #region 动画回调

    /// <summary>
    /// 动画回调
    /// 收到金币卡
    /// </summary>
    private void ReceiveArtComplete()
    {
        // Ends the marker's display through the base hide.
        hide();
    }
    #endregion
}
