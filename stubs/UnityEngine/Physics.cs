// Stand-in for Unity's colliders, Rigidbody2D and Physics2D.OverlapPoint. Colliders are boxes at
// their object's position and scale; Engine.cs turns their overlaps into trigger messages.
// Rigidbody2D only keeps its fields: nothing moves by physics here.
namespace UnityEngine
{
    public enum RigidbodySleepMode2D { StartAsleep }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 center;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 offset = Vector3.Scale(center, scale);
                return new Bounds(transform.position + offset, new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), 0));
            }
        }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position + Vector3.Scale(center, scale), Vector3.Scale(size, scale));
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale;
        public Vector2 velocity;
        public float angularVelocity;
        public float drag;
        public float mass = 1f;
        public RigidbodySleepMode2D sleepMode;
        public void Sleep() { }
        public void WakeUp() { }
    }

    public static class Physics2D
    {
        /// <summary>The enabled 2D collider of an active object under the point; of several, the one
        /// nearest the camera (lowest z), then the one made last.</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            Collider2D found = null;
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Collider2D col && col.enabled && !col.destroyed)
                    {
                        Bounds b = col.bounds;
                        bool inside = point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
                        if (inside && (found == null || col.transform.position.z <= found.transform.position.z)) found = col;
                    }
                }
            }
            return found;
        }
    }
}
