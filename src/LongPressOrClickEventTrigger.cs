using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Tells a long press from a click: held for durationThreshold seconds raises onLongPress once,
/// and the release then raises onLongPressEnd; a shorter press raises onClick on release.
/// Leaving the control while pressed cancels a click (a started long press still ends).
/// </summary>
public class LongPressOrClickEventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public float durationThreshold = 0.5f;

    public UnityEvent onLongPress = new UnityEvent();
    public UnityEvent onLongPressEnd = new UnityEvent();
    public UnityEvent onClick = new UnityEvent();

    private bool _isPointerDown;
    private bool _longPressTriggered;
    private float _timePressStarted;

    private void Update()
    {
        if (_isPointerDown && !_longPressTriggered && Time.time - _timePressStarted > durationThreshold)
        {
            _longPressTriggered = true;
            onLongPress.Invoke();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _timePressStarted = Time.time;
        _isPointerDown = true;
        _longPressTriggered = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!_isPointerDown)
        {
            return;
        }
        _isPointerDown = false;
        if (_longPressTriggered)
        {
            onLongPressEnd.Invoke();
        }
        else
        {
            onClick.Invoke();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (_isPointerDown && _longPressTriggered)
        {
            onLongPressEnd.Invoke();
        }
        _isPointerDown = false;
    }
}
