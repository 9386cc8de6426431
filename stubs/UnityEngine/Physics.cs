// Stand-in for the Unity engine's 2D physics: box and circle colliders around their transform's
// position, Rigidbody2D velocity (the host applies it), OverlapPoint and Raycast. No forces.
using System;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		internal Vector2 center { get { return transform.position; } }
		internal Vector2 scale { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(s.x), Math.Abs(s.y)); } }

		// The point of this collider nearest to p (p itself when inside).
		internal virtual Vector2 Nearest(Vector2 p) { return center; }
		internal virtual float halfWidth { get { return 0; } }
		internal bool Contains(Vector2 p) { return (Nearest(p) - p).magnitude < 1e-5f; }

		internal bool Overlaps(Collider2D other)
		{
			if (this is BoxCollider2D a && other is BoxCollider2D b)
				return Math.Abs(a.center.x - b.center.x) < a.half.x + b.half.x && Math.Abs(a.center.y - b.center.y) < a.half.y + b.half.y;
			CircleCollider2D circle = this as CircleCollider2D ?? (CircleCollider2D)other;
			Collider2D rest = circle == this ? other : this;
			return (rest.Nearest(circle.center) - circle.center).magnitude < circle.worldRadius;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal Vector2 half { get { return new Vector2(size.x * scale.x / 2, size.y * scale.y / 2); } }
		internal override float halfWidth { get { return half.x; } }

		internal override Vector2 Nearest(Vector2 p)
		{
			return new Vector2(Mathf.Clamp(p.x, center.x - half.x, center.x + half.x), Mathf.Clamp(p.y, center.y - half.y, center.y + half.y));
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float worldRadius { get { return radius * Math.Max(scale.x, scale.y); } }
		internal override float halfWidth { get { return worldRadius; } }

		internal override Vector2 Nearest(Vector2 p)
		{
			Vector2 d = p - center;
			return d.magnitude <= worldRadius ? p : center + d.normalized * worldRadius;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		// Of the colliders containing the point, the one with the lowest z.
		public static Collider2D OverlapPoint(Vector2 point)
		{
			Collider2D best = null;
			foreach (Collider2D c in Engine.Live<Collider2D>())
				if (c.enabled && c.Contains(point) && (best == null || c.transform.position.z < best.transform.position.z)) best = c;
			return best;
		}

		// The first collider on a layer in the mask met along the ray, in steps of 0.01.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var colliders = Engine.Live<Collider2D>().FindAll(c => c.enabled && ((1 << c.gameObject.layer) & layerMask) != 0);
			Vector2 dir = direction.normalized;
			for (float t = 0; t <= distance; t += 0.01f)
			{
				Vector2 p = origin + dir * t;
				Collider2D hit = colliders.Find(c => c.Contains(p));
				if (hit != null) return new RaycastHit2D { collider = hit, point = p };
			}
			return new RaycastHit2D();
		}
	}
}
