// Stand-in for the Unity engine (not Unity itself): plain physics with axis-aligned boxes only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		private static int _count;
		internal int _id = ++_count;
		public bool enabled = true;
		public bool isTrigger;

		internal override void OnCloned() { _id = ++_count; }
		internal virtual Vector3 LocalCenter => Vector3.zero;
		internal virtual Vector3 LocalSize => Vector3.one;
		internal bool Live => enabled && !_destroyed && !gameObject._asset && gameObject.activeInHierarchy;

		// The world box around the collider's local box.
		public Bounds bounds {
			get {
				Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
				for (int i = 0; i < 8; i++) {
					Vector3 corner = LocalCenter + Vector3.Scale(LocalSize / 2, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1));
					Vector3 p = transform.TransformPoint(corner);
					for (int k = 0; k < 3; k++) {
						min[k] = Math.Min(min[k], p[k]);
						max[k] = Math.Max(max[k], p[k]);
					}
				}
				return new Bounds((min + max) / 2, max - min);
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter => center;
		internal override Vector3 LocalSize => size;
	}

	// A box here, like every collider of the stand-in.
	public class MeshCollider : BoxCollider { }

	public class ControllerColliderHit
	{
		public Collider collider;
		public Vector3 point, normal;
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float height = 2, radius = 0.5f;
		public bool isGrounded { get; private set; }
		internal override Vector3 LocalCenter => center;
		/// <summary>
		/// The controller is an upright box of this size in the stub, where Unity's is a capsule of
		/// the same height and radius.
		/// </summary>
		internal override Vector3 LocalSize => new Vector3(radius * 2, height, radius * 2);

		// Moves, then steps out of solid colliders; grounded when pushed up.
		public void Move(Vector3 motion)
		{
			if (!enabled) return;
			transform.position += motion;
			isGrounded = false;
			foreach (ControllerColliderHit hit in Physics.PushOut(this)) {
				if (hit.normal.y > 0) isGrounded = true;
				gameObject.SendMessage("OnControllerColliderHit", hit);
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>
		/// Mass and force modes are ignored here, as if every body had mass 1 under
		/// ForceMode.Force.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> _pairs = new HashSet<(Collider, Collider)>();

		private static List<Collider> Colliders() => Object.FindObjectsOfType<Collider>().Where(c => c.Live).ToList();

		// Each fixed step: bodies move by their velocity, then trigger boxes report what they overlap.
		internal static void Step()
		{
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) {
				// The stub applies no gravity, where a Unity Rigidbody falls under gravity by
				// default.
				body.transform.position += body.velocity * Time.deltaTime;
				Collider own = body.gameObject._components.OfType<Collider>().FirstOrDefault(c => !c.isTrigger && c.Live);
				if (own == null) continue;
				// A body that lands on a solid stops there.
				if (PushOut(own).Count > 0) body.velocity = Vector3.zero;
			}

			List<Collider> colliders = Colliders();
			Bounds[] bounds = colliders.Select(c => c.bounds).ToArray();
			HashSet<(Collider, Collider)> current = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					// Any overlap with a trigger is reported here, where Unity sends trigger
					// messages only when a Rigidbody or CharacterController is involved.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && bounds[i].Intersects(bounds[j])) {
						current.Add(a._id < b._id ? (a, b) : (b, a));
					}
				}
			}
			HashSet<(Collider, Collider)> previous = _pairs;
			_pairs = current;
			foreach ((Collider a, Collider b) in current) {
				Report(previous.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter", a, b);
			}
			foreach ((Collider a, Collider b) in previous) {
				if (!current.Contains((a, b))) Report("OnTriggerExit", a, b);
			}
		}

		private static void Report(string message, Collider a, Collider b)
		{
			if (!a.Live || !b.Live) return;
			a.gameObject.SendMessage(message, b);
			b.gameObject.SendMessage(message, a);
		}

		// Steps a box out of each solid box it overlaps, along the axis of least overlap.
		internal static List<ControllerColliderHit> PushOut(Collider self)
		{
			List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
			foreach (Collider other in Colliders()) {
				if (other.isTrigger || other.gameObject == self.gameObject) continue;
				Bounds a = self.bounds, b = other.bounds;
				if (!a.Intersects(b)) continue;
				int axis = 0;
				float depth = float.MaxValue, sign = 1;
				for (int k = 0; k < 3; k++) {
					float up = b.max[k] - a.min[k], down = a.max[k] - b.min[k];
					if (Math.Min(up, down) < depth) {
						depth = Math.Min(up, down);
						axis = k;
						sign = up <= down ? 1 : -1;
					}
				}
				Vector3 normal = Vector3.zero;
				normal[axis] = sign;
				self.transform.position += normal * depth;
				Vector3 point = self.transform.TransformPoint(self.LocalCenter);
				point[axis] = sign > 0 ? self.bounds.min[axis] : self.bounds.max[axis];
				hits.Add(new ControllerColliderHit { collider = other, point = point, normal = normal });
			}
			return hits;
		}

		// Tests solid boxes only; a box that the ray starts inside is not hit.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			bool found = false;
			foreach (Collider c in Colliders()) {
				Bounds b = c.bounds;
				// Unity's Raycast also hits triggers by default, unlike this stub.
				if (c.isTrigger || b.Contains(ray.origin)) continue;
				float near = 0, far = maxDistance;
				for (int k = 0; k < 3 && near <= far; k++) {
					if (Math.Abs(ray.direction[k]) < 1e-8f) {
						if (ray.origin[k] < b.min[k] || ray.origin[k] > b.max[k]) far = -1;
						continue;
					}
					float t1 = (b.min[k] - ray.origin[k]) / ray.direction[k], t2 = (b.max[k] - ray.origin[k]) / ray.direction[k];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far) {
					maxDistance = near;
					found = true;
					hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * near, distance = near };
				}
			}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) => Colliders().Where(c => {
			Bounds b = c.bounds;
			Vector3 nearest = new Vector3(Mathf.Clamp(position.x, b.min.x, b.max.x), Mathf.Clamp(position.y, b.min.y, b.max.y), Mathf.Clamp(position.z, b.min.z, b.max.z));
			// Triggers are left out here, where Unity's OverlapSphere includes them by default.
			return !c.isTrigger && Vector3.Distance(nearest, position) <= radius;
		}).ToArray();
	}
}
