/*
 * Turns UGUI pointer and drag callbacks into assignable delegates on one component per GameObject.
 * Get returns the existing listener or adds one, so repeated calls share it, and assigning a
 * delegate with = replaces the previous handler. A handler that is not set is skipped.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 把节点上的 UGUI 指针和拖拽事件转成委托: EventTriggerListener.Get(go).onClick = ...
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler,
    IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Receives the GameObject the listener is attached to, not the event data.
    /// </summary>
    public Action<GameObject> onClick;
    public Action<GameObject> onEnter;
    /// <summary>
    /// The drag delegates pass the raw PointerEventData on unchanged.
    /// </summary>
    public Action<PointerEventData> onBeginDrag;
    public Action<PointerEventData> onDrag;
    public Action<PointerEventData> onEndDrag;

    /// <summary>
    /// 取节点上的监听，没有就挂上一个
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            // Added only when the node has none, so each node ends up with at most one listener
            // from Get.
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null)
        {
            onEnter(gameObject);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (onBeginDrag != null)
        {
            onBeginDrag(eventData);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null)
        {
            onDrag(eventData);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (onEndDrag != null)
        {
            onEndDrag(eventData);
        }
    }
}
