/*
 * Animates one coin that waits, bounces twice on the spot, pauses and flies to a target before
 * hiding. init enlarges the coin when it goes on the UIEffect layer during a game.
 */
using DG.Tweening;
using UnityEngine;

public class CoinEffect : BaseEffect
{
    public float jumpValue1;
    public float jumpValue2;
    public float jumpDuration;
    public float moveDuration;

    protected override void onAwake()
    {
        base.onAwake();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="sortLayer"></param>
    /// <param name="order"></param>
    public override void init(Transform parent, UIDepth.SortingLayerName sortLayer, int order)
    {
        base.init(parent, sortLayer, order);
        if (GameController.isInGame())
        {
            if(sortLayer == UIDepth.SortingLayerName.UIEffect)
            {
                _transform.localScale = new Vector3(72, 72, 1);
            }
        }
    }

    /// <summary>
    /// 播放金币效果
    /// </summary>
    public void play(Vector3 from, Vector3 to, float interval)
    {
        transform.position = from;
        Sequence sequence = DOTween.Sequence();
        // Total time is interval + 4 × jumpDuration + 0.8 + moveDuration: a 0.2 delay, 0.1 jumps
        // and a 0.5 move take 1.9 seconds.
        sequence.PrependInterval(interval);
        sequence.Append(_transform.DOMoveY(from.y + jumpValue1, jumpDuration));
        sequence.Append(_transform.DOMoveY(from.y, jumpDuration));
        sequence.Append(_transform.DOMoveY(from.y + jumpValue2, jumpDuration));
        sequence.Append(_transform.DOMoveY(from.y, jumpDuration));
        // A loop count of 1 plays the sequence once, so the Yoyo type has no effect.
        sequence.SetLoops(1, LoopType.Yoyo);
        sequence.AppendInterval(0.8F);
        sequence.Append(_transform.DOMove(to, moveDuration));
        sequence.OnComplete(hide);
    }

    /// <summary>
    /// 隐藏特效分配
    /// </summary>
    protected override void hide()
    {
        base.hide();
        // Resetting scale keeps a pooled coin from carrying the 72 scale into a later use.
        _transform.localScale = Vector3.one;
    }
}
