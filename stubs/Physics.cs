// Stand-in for Unity's physics (UnityEngine), neither Unity nor PhysX: raycasts against box
// colliders, a plain motion for wheeled rigidbodies, and enter and exit messages for boxes that come
// to overlap or part. Nothing blocks anything: cars pass through what they hit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal bool live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

		/// <summary>Where a ray from outside enters the box (its transform with its size).</summary>
		internal bool Entered (Vector3 origin, Vector3 direction, out float distance)
		{
			Quaternion inverse = Quaternion.Inverse (transform.rotation);
			Vector3 scale = transform.localScale;
			Vector3 o = inverse * (origin - transform.position);
			Vector3 d = inverse * direction;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float start = o [i] / scale [i], along = d [i] / scale [i], half = size [i] / 2;
				if (along == 0) {
					if (Math.Abs (start) > half)
						near = float.PositiveInfinity;
					continue;
				}
				float t1 = (-half - start) / along, t2 = (half - start) / along;
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			distance = near;
			return near > 0 && near <= far;
		}

		/// <summary>The world box round the turned box, lowest and highest corner.</summary>
		internal Vector3[] Bounds ()
		{
			float[] low = { float.MaxValue, float.MaxValue, float.MaxValue }, high = { float.MinValue, float.MinValue, float.MinValue };
			for (int corner = 0; corner < 8; corner++) {
				Vector3 local = Vector3.Scale (size / 2, new Vector3 ((corner & 1) * 2 - 1, (corner & 2) - 1, (corner & 4) / 2 - 1));
				Vector3 p = transform.position + transform.rotation * Vector3.Scale (transform.localScale, local);
				for (int i = 0; i < 3; i++) {
					low [i] = Math.Min (low [i], p [i]);
					high [i] = Math.Max (high [i], p [i]);
				}
			}
			return new[] { new Vector3 (low [0], low [1], low [2]), new Vector3 (high [0], high [1], high [2]) };
		}
	}

	public struct WheelHit
	{
	}

	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float rpm { get; internal set; }
	}

	public enum RigidbodyInterpolation
	{
		Interpolate = 1,
	}

	/// <summary>Moves along its forward axis with the wheel colliders among its children: motor
	/// torque speeds it up, brake torque and rolling slow it down, the steer angle turns it.</summary>
	public class Rigidbody : Component
	{
		// A small wheel makes a brake torque of a few hundredths of the mass stop the car in seconds.
		const float wheelRadius = 0.05f, rolling = 0.3f;
		public bool isKinematic;
		public float mass = 1;
		public Vector3 centerOfMass;
		public RigidbodyInterpolation interpolation;
		float speed;

		public Vector3 velocity { get { return transform.TransformDirection (Vector3.forward) * speed; } }

		internal void Move (float dt)
		{
			WheelCollider[] wheels = transform.children.SelectMany (c => c.gameObject.components.OfType<WheelCollider> ()).ToArray ();
			if (isKinematic || wheels.Length == 0) {
				speed = 0;
				return;
			}
			float force = wheels.Sum (w => w.motorTorque) / wheelRadius;
			float braking = wheels.Sum (w => w.brakeTorque) / wheelRadius + rolling * mass * Math.Abs (speed);
			speed += force / mass * dt;
			float slowing = braking / mass * dt;
			speed = Math.Abs (speed) <= slowing ? 0 : speed - Math.Sign (speed) * slowing;
			float steer = wheels.Select (w => w.steerAngle).OrderBy (a => -Math.Abs (a)).First ();
			float wheelbase = Math.Max (1, wheels.Max (w => w.transform.localPosition.z) - wheels.Min (w => w.transform.localPosition.z));
			transform.Rotate (0, speed * dt * (float)Math.Tan (steer / Mathf.Rad2Deg) / wheelbase * Mathf.Rad2Deg, 0);
			transform.position = transform.position + velocity * dt;
			foreach (WheelCollider w in wheels)
				w.rpm = speed / (2 * (float)Math.PI * wheelRadius) * 60;
		}
	}

	public static class Physics
	{
		static HashSet<Tuple<BoxCollider, BoxCollider>> touching = new HashSet<Tuple<BoxCollider, BoxCollider>> ();

		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			return Raycast (ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
		}

		/// <summary>The nearest enabled box of an active object that the ray enters; one that it
		/// starts inside is passed by.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			float nearest = maxDistance, distance;
			foreach (BoxCollider box in Engine.Components<BoxCollider> ()) {
				if (box.enabled && box.Entered (origin, direction.normalized, out distance) && distance <= nearest) {
					nearest = distance;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>Moves the bodies, then tells the boxes that came to overlap or parted, where
		/// one of the two has a rigidbody.</summary>
		internal static void Simulate ()
		{
			foreach (Rigidbody body in Engine.Components<Rigidbody> ().ToArray ())
				body.Move (Time.deltaTime);
			BoxCollider[] boxes = Engine.Components<BoxCollider> ().Where (b => b.enabled).ToArray ();
			Vector3[][] bounds = boxes.Select (b => b.Bounds ()).ToArray ();
			HashSet<Tuple<BoxCollider, BoxCollider>> now = new HashSet<Tuple<BoxCollider, BoxCollider>> ();
			for (int i = 0; i < boxes.Length; i++) {
				for (int j = i + 1; j < boxes.Length; j++) {
					if ((boxes [i].rigidbody != null || boxes [j].rigidbody != null) && Overlap (bounds [i], bounds [j]))
						now.Add (Tuple.Create (boxes [i], boxes [j]));
				}
			}
			List<Tuple<BoxCollider, BoxCollider>> parted = touching.Where (p => !now.Contains (p) && p.Item1.live && p.Item2.live).ToList ();
			List<Tuple<BoxCollider, BoxCollider>> met = now.Where (p => !touching.Contains (p)).ToList ();
			touching = now;
			foreach (Tuple<BoxCollider, BoxCollider> pair in parted)
				Contact (pair.Item1, pair.Item2, "Exit");
			foreach (Tuple<BoxCollider, BoxCollider> pair in met)
				Contact (pair.Item1, pair.Item2, "Enter");
		}

		static bool Overlap (Vector3[] a, Vector3[] b)
		{
			for (int i = 0; i < 3; i++)
				if (a [0] [i] >= b [1] [i] || b [0] [i] >= a [1] [i])
					return false;
			return true;
		}

		static void Contact (BoxCollider a, BoxCollider b, string phase)
		{
			if (a.isTrigger || b.isTrigger) {
				a.gameObject.Message ("OnTrigger" + phase, b);
				b.gameObject.Message ("OnTrigger" + phase, a);
			} else {
				a.gameObject.Message ("OnCollision" + phase, new Collision { collider = b });
				b.gameObject.Message ("OnCollision" + phase, new Collision { collider = a });
			}
		}
	}
}
