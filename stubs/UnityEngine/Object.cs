// Stand-in for Unity's engine (UnityEngine): Object, GameObject, Component, Behaviour and MonoBehaviour,
// with only the members that the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        // As in Unity, a destroyed object compares equal to null and reads as false.
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (!a && !b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned in this stub; a component passed as original throws
            // InvalidCastException, while Unity clones the component's whole object and returns
            // the copied component.
            var copy = EngineHost.Clone((GameObject)(Object)original, null);
            EngineHost.roots.Add(copy);
            EngineHost.Awake(copy);
            return (T)(Object)copy;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)(Object)EngineHost.Clone((GameObject)(Object)original, parent);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj)
                EngineHost.destroying.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // The root of any object passed is kept here, whereas Unity's DontDestroyOnLoad only
            // works for root objects and only warns for a child.
            var go = target as GameObject ?? ((Component)target).gameObject;
            EngineHost.kept.Add(go.transform.root.gameObject);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineHost.Objects().SelectMany(g => g.GetComponents<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        internal GameObject(string name, bool active)
        {
            this.name = name;
            activeSelf = active;
        }

        // A RectTransform among the types takes the place of the Transform, as in Unity.
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            Add(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(type);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            // Only Awake runs on activation here; Unity also sends OnEnable or OnDisable to the
            // object's enabled scripts.
            EngineHost.Awake(this);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            var c = Add((Component)Activator.CreateInstance(type, true));
            EngineHost.Awake(this);
            return c;
        }

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (var c in GetComponents<MonoBehaviour>())
                EngineHost.Call(c, methodName, value);
        }

        // A name with '/' is a path that must end the object's path.
        public static GameObject Find(string name)
        {
            var path = name.Split('/').Reverse().ToArray();
            return EngineHost.Objects().FirstOrDefault(g =>
            {
                var t = g.transform;
                foreach (var part in path)
                {
                    if (t == null || t.gameObject.name != part)
                        return false;
                    t = t.parent;
                }
                return true;
            });
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineHost.Objects().Where(g => g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() != null)
                    return t.GetComponent<T>();
            return default;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            EngineHost.invokes.Add((this, methodName, Time.time + time));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            EngineHost.StartCoroutine(this, routine);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}
