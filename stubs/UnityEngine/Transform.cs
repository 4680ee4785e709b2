// Stand-in for the Unity engine: Transform (hierarchy, local and world position, rotation and scale).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position, rotation and scale of a GameObject relative to its parent; world values are composed from
    /// the parent chain, and setting a world value recomputes the local one.
    /// </summary>
    public class Transform : Component
    {
        internal Vector3 m_vLocalPosition = Vector3.zero;
        internal Quaternion m_qLocalRotation = Quaternion.identity;
        internal Vector3 m_vLocalScale = Vector3.one;
        internal Transform m_pParent;
        internal readonly List<Transform> m_pChildren = new List<Transform>();

        internal Transform()
        {
        }

        // ---- hierarchy ----

        public Transform parent
        {
            get { return m_pParent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (!(parent is null) && parent.m_bDestroyed)
            {
                parent = null;
            }
            if (ReferenceEquals(parent, m_pParent))
            {
                return;
            }
            for (Transform t = parent; !(t is null); t = t.m_pParent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("A transform cannot become a child of itself or of its own child");
                    return;
                }
            }
            Vector3 vPos = position;
            Quaternion qRot = rotation;
            Vector3 vScale = lossyScale;
            if (!(m_pParent is null))
            {
                m_pParent.m_pChildren.Remove(this);
            }
            m_pParent = parent;
            if (!(parent is null))
            {
                parent.m_pChildren.Add(this);
            }
            if (worldPositionStays)
            {
                position = vPos;
                rotation = qRot;
                if (parent is null)
                {
                    m_vLocalScale = vScale;
                }
                else
                {
                    Vector3 vParentScale = parent.lossyScale;
                    m_vLocalScale = new Vector3(Div(vScale.x, vParentScale.x), Div(vScale.y, vParentScale.y), Div(vScale.z, vParentScale.z));
                }
            }
            EngineLoop.OnActivated(m_pGameObject);
        }

        /// <summary>The descendant at the relative path "a/b/c" (inactive children included); null if none.</summary>
        public Transform Find(string name)
        {
            if (name == null)
            {
                return null;
            }
            Transform t = this;
            foreach (string sSegment in name.Split('/'))
            {
                if (sSegment.Length == 0)
                {
                    continue;
                }
                Transform pNext = null;
                foreach (Transform pChild in t.m_pChildren)
                {
                    if (pChild.m_pGameObject.name == sSegment)
                    {
                        pNext = pChild;
                        break;
                    }
                }
                if (pNext is null)
                {
                    return null;
                }
                t = pNext;
            }
            return t;
        }

        // ---- local values ----

        public Vector3 localPosition
        {
            get { return m_vLocalPosition; }
            set { m_vLocalPosition = value; }
        }

        public Vector3 localScale
        {
            get { return m_vLocalScale; }
            set { m_vLocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_qLocalRotation.eulerAngles; }
            set { m_qLocalRotation = Quaternion.Euler(value); }
        }

        // ---- world values ----

        public Vector3 position
        {
            get { return m_pParent is null ? m_vLocalPosition : m_pParent.TransformPoint(m_vLocalPosition); }
            set { m_vLocalPosition = m_pParent is null ? value : m_pParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_pParent is null ? m_qLocalRotation : m_pParent.rotation * m_qLocalRotation; }
            set { m_qLocalRotation = m_pParent is null ? value : Quaternion.Inverse(m_pParent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return m_pParent is null ? m_vLocalScale : Vector3.Scale(m_pParent.lossyScale, m_vLocalScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        /// <summary>
        /// Read-only here; in Unity, setting up rotates the transform so its up axis points along
        /// the given vector.
        /// </summary>
        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        // ---- conversions ----

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 v = m_vLocalPosition + m_qLocalRotation * Vector3.Scale(m_vLocalScale, point);
            return m_pParent is null ? v : m_pParent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 v = m_pParent is null ? point : m_pParent.InverseTransformPoint(point);
            v = Quaternion.Inverse(m_qLocalRotation) * (v - m_vLocalPosition);
            return new Vector3(Div(v.x, m_vLocalScale.x), Div(v.y, m_vLocalScale.y), Div(v.z, m_vLocalScale.z));
        }

        // ---- LookAt: forward (+Z) toward the target, up toward worldUp ----

        public void LookAt(Transform target, Vector3 worldUp)
        {
            if (target is null)
            {
                return;
            }
            LookAt(target.position, worldUp);
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 vDir = worldPosition - position;
            if (vDir.sqrMagnitude < 1e-12f)
            {
                return;
            }
            rotation = Quaternion.LookRotation(vDir, worldUp);
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }
    }
}
