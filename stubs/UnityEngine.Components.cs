// Stand-in for the Unity engine's built-in components (Camera, SpriteRenderer, Rigidbody2D,
// Collider2D, AudioSource) and AudioClip: only the members that src/, the start and the tests call.
// Nothing is drawn and no sound plays; there is no device here.
namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);

        /// <summary>
        /// The sprite's size in world units at scale one.
        /// </summary>
        public Vector2 size;

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.localScale;
                return new Bounds { extents = new Vector3(Mathf.Abs(size.x * scale.x) / 2, Mathf.Abs(size.y * scale.y) / 2) };
            }
        }
    }

    /// <summary>
    /// Moves its transform by velocity each frame; no gravity.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>
    /// A trigger box of this size centred on its transform.
    /// </summary>
    public class Collider2D : Component
    {
        public Vector2 size;

        internal bool Overlaps(Collider2D other)
        {
            Vector3 distance = transform.position - other.transform.position;
            return Mathf.Abs(distance.x) < (size.x + other.size.x) / 2 && Mathf.Abs(distance.y) < (size.y + other.size.y) / 2;
        }
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class AudioClip : Object
    {
    }
}
