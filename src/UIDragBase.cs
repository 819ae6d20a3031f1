/*
 * Moves a UI element's RectTransform to the pointer on drag begin, during the drag and on drag
 * end; it is not a component, so its events must be forwarded.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIDragBase : IBeginDragHandler, IDragHandler, IEndDragHandler {
    protected RectTransform rectTrans;

    /// <summary>
    /// Leaves rectTrans unset; a subclass must assign it before any drag event.
    /// </summary>
    public UIDragBase() { }
    public UIDragBase(GameObject go) {
        rectTrans = go.GetComponent<RectTransform>();
    }

    public virtual void OnBeginDrag(PointerEventData eventData) {
        SetDraggedPosition(eventData);
    }

    // Do this while the mouse is moving
    public virtual void OnDrag(PointerEventData eventData) {
        SetDraggedPosition(eventData);
    }

    // Do this when the mouse is released
    public virtual void OnEndDrag(PointerEventData eventData) {
        SetDraggedPosition(eventData);
    }

    private void SetDraggedPosition(PointerEventData eventData) {
        Vector3 globalMousePos;
        // Projects the screen point onto the rect's plane through the press camera; if that fails,
        // the element stays put.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTrans, eventData.position, eventData.pressEventCamera, out globalMousePos)) {
            rectTrans.position = globalMousePos;
        }
    }
}
