// Stands in for Unity's physics and camera: colliders as axis-aligned boxes in world space (rotation ignored),
// Rigidbody as a marker, Physics.Raycast/RaycastAll against them, and a perspective Camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Vector3 centre { get { return Vector3.zero; } }
		internal virtual Vector3 extent { get { return Vector3.zero; } }
		public Rigidbody attachedRigidbody { get { return go.GetComponentInParent<Rigidbody>(); } }
		internal void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(s, centre);
			Vector3 e = Vector3.Scale(new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)), extent);
			min = c - e; max = c + e;
		}
		internal bool Live { get { return enabled && !destroyed && go.activeInHierarchy; } }
		internal bool Overlaps(Collider o)
		{
			Vector3 a0, a1, b0, b1;
			Box(out a0, out a1); o.Box(out b0, out b1);
			return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
		}
		// Distance along the ray where it enters the box; a ray that starts inside does not hit.
		internal bool Cast(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 min, max;
			Box(out min, out max);
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = 0;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
			}
			if (tmin > tmax || tmin < 0f || tmin > maxDistance) return false;
			Vector3 n = Vector3.zero;
			if (axis == 0) n.x = -Math.Sign(d[0]); else if (axis == 1) n.y = -Math.Sign(d[1]); else n.z = -Math.Sign(d[2]);
			hit.collider = this; hit.distance = tmin; hit.point = ray.GetPoint(tmin); hit.normal = n;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
		internal override Vector3 centre { get { return center; } }
		internal override Vector3 extent { get { return size / 2f; } }
	}

	// Upright capsule (Unity's default Y direction) taken as its bounding box.
	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f, height = 2f;
		internal override Vector3 centre { get { return center; } }
		internal override Vector3 extent { get { return new Vector3(radius, Math.Max(height / 2f, radius), radius); } }
	}

	public class Rigidbody : Component { }

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Transform transform
		{
			get
			{
				if (collider == null) return null;
				Rigidbody rb = collider.attachedRigidbody;
				return rb != null ? rb.transform : collider.transform;
			}
		}
	}

	public static class Physics
	{
		// Every live collider the ray enters within maxDistance, nearest first; "Ignore Raycast" objects are skipped.
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject g in Host.objects.ToArray())
			{
				if (g.layer == 2 || !g.activeInHierarchy) continue;
				foreach (Component c in g.comps.ToArray())
				{
					Collider col = c as Collider;
					RaycastHit h;
					if (col != null && col.Live && col.Cast(ray, maxDistance, out h)) hits.Add(h);
				}
			}
			// Hits are sorted nearest first here, while Unity's RaycastAll returns its hits in no
			// set order.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) { return RaycastAll(new Ray(origin, direction), maxDistance); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance);
			hit = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
		{
			return Raycast(new Ray(origin, direction), out hit, maxDistance);
		}
	}

	// Perspective camera; Screen.width x Screen.height pixels, origin bottom left.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Host.objects.ToArray())
					if (g.tag == "MainCamera" && g.activeInHierarchy)
					{
						Camera c = g.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}
		float tanhalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }
		float aspect { get { return (float)Screen.width / Screen.height; } }
		public Ray ScreenPointToRay(Vector3 pos)
		{
			float nx = 2f * pos.x / Screen.width - 1f, ny = 2f * pos.y / Screen.height - 1f;
			Vector3 local = new Vector3(nx * tanhalf * aspect, ny * tanhalf, 1f);
			return new Ray(transform.position + transform.rotation * (local * nearClipPlane), transform.rotation * local);
		}
		// Pixel x, y of a world point, z its depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((l.x / (l.z * tanhalf * aspect) + 1f) / 2f * Screen.width, (l.y / (l.z * tanhalf) + 1f) / 2f * Screen.height, l.z);
		}
	}
}
