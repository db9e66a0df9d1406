// Stand-in for UnityEngine's Physics, RaycastHit, Collision and ContactPoint (the engine is not rebuilt here).
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider m_Collider;

		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider => m_Collider;
		public Rigidbody rigidbody => m_Collider != null ? m_Collider.attachedRigidbody : null;
		public Transform transform
		{
			get
			{
				Rigidbody body = rigidbody;
				if (body != null) return body.transform;
				return m_Collider != null ? m_Collider.transform : null;
			}
		}
	}

	public struct ContactPoint
	{
		internal Vector3 m_Point, m_Normal;

		public Vector3 point => m_Point;
		public Vector3 normal => m_Normal;
	}

	public class Collision
	{
		internal Rigidbody m_Rigidbody;
		internal Collider m_Collider;
		internal ContactPoint[] m_Contacts;

		public Collider collider => m_Collider;
		public Rigidbody rigidbody => m_Rigidbody;
		public GameObject gameObject => m_Rigidbody != null ? m_Rigidbody.gameObject : m_Collider.gameObject;
		public Transform transform => m_Rigidbody != null ? m_Rigidbody.transform : m_Collider.transform;
		public ContactPoint[] contacts => m_Contacts;
	}

	public static partial class Physics
	{
		public const int DefaultRaycastLayers = -5;

		// ---- queries ----

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Raycast(ray.origin, ray.direction, out _, maxDistance, layerMask);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, direction, 0f, out hitInfo, maxDistance, layerMask);
		}

		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(ray.origin, ray.direction, radius, out hitInfo, maxDistance, layerMask);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, direction, radius, out hitInfo, maxDistance, layerMask);
		}

		// Colliders the sphere already touches at the start come back with distance 0, point zero and
		// the normal against the sweep, as in Unity.
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = new List<RaycastHit>();
			Vector3 dir = direction.normalized;
			var start = new CollisionShape { sphere = true, c = origin, q = Quaternion.identity, r = radius };
			foreach (Collider col in Colliders(layerMask))
			{
				CollisionShape s = col.Shape();
				if (CollisionShape.Overlap(start, s, out _, out _))
					hits.Add(new RaycastHit { m_Collider = col, point = Vector3.zero, normal = -dir, distance = 0f });
				else if (SweepHit(s, origin, dir, radius, maxDistance, out RaycastHit hit))
				{
					hit.m_Collider = col;
					hits.Add(hit);
				}
			}
			return hits.ToArray();
		}

		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return SphereCastAll(ray.origin, radius, ray.direction, maxDistance, layerMask);
		}

		public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers)
		{
			var probe = new CollisionShape { sphere = true, c = position, q = Quaternion.identity, r = radius };
			foreach (Collider col in Colliders(layerMask))
				if (CollisionShape.Overlap(probe, col.Shape(), out _, out _)) return true;
			return false;
		}

		static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude == 0f) return false;
			bool found = false;
			var start = new CollisionShape { sphere = true, c = origin, q = Quaternion.identity, r = radius };
			foreach (Collider col in Colliders(layerMask))
			{
				CollisionShape s = col.Shape();
				if (radius > 0f && CollisionShape.Overlap(start, s, out _, out _)) continue;
				if (SweepHit(s, origin, dir, radius, maxDistance, out RaycastHit hit) && (!found || hit.distance < hitInfo.distance))
				{
					hit.m_Collider = col;
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		static bool SweepHit(CollisionShape s, Vector3 origin, Vector3 dir, float radius, float maxDistance, out RaycastHit hit)
		{
			hit = default;
			if (!s.Ray(origin, dir, radius, out float t, out Vector3 n) || t > maxDistance) return false;
			Vector3 at = origin + dir * t;
			if (radius > 0f)
			{
				Vector3 p = s.Closest(at);
				if ((at - p).sqrMagnitude > 1e-10f) n = (at - p).normalized;
				at = p;
			}
			hit.point = at;
			hit.normal = n;
			hit.distance = t;
			return true;
		}

		static List<Collider> Colliders(int layerMask)
		{
			var list = new List<Collider>();
			foreach (Collider col in Object.FindObjectsOfType<Collider>())
				if (col.Live && (layerMask & (1 << col.gameObject.layer)) != 0) list.Add(col);
			return list;
		}

		// ---- simulation ----

		sealed class PairComparer : IEqualityComparer<(Collider, Collider)>
		{
			public bool Equals((Collider, Collider) x, (Collider, Collider) y) => ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2);
			public int GetHashCode((Collider, Collider) p) => RuntimeHelpers.GetHashCode(p.Item1) * 31 + RuntimeHelpers.GetHashCode(p.Item2);
		}

		static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>(new PairComparer());

		internal static void Reset() { s_Touching.Clear(); }

		// Once per frame before Update: moves free rigidbodies by their velocity, then sends
		// OnCollisionEnter (first frame of contact) and OnCollisionStay (later frames) to both sides
		// of every touching pair that has a Rigidbody on at least one side.
		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
				if (!rb.isKinematic && rb.gameObject.activeInHierarchy && rb.velocity != Vector3.zero)
					rb.transform.position += rb.velocity * dt;

			var cols = new List<Collider>();
			var shapes = new List<CollisionShape>();
			var bodies = new List<Rigidbody>();
			foreach (Collider col in Object.FindObjectsOfType<Collider>())
			{
				if (!col.Live || col.isTrigger) continue;
				cols.Add(col);
				shapes.Add(col.Shape());
				bodies.Add(col.attachedRigidbody);
			}

			var now = new HashSet<(Collider, Collider)>(new PairComparer());
			var events = new List<(Collision, GameObject, bool)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Rigidbody ra = bodies[i], rb = bodies[j];
					if ((ra == null && rb == null) || ReferenceEquals(ra, rb)) continue;
					if (!CollisionShape.Overlap(shapes[i], shapes[j], out Vector3 n, out Vector3 p)) continue;
					Collider a = cols[i], b = cols[j];
					var key = (a, b);
					if (!s_Touching.Contains(key) && s_Touching.Contains((b, a))) key = (b, a);
					bool enter = !s_Touching.Contains(key);
					now.Add(key);
					AddEvents(events, a, ra, b, rb, n, p, enter);
					AddEvents(events, b, rb, a, ra, -n, p, enter);
				}
			s_Touching = now;

			foreach (var (collision, target, enter) in events)
				if (target != null && target.activeInHierarchy)
					target.SendMessage(enter ? "OnCollisionEnter" : "OnCollisionStay", collision, SendMessageOptions.DontRequireReceiver);
		}

		static void AddEvents(List<(Collision, GameObject, bool)> events, Collider self, Rigidbody selfBody, Collider other, Rigidbody otherBody, Vector3 normal, Vector3 point, bool enter)
		{
			var contact = new ContactPoint { m_Point = point, m_Normal = normal };
			var c = new Collision { m_Collider = other, m_Rigidbody = otherBody, m_Contacts = new[] { contact } };
			events.Add((c, self.gameObject, enter));
			if (selfBody != null && selfBody.gameObject != self.gameObject) events.Add((c, selfBody.gameObject, enter));
		}
	}
}
