// Stand-in for the Unity engine (UI): ScrollRect. A drag moves the content by the pointer's travel on the enabled axes
// (no clamping, elasticity or inertia); normalized positions assume a content anchored at the viewport's top-left.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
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
            // The event fires at once on each change here; Unity's ScrollRect raises
            // onValueChanged from LateUpdate, at most once per frame.
            onValueChanged.Invoke(normalizedPosition);
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || content == null) return;
            // The pointer's screen position is used as is. Unity converts it into the viewport's
            // local space first, so on a scaled canvas a drag here moves the content by screen
            // pixels.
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

        protected override void OnDisable()
        {
            m_Dragging = false;
            base.OnDisable();
        }
    }
}
