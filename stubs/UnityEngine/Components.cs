// A stand-in for the Unity engine, not the engine: the components that the scripts in src/ use.
// Bodies only move by their velocity; there is no collision detection, gravity or sound.
namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        /// <summary>
        /// Mass 1. A force acts for one 0.02 s step; an impulse at once.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += mode == ForceMode2D.Impulse ? force : force * 0.02f;
        }
    }

    /// <summary>
    /// The collider of the other object in a trigger contact.
    /// </summary>
    public class Collider2D : Component
    {
    }

    /// <summary>
    /// The other object in a collision.
    /// </summary>
    public class Collision2D
    {
        public GameObject gameObject;
        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class SpriteRenderer : Behaviour
    {
    }

    public class Animation : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }
}
