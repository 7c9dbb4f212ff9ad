/*
 * Fires one UnityEvent both for mouse-down on a collider and for UI pointer-down, so the element
 * responds either way.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class ClickableElement : MonoBehaviour, IPointerDownHandler
{
    public UnityEvent _event = new UnityEvent();

    public void OnMouseDown()
    {
        _event.Invoke();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _event.Invoke();
    }
}
