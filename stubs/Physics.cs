// Stand-in for Unity's physics, kept plain: axis-aligned box colliders, raycasts, wheel-driven
// bodies that move along their forward axis, velocity for other bodies, and trigger and
// collision messages for overlapping colliders. No gravity, no pushing apart, joints only hold
// their settings.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1f;
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 centerOfMass;
		public Vector3 velocity;
	}

	public abstract class Collider : Behaviour
	{
		public bool isTrigger;

		/// <summary>The nearest Rigidbody on this object or above it.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody) return t.gameObject.rigidbody;
				return null;
			}
		}

		internal abstract void Bounds(out Vector3 min, out Vector3 max);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>The world box around the turned and scaled corners.</summary>
		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			Vector3 position = transform.position, scale = transform.lossyScale;
			Quaternion rotation = transform.rotation;
			for (int i = 0; i < 8; i++)
			{
				Vector3 c = position + rotation * Vector3.Scale(scale, center + Vector3.Scale(size / 2f, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1)));
				min = new Vector3(Math.Min(min.x, c.x), Math.Min(min.y, c.y), Math.Min(min.z, c.z));
				max = new Vector3(Math.Max(max.x, c.x), Math.Max(max.y, c.y), Math.Max(max.z, c.z));
			}
		}
	}

	/// <summary>Takes no part in raycasts or overlaps; it drives its body instead.</summary>
	public class WheelCollider : Collider
	{
		public float radius = 0.4f;
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float rpm { get; internal set; }
		internal override void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
	}

	public struct WheelHit { public Collider collider; public Vector3 point; }

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Collider thisCollider;
		public Collider otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public ContactPoint[] contacts;
	}

	public struct SoftJointLimit { public float limit; }

	public class CharacterJoint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor;
		public Vector3 axis;
		public Vector3 swingAxis;
		public bool autoConfigureConnectedAnchor;
		public float breakForce = Mathf.Infinity;
		public SoftJointLimit lowTwistLimit, highTwistLimit, swing1Limit, swing2Limit;
	}

	public static class Physics
	{
		/// <summary>Pairs that overlapped last step, so Enter is sent once.</summary>
		internal static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		/// <summary>Acceleration per unit of motor torque per unit of mass, and the like for brakes.</summary>
		const float MotorGain = 100f, BrakeGain = 8f, Drag = 0.5f, WheelBase = 2.5f;

		static List<Collider> Solid()
		{
			return Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>())
				.Where(c => c.enabled && !(c is WheelCollider)).ToList();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray.origin, ray.direction, out hit, distance); }

		/// <summary>The nearest hit, skipping colliders that hold the origin.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			direction = direction.normalized;
			float best = distance;
			foreach (Collider c in Solid())
			{
				Vector3 min, max;
				c.Bounds(out min, out max);
				if (origin.x > min.x && origin.x < max.x && origin.y > min.y && origin.y < max.y && origin.z > min.z && origin.z < max.z) continue;
				float near = 0f, far = best;
				float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) near = far + 1f; continue; }
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < best)
				{
					best = near;
					hit = new RaycastHit { collider = c, distance = near, point = origin + direction * near };
				}
			}
			return hit.collider != null;
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.rigidbody).Where(r => r && !r.isKinematic).ToList())
			{
				WheelCollider[] wheels = body.GetComponentsInChildren<WheelCollider>().Where(w => w.attachedRigidbody == body).ToArray();
				Transform t = body.transform;
				if (wheels.Length == 0) { t.position += body.velocity * dt; continue; }
				float v = Vector3.Dot(body.velocity, t.forward);
				// Torque becomes speed along the forward axis through fixed gains and linear drag
				// only; unlike Unity's WheelCollider, there is no suspension, tyre friction or
				// centre of mass.
				v += (wheels.Sum(w => w.motorTorque) * MotorGain / body.mass - Drag * v) * dt;
				float stop = wheels.Sum(w => w.brakeTorque) * BrakeGain / body.mass * dt;
				v = Math.Abs(v) <= stop ? 0f : v - Math.Sign(v) * stop;
				WheelCollider[] steering = wheels.Where(w => w.steerAngle != 0f).ToArray();
				float steer = steering.Length == 0 ? 0f : steering.Average(w => w.steerAngle);
				foreach (WheelCollider w in wheels) w.rpm = v / (2f * Mathf.PI * w.radius) * 60f;
				// Yaw comes from a fixed wheelbase and the average steer angle, not from where the
				// wheels sit as in Unity.
				t.rotation = Quaternion.Euler(0f, v * Mathf.Tan(steer * Mathf.Deg2Rad) / WheelBase * Mathf.Rad2Deg * dt, 0f) * t.rotation;
				body.velocity = t.forward * v;
				t.position += body.velocity * dt;
			}
			List<Collider> all = Solid();
			Vector3[] min = new Vector3[all.Count], max = new Vector3[all.Count];
			Rigidbody[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
			for (int i = 0; i < all.Count; i++) all[i].Bounds(out min[i], out max[i]);
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					if (ra == rb || !(min[i].x < max[j].x && min[j].x < max[i].x && min[i].y < max[j].y && min[j].y < max[i].y && min[i].z < max[j].z && min[j].z < max[i].z)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && !(ra && !ra.isKinematic) && !(rb && !rb.isKinematic)) continue;
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					now.Add(pair);
					bool enter = !touching.Contains(pair);
					// Only OnTriggerEnter is ever sent here; Unity also sends OnTriggerStay and
					// OnTriggerExit, and this stub never sends OnCollisionExit.
					if (trigger)
					{
						if (enter) { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); }
						continue;
					}
					if (enter) { Send(a, "OnCollisionEnter", Hit(a, b)); Send(b, "OnCollisionEnter", Hit(b, a)); }
					Send(a, "OnCollisionStay", Hit(a, b));
					Send(b, "OnCollisionStay", Hit(b, a));
				}
			touching = now;
		}

		static Collision Hit(Collider self, Collider other)
		{
			// The contact point is the other object's position, not a point on the touching
			// surfaces as Unity reports.
			return new Collision { collider = other, contacts = new[] { new ContactPoint { thisCollider = self, otherCollider = other, point = other.transform.position } } };
		}

		/// <summary>To the collider's object and its Rigidbody's object.</summary>
		static void Send(Collider c, string message, object value)
		{
			if (c.destroyed) return;
			List<GameObject> to = new List<GameObject> { c.gameObject };
			Rigidbody r = c.attachedRigidbody;
			if (r && r.gameObject != c.gameObject) to.Add(r.gameObject);
			foreach (MonoBehaviour m in to.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled && !m.destroyed).ToList())
				Engine.Call(m, message, value);
		}
	}
}
