// Stand-in for Unity's engine (Unity 4): simple physics. Colliders (box, sphere, capsule) in world space with scale;
// each frame rigidbodies move by their velocity, then the overlapping pairs that involve a rigidbody are found and
// OnTriggerEnter/OnTriggerExit (one is a trigger) or OnCollisionEnter (neither is) are sent to both objects.
// No collision response and no gravity, but a body touching a static collider (the ground) slows by friction.
// Raycast and OverlapSphere test the colliders (triggers included, as in Unity 4).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1, drag;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			// Forces take effect at once in this stub, scaled by Time.deltaTime, whereas Unity
			// accumulates them and applies them at the next physics step using the fixed timestep.
			float dt = Time.deltaTime;
			switch (mode)
			{
				case ForceMode.Force: velocity += force * (dt / mass); break;
				case ForceMode.Acceleration: velocity += force * dt; break;
				case ForceMode.Impulse: velocity += force * (1 / mass); break;
				default: velocity += force; break;
			}
		}

		internal void Move(float dt)
		{
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			velocity = velocity * Math.Max(0, 1 - drag * dt);
			if (velocity.sqrMagnitude > 0) transform.position += velocity * dt;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// the rigidbody on this object or on a parent
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.gameObject.rigidbody; if (r) return r; }
				return null;
			}
		}

		// the world-space shape: an axis-aligned box (min, max), or spheres of one radius along a segment
		internal virtual Shape GetShape() { return new Shape { spheres = new Vector3[] { transform.position }, radius = 0 }; }

		internal struct Shape
		{
			public Vector3 min, max;
			public Vector3[] spheres;
			public float radius;
		}

		internal float MaxScale { get { Vector3 s = transform.lossyScale; return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		internal override Shape GetShape()
		{
			Transform t = transform;
			Vector3 c = t.TransformPoint(center), h = Vector3.Scale(size * 0.5f, t.lossyScale);
			Quaternion q = t.rotation;
			Vector3 ax = q * new Vector3(h.x, 0, 0), ay = q * new Vector3(0, h.y, 0), az = q * new Vector3(0, 0, h.z);
			// The result is the axis-aligned box enclosing the rotated box, so a rotated
			// BoxCollider overlaps and is hit by rays over a larger volume here than in Unity,
			// which uses the oriented box.
			Vector3 e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
			return new Shape { min = c - e, max = c + e };
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Shape GetShape() { return new Shape { spheres = new Vector3[] { transform.TransformPoint(center) }, radius = radius * MaxScale }; }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		public int direction = 1;

		// spheres no farther apart than the radius along the axis
		internal override Shape GetShape()
		{
			float s = MaxScale, r = radius * s, half = Math.Max(0, height * s / 2 - r);
			Vector3 axis = transform.rotation * (direction == 0 ? Vector3.right : direction == 1 ? Vector3.up : Vector3.forward);
			Vector3 c = transform.TransformPoint(center);
			int n = r > 0 ? (int)Math.Ceiling(2 * half / r) : 1;
			var points = new Vector3[n + 1];
			for (int i = 0; i <= n; i++) points[i] = c + axis * (n == 0 ? 0 : -half + 2 * half * i / n);
			return new Shape { spheres = points, radius = r };
		}
	}

	/// <summary>
	/// Only the other collider is filled in; Unity's Collision also carries contact points,
	/// relative velocity, the rigidbody and the transform, which this stub lacks.
	/// </summary>
	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		static readonly HashSet<long> contacts = new HashSet<long>();
		static readonly Dictionary<long, Collider[]> pairs = new Dictionary<long, Collider[]>();

		internal static void Reset() { contacts.Clear(); pairs.Clear(); }

		static List<Collider> Colliders()
		{
			var list = new List<Collider>();
			foreach (Component c in Engine.components)
			{
				Collider col = c as Collider;
				if (col != null && !col.destroyed && col.enabled && col.go.activeInHierarchy) list.Add(col);
			}
			return list;
		}

		internal static void Step(float dt)
		{
			foreach (Component c in Engine.components.ToArray())
				if (c is Rigidbody && !c.destroyed && c.go.activeInHierarchy) ((Rigidbody)c).Move(dt);
			List<Collider> cols = Colliders();
			var shapes = new Collider.Shape[cols.Count];
			var bodies = new Rigidbody[cols.Count];
			for (int i = 0; i < cols.Count; i++) { shapes[i] = cols[i].GetShape(); bodies[i] = cols[i].attachedRigidbody; }
			var now = new HashSet<long>();
			var entered = new List<Collider[]>();
			var resting = new HashSet<Rigidbody>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					if ((bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j] && bodies[i] != null || cols[i].go == cols[j].go) continue;
					if (!Overlap(shapes[i], shapes[j])) continue;
					Collider a = cols[i].id < cols[j].id ? cols[i] : cols[j], b = a == cols[i] ? cols[j] : cols[i];
					long key = ((long)a.id << 32) | (uint)b.id;
					now.Add(key);
					if (!a.isTrigger && !b.isTrigger && (bodies[i] == null) != (bodies[j] == null)) resting.Add(bodies[i] ?? bodies[j]);
					if (!contacts.Contains(key)) { pairs[key] = new Collider[] { a, b }; entered.Add(pairs[key]); }
				}
			var exited = new List<Collider[]>();
			foreach (long key in contacts)
				if (!now.Contains(key))
				{
					Collider[] p = pairs[key];
					pairs.Remove(key);
					// like Unity, no exit message when a collider was disabled or destroyed
					if (cols.Contains(p[0]) && cols.Contains(p[1]) && (p[0].isTrigger || p[1].isTrigger)) exited.Add(p);
				}
			contacts.Clear();
			contacts.UnionWith(now);
			// Unity's default material: friction 0.6 under gravity 9.81
			foreach (Rigidbody r in resting)
			{
				Vector3 flat = new Vector3(r.velocity.x, 0, r.velocity.z);
				float speed = flat.magnitude;
				if (r.useGravity && speed > 0) r.velocity -= flat * (Math.Min(speed, 0.6f * 9.81f * dt) / speed);
			}
			foreach (Collider[] p in entered)
			{
				bool trigger = p[0].isTrigger || p[1].isTrigger;
				Notify(p[0], p[1], trigger ? "OnTriggerEnter" : "OnCollisionEnter");
				Notify(p[1], p[0], trigger ? "OnTriggerEnter" : "OnCollisionEnter");
			}
			// Unity also sends OnTriggerStay each step, and OnCollisionStay and OnCollisionExit
			// for colliding pairs; this stub sends none of them.
			foreach (Collider[] p in exited) { Notify(p[0], p[1], "OnTriggerExit"); Notify(p[1], p[0], "OnTriggerExit"); }
		}

		// to every script of the collider's object, and of its rigidbody's object when that is a parent
		static void Notify(Collider self, Collider other, string message)
		{
			if (self.destroyed || other.destroyed) return;
			object arg = message == "OnCollisionEnter" ? (object)new Collision { collider = other } : other;
			self.go.SendMessage(message, arg);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.go != self.go) body.go.SendMessage(message, arg);
		}

		static bool Overlap(Collider.Shape a, Collider.Shape b)
		{
			if (a.spheres == null && b.spheres == null)
				return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;
			if (a.spheres == null) { Collider.Shape t = a; a = b; b = t; }
			foreach (Vector3 p in a.spheres)
				if (b.spheres == null)
				{
					Vector3 q = new Vector3(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y), Mathf.Clamp(p.z, b.min.z, b.max.z));
					if ((q - p).sqrMagnitude <= a.radius * a.radius) return true;
				}
				else
					foreach (Vector3 q in b.spheres)
						if ((q - p).sqrMagnitude <= (a.radius + b.radius) * (a.radius + b.radius)) return true;
			return false;
		}

		// distance along the ray (direction normalized) to where it enters the shape; -1 when it misses or starts inside
		static float Cast(Collider.Shape s, Vector3 o, Vector3 d)
		{
			if (s.spheres == null)
			{
				float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
				float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { s.min.x, s.min.y, s.min.z }, maxs = { s.max.x, s.max.y, s.max.z };
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(ds[i]) < 1e-8f) { if (os[i] < mins[i] || os[i] > maxs[i]) return -1; continue; }
					float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
					tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
				}
				return tmin <= tmax && tmin >= 0 ? tmin : -1;
			}
			float best = -1;
			foreach (Vector3 c in s.spheres)
			{
				Vector3 m = o - c;
				float b = Vector3.Dot(m, d), cc = m.sqrMagnitude - s.radius * s.radius, disc = b * b - cc;
				if (cc <= 0 || disc < 0) continue;
				float t = -b - (float)Math.Sqrt(disc);
				if (t >= 0 && (best < 0 || t < best)) best = t;
			}
			return best;
		}

		static bool InMask(Collider c, int mask) { return (mask & (1 << c.go.layer)) != 0; }

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			if (d.sqrMagnitude == 0) return false;
			float best = float.PositiveInfinity;
			foreach (Collider c in Colliders())
			{
				if (!InMask(c, layerMask)) continue;
				float t = Cast(c.GetShape(), origin, d);
				if (t >= 0 && t <= distance && t < best) { best = t; hitInfo = new RaycastHit { collider = c, point = origin + d * t, distance = t }; }
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			var probe = new Collider.Shape { spheres = new Vector3[] { position }, radius = radius };
			return Colliders().FindAll(c => InMask(c, layerMask) && Overlap(probe, c.GetShape())).ToArray();
		}
	}
}
