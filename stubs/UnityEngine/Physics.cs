// Stand-in for the Unity engine's physics, plain: collider bounds from centre/size/radius and the
// transform; each fixed step moves non-kinematic bodies by their velocity and sends trigger and
// collision messages for overlapping pairs; queries test those bounds. No solver, no gravity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody> (); } }
		/// <summary>The box the collider takes up in the collider's own space.</summary>
		internal virtual Bounds LocalBox () { return new Bounds (Vector3.zero, Vector3.one); }
		public Bounds bounds {
			get {
				return LocalBox ().Mapped (transform.TransformPoint);
			}
		}
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.isAsset; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Bounds LocalBox () { return new Bounds (center, size); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override Bounds LocalBox () { return new Bounds (center, Vector3.one * radius * 2); }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2;
		public int direction { get; set; } = 1;
		internal override Bounds LocalBox ()
		{
			var size = Vector3.one * radius * 2;
			size [direction] = Math.Max (height, radius * 2);
			return new Bounds (center, size);
		}
	}

	public class WheelCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
		public float motorTorque { get; set; }
		public float brakeTorque { get; set; }
		public float steerAngle { get; set; }
		public float rpm { get; internal set; }
		internal override Bounds LocalBox () { return new Bounds (Vector3.zero, Vector3.one * radius * 2); }
	}

	public class CharacterController : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }
		internal override Bounds LocalBox () { return new Bounds (center, new Vector3 (radius * 2, Math.Max (height, radius * 2), radius * 2)); }

		/// <summary>Moves by motion, standing on what it moved down onto, and reports each solid collider it then touches, as OnControllerColliderHit.</summary>
		public CollisionFlags Move (Vector3 motion)
		{
			transform.position += motion;
			velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
			var flags = CollisionFlags.None;
			Bounds me = bounds;
			foreach (var other in Physics.Touching (this).Where (c => !c.isTrigger).ToList ()) {
				Bounds b = other.bounds;
				if (motion.y < 0 && b.max.y > me.min.y && b.max.y <= me.min.y - motion.y + 1e-4f) {
					transform.position += Vector3.up * (b.max.y - me.min.y);
					me = bounds;
				}
				var hit = new ControllerColliderHit { controller = this, collider = other, moveDirection = motion.normalized, point = b.ClosestPoint (me.center) };
				hit.normal = (me.center - hit.point).normalized;
				flags |= b.max.y <= me.min.y + 0.1f ? CollisionFlags.Below : b.min.y >= me.max.y - 0.1f ? CollisionFlags.Above : CollisionFlags.Sides;
				Engine.Send (gameObject, "OnControllerColliderHit", hit);
			}
			isGrounded = (flags & CollisionFlags.Below) != 0;
			return flags;
		}
	}

	public class ControllerColliderHit
	{
		public CharacterController controller { get; internal set; }
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Vector3 moveDirection { get; internal set; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1;
		public float drag { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public bool freezeRotation { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public Vector3 centerOfMass { get; set; }

		public void AddForce (Vector3 force) { AddForce (force, ForceMode.Force); }
		public void AddForce (Vector3 force, ForceMode mode)
		{
			// Velocity changes at once here, so reading velocity right after AddForce already
			// shows the force, unlike Unity, which applies added forces during the next physics
			// step.
			if (isKinematic) return;
			velocity += Change (force, mode);
		}
		public void AddTorque (Vector3 torque, ForceMode mode) { if (!isKinematic) angularVelocity += Change (torque, mode); }
		public void AddRelativeTorque (Vector3 torque, ForceMode mode) { AddTorque (transform.TransformDirection (torque), mode); }
		public void AddExplosionForce (float force, Vector3 position, float radius, float upwards, ForceMode mode)
		{
			Vector3 d = transform.position - position;
			if (d.magnitude > radius) return;
			AddForce ((d.normalized + Vector3.up * upwards).normalized * force * (1 - d.magnitude / radius), mode);
		}
		Vector3 Change (Vector3 f, ForceMode mode)
		{
			switch (mode) {
			case ForceMode.Force: return f / mass * Time.fixedDeltaTime;
			case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
			case ForceMode.Impulse: return f / mass;
			default: return f;
			}
		}
		/// <summary>
		/// The position is set at once in this stub, unlike Unity, which carries out MovePosition
		/// during the next physics step.
		/// </summary>
		public void MovePosition (Vector3 p) { transform.position = p; }
		/// <summary>
		/// Empty body: this stub has no inertia tensor, and Unity's reset of it has no counterpart
		/// here.
		/// </summary>
		public void ResetInertiaTensor () { }

		/// <summary>
		/// useGravity, mass (outside forces and wheels) and centerOfMass play no part in this step,
		/// unlike Unity, where a body using gravity falls and contacts push bodies apart.
		/// </summary>
		internal void Integrate (float dt)
		{
			if (isKinematic) return;
			DriveWheels (dt);
			velocity *= Math.Max (0, 1 - drag * dt);
			angularVelocity *= Math.Max (0, 1 - 0.05f * dt); // Unity's default angular drag
			Vector3 v = velocity;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			transform.position += v * dt;
			if (!freezeRotation && (constraints & RigidbodyConstraints.FreezeRotation) == 0 && angularVelocity.sqrMagnitude > 1e-8f)
				transform.rotation = Quaternion.AngleAxis (angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
		/// <summary>A plain car: the wheels' motor and brake torques speed the body up and slow it along its forward axis; the steered wheels turn it.</summary>
		void DriveWheels (float dt)
		{
			var wheels = GetComponentsInChildren<WheelCollider> ().Where (w => w.enabled).ToArray ();
			if (wheels.Length == 0) return;
			float speed = Vector3.Dot (velocity, transform.forward);
			speed += wheels.Sum (w => w.motorTorque / w.radius) / mass * dt;
			speed = Mathf.MoveTowards (speed, 0, wheels.Sum (w => w.brakeTorque / w.radius) / mass * dt);
			var steered = wheels.Where (w => w.steerAngle != 0).ToArray ();
			if (steered.Length > 0) {
				float along = wheels.Max (w => Vector3.Dot (w.transform.position - transform.position, transform.forward)) - wheels.Min (w => Vector3.Dot (w.transform.position - transform.position, transform.forward));
				float steer = steered.Average (w => w.steerAngle);
				transform.rotation = Quaternion.AngleAxis (speed / Math.Max (along, 0.5f) * (float)Math.Tan (Mathf.Clamp (steer, -80, 80) * Mathf.Deg2Rad) * Mathf.Rad2Deg * dt, Vector3.up) * transform.rotation;
			}
			velocity = transform.forward * speed + Vector3.up * velocity.y;
			foreach (var w in wheels) w.rpm = speed / (2 * Mathf.PI * w.radius) * 60;
		}
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider?.transform; } }
	}


	public static class Physics
	{
		const int DefaultRaycastLayers = ~4;
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)> ();
		static readonly Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool> ();

		internal static void Reset () { ignored.Clear (); contacts.Clear (); }

		public static void IgnoreCollision (Collider a, Collider b) { ignored.Add ((a, b)); ignored.Add ((b, a)); }

		static IEnumerable<Collider> Colliders ()
		{
			return Engine.SceneObjects ().Where (g => g.activeInHierarchy).SelectMany (g => g.GetComponents<Collider> ()).Where (c => c.Live);
		}
		static bool Mask (Collider c, int layerMask) { return (layerMask & (1 << c.gameObject.layer)) != 0; }
		static bool SameBody (Collider a, Collider b)
		{
			if (a.gameObject == b.gameObject) return true;
			var ra = a.attachedRigidbody;
			return ra != null && ra == b.attachedRigidbody;
		}
		internal static IEnumerable<Collider> Touching (Collider me)
		{
			Bounds b = me.bounds;
			return Colliders ().Where (c => !SameBody (c, me) && !ignored.Contains ((me, c)) && c.bounds.Intersects (b));
		}

		/// <summary>One fixed step: bodies move, then contacts begin, stay and end.</summary>
		internal static void Step (float dt)
		{
			foreach (var rb in Engine.SceneObjects ().Where (g => g.activeInHierarchy).SelectMany (g => g.GetComponents<Rigidbody> ()).ToList ())
				if (!rb.destroyed) rb.Integrate (dt);
			var all = Colliders ().ToList ();
			var boxes = all.Select (c => c.bounds).ToList ();
			var now = new Dictionary<(Collider, Collider), bool> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all [i], b = all [j];
					if (!boxes [i].Intersects (boxes [j]) || SameBody (a, b) || ignored.Contains ((a, b))) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					bool reported = trigger
						? ra != null || rb != null || a is CharacterController || b is CharacterController
						: (ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic);
					if (reported) now [(a, b)] = trigger;
				}
			foreach (var pair in now) Report (pair.Key.Item1, pair.Key.Item2, pair.Value, contacts.ContainsKey (pair.Key) ? "Stay" : "Enter");
			foreach (var pair in contacts.Where (p => !now.ContainsKey (p.Key)).ToList ())
				if (pair.Key.Item1.Live && pair.Key.Item2.Live) Report (pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit");
			contacts.Clear ();
			foreach (var pair in now) contacts [pair.Key] = pair.Value;
		}
		static void Report (Collider a, Collider b, bool trigger, string phase)
		{
			if (trigger) {
				Deliver (a, "OnTrigger" + phase, b);
				if (b.Live && a.Live) Deliver (b, "OnTrigger" + phase, a);
			} else {
				Deliver (a, "OnCollision" + phase, new Collision { collider = b });
				if (b.Live && a.Live) Deliver (b, "OnCollision" + phase, new Collision { collider = a });
			}
		}
		static void Deliver (Collider to, string message, object arg)
		{
			Engine.Send (to.gameObject, message, arg);
			var body = to.attachedRigidbody;
			if (body != null && body.gameObject != to.gameObject && !body.destroyed) Engine.Send (body.gameObject, message, arg);
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			var hits = Cast (origin, direction, 0, maxDistance, DefaultRaycastLayers);
			hit = hits.OrderBy (h => h.distance).FirstOrDefault ();
			return hits.Length > 0;
		}
		public static RaycastHit[] SphereCastAll (Vector3 origin, float radius, Vector3 direction) { return Cast (origin, direction, radius, float.PositiveInfinity, DefaultRaycastLayers); }
		static RaycastHit[] Cast (Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask)
		{
			Vector3 dir = direction.normalized;
			var hits = new List<RaycastHit> ();
			foreach (var c in Colliders ().Where (c => Mask (c, layerMask))) {
				Bounds b = c.bounds;
				// A ray does not hit a collider that it starts inside.
				if (radius == 0 && b.Contains (origin)) continue;
				b.extents += Vector3.one * radius;
				float d = b.RayDistance (origin, dir);
				if (d < 0 || d > maxDistance) continue;
				Vector3 p = origin + dir * d;
				// The normal points from the box centre to the hit point, not straight out of the
				// struck face as in Unity, so a hit away from a face's centre gets a slanted
				// normal.
				hits.Add (new RaycastHit { collider = c, distance = d, point = p, normal = (p - c.bounds.center).normalized });
			}
			return hits.ToArray ();
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius)
		{
			return Colliders ().Where (c => c.bounds.SqrDistance (position) <= radius * radius).ToArray ();
		}
		public static Collider[] OverlapBox (Vector3 center, Vector3 halfExtents)
		{
			var box = new Bounds (center, halfExtents * 2);
			return Colliders ().Where (c => c.bounds.Intersects (box)).ToArray ();
		}
	}

	/// <summary>Walks straight towards its destination at its speed, turning to face the way it goes.</summary>
	public class NavMeshAgent : Behaviour
	{
		Vector3 target;
		bool hasPath;
		public float speed { get; set; } = 3.5f;
		public float angularSpeed { get; set; } = 120;
		public bool isStopped { get; set; }
		public Vector3 velocity { get; set; }
		/// <summary>
		/// Any active, enabled agent counts as placed on a NavMesh in this stub, and it later walks
		/// in a straight line; Unity checks the agent against a baked NavMesh and follows a
		/// computed path.
		/// </summary>
		public bool isOnNavMesh { get { return isActiveAndEnabled; } }
		public Vector3 destination { get { return target; } set { SetDestination (value); } }

		public bool SetDestination (Vector3 d)
		{
			if (!isOnNavMesh) { Debug.LogError ("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh."); return false; }
			target = d;
			hasPath = true;
			return true;
		}
		public void Stop () { isStopped = true; }
		public void Resume () { isStopped = false; }

		internal static void StepAll (float dt)
		{
			foreach (var a in Engine.SceneObjects ().SelectMany (g => g.GetComponents<NavMeshAgent> ()).ToList ())
				if (a.isOnNavMesh && !a.destroyed) a.Walk (dt);
		}
		void Walk (float dt)
		{
			if (!hasPath || isStopped) { velocity = Vector3.zero; return; }
			Vector3 to = target - transform.position;
			if (to.magnitude <= 0.01f) { velocity = Vector3.zero; return; }
			Vector3 step = Vector3.MoveTowards (transform.position, target, speed * dt) - transform.position;
			velocity = dt > 0 ? step / dt : Vector3.zero;
			transform.position += step;
			Vector3 flat = new Vector3 (to.x, 0, to.z);
			if (flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation (flat), angularSpeed * dt);
		}
	}
}
