// Stand-in for the Unity engine: 2D colliders and the raycast, with only the members that the
// game's scripts and the start call.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal virtual bool holds(Vector2 point)
        {
            return false;
        }
    }

    // A box of the given size centred on the object's position.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;

        internal override bool holds(Vector2 point)
        {
            Vector3 centre = transform.position;
            return System.Math.Abs(point.x - centre.x) <= size.x / 2 && System.Math.Abs(point.y - centre.y) <= size.y / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        // Only the zero direction that the scripts use: the hit is the enabled collider of a scene
        // object holding the origin, the one added last where several do.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            RaycastHit2D hit = new RaycastHit2D();
            foreach (GameObject o in Engine.scene)
            {
                Collider2D collider = o.collider2D;
                if (collider != null && collider.enabled && collider.holds(origin))
                {
                    hit.collider = collider;
                }
            }
            return hit;
        }
    }
}
