// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject. The run-time behind it (messages, frames, cloning) is Engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string m_name;
        [NonSerialized] internal bool m_destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.m_destroyed;
            bool bNull = b is null || b.m_destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && m_destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Returns only the name, unlike Unity, which appends the type in parentheses after it.
        /// </summary>
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return Engine.Instantiate(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Instantiate(original, position, rotation);
        }
        public static void Destroy(Object obj) { Engine.Destroy(obj); }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> m_components = new List<Component>();
        [NonSerialized] internal bool m_activeSelf = true;
        /// <summary>Set by the host on prefabs and other assets: they and their children stay out of the scene.</summary>
        [NonSerialized] internal bool m_isAsset;
        /// <summary>
        /// A plain field with no range check, unlike Unity, whose layer property accepts only 0 to
        /// 31.
        /// </summary>
        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.Register(this);
            foreach (Type t in components)
            {
                if (t != typeof(RectTransform)) AddComponent(t);
            }
        }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
        }

        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get { return m_activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }
        internal GameObject root { get { return transform.parent is null ? this : transform.parent.gameObject.root; } }
        internal bool inScene { get { return !m_destroyed && !root.m_isAsset; } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T t && !c.m_destroyed) return t;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_components)
            {
                if (c is T t) found.Add(t);
            }
            foreach (Transform child in go.transform.m_children) Collect(child.gameObject, found, includeInactive);
        }

        public void SetActive(bool value)
        {
            if (value == m_activeSelf) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_gameObject;
        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        [NonSerialized] internal bool m_awoken, m_live, m_started;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                Engine.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
    }

    /// <summary>
    /// Empty in this stub, so there is no CreateInstance, unlike Unity's ScriptableObject.
    /// </summary>
    public class ScriptableObject : Object
    {
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal float m_resumeAt;
    }

    public sealed class WaitForSeconds
    {
        internal float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The tooltip text is dropped, unlike Unity, whose attribute keeps it in a tooltip field.
        /// </summary>
        public TooltipAttribute(string tooltip) { }
    }

    /// <summary>Android's Java bridge: only declared by the scripts, never used here.</summary>
    public class AndroidJavaObject { }
}
