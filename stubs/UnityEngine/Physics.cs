// Stand-in of the Unity engine: rays cast against box colliders. Layer 2 ("Ignore Raycast") is
// skipped by Physics.Raycast, and a collider that holds the ray's origin is not hit.
using System;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			float m = direction.magnitude;
			this.direction = m > 0f ? direction * (1f / m) : direction;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collider : Component
	{
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return Cast(ray, maxDistance, ref hitInfo);
		}

		internal virtual bool Cast(Ray ray, float maxDistance, ref RaycastHit hit) { return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);

		/// <summary>Slab test in the box's own axes; the normal is that of the face entered.</summary>
		internal override bool Cast(Ray ray, float maxDistance, ref RaycastHit hit)
		{
			Quaternion r = transform.rotation;
			Quaternion inverse = new Quaternion(-r.x, -r.y, -r.z, r.w);
			Vector3 o = inverse * (ray.origin - transform.position), d = inverse * ray.direction;
			float[] origin = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
			double near = double.NegativeInfinity, far = double.PositiveInfinity;
			int axis = -1;
			bool inside = true;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(origin[i]) >= half[i]) inside = false;
				if (Math.Abs(dir[i]) < 1e-9)
				{
					if (Math.Abs(origin[i]) > half[i]) return false;
					continue;
				}
				double t0 = (-half[i] - origin[i]) / dir[i], t1 = (half[i] - origin[i]) / dir[i];
				if (t0 > t1) (t0, t1) = (t1, t0);
				if (t0 > near) { near = t0; axis = i; }
				far = Math.Min(far, t1);
			}
			if (inside || axis < 0 || near > far || near < 0 || near > maxDistance) return false;
			Vector3 local = new Vector3(0f, 0f, 0f);
			float sign = dir[axis] > 0 ? -1f : 1f;
			if (axis == 0) local.x = sign; else if (axis == 1) local.y = sign; else local.z = sign;
			hit.distance = (float)near;
			hit.point = ray.origin + ray.direction * (float)near;
			hit.normal = r * local;
			hit.collider = this;
			return true;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray) { return Raycast(ray, float.PositiveInfinity); }

		public static bool Raycast(Ray ray, float maxDistance)
		{
			RaycastHit hit;
			return Raycast(ray, out hit, maxDistance);
		}

		/// <summary>The nearest collider of an active object within the distance, layer 2 skipped.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (GameObject g in GameObject.all)
			{
				// Only the first collider of each object is tested in this stub, unlike Unity,
				// which tests every collider an object has.
				Collider c = g.collider;
				RaycastHit hit = new RaycastHit();
				if (c == null || !g.active || g.layer == 2 || !c.Cast(ray, maxDistance, ref hit)) continue;
				if (!found || hit.distance < hitInfo.distance) hitInfo = hit;
				found = true;
			}
			return found;
		}
	}
}
