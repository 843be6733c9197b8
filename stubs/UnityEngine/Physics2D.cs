// Stand-in for the Unity engine's 2D physics (not Unity itself): plain box colliders, gravity and
// velocity, a distance joint, a raycast, and trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		public bool isKinematic;
		internal HashSet<Collider2D> touching = new HashSet<Collider2D>();
	}

	/// <summary>Keeps its body at the distance it had when attached.</summary>
	public class DistanceJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		internal float distance = -1;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset;
		public Vector2 size = new Vector2(1, 1);

		internal Vector2 min { get { return (Vector2) transform.position + offset - size * 0.5f; } }
		internal Vector2 max { get { return (Vector2) transform.position + offset + size * 0.5f; } }

		internal bool Overlaps (BoxCollider2D o) { return min.x < o.max.x && max.x > o.min.x && min.y < o.max.y && max.y > o.min.y; }
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		/// <summary>The nearest enabled box in the layer mask that the ray enters; a ray starting inside a box hits it.</summary>
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D hit = new RaycastHit2D();
			foreach (BoxCollider2D box in Boxes().Where(b => (layerMask & 1 << b.gameObject.layer) != 0))
			{
				float near = 0, far = distance;
				if (Slab(origin.x, direction.x, box.min.x, box.max.x, ref near, ref far) && Slab(origin.y, direction.y, box.min.y, box.max.y, ref near, ref far))
				{
					distance = near;
					hit.collider = box;
				}
			}
			return hit;
		}

		static bool Slab (float origin, float direction, float min, float max, ref float near, ref float far)
		{
			if (direction == 0)
				return origin >= min && origin <= max;
			float a = (min - origin) / direction, b = (max - origin) / direction;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
			return near < far;
		}

		static List<BoxCollider2D> Boxes () { return Engine.Live<BoxCollider2D>().Where(b => b.enabled).ToList(); }

		/// <summary>Moves the bodies, holds them to their joints, and tells each body what its box starts to overlap.</summary>
		internal static void Step (float dt)
		{
			List<BoxCollider2D> boxes = Boxes();
			foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>().Where(b => !b.isKinematic))
			{
				Transform tr = body.transform;
				DistanceJoint2D joint = body.GetComponent<DistanceJoint2D>();
				bool held = joint && joint.enabled && joint.connectedBody;
				Vector2 anchor = held ? joint.connectedBody.transform.position : Vector3.zero;
				Vector2 p = tr.position;
				if (held && joint.distance < 0)
					joint.distance = (p - anchor).magnitude;
				body.velocity.y -= 9.81f * body.gravityScale * dt;
				p += body.velocity * dt;
				if (held && (p - anchor).magnitude > 0)
				{
					Vector2 n = (p - anchor) * (1 / (p - anchor).magnitude);
					p = anchor + n * joint.distance;
					body.velocity -= n * (body.velocity.x * n.x + body.velocity.y * n.y);
				}
				tr.position = new Vector3(p.x, p.y, tr.position.z);

				BoxCollider2D own = body.GetComponent<BoxCollider2D>();
				if (!own || !own.enabled)
					continue;
				foreach (BoxCollider2D other in boxes.Where(b => b.gameObject != body.gameObject))
				{
					if (!other.gameObject.activeInHierarchy || !own.Overlaps(other))
						body.touching.Remove(other);
					else if (body.touching.Add(other))
					{
						if (own.isTrigger || other.isTrigger)
							body.gameObject.SendMessage("OnTriggerEnter2D", other);
						else
							body.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
					}
				}
			}
		}
	}
}
