// Stand-in for the Unity event system (UnityEngine.EventSystems): EventSystem with its graphic raycast,
// the event data, the handler interfaces, ExecuteEvents and EventTrigger; plus InputDriver, the stand-in-only
// entry through which the host and the tests click and drag as a person's touch would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface IUpdateSelectedHandler : IEventSystemHandler { void OnUpdateSelected(BaseEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
    public interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }

    public abstract class AbstractEventData
    {
        protected bool m_Used;
        public virtual void Reset() => m_Used = false;
        public virtual void Use() => m_Used = true;
        public virtual bool used => m_Used;
    }

    public class BaseEventData : AbstractEventData
    {
        readonly EventSystem m_EventSystem;
        public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
        public GameObject selectedObject
        {
            get => m_EventSystem?.currentSelectedGameObject;
            set => m_EventSystem?.SetSelectedGameObject(value, this);
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public GameObject pointerEnter { get; set; }
        public GameObject lastPress { get; private set; }
        public GameObject rawPointerPress { get; set; }
        GameObject m_PointerPress;
        public GameObject pointerPress
        {
            get => m_PointerPress;
            set { if (m_PointerPress != value) { lastPress = m_PointerPress; m_PointerPress = value; } }
        }
        public GameObject pointerDrag { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public List<GameObject> hovered = new List<GameObject>();
        public bool eligibleForClick { get; set; }
        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public float clickTime { get; set; }
        public int clickCount { get; set; }
        public Vector2 scrollDelta { get; set; }
        public bool useDragThreshold { get; set; }
        public bool dragging { get; set; }
        public InputButton button { get; set; }
        public Camera enterEventCamera => null;   // an overlay canvas: no camera
        public Camera pressEventCamera => null;
        public bool IsPointerMoving() => delta.sqrMagnitude > 0f;
        public bool IsScrolling() => scrollDelta.sqrMagnitude > 0f;
    }

    public struct RaycastResult
    {
        GameObject m_GameObject;
        public GameObject gameObject { get => m_GameObject; set => m_GameObject = value; }
        public float distance;
        public float index;
        public int depth;
        public int sortingLayer;
        public int sortingOrder;
        public Vector3 worldPosition;
        public Vector3 worldNormal;
        public Vector2 screenPosition;
        public bool isValid => m_GameObject != null;
        public void Clear() => this = default;
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;
        GameObject m_Selected;
        bool m_Selecting;

        // The live event system; one is made on demand, as a scene's EventSystem object would hold it.
        public static EventSystem current
        {
            get
            {
                // Unity's getter only returns the system that was last enabled, and gives null
                // when there is none. This stub instead finds one, or builds a new EventSystem
                // object, the first time it is read.
                if (s_Current == null) s_Current = FindObjectOfType<EventSystem>() ?? new GameObject("EventSystem").AddComponent<EventSystem>();
                return s_Current;
            }
            set => s_Current = value;
        }

        public GameObject currentSelectedGameObject => m_Selected;
        public GameObject firstSelectedGameObject { get; set; }
        public bool sendNavigationEvents { get; set; } = true;
        public int pixelDragThreshold { get; set; } = 10;
        public bool alreadySelecting => m_Selecting;

        protected override void OnEnable() { if (s_Current == null) s_Current = this; }
        protected override void OnDisable() { if (s_Current == this) s_Current = null; }

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            // A call made while a selection is already in progress returns here silently. Unity
            // logs an error in that case before it returns.
            if (m_Selecting || selected == m_Selected) return;
            m_Selecting = true;
            ExecuteEvents.Execute(m_Selected, pointer, ExecuteEvents.deselectHandler);
            m_Selected = selected;
            ExecuteEvents.Execute(m_Selected, pointer, ExecuteEvents.selectHandler);
            m_Selecting = false;
        }

        // True while a touch (a tap or drag of InputDriver) is over an object that takes raycasts.
        public bool IsPointerOverGameObject() => IsPointerOverGameObject(-1);
        /// <summary>
        /// The id is ignored: any id answers for the one touch that InputDriver holds. Unity looks
        /// up the pointer data for that id in its input module.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId) => InputDriver.s_Pointer != null && InputDriver.s_Pointer.pointerEnter != null;

        // The active, enabled graphics with raycastTarget whose world rect holds the point (groups that block no
        // raycasts excepted), topmost first: by the sorting order of their canvas, then later in the hierarchy.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            // Unlike Unity's GraphicRaycaster, graphics need no Canvas or raycaster above them,
            // sorting layers and render modes are not read, and masks or alpha hit tests do not
            // clip a hit. Only CanvasGroup.blocksRaycasts filters graphics out.
            var hits = new List<(Graphic g, int order, int depth)>();
            int depth = 0;
            foreach (GameObject root in EngineHost.RootObjects())
                Collect(root.transform, 0, hits, ref depth, eventData.position);
            int i = 0;
            foreach (var h in hits.OrderByDescending(h => h.order).ThenByDescending(h => h.depth))
                raycastResults.Add(new RaycastResult
                {
                    gameObject = h.g.gameObject, depth = h.depth, index = i++, sortingOrder = h.order,
                    screenPosition = eventData.position, worldPosition = eventData.position, worldNormal = Vector3.back,
                });
        }

        static void Collect(Transform t, int order, List<(Graphic, int, int)> hits, ref int depth, Vector2 p)
        {
            if (!t.gameObject.activeInHierarchy) return;
            Canvas c = t.GetComponent<Canvas>();
            if (c != null && c.enabled && (c.overrideSorting || c.isRootCanvas)) order = c.sortingOrder;
            foreach (Graphic g in t.GetComponents<Graphic>())
                if (g.isActiveAndEnabled && g.raycastTarget && Holds(g.rectTransform, p) && CanvasGroup.Allows(t, x => x.blocksRaycasts))
                    hits.Add((g, order, depth));
            depth++;
            for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), order, hits, ref depth, p);
        }

        // Whether the node's world quad (GetWorldCorners) holds the point; an empty quad holds nothing.
        internal static bool Holds(RectTransform rt, Vector2 p)
        {
            if (rt == null) return false;
            var c = new Vector3[4];
            rt.GetWorldCorners(c);
            float area = 0f;
            int sign = 0;
            for (int i = 0; i < 4; i++)
            {
                Vector2 a = c[i], b = c[(i + 1) % 4];
                area += a.x * b.y - b.x * a.y;
                float cross = (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
                int s = cross > 1e-4f ? 1 : cross < -1e-4f ? -1 : 0;
                if (s != 0) { if (sign != 0 && s != sign) return false; sign = s; }
            }
            return Math.Abs(area) > 1e-6f;
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static T ValidateEventData<T>(BaseEventData data) where T : class
            => data as T ?? throw new ArgumentException($"Invalid type: {data.GetType()} passed to event expecting {typeof(T)}");
        static EventFunction<T> P<T>(Action<T, PointerEventData> f) => (h, d) => f(h, ValidateEventData<PointerEventData>(d));

        public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = P<IPointerEnterHandler>((h, d) => h.OnPointerEnter(d));
        public static EventFunction<IPointerExitHandler> pointerExitHandler { get; } = P<IPointerExitHandler>((h, d) => h.OnPointerExit(d));
        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = P<IPointerDownHandler>((h, d) => h.OnPointerDown(d));
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = P<IPointerUpHandler>((h, d) => h.OnPointerUp(d));
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = P<IPointerClickHandler>((h, d) => h.OnPointerClick(d));
        public static EventFunction<IInitializePotentialDragHandler> initializePotentialDrag { get; } = P<IInitializePotentialDragHandler>((h, d) => h.OnInitializePotentialDrag(d));
        public static EventFunction<IBeginDragHandler> beginDragHandler { get; } = P<IBeginDragHandler>((h, d) => h.OnBeginDrag(d));
        public static EventFunction<IDragHandler> dragHandler { get; } = P<IDragHandler>((h, d) => h.OnDrag(d));
        public static EventFunction<IEndDragHandler> endDragHandler { get; } = P<IEndDragHandler>((h, d) => h.OnEndDrag(d));
        public static EventFunction<IDropHandler> dropHandler { get; } = P<IDropHandler>((h, d) => h.OnDrop(d));
        public static EventFunction<IScrollHandler> scrollHandler { get; } = P<IScrollHandler>((h, d) => h.OnScroll(d));
        public static EventFunction<ISelectHandler> selectHandler { get; } = (h, d) => h.OnSelect(d);
        public static EventFunction<IDeselectHandler> deselectHandler { get; } = (h, d) => h.OnDeselect(d);
        public static EventFunction<IUpdateSelectedHandler> updateSelectedHandler { get; } = (h, d) => h.OnUpdateSelected(d);
        public static EventFunction<ISubmitHandler> submitHandler { get; } = (h, d) => h.OnSubmit(d);
        public static EventFunction<ICancelHandler> cancelHandler { get; } = (h, d) => h.OnCancel(d);

        // The components of the object that take T: behaviours only while active and enabled.
        static List<T> Handlers<T>(GameObject go) where T : IEventSystemHandler
            => go == null || !go.activeInHierarchy ? new List<T>()
             : go.GetComponents<Component>().Where(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)).Cast<T>().ToList();

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            List<T> handlers = Handlers<T>(target);
            foreach (T h in handlers)
            {
                try { functor(h, eventData); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return handlers.Count > 0;
        }

        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            for (Transform t = root == null ? null : root.transform; t != null; t = t.parent)
                if (Execute(t.gameObject, eventData, callbackFunction)) return t.gameObject;
            return null;
        }

        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler => Handlers<T>(go).Count > 0;

        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            for (Transform t = root == null ? null : root.transform; t != null; t = t.parent)
                if (CanHandleEvent<T>(t.gameObject)) return t.gameObject;
            return null;
        }
    }

    // Receives every event and hands it to the virtual method of its name (subclasses override what they need).
    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler,
        IPointerClickHandler, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler,
        IScrollHandler, IUpdateSelectedHandler, ISelectHandler, IDeselectHandler, ISubmitHandler, ICancelHandler
    {
        /// <summary>
        /// Every body here is empty and the class holds no triggers list. Unity's EventTrigger
        /// methods invoke the entries of that list for the matching event; here only a subclass's
        /// overrides react.
        /// </summary>
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerClick(PointerEventData eventData) { }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnDrop(PointerEventData eventData) { }
        public virtual void OnScroll(PointerEventData eventData) { }
        public virtual void OnUpdateSelected(BaseEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
        public virtual void OnSubmit(BaseEventData eventData) { }
        public virtual void OnCancel(BaseEventData eventData) { }
    }

    // Stand-in only: a person's touch, delivered in the order Unity's input module delivers a touch's events.
    public static class InputDriver
    {
        internal static PointerEventData s_Pointer;   // the touch in progress, if any
        const int DragSteps = 5;

        public static Vector2 CenterOf(GameObject go)
        {
            if (go.transform is RectTransform rt) return rt.TransformPoint(rt.rect.center);
            return go.transform.position;
        }

        // A click on the node: enter, down, up and click go to the first handler on the node or its parents.
        // False if the node is not active in hierarchy, or no active, enabled (and interactable) handler took the click.
        public static bool Tap(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            return Release(Press(go, CenterOf(go)), go);
        }

        // Press on `from`, begin the drag on the first drag handler up its hierarchy, drag in a few steps to the
        // centre of `to` (hover and enter/exit following what is under the point), then release there: drop on
        // what lies under the end point, end drag. False if `from` is inactive or nothing took the drag.
        public static bool Drag(GameObject from, GameObject to)
        {
            if (from == null || !from.activeInHierarchy || to == null) return false;
            Vector2 start = CenterOf(from), end = CenterOf(to);
            PointerEventData e = Press(from, start);
            for (int i = 1; i <= DragSteps; i++)
            {
                Vector2 p = Vector2.Lerp(start, end, (float)i / DragSteps);
                e.delta = p - e.position;
                e.position = p;
                e.pointerCurrentRaycast = Raycast(e);
                Hover(e, e.pointerCurrentRaycast.gameObject);
                if (e.pointerDrag == null) continue;
                if (!e.dragging)
                {
                    float threshold = EventSystem.current.pixelDragThreshold;
                    if (e.useDragThreshold && (p - e.pressPosition).sqrMagnitude < threshold * threshold) continue;
                    ExecuteEvents.Execute(e.pointerDrag, e, ExecuteEvents.beginDragHandler);
                    e.dragging = true;
                }
                if (e.pointerPress != e.pointerDrag)
                {
                    ExecuteEvents.Execute(e.pointerPress, e, ExecuteEvents.pointerUpHandler);
                    e.eligibleForClick = false;
                    e.pointerPress = null;
                    e.rawPointerPress = null;
                }
                ExecuteEvents.Execute(e.pointerDrag, e, ExecuteEvents.dragHandler);
            }
            e.delta = Vector2.zero;
            bool dragged = e.dragging;
            Release(e, e.pointerCurrentRaycast.gameObject);
            return dragged;
        }

        static RaycastResult Raycast(PointerEventData e)
        {
            var results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(e, results);
            return results.FirstOrDefault();
        }

        static PointerEventData Press(GameObject go, Vector2 pos)
        {
            var e = new PointerEventData(EventSystem.current)
            {
                pointerId = 0, position = pos, pressPosition = pos, button = PointerEventData.InputButton.Left,
                eligibleForClick = true, useDragThreshold = true, clickCount = 1, clickTime = Time.unscaledTime,
            };
            // The press goes straight to go with no raycast, so it lands there even when another
            // graphic lies on top. A real touch in Unity would hit whatever its raycast finds
            // first.
            var hit = new RaycastResult { gameObject = go, screenPosition = pos, worldPosition = pos };
            e.pointerCurrentRaycast = e.pointerPressRaycast = hit;
            s_Pointer = e;
            Hover(e, go);
            // Unity's input module also deselects the selected object when a press lands on a
            // different select handler. This press leaves the selection as it is.
            GameObject pressed = ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerDownHandler)
                                 ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            e.pointerPress = pressed;
            e.rawPointerPress = go;
            e.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(go);
            if (e.pointerDrag != null) ExecuteEvents.Execute(e.pointerDrag, e, ExecuteEvents.initializePotentialDrag);
            return e;
        }

        // Lifts the touch over `over`: up, then click (same handler as pressed) or drop, end drag, exit.
        // True if a click went to a handler that takes it (a Selectable only while interactable).
        static bool Release(PointerEventData e, GameObject over)
        {
            bool clicked = false;
            ExecuteEvents.Execute(e.pointerPress, e, ExecuteEvents.pointerUpHandler);
            GameObject up = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
            if (e.pointerPress != null && e.pointerPress == up && e.eligibleForClick)
            {
                clicked = e.pointerPress.GetComponents<IPointerClickHandler>().Any(h => !(h is Behaviour b && !b.isActiveAndEnabled) && !(h is Selectable s && !s.IsInteractable()));
                ExecuteEvents.Execute(e.pointerPress, e, ExecuteEvents.pointerClickHandler);
            }
            else if (e.pointerDrag != null && e.dragging)
                ExecuteEvents.ExecuteHierarchy(over, e, ExecuteEvents.dropHandler);
            if (e.pointerDrag != null && e.dragging) ExecuteEvents.Execute(e.pointerDrag, e, ExecuteEvents.endDragHandler);
            e.eligibleForClick = e.dragging = false;
            e.pointerPress = e.rawPointerPress = e.pointerDrag = null;
            Hover(e, null);
            s_Pointer = null;
            return clicked;
        }

        // Unity's exit-and-enter: exits up to the common parent of the old and new objects, enters below it.
        static void Hover(PointerEventData e, GameObject newEnter)
        {
            if (newEnter == null || e.pointerEnter == null)
            {
                foreach (GameObject h in e.hovered.ToArray()) ExecuteEvents.Execute(h, e, ExecuteEvents.pointerExitHandler);
                e.hovered.Clear();
                if (newEnter == null) { e.pointerEnter = null; return; }
            }
            if (e.pointerEnter == newEnter) return;
            Transform common = null;
            if (e.pointerEnter != null)
            {
                for (Transform a = e.pointerEnter.transform; a != null && common == null; a = a.parent)
                    if (newEnter.transform.IsChildOf(a)) common = a;
                for (Transform t = e.pointerEnter.transform; t != null && t != common; t = t.parent)
                {
                    ExecuteEvents.Execute(t.gameObject, e, ExecuteEvents.pointerExitHandler);
                    e.hovered.Remove(t.gameObject);
                }
            }
            e.pointerEnter = newEnter;
            for (Transform t = newEnter.transform; t != null && t != common; t = t.parent)
            {
                ExecuteEvents.Execute(t.gameObject, e, ExecuteEvents.pointerEnterHandler);
                e.hovered.Add(t.gameObject);
            }
        }
    }
}
