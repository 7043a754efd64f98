// Stand-in for the Unity engine (UI): UnityEngine.EventSystems - UIBehaviour, EventSystem, event data and handler interfaces.
// Nothing is hit-tested: RaycastAll finds nothing.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_Systems = new List<EventSystem>();
        private static EventSystem s_Current;

        public static EventSystem current
        {
            get { return s_Current; }
            // Any value is stored here, even a system that is not enabled. Unity's setter only
            // moves an enabled system to the head of its list.
            set { s_Current = value; }
        }

        // Nothing is drawn, so no graphic is under any point.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { raycastResults.Clear(); }

        protected override void OnEnable()
        {
            base.OnEnable();
            s_Systems.Add(this);
            if (s_Current == null) s_Current = this;
        }

        protected override void OnDisable()
        {
            s_Systems.Remove(this);
            if (ReferenceEquals(s_Current, this)) s_Current = s_Systems.Count > 0 ? s_Systems[0] : null;
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            s_Systems.Remove(this);
            if (ReferenceEquals(s_Current, this)) s_Current = s_Systems.Count > 0 ? s_Systems[0] : null;
            base.OnDestroy();
        }
    }

    public abstract class AbstractEventData
    {
    }

    public class BaseEventData : AbstractEventData
    {
        /// <summary>
        /// The event system is dropped in this stub, whereas Unity's BaseEventData keeps it to back
        /// its input-module and selected-object properties.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public InputButton button { get; set; }
    }

    public struct RaycastResult
    {
        private GameObject m_GameObject;
        public float distance;
        public override string ToString() { return "Name: " + (m_GameObject != null ? m_GameObject.name : "") + "\ndistance: " + distance; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}
