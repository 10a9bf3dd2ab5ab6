// Stand-in for Unity's 2D physics (Collider2D, BoxCollider2D, Rigidbody2D, Physics2D): held values; nothing collides, a raycast finds the box colliders at its origin.
namespace UnityEngine
{
    public partial class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
    }

    public sealed class Rigidbody2D : Component
    {
        public RigidbodyConstraints2D constraints { get; set; }
    }

    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2 }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
    }

    public class Physics2D
    {
        // A ray cast with no direction (a tap) hits the enabled box collider on the mask's layers that holds the point.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            foreach (Object o in PlayerLoop.FindLive(typeof(BoxCollider2D), false))
            {
                BoxCollider2D box = (BoxCollider2D)o;
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                Vector3 scale = box.transform.lossyScale, pos = box.transform.position;
                Vector2 centre = new Vector2(pos.x + box.offset.x * scale.x, pos.y + box.offset.y * scale.y);
                if (Mathf.Abs(origin.x - centre.x) <= Mathf.Abs(box.size.x * scale.x) / 2f && Mathf.Abs(origin.y - centre.y) <= Mathf.Abs(box.size.y * scale.y) / 2f)
                    return new RaycastHit2D { collider = box };
            }
            return new RaycastHit2D();
        }
    }
}
