/*
 * ScrollRect that calls PageUpFunc or PageDownFunc when the user drags the content past its start
 * or end by more than pageOffset. The content's resting position is captured the first time
 * transTrans is read, which happens in OnBeginDrag, and OnDrag compares against it. _haveUp and
 * _haveDown let each callback fire at most once per drag, and OnEndDrag resets them.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class QWScrollRect : ScrollRect,
    IEndDragHandler, IDragHandler,
    IBeginDragHandler
{
    public Action PageUpFunc;
    public Action PageDownFunc;

    private bool _haveUp;
    private bool _haveDown;
    private Vector2 _startPos;
    private RectTransform _transTrans;
    private float _space;
    /// <summary>
    /// Overscroll distance past either edge that must be exceeded before a page callback fires. It
    /// is write-only.
    /// </summary>
    public float pageOffset { [MethodImpl(MethodImplOptions.NoInlining)] set { _space = value; } }

    private RectTransform transTrans
    {
        [MethodImpl(MethodImplOptions.NoInlining)] get
        {
            // The first lookup also records the content's resting anchored position, which OnDrag
            // treats as the start edge.
            if (Extension.IsNullOrDestroyed(_transTrans))
            {
                _transTrans = base.gameObject.GetComponent<RectTransform>();
                _startPos = base.content.anchoredPosition;               
            }
            return _transTrans;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnEndDrag(PointerEventData eventData)
    {
        if (Extension.IsNullOrDestroyed(base.content)) return;
        // Re-arm both callbacks so the next drag can fire them again.
        _haveUp = false;
        _haveDown = false;
        base.OnEndDrag(eventData);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnBeginDrag(PointerEventData eventData)
    {
        if (Extension.IsNullOrDestroyed(base.content)) return;
        if (Extension.IsNullOrDestroyed(this.transTrans)) return;
        base.OnBeginDrag(eventData);
    }

    //拖拽中
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        var contentAnchor = content.anchoredPosition;
        // An unchanged x means vertical scrolling. Otherwise the horizontal case below applies,
        // and only when y is unchanged.
        if (contentAnchor.x == _startPos.x)
        {
            //向上翻页
            if (contentAnchor.y + _space < _startPos.y)
            {
                if (!_haveUp && PageUpFunc != null)
                {
                    _haveUp = true;
                    this.PageUpFunc();
                }
            }
            //向下翻页
            else
            {
                // Anchored y where the content's bottom meets this object's bottom. With start 0,
                // content height 1000 and view height 400 it is 600, so y above 650 (pageOffset
                // 50) fires PageDownFunc.
                var bottomY = _startPos.y + content.sizeDelta.y - transTrans.sizeDelta.y;
                if (contentAnchor.y > bottomY + _space && !_haveDown && PageDownFunc != null)
                {
                    _haveDown = true;
                    this.PageDownFunc();
                }
            }
            return;
        }
        // If both axes moved, nothing fires.
        if (contentAnchor.y != _startPos.y) return;
        //向上翻页
        if (contentAnchor.x > _startPos.x + _space)
        {
            if (!_haveUp && PageUpFunc != null)
            {
                _haveUp = true;
                this.PageUpFunc();
            }
        }
        //向下翻页
        else
        {
            // Horizontal mirror: the x where the content's right edge meets this object's right
            // edge. With start 0, view 400 and content 1000 it is -600.
            var leftX = _startPos.x + transTrans.sizeDelta.x - content.sizeDelta.x;
            if (contentAnchor.x < leftX - _space && !_haveDown && PageDownFunc != null)
            {
                _haveDown = true;
                this.PageDownFunc();
            }
        }
    }
}
