// Stand-in for the Unity engine's physics, plain: bodies move by their velocity and gravity, box
// colliders stop them, and a body entering a collider bounces off it and sends OnCollisionEnter.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		Vector3 m_velocity;
		float m_mass = 1f;
		bool m_useGravity = true;
		internal Vector3 m_force;
		public Vector3 velocity { get { return m_velocity; } set { m_velocity = value; } }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public float mass { get { return m_mass; } set { m_mass = value; } }
		public bool useGravity { get { return m_useGravity; } set { m_useGravity = value; } }
		// Unity's default force mode: a force over the next fixed step; until then velocity reads as before.
		public void AddForce(Vector3 force) { m_force = m_force + force; }
	}

	public class PhysicMaterial : Object
	{
		float m_bounciness;
		public float bounciness { get { return m_bounciness; } set { m_bounciness = value; } }
	}

	public class Collider : Component
	{
		bool m_enabled = true;
		PhysicMaterial m_material = new PhysicMaterial();
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public PhysicMaterial material { get { return m_material; } set { m_material = value; } }
	}

	/// <summary>An axis-aligned box around the object's position; the host sets its centre and size.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public struct ContactPoint
	{
		internal Vector3 m_point;
		public Vector3 point { get { return m_point; } }
	}

	public class Collision
	{
		internal ContactPoint[] m_contacts;
		public ContactPoint[] contacts { get { return m_contacts; } }
	}

	static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0, -9.8f, 0);
		static HashSet<KeyValuePair<Rigidbody, BoxCollider>> touching = new HashSet<KeyValuePair<Rigidbody, BoxCollider>>();

		internal static void Step(float dt)
		{
			List<Rigidbody> bodies = new List<Rigidbody>();
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach (GameObject g in Engine.objects.ToArray())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components)
				{
					if (c is Rigidbody) bodies.Add((Rigidbody)c);
					if (c is BoxCollider && ((BoxCollider)c).enabled) boxes.Add((BoxCollider)c);
				}
			}
			foreach (Rigidbody body in bodies)
			{
				body.velocity = body.velocity + body.m_force / body.mass * dt;
				body.m_force = Vector3.zero;
				if (body.useGravity) body.velocity = body.velocity + gravity * dt;
				Vector3 from = body.position, to = from + body.velocity * dt;
				foreach (BoxCollider box in boxes)
				{
					if (box.gameObject == body.gameObject) continue;
					KeyValuePair<Rigidbody, BoxCollider> pair = new KeyValuePair<Rigidbody, BoxCollider>(body, box);
					Vector3 hit, normal;
					if (!Enters(box, from, to, out hit, out normal))
					{
						if (!Near(box, to)) touching.Remove(pair);
						continue;
					}
					// The normal part of the velocity turns back by the average of both bounciness.
					Collider own = body.gameObject.collider;
					float bounce = ((own != null ? own.material.bounciness : 0) + box.material.bounciness) / 2;
					float vn = Vector3.Dot(body.velocity, normal);
					body.velocity = body.velocity - normal * (vn * (1 + bounce));
					to = hit + normal * 0.001f;
					if (touching.Add(pair))
					{
						Collision col = new Collision();
						col.m_contacts = new ContactPoint[] { new ContactPoint { m_point = hit } };
						body.position = to;
						Send(body.gameObject, col);
						Send(box.gameObject, col);
						to = body.position;
					}
				}
				body.position = to;
			}
		}

		static void Send(GameObject g, Collision col)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) Engine.Call((MonoBehaviour)c, "OnCollisionEnter", col);
		}

		static void Bounds(BoxCollider box, out Vector3 min, out Vector3 max)
		{
			Vector3 c = box.transform.position + box.center, s = box.size / 2;
			min = c - s; max = c + s;
		}

		static bool Near(BoxCollider box, Vector3 p)
		{
			Vector3 min, max;
			Bounds(box, out min, out max);
			const float e = 0.01f;
			return p.x >= min.x - e && p.x <= max.x + e && p.y >= min.y - e && p.y <= max.y + e && p.z >= min.z - e && p.z <= max.z + e;
		}

		// Where the moving point from->to first crosses into the box, and the face's normal.
		static bool Enters(BoxCollider box, Vector3 from, Vector3 to, out Vector3 hit, out Vector3 normal)
		{
			Vector3 min, max;
			Bounds(box, out min, out max);
			hit = normal = Vector3.zero;
			float[] p0 = { from.x, from.y, from.z }, p1 = { to.x, to.y, to.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			float tIn = 0, tOut = 1;
			int axis = -1, sign = 0;
			for (int i = 0; i < 3; i++)
			{
				float d = p1[i] - p0[i];
				if (Math.Abs(d) < 1e-9f)
				{
					if (p0[i] < lo[i] || p0[i] > hi[i]) return false;
					continue;
				}
				float t0 = (lo[i] - p0[i]) / d, t1 = (hi[i] - p0[i]) / d;
				int s = -1;
				if (t0 > t1) { float x = t0; t0 = t1; t1 = x; s = 1; }
				if (t0 > tIn) { tIn = t0; axis = i; sign = s; }
				if (t1 < tOut) tOut = t1;
				if (tIn > tOut) return false;
			}
			if (axis < 0)
			{
				// It starts on or inside the box (a body set down there): it touches the nearest face
				// if it moves into it.
				float best = float.MaxValue;
				for (int i = 0; i < 3; i++)
				{
					if (p0[i] - lo[i] < best) { best = p0[i] - lo[i]; axis = i; sign = -1; }
					if (hi[i] - p0[i] < best) { best = hi[i] - p0[i]; axis = i; sign = 1; }
				}
				if ((p1[axis] - p0[axis]) * sign >= 0) return false;
				p0[axis] = sign > 0 ? hi[axis] : lo[axis];
				from = new Vector3(p0[0], p0[1], p0[2]);
			}
			hit = from + (to - from) * tIn;
			float[] n = { 0, 0, 0 };
			n[axis] = sign;
			normal = new Vector3(n[0], n[1], n[2]);
			return true;
		}
	}
}
