// Stand-in for Unity's 2D physics, plainly: one step a frame, before Update. Bodies that are not
// kinematic move by their velocity and fall; colliders are axis-aligned boxes and circles (rotation
// ignored); contacts send OnCollisionEnter2D and OnCollisionExit2D, and a body that meets a collider
// with no moving body of its own stops at its surface.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	static class Physics2D
	{
		const float Gravity = 9.81f;
		/// <summary>How far apart two colliders may be and still touch.</summary>
		const float Touch = 0.01f;

		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static bool Moving(Collider2D c)
		{
			Rigidbody2D body = c.gameObject.rigidbody2D;
			return body != null && !body.isKinematic;
		}

		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody2D body in Engine.components.OfType<Rigidbody2D>().ToArray())
			{
				if (body.isKinematic || !body.gameObject.activeInHierarchy) continue;
				body.velocity.y -= Gravity * body.gravityScale * dt;
				body.transform.position += new Vector3(body.velocity.x * dt, body.velocity.y * dt, 0f);
			}

			Collider2D[] colliders = Engine.components.OfType<Collider2D>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Length; i++)
			{
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !Moving(a) && !Moving(b)) continue;
					Vector2 normal;
					float depth = Depth(a, b, out normal);
					if (depth < -Touch) continue;
					if (!Moving(b)) Stop(a, normal, depth);
					else if (!Moving(a)) Stop(b, normal * -1f, depth);
					now.Add((a, b));
				}
			}
			foreach ((Collider2D a, Collider2D b) in now.Except(touching).ToArray()) Tell("OnCollisionEnter2D", a, b);
			foreach ((Collider2D a, Collider2D b) in touching.Except(now).ToArray()) Tell("OnCollisionExit2D", a, b);
			touching = now;
		}

		/// <summary>Sends the message to the behaviours of both objects, each told of the other.</summary>
		static void Tell(string message, Collider2D a, Collider2D b)
		{
			foreach ((GameObject to, GameObject other) in new[] { (a.gameObject, b.gameObject), (b.gameObject, a.gameObject) })
				foreach (MonoBehaviour m in to.components.OfType<MonoBehaviour>().ToArray())
					if (Engine.Live(m)) m.Send(message, new Collision2D { gameObject = other });
		}

		/// <summary>How deep a reaches into b (below zero: how far apart), and the way out for a. Each
		/// shape is a box of half extents plus a radius; a's centre is tested against the two shapes'
		/// sum around b's centre.</summary>
		static float Depth(Collider2D a, Collider2D b, out Vector2 normal)
		{
			Vector3 d = a.transform.position - b.transform.position;
			Vector2 half = Half(a) + Half(b);
			float radius = Radius(a) + Radius(b);
			float sx = d.x < 0f ? -1f : 1f, sy = d.y < 0f ? -1f : 1f;
			float qx = Math.Abs(d.x) - half.x, qy = Math.Abs(d.y) - half.y;
			if (qx > 0f && qy > 0f)
			{
				float distance = (float)Math.Sqrt(qx * qx + qy * qy);
				normal = new Vector2(sx * qx / distance, sy * qy / distance);
				return radius - distance;
			}
			normal = qx > qy ? new Vector2(sx, 0f) : new Vector2(0f, sy);
			return radius - Math.Max(qx, qy);
		}

		static Vector2 Half(Collider2D c)
		{
			BoxCollider2D box = c as BoxCollider2D;
			Vector3 scale = c.transform.localScale;
			return box == null ? Vector2.zero : new Vector2(Math.Abs(box.size.x * scale.x) / 2f, Math.Abs(box.size.y * scale.y) / 2f);
		}

		static float Radius(Collider2D c)
		{
			CircleCollider2D circle = c as CircleCollider2D;
			Vector3 scale = c.transform.localScale;
			return circle == null ? 0f : circle.radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
		}

		/// <summary>Moves a body out to the surface that it reached and stops its motion into it.</summary>
		static void Stop(Collider2D c, Vector2 normal, float depth)
		{
			Rigidbody2D body = c.gameObject.rigidbody2D;
			if (depth > 0f) body.transform.position += new Vector3(normal.x * depth, normal.y * depth, 0f);
			float into = body.velocity.x * normal.x + body.velocity.y * normal.y;
			if (into < 0f) body.velocity = body.velocity + normal * -into;
		}
	}
}
