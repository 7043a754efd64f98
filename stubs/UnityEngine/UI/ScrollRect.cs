// Stand-in for the Unity engine (UI): ScrollRect. A drag moves the content by the pointer's travel on the enabled axes
// (no clamping, elasticity or inertia); normalized positions assume a content anchored at the viewport's top-left.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        public enum ScrollbarVisibility { Permanent, AutoHide, AutoHideAndExpandViewport }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        private bool m_Dragging;
        private Vector2 m_PointerStart;
        private Vector2 m_ContentStart;

        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public MovementType movementType { get; set; } = MovementType.Elastic;
        public float elasticity { get; set; } = 0.1f;
        public bool inertia { get; set; } = true;
        public float decelerationRate { get; set; } = 0.135f;
        public float scrollSensitivity { get; set; } = 1f;
        public Scrollbar horizontalScrollbar { get; set; }
        public Scrollbar verticalScrollbar { get; set; }
        public ScrollbarVisibility horizontalScrollbarVisibility { get; set; }
        public ScrollbarVisibility verticalScrollbarVisibility { get; set; }
        public float horizontalScrollbarSpacing { get; set; }
        public float verticalScrollbarSpacing { get; set; }
        public Vector2 velocity { get; set; }

        public ScrollRectEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        private RectTransform viewRect
        {
            get { return viewport != null ? viewport : (transform as RectTransform ?? GetComponent<RectTransform>()); }
        }

        // How far the content can travel on each axis (content size less view size, never below 0).
        private Vector2 Travel()
        {
            RectTransform view = viewRect;
            Vector2 c = content.rect.size, v = view != null ? view.rect.size : new Vector2(0f, 0f);
            return new Vector2(Math.Max(0f, c.x - v.x), Math.Max(0f, c.y - v.y));
        }

        public float horizontalNormalizedPosition
        {
            get
            {
                if (content == null) return 0f;
                float t = Travel().x;
                float x = content.anchoredPosition.x;
                return t <= 0f ? (x < 0f ? 1f : 0f) : -x / t;
            }
            set { SetNormalizedPosition(value, 0); }
        }

        public float verticalNormalizedPosition
        {
            get
            {
                if (content == null) return 0f;
                float t = Travel().y;
                float y = content.anchoredPosition.y;
                return t <= 0f ? (y > 0f ? 0f : 1f) : 1f - y / t;
            }
            set { SetNormalizedPosition(value, 1); }
        }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
        }

        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            if (content == null) return;
            Vector2 travel = Travel();
            Vector2 pos = content.anchoredPosition;
            if (axis == 0) pos.x = -value * travel.x;
            else pos.y = (1f - value) * travel.y;
            SetContentAnchoredPosition(pos);
        }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            Vector2 old = content.anchoredPosition;
            if (!horizontal) position.x = old.x;
            if (!vertical) position.y = old.y;
            if (position.x == old.x && position.y == old.y) return;
            content.anchoredPosition = position;
            onValueChanged.Invoke(normalizedPosition);
        }

        public virtual void StopMovement() { velocity = new Vector2(0f, 0f); }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { velocity = new Vector2(0f, 0f); }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || content == null) return;
            m_PointerStart = eventData.position;
            m_ContentStart = content.anchoredPosition;
            m_Dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive() || content == null) return;
            Vector2 p = eventData.position;
            SetContentAnchoredPosition(new Vector2(m_ContentStart.x + p.x - m_PointerStart.x, m_ContentStart.y + p.y - m_PointerStart.y));
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            m_Dragging = false;
        }

        public virtual void OnScroll(PointerEventData data)
        {
            if (!IsActive() || content == null) return;
            Vector2 d = data.scrollDelta;
            d.y *= -1f;
            if (vertical && !horizontal) { if (Math.Abs(d.x) > Math.Abs(d.y)) d.y = d.x; d.x = 0f; }
            if (horizontal && !vertical) { if (Math.Abs(d.y) > Math.Abs(d.x)) d.x = d.y; d.y = 0f; }
            Vector2 pos = content.anchoredPosition;
            SetContentAnchoredPosition(new Vector2(pos.x + d.x * scrollSensitivity, pos.y + d.y * scrollSensitivity));
        }

        protected override void OnDisable()
        {
            m_Dragging = false;
            base.OnDisable();
        }
    }
}
