// A plain stand-in for the Unity engine's 2D physics: bodies move by their velocity, circles that
// overlap are contacts that send the trigger and collision messages, and rays find colliders.
// There is no gravity and no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity;
		// A body of mass 1, over a physics step of 0.02 s.
		public void AddForce(Vector2 force) { velocity = velocity + force * 0.02f; }
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float worldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
	}

	public sealed class Collision2D
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
	}

	public static class Physics2D
	{
		static HashSet<(CircleCollider2D, CircleCollider2D)> contacts = new HashSet<(CircleCollider2D, CircleCollider2D)>();

		static List<CircleCollider2D> Colliders() { return Engine.Objects.SelectMany(o => o.components.OfType<CircleCollider2D>()).ToList(); }

		// A collider belongs to its own object's body, else to its nearest parent's; one with none is a body of its own.
		static Component Body(Collider2D c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
			return c;
		}

		internal static void Simulate()
		{
			foreach (Rigidbody2D body in Engine.Objects.Select(o => o.rigidbody2D).Where(b => b != null).ToList())
				body.transform.position += (Vector3)body.velocity * Time.deltaTime;

			List<CircleCollider2D> colliders = Colliders();
			List<Component> bodies = colliders.Select(Body).ToList();
			var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					CircleCollider2D a = colliders[i], b = colliders[j];
					if (bodies[i] != bodies[j] && ((Vector2)(a.transform.position - b.transform.position)).magnitude < a.worldRadius + b.worldRadius)
						now.Add((a, b));
				}
			var previous = contacts;
			contacts = now;
			foreach (var (a, b) in now.Where(p => !previous.Contains(p)).ToList())
				if (a.isTrigger || b.isTrigger)
				{
					Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
					Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
				}
			// A collider that was destroyed or left play leaves its contacts without a message.
			foreach (var (a, b) in previous.Where(p => !now.Contains(p) && p.Item1 && p.Item2 && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy).ToList())
				if (a.isTrigger || b.isTrigger)
				{
					Engine.Send(a.gameObject, "OnTriggerExit2D", b);
					Engine.Send(b.gameObject, "OnTriggerExit2D", a);
				}
				else
				{
					Engine.Send(a.gameObject, "OnCollisionExit2D", new Collision2D { gameObject = b.gameObject });
					Engine.Send(b.gameObject, "OnCollisionExit2D", new Collision2D { gameObject = a.gameObject });
				}
		}

		// The nearest collider on the ray; a ray that starts inside a collider hits it where it starts.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			Vector2 d = ((Vector3)direction).normalized;
			var hit = new RaycastHit2D();
			float nearest = float.MaxValue;
			foreach (CircleCollider2D c in Colliders())
			{
				Vector2 m = origin - (Vector2)c.transform.position;
				float r = c.worldRadius, b = m.x * d.x + m.y * d.y, inside = m.x * m.x + m.y * m.y - r * r, disc = b * b - inside;
				if ((inside >= 0 && b >= 0) || disc < 0) continue;
				float t = Math.Max(0, -b - (float)Math.Sqrt(disc));
				if (t < nearest)
				{
					nearest = t;
					hit.collider = c;
					hit.point = origin + d * t;
				}
			}
			return hit;
		}
	}
}
