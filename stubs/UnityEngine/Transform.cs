// Stand-in for Unity's Transform and RectTransform (UnityEngine): local pose, parents that keep the
// world pose, children in order, world corners of a rectangle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component
    {
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal List<Transform> m_children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int index) { return m_children[index]; }

        public Vector3 lossyScale
        {
            get { return m_parent is null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return m_parent is null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent is null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent is null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent is null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.World) rotation = q * rotation;
            else localRotation = localRotation * q;
        }

        /// <summary>Keeps the world pose, as Unity does.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            Engine.Reparent(this, newParent);
            position = pos;
            rotation = rot;
            Vector3 ps = m_parent is null ? Vector3.one : m_parent.lossyScale;
            localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// A plain writable field, unlike Unity, where rect is read-only and derived from the
        /// anchors, pivot and sizeDelta.
        /// </summary>
        public Rect rect = new Rect(-50, -50, 100, 100);

        /// <summary>Bottom-left, top-left, top-right, bottom-right, in world space.</summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            corners[0] = TransformPoint(new Vector3(rect.x, rect.y, 0));
            corners[1] = TransformPoint(new Vector3(rect.x, rect.y + rect.height, 0));
            corners[2] = TransformPoint(new Vector3(rect.x + rect.width, rect.y + rect.height, 0));
            corners[3] = TransformPoint(new Vector3(rect.x + rect.width, rect.y, 0));
        }
    }
}
