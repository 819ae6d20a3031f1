// Stand-in for the Unity engine: Transform, RectTransform, RectTransformUtility (hierarchy and geometry).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        internal Transform() { }

        public bool hasChanged { get; set; }
        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (Attach(p, worldPositionStays)) Engine.Refresh(m_GameObject);
        }
        internal bool Attach(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_Parent)) return false;
            for (Transform t = p; t is not null; t = t.m_Parent)
                if (ReferenceEquals(t, this)) { Debug.LogError("Cannot make a transform a child of itself."); return false; }
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            m_Parent?.m_Children.Remove(this);
            m_Parent = p;
            if (p is not null) { p.m_Children.Add(this); m_GameObject.m_DontDestroy = false; }
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p is null ? Vector3.one : p.lossyScale;
                m_LocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            hasChanged = true;
            return true;
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Transform root { get { Transform t = this; while (t.m_Parent is not null) t = t.m_Parent; return t; } }
        public int childCount => m_Children.Count;
        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count) throw new UnityException("Transform child out of bounds");
            return m_Children[index];
        }
        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();
        public bool IsChildOf(Transform p) { for (Transform t = this; t is not null; t = t.m_Parent) if (ReferenceEquals(t, p)) return true; return false; }
        List<Transform> Siblings => m_Parent?.m_Children;
        public int GetSiblingIndex() => Siblings?.IndexOf(this) ?? Engine.RootIndex(m_GameObject);
        public void SetSiblingIndex(int index)
        {
            List<Transform> s = Siblings;
            // A root object's index is left unchanged in this stub, unlike Unity, where root
            // objects can be reordered within their scene.
            if (s == null) return;
            s.Remove(this);
            s.Insert(Math.Max(0, Math.Min(index, s.Count)), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void DetachChildren() { foreach (Transform c in m_Children.ToArray()) c.SetParent(null, true); }

        // Find: a direct path of child names ("a/b/c"), inactive children included.
        public Transform Find(string n)
        {
            if (n == null) throw new ArgumentNullException(nameof(n));
            if (n == "") return this;
            return FindPath(this, n.Split('/'), 0);
        }
        static Transform FindPath(Transform t, string[] seg, int i)
        {
            if (i == seg.Length) return t;
            if (seg[i] == "") return FindPath(t, seg, i + 1);
            if (seg[i] == "..") return t.m_Parent is null ? null : FindPath(t.m_Parent, seg, i + 1);
            foreach (Transform c in t.m_Children)
                if (c.name == seg[i]) { Transform r = FindPath(c, seg, i + 1); if (r is not null) return r; }
            return null;
        }
        [Obsolete] public Transform FindChild(string n) => Find(n);

        public Vector3 localPosition { get => m_LocalPosition; set { m_LocalPosition = value; hasChanged = true; } }
        public Quaternion localRotation { get => m_LocalRotation; set { m_LocalRotation = value.normalized; hasChanged = true; } }
        public Vector3 localScale { get => m_LocalScale; set { m_LocalScale = value; hasChanged = true; } }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 position
        {
            get => m_Parent is null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
            set => localPosition = m_Parent is null ? value : m_Parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => localRotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => m_Parent is null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_Parent is null ? v : m_Parent.TransformPoint(v);
        }
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 v = m_Parent is null ? w : m_Parent.InverseTransformPoint(w);
            v = Quaternion.Inverse(m_LocalRotation) * (v - m_LocalPosition);
            return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
        }
        public Vector3 InverseTransformPoint(float x, float y, float z) => InverseTransformPoint(new Vector3(x, y, z));
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
        public Vector3 TransformVector(Vector3 v) => TransformPoint(v) - TransformPoint(Vector3.zero);
        public Vector3 InverseTransformVector(Vector3 v) => InverseTransformPoint(v) - InverseTransformPoint(Vector3.zero);

        public void Translate(Vector3 t) => Translate(t, Space.Self);
        public void Translate(Vector3 t, Space space) => position += space == Space.Self ? TransformDirection(t) : t;
        public void Translate(float x, float y, float z, Space space = Space.Self) => Translate(new Vector3(x, y, z), space);
        public void Rotate(Vector3 euler, Space space = Space.Self)
        {
            Quaternion q = Quaternion.Euler(euler);
            if (space == Space.Self) localRotation = m_LocalRotation * q; else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z, Space space = Space.Self) => Rotate(new Vector3(x, y, z), space);
        public void Rotate(Vector3 axis, float angle, Space space = Space.Self) => Rotate(Quaternion.AngleAxis(angle, axis).eulerAngles, space);
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) { Vector3 d = worldPosition - position; if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d); }
        public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public enum Edge { Left, Right, Top, Bottom }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        internal RectTransform() { }

        /// <summary>
        /// The x and y of localPosition are read and written directly, unlike Unity, where
        /// anchoredPosition is the pivot's offset from the anchor reference point; the two only
        /// agree when the anchors and the parent's pivot sit at the same point, as with the centred
        /// defaults.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(m_LocalPosition.x, m_LocalPosition.y);
            set => localPosition = new Vector3(value.x, value.y, m_LocalPosition.z);
        }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }

        // The size: sizeDelta, plus the parent's size times the anchors' spread when stretched.
        Vector2 Size
        {
            get
            {
                Vector2 s = sizeDelta;
                if (anchorMin != anchorMax && m_Parent is RectTransform p) s += Vector2.Scale(p.Size, anchorMax - anchorMin);
                return s;
            }
        }
        public Rect rect { get { Vector2 s = Size; return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y); } }
        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
            set { Vector2 d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
            set { Vector2 d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            Vector2 s = sizeDelta;
            s[i] = size - (Size[i] - sizeDelta[i]);
            sizeDelta = s;
        }
        /// <summary>
        /// Only the size along the edge's axis is set, and the inset and the edge's side are
        /// ignored, unlike Unity, which also moves the anchors to that edge and places the rect at
        /// the inset.
        /// </summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size) => SetSizeWithCurrentAnchors(edge <= Edge.Right ? Axis.Horizontal : Axis.Vertical, size);
        /// <summary>
        /// The body is empty here, whereas Unity recalculates the rect transform data at this call.
        /// </summary>
        public void ForceUpdateRectTransforms() { }

        public void GetLocalCorners(Vector3[] c)
        {
            Rect r = rect;
            c[0] = new Vector3(r.xMin, r.yMin); c[1] = new Vector3(r.xMin, r.yMax);
            c[2] = new Vector3(r.xMax, r.yMax); c[3] = new Vector3(r.xMax, r.yMin);
        }
        // Corners in world space: bottom-left, top-left, top-right, bottom-right.
        public void GetWorldCorners(Vector3[] c)
        {
            GetLocalCorners(c);
            for (int i = 0; i < 4; i++) c[i] = TransformPoint(c[i]);
        }
    }

    // An overlay canvas: a screen point is the same world point.
    public static class RectTransformUtility
    {
        /// <summary>
        /// The camera is ignored and the result is always true, unlike Unity, which projects
        /// through the camera for a camera-space or world canvas and returns false when the ray
        /// misses the rectangle's plane.
        /// </summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect == null ? 0 : rect.position.z);
            return true;
        }
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out Vector3 w);
            localPoint = rect.InverseTransformPoint(w);
            return true;
        }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => RectangleContainsScreenPoint(rect, screenPoint, null);
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out Vector2 p);
            return rect.rect.Contains(p);
        }
        /// <summary>
        /// The world point is returned as is, without the projection through the camera that Unity
        /// applies when a camera is given.
        /// </summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => worldPoint;
    }
}
