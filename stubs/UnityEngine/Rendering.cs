// Stand-in for Unity's renderers, animation, audio and 2D colliders (UnityEngine). Nothing is drawn
// or heard: each keeps what it would show or play, and the host's screen prints it.
using System;

namespace UnityEngine
{
    /// <summary>A blank placeholder with a name and a size in world units.</summary>
    public class Sprite : Object
    {
        public Vector2 size;
        public Sprite(string name, Vector2 size)
        {
            this.name = name;
            this.size = size;
        }
    }

    public class Material : Object
    {
        public readonly System.Collections.Generic.Dictionary<string, object> Values = new System.Collections.Generic.Dictionary<string, object>();
        public void SetVector(string name, Vector4 value) { Values[name] = value; }
        public void SetFloat(string name, float value) { Values[name] = value; }
    }

    public class SpriteRenderer : Behaviour, Engine.IShown
    {
        public Sprite sprite;
        public int sortingOrder;

        /// <summary>From the sprite's size and the transform.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 size = sprite == null ? Vector2.zero : sprite.size;
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }

        string Engine.IShown.Shown() { return enabled && sprite != null ? "sprite=" + sprite.name + " order=" + sortingOrder : null; }
    }

    public class Canvas : Behaviour { }

    public class Animator : Behaviour, Engine.IShown
    {
        public string state { get; private set; }
        public void Play(string stateName) { state = stateName; }
        string Engine.IShown.Shown() { return state == null ? null : "anim=" + state + (enabled ? "" : "(off)"); }
    }

    /// <summary>Blank, with a length in seconds.</summary>
    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>Plays from Play (or activation, with playOnAwake) until the clip's length has passed, unless it loops.</summary>
    public class AudioSource : Behaviour, Engine.IShown
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;
        [NonSerialized] bool m_playing;
        [NonSerialized] float m_startedAt;

        public bool isPlaying
        {
            get { return m_playing && (loop || clip == null || Time.time < m_startedAt + clip.length); }
        }

        public void Play()
        {
            m_playing = true;
            m_startedAt = Time.time;
        }

        public void Stop() { m_playing = false; }

        void OnEnable()
        {
            if (playOnAwake) Play();
        }

        void OnDisable() { Stop(); }

        string Engine.IShown.Shown()
        {
            return "audio=" + (clip == null ? "none" : clip.name) + (isPlaying ? " playing" : " stopped") + (mute ? " muted" : "");
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 center = transform.position + Vector3.Scale(s, offset);
                return new Bounds(center, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
    }
}
