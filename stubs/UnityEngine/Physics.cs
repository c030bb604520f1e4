// Stand-in for Unity's physics, plainly: box and sphere colliders as world-space boxes (no rotation),
// rigidbodies moved by their velocity, trigger and collision messages, raycasts against the boxes.
// No gravity and no collision response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static int NameToLayer(string name) { int l; return Engine.Layers.TryGetValue(name, out l) ? l : -1; }
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public class Collision {
		public GameObject gameObject;
		public Collider collider;
		public Rigidbody rigidbody;
		public Vector3 relativeVelocity;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public float mass = 1, drag, angularDrag = 0.05f;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void AddForce(Vector3 force) { if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime; }
		public void AddExplosionForce(float force, Vector3 at, float radius, float upwards) {
			Vector3 away = position - at;
			// The upwards value is added here as a separate upward force, whereas Unity uses it to
			// lower the apparent explosion centre by that amount. With a radius of 0, Unity
			// applies the full force at any distance, while here only a body exactly at the centre
			// qualifies.
			if (away.magnitude <= radius) AddForce(away.normalized * force * (1 - away.magnitude / radius) + Vector3.up * upwards);
		}
	}

	public abstract class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		internal abstract void Box(out Vector3 min, out Vector3 max);
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override void Box(out Vector3 min, out Vector3 max) {
			Vector3 c = transform.TransformPoint(center), s = transform.lossyScale;
			Vector3 half = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f;
			min = c - half; max = c + half;
		}
	}

	public class SphereCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;
		internal override void Box(out Vector3 min, out Vector3 max) {
			Vector3 c = transform.TransformPoint(center), s = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			min = c - Vector3.one * r; max = c + Vector3.one * r;
		}
	}

	public static class Physics {
		public const int DefaultRaycastLayers = ~4;
		static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>(), touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Live() {
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is Collider && ((Collider)c).enabled && !c.destroyed) all.Add((Collider)c);
			return all;
		}

		internal static void Step(float dt) {
			foreach (GameObject go in Engine.SceneObjects().ToArray()) {
				Rigidbody rb = go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
				// Only the position moves: drag and angularVelocity are never applied and the
				// rotation never changes, whereas Unity integrates both.
				if (rb != null && !rb.isKinematic) rb.position += rb.velocity * dt;
			}
			List<Collider> all = Live();
			var bodies = all.Select(c => c.attachedRigidbody).ToList();
			HashSet<(Collider, Collider)> seenTriggers = new HashSet<(Collider, Collider)>(), seenTouching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++) {
				if (bodies[i] == null) continue;
				for (int j = 0; j < all.Count; j++) {
					if (i == j || (bodies[j] != null && j < i) || bodies[i] == bodies[j]) continue;
					Collider a = all[i], b = all[j];
					if (Engine.IgnoredLayers.Contains(a.gameObject.layer * 32 + b.gameObject.layer) || !Overlap(a, b)) continue;
					var key = (a, b);
					if (a.isTrigger || b.isTrigger) {
						seenTriggers.Add(key);
						SendPair(a, b, triggers.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter");
					} else {
						seenTouching.Add(key);
						// Only OnCollisionEnter is sent, on the first step a pair overlaps; Unity
						// also sends OnCollisionStay while they touch and OnCollisionExit when
						// they part.
						if (!touching.Contains(key)) { Collide(a, b, bodies[j]); Collide(b, a, bodies[i]); }
					}
				}
			}
			foreach (var key in triggers)
				if (!seenTriggers.Contains(key) && key.Item1 && key.Item2 && key.Item1.enabled && key.Item2.enabled) SendPair(key.Item1, key.Item2, "OnTriggerExit");
			triggers = seenTriggers;
			touching = seenTouching;
		}

		static bool Overlap(Collider a, Collider b) {
			Vector3 amin, amax, bmin, bmax;
			a.Box(out amin, out amax);
			b.Box(out bmin, out bmax);
			return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
		}

		static void SendTo(Collider c, string message, object arg) {
			Engine.Send(c.gameObject, message, arg);
			Rigidbody rb = c.attachedRigidbody;
			if (rb != null && rb.gameObject != c.gameObject) Engine.Send(rb.gameObject, message, arg);
		}
		static void SendPair(Collider a, Collider b, string message) { SendTo(a, message, b); SendTo(b, message, a); }
		static void Collide(Collider self, Collider other, Rigidbody otherBody) {
			SendTo(self, "OnCollisionEnter", new Collision {
				gameObject = otherBody != null ? otherBody.gameObject : other.gameObject, collider = other, rigidbody = otherBody,
				relativeVelocity = (otherBody != null ? otherBody.velocity : Vector3.zero) - (self.attachedRigidbody != null ? self.attachedRigidbody.velocity : Vector3.zero)
			});
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			hit = new RaycastHit { distance = float.MaxValue };
			Vector3 dv = direction.normalized;
			float[] d = { dv.x, dv.y, dv.z }, o = { origin.x, origin.y, origin.z };
			foreach (Collider c in Live()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 bmin, bmax;
				c.Box(out bmin, out bmax);
				float[] min = { bmin.x, bmin.y, bmin.z }, max = { bmax.x, bmax.y, bmax.z };
				float near = 0, far = distance;
				int axisHit = -1;
				bool miss = false;
				for (int k = 0; k < 3 && !miss; k++) {
					if (Mathf.Abs(d[k]) < 1e-8f) { miss = o[k] < min[k] || o[k] > max[k]; continue; }
					float t1 = (min[k] - o[k]) / d[k], t2 = (max[k] - o[k]) / d[k];
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > near) { near = t1; axisHit = k; }
					far = Mathf.Min(far, t2);
					miss = near > far;
				}
				// A ray that starts inside a box keeps near at 0, so it hits that collider at
				// distance 0 with a zero normal; Unity does not report colliders the ray starts
				// inside.
				if (miss || near >= hit.distance) continue;
				float[] n = new float[3];
				if (axisHit >= 0) n[axisHit] = -Mathf.Sign(d[axisHit]);
				hit = new RaycastHit { point = origin + dv * near, normal = new Vector3(n[0], n[1], n[2]), distance = near, collider = c };
			}
			return hit.collider != null;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance, layerMask);
		}
	}
}
