// Stand-in for the Unity engine's run-time (UnityEngine): the scene, Unity's messages found by
// reflection, frames, Invoke and coroutines, cloning with Instantiate, Destroy at the end of the
// frame, trigger enters, and a text picture of the screen for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public double at;
            public float repeat;
        }

        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<Object> s_toDestroy = new List<Object>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> s_overlaps = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>True once the host has loaded the scene; before that, building sends no messages.</summary>
        public static bool Loaded { get; private set; }

        /// <summary>Empties the scene and the clock, for a host that loads a new scene in the same process.</summary>
        public static void Reset()
        {
            s_objects.Clear();
            s_invokes.Clear();
            s_coroutines.Clear();
            s_toDestroy.Clear();
            s_overlaps.Clear();
            Loaded = false;
            Time.Reset();
            Input.Reset();
            Resources.Reset();
        }

        /// <summary>Marks a prefab or other asset that the host made: it and its children stay out of the scene.</summary>
        public static GameObject MarkAsset(GameObject go)
        {
            go.m_isAsset = true;
            return go;
        }

        /// <summary>Awake and OnEnable on every active object, in hierarchy order.</summary>
        public static void LoadScene()
        {
            Loaded = true;
            foreach (GameObject root in Roots()) Activate(root);
        }

        /// <summary>One frame of 1/60 s: Start, Update, coroutines, invokes, trigger enters, then destroys.</summary>
        public static void Frame()
        {
            Time.Step();
            Input.BeginFrame();
            List<Behaviour> behaviours = ActiveBehaviours();
            foreach (Behaviour b in behaviours)
            {
                if (b.m_live && !b.m_started)
                {
                    b.m_started = true;
                    Send(b, "Start");
                }
            }
            foreach (Behaviour b in behaviours)
            {
                if (b.m_live && b.m_started && !b.m_destroyed) Send(b, "Update");
            }
            RunCoroutines();
            RunInvokes();
            // Trigger enters come once per frame, after Update, coroutines and invokes; in Unity
            // they come from the physics step, which runs before Update at its own fixed rate.
            RunTriggers();
            FlushDestroy();
            Input.EndFrame();
        }

        public static void RunSeconds(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>OnApplicationPause(paused) on every live behaviour.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (Behaviour b in ActiveBehaviours())
            {
                if (b.m_live) Send(b, "OnApplicationPause", paused);
            }
        }

        /// <summary>The first active object in the scene with this name, in hierarchy order.</summary>
        public static GameObject Find(string name)
        {
            // Only the object's name is compared, so a name holding '/' finds nothing here, while
            // Unity's GameObject.Find reads such a name as a path down the hierarchy.
            return ActiveObjects().FirstOrDefault(go => go.name == name);
        }

        /// <summary>Clicks the topmost active button in the named object: later children lie on top.</summary>
        public static bool Tap(string name)
        {
            GameObject go = Find(name);
            Button button = go == null ? null : go.GetComponentsInChildren<Button>().LastOrDefault(b => b.enabled);
            if (button == null) return false;
            button.onClick.Invoke();
            return true;
        }

        /// <summary>Every active object with what it shows, indented by depth.</summary>
        public static string Describe()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in Roots()) Describe(root, 0, sb);
            return sb.ToString();
        }

        static void Describe(GameObject go, int depth, StringBuilder sb)
        {
            if (!go.activeInHierarchy) return;
            Vector3 p = go.transform.position;
            sb.Append(' ', depth * 2).AppendFormat("{0} ({1:0.00}, {2:0.00})", go.name, p.x, p.y);
            foreach (Component c in go.m_components)
            {
                string shown = c is IShown s ? s.Shown() : null;
                if (!string.IsNullOrEmpty(shown)) sb.Append(' ').Append(shown);
            }
            sb.AppendLine();
            foreach (Transform child in go.transform.m_children) Describe(child.gameObject, depth + 1, sb);
        }

        internal interface IShown
        {
            string Shown();
        }

        internal static void Register(GameObject go) { s_objects.Add(go); }

        static List<GameObject> Roots()
        {
            return s_objects.Where(go => go.transform.m_parent is null && go.inScene).ToList();
        }

        static List<Behaviour> ActiveBehaviours()
        {
            return ActiveObjects().SelectMany(go => go.m_components.OfType<Behaviour>()).ToList();
        }

        /// <summary>Every active scene object, in hierarchy order.</summary>
        public static List<GameObject> ActiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in Roots()) Walk(root, list);
            return list;
        }

        static void Walk(GameObject go, List<GameObject> list)
        {
            if (!go.m_activeSelf || go.m_destroyed) return;
            list.Add(go);
            foreach (Transform child in go.transform.m_children) Walk(child.gameObject, list);
        }

        static bool Running(GameObject go) { return Loaded && go.inScene && go.activeInHierarchy; }

        internal static void ComponentAdded(Component c)
        {
            if (c is Behaviour b && Running(c.gameObject)) Wake(b);
        }

        static void Wake(Behaviour b)
        {
            if (!b.m_awoken)
            {
                b.m_awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.m_live && !b.m_destroyed && b.gameObject.activeInHierarchy)
            {
                b.m_live = true;
                Send(b, "OnEnable");
            }
        }

        static void Sleep(Behaviour b)
        {
            if (!b.m_live) return;
            b.m_live = false;
            // Sleep runs when a behaviour is disabled as well as when its object goes inactive, so
            // disabling a component stops its coroutines here; in Unity a disabled component's
            // coroutines keep running, and only deactivating or destroying the GameObject stops
            // them.
            StopCoroutines(b as MonoBehaviour);
            Send(b, "OnDisable");
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (!Loaded || !go.inScene) return;
            if (nowActive) Activate(go);
            else Deactivate(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_gameObject is null || !Running(b.gameObject)) return;
            if (b.enabled) Wake(b);
            else Sleep(b);
        }

        static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy || go.m_destroyed) return;
            foreach (Behaviour b in go.m_components.OfType<Behaviour>().ToList())
            {
                if (go.activeInHierarchy) Wake(b);
            }
            foreach (Transform child in go.transform.m_children.ToList()) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Behaviour b in go.m_components.OfType<Behaviour>().ToList()) Sleep(b);
            foreach (Transform child in go.transform.m_children.ToList()) Deactivate(child.gameObject);
        }

        internal static void Reparent(Transform t, Transform newParent)
        {
            GameObject go = t.gameObject;
            bool wasActive = go.activeInHierarchy;
            if (!(t.m_parent is null)) t.m_parent.m_children.Remove(t);
            t.m_parent = newParent;
            if (!(newParent is null)) newParent.m_children.Add(t);
            if (wasActive != go.activeInHierarchy) ActivationChanged(go, !wasActive);
        }

        /// <summary>Calls a message by name, at any access level; an exception is logged, as Unity does.</summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            MethodInfo method = FindMethod(target.GetType(), message, args.Length);
            if (method == null && args.Length > 0)
            {
                // Like Unity, a message may be written without its parameter.
                method = FindMethod(target.GetType(), message, 0);
                args = new object[0];
            }
            if (method == null) return;
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException ?? e;
                Debug.LogError(inner.GetType().Name + ": " + inner.Message + " (" + target.GetType().Name + "." + message + ")\n" + inner.StackTrace);
            }
        }

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            (Type, string) key = (type, name + "/" + argCount);
            if (s_methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(AnyInstance).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
            }
            s_methods[key] = found;
            return found;
        }

        // ---- Invoke and coroutines, in game time ----

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
        {
            s_invokes.Add(new InvokeEntry { target = target, method = method, at = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            s_invokes.RemoveAll(e => e.target == target && (method == null || e.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_invokes.Where(e => e.at <= Time.time + 1e-4).OrderBy(e => e.at).ToList())
            {
                if (!s_invokes.Contains(e)) continue;
                if (e.repeat < 0) s_invokes.Remove(e);
                else e.at += Math.Max(e.repeat, 1e-3f);
                if (!e.target.m_destroyed) Send(e.target, e.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { m_owner = owner, m_routine = routine };
            s_coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            if (!(owner is null)) s_coroutines.RemoveAll(c => ReferenceEquals(c.m_owner, owner));
        }

        static void Step(Coroutine co)
        {
            if (!co.m_routine.MoveNext())
            {
                s_coroutines.Remove(co);
                return;
            }
            WaitForSeconds wait = co.m_routine.Current as WaitForSeconds;
            // Any yielded value other than WaitForSeconds resumes on the next frame, a yielded
            // Coroutine or WaitForEndOfFrame included; in Unity, yielding a Coroutine waits until
            // that coroutine has finished.
            co.m_resumeAt = wait == null ? Time.time + Time.deltaTime * 0.5f : Time.time + wait.m_seconds;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_coroutines.ToList())
            {
                if (s_coroutines.Contains(co) && co.m_resumeAt <= Time.time + 1e-4) Step(co);
            }
        }

        // ---- Instantiate and Destroy ----

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = rotation ?? source.transform.rotation;
            foreach (KeyValuePair<object, object> pair in map.ToList())
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            if (Running(copy)) Activate(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            copy.layer = source.layer;
            copy.m_activeSelf = source.m_activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform rt) ((RectTransform)copy.transform).rect = rt.rect;
            foreach (Component c in source.m_components)
            {
                if (c is Transform) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(nc);
                map[c] = nc;
            }
            foreach (Transform child in source.transform.m_children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.m_parent = copy.transform;
                copy.transform.m_children.Add(childCopy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Serialized fields only: public or [SerializeField], not static or [NonSerialized], of a type
        /// Unity serializes. The stand-in's own components copy all their fields but [NonSerialized].
        /// </summary>
        static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool own = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(AnyInstance))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (!own && (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serialized(f.FieldType))) continue;
                    f.SetValue(copy, Remap(f.GetValue(source), map));
                }
            }
        }

        static bool Serialized(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEvent).IsAssignableFrom(t)) return true;
            // Only this stub's own structs count as serialized; Unity also serializes a user
            // struct marked [Serializable], so such a field keeps its default in a clone here
            // where Unity would copy it.
            if (t.IsValueType) return t.Assembly == typeof(Engine).Assembly;
            if (t.IsArray) return Serialized(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
        }

        /// <summary>References into the cloned hierarchy point at their clones, in lists and arrays too.</summary>
        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (value is UnityEvent e) return e.Copy(target => (Object)Remap(target, map));
            Type t = value.GetType();
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) copy.Add(Remap(item, map));
                return copy;
            }
            if (t.IsValueType || value is string || !Serialized(t)) return value;
            object instance = Activator.CreateInstance(t, true);
            // Only public fields of a nested serializable object are copied; Unity also copies its
            // private [SerializeField] fields, which here keep what the constructor gave them.
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public)) f.SetValue(instance, Remap(f.GetValue(value), map));
            return instance;
        }

        internal static void Destroy(Object obj)
        {
            if (obj is null || obj.m_destroyed) return;
            if (obj is GameObject || obj is Component) s_toDestroy.Add(obj);
            else obj.m_destroyed = true;
        }

        static void FlushDestroy()
        {
            List<Object> pending = s_toDestroy.ToList();
            s_toDestroy.Clear();
            foreach (Object obj in pending)
            {
                if (obj is GameObject go) DestroyTree(go);
                else if (obj is Component c && !c.m_destroyed)
                {
                    if (c is Behaviour b) Kill(b);
                    c.m_destroyed = true;
                    c.gameObject.m_components.Remove(c);
                }
            }
        }

        static void DestroyTree(GameObject go)
        {
            if (go.m_destroyed) return;
            if (!(go.transform.m_parent is null)) go.transform.m_parent.m_children.Remove(go.transform);
            go.transform.m_parent = null;
            Kill(go);
        }

        static void Kill(GameObject go)
        {
            foreach (Behaviour b in go.m_components.OfType<Behaviour>().ToList()) Kill(b);
            foreach (Component c in go.m_components) c.m_destroyed = true;
            go.m_destroyed = true;
            s_objects.Remove(go);
            foreach (Transform child in go.transform.m_children.ToList()) Kill(child.gameObject);
        }

        static void Kill(Behaviour b)
        {
            Sleep(b);
            if (b.m_awoken) Send(b, "OnDestroy");
            if (b is MonoBehaviour m)
            {
                CancelInvoke(m, null);
                StopCoroutines(m);
            }
        }

        // ---- 2D physics: point raycast and trigger enters ----

        static IEnumerable<BoxCollider2D> ActiveColliders()
        {
            return ActiveObjects().SelectMany(go => go.m_components.OfType<BoxCollider2D>()).Where(c => c.enabled);
        }

        /// <summary>The active collider on a layer in the mask whose box holds the point, topmost by sorting order.</summary>
        internal static BoxCollider2D ColliderAt(Vector2 point, int layerMask)
        {
            BoxCollider2D best = null;
            int bestOrder = int.MinValue;
            foreach (BoxCollider2D c in ActiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.bounds.Contains(point)) continue;
                SpriteRenderer sr = c.GetComponent<SpriteRenderer>();
                int order = sr == null ? 0 : sr.sortingOrder;
                if (order >= bestOrder)
                {
                    best = c;
                    bestOrder = order;
                }
            }
            return best;
        }

        /// <summary>
        /// Only behaviours on the trigger's own object hear OnTriggerEnter2D, and no Rigidbody2D is
        /// needed; Unity also tells the other object, needs a Rigidbody2D on one of the two, and
        /// sends OnTriggerStay2D and OnTriggerExit2D, which this stub never sends.
        /// </summary>
        static void RunTriggers()
        {
            List<BoxCollider2D> colliders = ActiveColliders().ToList();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            foreach (BoxCollider2D trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (BoxCollider2D other in colliders)
                {
                    if (other.gameObject == trigger.gameObject || !trigger.bounds.Intersects2D(other.bounds)) continue;
                    now.Add((trigger, other));
                    if (s_overlaps.Contains((trigger, other))) continue;
                    foreach (Behaviour b in trigger.gameObject.m_components.OfType<Behaviour>().ToList())
                    {
                        if (b.m_live) Send(b, "OnTriggerEnter2D", other);
                    }
                }
            }
            s_overlaps = now;
        }
    }
}
