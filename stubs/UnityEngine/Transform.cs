// Stand-in for Unity's engine (UnityEngine): Transform, RectTransform and the vector types. Rotation is
// two-dimensional, an angle about z, which is all the game turns its objects by.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Chains local positions and z angles through parents; world values sum up the chain, and
    /// reparenting moves the transform between its parent's children and the host's roots.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation;
        Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return m_Parent; }
        }

        public Transform root
        {
            get { return m_Parent == null ? this : m_Parent.root; }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>
        /// With worldPositionStays, position and z angle are kept but scale is not, while Unity
        /// also keeps the world scale.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var pos = position;
            var angle = Angle;
            if (m_Parent != null)
                m_Parent.children.Remove(this);
            else
                EngineHost.roots.Remove(gameObject);
            m_Parent = p;
            if (p != null)
                p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                eulerAngles = new Vector3(0, 0, angle);
            }
            EngineHost.Awake(gameObject);
        }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }

        float Angle
        {
            get { return (m_Parent == null ? 0 : m_Parent.Angle) + localRotation.angle; }
        }

        public Vector3 position
        {
            // Parent scale is ignored, unlike Unity, where it stretches the child's world
            // position.
            get { return m_Parent == null ? localPosition : m_Parent.position + m_Parent.TransformDirection(localPosition); }
            set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformDirection(value - m_Parent.position); }
        }

        public Vector3 eulerAngles
        {
            get { return new Vector3(0, 0, (Angle % 360 + 360) % 360); }
            set { localRotation = Quaternion.Euler(0, 0, value.z - (m_Parent == null ? 0 : m_Parent.Angle)); }
        }

        public Vector3 right
        {
            get { return TransformDirection(new Vector3(1, 0, 0)); }
        }

        /// <summary>
        /// Only zAngle is used; Unity also rotates about x and y.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation.angle += zAngle;
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return Turn(direction, Angle);
        }

        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            return Turn(direction, -Angle);
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double a = degrees * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(a) - v.y * Math.Sin(a)), (float)(v.x * Math.Sin(a) + v.y * Math.Cos(a)), v.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta;

        /// <summary>
        /// Here just localPosition's x and y, with anchors and pivot ignored, unlike Unity.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public struct Quaternion
    {
        internal float angle;

        /// <summary>
        /// Only z is kept; Unity's Euler uses all three angles.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { angle = z };
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 left
        {
            get { return new Vector2(-1, 0); }
        }

        public static Vector2 right
        {
            get { return new Vector2(1, 0); }
        }

        // The unsigned angle in degrees between two directions.
        public static float Angle(Vector2 from, Vector2 to)
        {
            double d = Math.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
            return d == 0 ? 0 : (float)(Math.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / d, -1, 1)) * 180 / Math.PI);
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator -(Vector3 a)
        {
            return new Vector3(-a.x, -a.y, -a.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator /(Vector3 a, float d)
        {
            return new Vector3(a.x / d, a.y / d, a.z / d);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
