// Stand-in for Unity's UI and events (UnityEngine.UI, UnityEngine.Events, UnityEngine.SceneManagement):
// buttons with click events, texts, images, grid spacing, and the screen-to-rectangle conversion.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// Listeners added by code, and persistent ones as the inspector binds them (a target and a
    /// method name), which a clone points at its own copy of the target.
    /// </summary>
    public class UnityEvent
    {
        readonly List<UnityAction> m_calls = new List<UnityAction>();
        readonly List<KeyValuePair<Object, string>> m_persistent = new List<KeyValuePair<Object, string>>();

        public void AddListener(UnityAction call) { m_calls.Add(call); }
        public void AddPersistentListener(UnityAction call) { m_persistent.Add(new KeyValuePair<Object, string>((Object)call.Target, call.Method.Name)); }

        public void Invoke()
        {
            foreach (KeyValuePair<Object, string> p in m_persistent.ToArray())
            {
                MethodInfo m = p.Key.GetType().GetMethod(p.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                m.Invoke(p.Key, null);
            }
            foreach (UnityAction call in m_calls.ToArray()) call();
        }

        internal UnityEvent Copy(Func<Object, Object> remap)
        {
            UnityEvent copy = new UnityEvent();
            foreach (KeyValuePair<Object, string> p in m_persistent) copy.m_persistent.Add(new KeyValuePair<Object, string>(remap(p.Key), p.Value));
            return copy;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Only named by a using directive of the scripts.</summary>
    public static class SceneManager { }
}

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>The screen speaks in world units, so this is the rectangle's local point.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour, Engine.IShown
    {
        public UnityEvent onClick = new UnityEvent();
        string Engine.IShown.Shown() { return enabled ? "[button]" : null; }
    }

    public class Text : Behaviour, Engine.IShown
    {
        public string text = "";
        string Engine.IShown.Shown() { return "\"" + text + "\""; }
    }

    public class Image : Behaviour, Engine.IShown
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
        Material m_material;

        public Material material
        {
            get { return m_material ?? (m_material = new Material()); }
            set { m_material = value; }
        }

        public RectTransform rectTransform { get { return transform as RectTransform; } }

        /// <summary>Sizes the rectangle to the shown sprite.</summary>
        public void SetNativeSize()
        {
            Sprite shown = overrideSprite ?? sprite;
            if (shown == null || rectTransform == null) return;
            rectTransform.rect = new Rect(-shown.size.x / 2, -shown.size.y / 2, shown.size.x, shown.size.y);
        }

        string Engine.IShown.Shown()
        {
            Sprite shown = overrideSprite ?? sprite;
            string s = "image=" + (shown == null ? "none" : shown.name);
            if (fillAmount < 1f) s += string.Format(" fill={0:0.00}", fillAmount);
            if (color.r != 1f || color.g != 1f || color.b != 1f) s += " color=" + color;
            return s;
        }
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 spacing;
    }
}
