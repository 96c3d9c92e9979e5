// A plain stand-in for the Unity engine, not Unity itself: the built-in components and assets the
// scripts use. Their state is in public fields, so Instantiate copies it as Unity does.
namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5f;
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    // No sound is made: Play writes a line naming the source and its clip.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool mute;

        public void Play() => Debug.Log(name + " plays " + (clip == null ? "nothing" : clip.name) + (mute ? " (muted)" : ""));
    }

    public class TrailRenderer : Component
    {
        public float time = 5f;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float mass = 1f;

        // One physics step of force.
        public void AddForce(Vector2 force) => velocity = velocity + force / mass * Time.deltaTime;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        internal Collision2D(GameObject gameObject) => this.gameObject = gameObject;

        public GameObject gameObject { get; }
    }
}
