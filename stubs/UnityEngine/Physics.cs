// Stand-in for Unity's engine API: Physics.Raycast against collider boxes; colliders, rigidbodies and collisions hold plain values.
using System;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public ContactPoint[] contacts = new ContactPoint[0];
	}

	public class Collider : Component
	{
		public bool enabled = true;

		// distance along the ray (direction normalized) where it enters the unit box under the transform, or -1
		internal float Enter(Ray ray)
		{
			Transform t = transform;
			Quaternion inv = Quaternion.Inverse(t.rotation);
			Vector3 s = t.lossyScale;
			Vector3 o = inv * (ray.origin - t.position), d = inv * ray.direction;
			Vector3 hi = s * 0.5f, lo = -hi;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float a = i == 0 ? lo.x : i == 1 ? lo.y : lo.z, b = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
				if (a > b) { float x = a; a = b; b = x; }
				if (Math.Abs(di) < 1e-9f)
				{
					if (oi < a || oi > b) return -1f;
					continue;
				}
				float t1 = (a - oi) / di, t2 = (b - oi) / di;
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			return tmin <= tmax && tmin >= 0 ? tmin : -1f;
		}
	}

	public class BoxCollider : Collider { }

	/// <summary>
	/// A MeshCollider is hit as the same unit box under its transform as every Collider in this
	/// stub, unlike Unity, which tests the actual mesh.
	/// </summary>
	public class MeshCollider : Collider { }

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;

		/// <summary>
		/// The body is empty here, so no torque is applied, unlike Unity, where the torque changes
		/// the body's angular velocity.
		/// </summary>
		public void AddTorque(Vector3 torque) { }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(new Ray(origin, direction), out hitInfo);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in (Collider[])Object.FindObjectsOfType(typeof(Collider)))
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = c.Enter(ray);
				if (t < 0 || t > distance || (found && t >= hitInfo.distance)) continue;
				found = true;
				hitInfo.point = ray.GetPoint(t);
				hitInfo.distance = t;
				hitInfo.collider = c;
			}
			return found;
		}
	}
}
