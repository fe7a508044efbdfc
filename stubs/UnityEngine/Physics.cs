// Stand-in for the Unity engine's physics, kept plain: rigidbodies integrate gravity, forces, drag
// and constraints each fixed step; colliders are spheres and axis-aligned boxes; overlapping pairs
// get the trigger and collision messages. There is no collision response: bodies pass through.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		Vector3 m_DeltaV, m_DeltaW;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		/// <summary>
		/// Sets the rotation at once through the transform, where Unity applies MoveRotation to the
		/// body during the next physics step.
		/// </summary>
		public void MoveRotation(Quaternion rot) { rotation = rot; }

		Vector3 Change(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: return f / mass * Time.fixedDeltaTime;
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				case ForceMode.Impulse: return f / mass;
				default: return f;
			}
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { m_DeltaV += Change(force, mode); }
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(rotation * force, mode); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { m_DeltaW += Change(rotation * torque, mode); }

		// Falls off linearly to nothing at the radius; the upwards modifier lowers the centre.
		public void AddExplosionForce(float force, Vector3 explosionPosition, float radius, float upwardsModifier, ForceMode mode = ForceMode.Force)
		{
			Vector3 d = position - explosionPosition;
			if (radius > 0 && d.magnitude > radius) return;
			float scale = radius > 0 ? 1 - d.magnitude / radius : 1;
			Vector3 dir = (position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
			AddForce(dir * force * scale, mode);
		}

		internal void Integrate(float dt)
		{
			if (isKinematic) { m_DeltaV = m_DeltaW = Vector3.zero; return; }
			velocity += m_DeltaV + (useGravity ? Physics.gravity * dt : Vector3.zero);
			angularVelocity += m_DeltaW;
			m_DeltaV = m_DeltaW = Vector3.zero;
			velocity *= Mathf.Clamp01(1 - drag * dt);
			angularVelocity *= Mathf.Clamp01(1 - angularDrag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0;
			position += velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 0) rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * rotation;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		internal Vector3 Center { get { return transform.TransformPoint(LocalCenter); } }
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 Closest(Vector3 p) { return Center; }
		internal virtual bool RayHit(Ray ray, out float distance) { distance = 0; return false; }

		internal bool Overlaps(Collider other)
		{
			Vector3 p = other.Closest(Center);
			Vector3 q = Closest(p);
			return (p - q).sqrMagnitude <= 1e-8f || Contains(p) || other.Contains(Center);
		}

		internal bool Contains(Vector3 p) { return (Closest(p) - p).sqrMagnitude <= 1e-8f; }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Vector3 LocalCenter { get { return center; } }

		internal float WorldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
		}

		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 d = p - Center;
			return d.magnitude <= WorldRadius ? p : Center + d.normalized * WorldRadius;
		}

		internal override bool RayHit(Ray ray, out float distance)
		{
			Vector3 m = ray.origin - Center;
			float b = Vector3.Dot(m, ray.direction);
			float c = m.sqrMagnitude - WorldRadius * WorldRadius;
			float disc = b * b - c;
			distance = disc < 0 ? 0 : Math.Max(0, -b - (float)Math.Sqrt(disc));
			return disc >= 0 && (c <= 0 || b < 0);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 LocalCenter { get { return center; } }
		Vector3 Half { get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)) / 2; } }

		/// <summary>
		/// The point is clamped against world axes and the transform's rotation is ignored, while a
		/// Unity BoxCollider turns with its object.
		/// </summary>
		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 c = Center, h = Half;
			return new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
		}

		internal override bool RayHit(Ray ray, out float distance)
		{
			Vector3 c = Center, h = Half;
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z };
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			distance = near;
			return true;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody;
		public GameObject gameObject;
		public ContactPoint[] contacts;
		public Vector3 relativeVelocity;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public struct LayerMask
	{
		public int value;

		internal static readonly Dictionary<string, int> names = new Dictionary<string, int>();

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		// The built-in layer names, and those the host added; -1 when unknown.
		public static int NameToLayer(string layerName)
		{
			switch (layerName)
			{
				case "Default": return 0;
				case "TransparentFX": return 1;
				case "Ignore Raycast": return 2;
				case "Water": return 4;
				case "UI": return 5;
			}
			return names.TryGetValue(layerName, out int layer) ? layer : -1;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Engine.Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components) if (c is Collider && ((Collider)c).enabled && !c.m_Destroyed) all.Add((Collider)c);
			return all;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> hits = new List<Collider>();
			foreach (Collider c in Colliders()) if ((c.Closest(position) - position).magnitude <= radius) hits.Add(c);
			return hits.ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.RayHit(ray, out float d) && d <= maxDistance && (!found || d < hitInfo.distance))
				{
					found = true;
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
				}
			}
			return found;
		}

		internal static void Reset() { touching.Clear(); }

		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components.ToArray()) if (c is Rigidbody && !c.m_Destroyed) ((Rigidbody)c).Integrate(dt);

			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					// Kinematic bodies pass this test like any other, so a kinematic body meeting
					// a plain collider gets OnCollision messages here; Unity sends collision
					// messages only when one side has a non-kinematic rigidbody.
					if ((ra == null && rb == null) || ra == rb || !a.Overlaps(b)) continue;
					now.Add((a, b));
					Notify(a, b, touching.Contains((a, b)) ? "Stay" : "Enter");
				}
			foreach ((Collider, Collider) pair in touching)
				if (!now.Contains(pair) && !pair.Item1.m_Destroyed && !pair.Item2.m_Destroyed
					&& pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
					Notify(pair.Item1, pair.Item2, "Exit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Notify(Collider a, Collider b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			Deliver(a, trigger ? (object)b : Hit(a, b), (trigger ? "OnTrigger" : "OnCollision") + phase);
			Deliver(b, trigger ? (object)a : Hit(b, a), (trigger ? "OnTrigger" : "OnCollision") + phase);
		}

		// What `self` is told about touching `other`.
		static Collision Hit(Collider self, Collider other)
		{
			Rigidbody mine = self.attachedRigidbody, theirs = other.attachedRigidbody;
			return new Collision
			{
				collider = other,
				rigidbody = theirs,
				gameObject = theirs != null ? theirs.gameObject : other.gameObject,
				contacts = new[] { new ContactPoint { point = other.Closest(self.Center) } },
				relativeVelocity = (theirs != null ? theirs.velocity : Vector3.zero) - (mine != null ? mine.velocity : Vector3.zero)
			};
		}

		static void Deliver(Collider self, object arg, string message)
		{
			List<GameObject> receivers = new List<GameObject> { self.gameObject };
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) receivers.Add(body.gameObject);
			foreach (GameObject go in receivers)
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).m_Awoken && go.activeInHierarchy) Engine.Send(c, message, arg);
		}
	}
}
