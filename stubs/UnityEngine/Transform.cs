// Stand-in for Unity's UnityEngine.Transform and RectTransform: hierarchy, local and world position, rotation, scale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] internal Vector3 m_Position, m_Scale = Vector3.one;
        [NonSerialized] internal Quaternion m_Rotation = Quaternion.identity;

        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public Transform root => m_Parent == null ? this : m_Parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            m_Parent?.children.Remove(this);
            m_Parent = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                m_Scale = p == null ? scale : Div(scale, p.lossyScale);
            }
            Engine.Sync(gameObject);
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        public bool IsChildOf(Transform p) => this == p || (m_Parent != null && m_Parent.IsChildOf(p));

        public void SetAsFirstSibling()
        {
            // A root transform keeps its place here, while Unity moves it to the front of the
            // scene's root objects.
            if (m_Parent == null) return;
            m_Parent.children.Remove(this);
            m_Parent.children.Insert(0, this);
        }

        public Vector3 localPosition { get => m_Position; set => m_Position = value; }
        public Vector3 localScale { get => m_Scale; set => m_Scale = value; }
        public Vector3 localEulerAngles { get => m_Rotation.eulerAngles; set => m_Rotation = Quaternion.Euler(value); }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// Scales are multiplied axis by axis and rotation is ignored, where Unity's lossyScale
        /// accounts for rotated parents.
        /// </summary>
        public Vector3 lossyScale => m_Parent == null ? m_Scale : Mul(m_Parent.lossyScale, m_Scale);
        public Vector3 up => rotation * Vector3.up;

        public Vector3 position
        {
            get => m_Parent == null ? m_Position : m_Parent.TransformPoint(m_Position);
            set => m_Position = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_Parent == null ? m_Rotation : m_Parent.rotation * m_Rotation;
            set => m_Rotation = m_Parent == null ? value : Inverse(m_Parent.rotation) * value;
        }

        public void Rotate(Vector3 eulers) => m_Rotation = m_Rotation * Quaternion.Euler(eulers);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = m_Position + m_Rotation * Mul(m_Scale, p);
            return m_Parent == null ? v : m_Parent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_Parent != null) p = m_Parent.InverseTransformPoint(p);
            return Div(Inverse(m_Rotation) * (p - m_Position), m_Scale);
        }

        static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
    }

    // Every GameObject of the stand-in carries a RectTransform; anchors sit at the parent's centre with a centred pivot,
    // so anchoredPosition is localPosition's x and y.
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get => m_Position;
            set => m_Position = new Vector3(value.x, value.y, m_Position.z);
        }

        public Rect rect => new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y);

        public Vector2 offsetMax
        {
            get => anchoredPosition + sizeDelta / 2f;
            set
            {
                Vector2 min = anchoredPosition - sizeDelta / 2f;
                sizeDelta = value - min;
                anchoredPosition = min + sizeDelta / 2f;
            }
        }
    }
}
