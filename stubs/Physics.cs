// Stand-in for the Unity engine: sphere colliders, rays, rigidbodies and cameras.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A sphere of radius around its object's position.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;

		/// <summary>Changes the velocity by force / mass over one physics step of 0.02 s; a kinematic body takes no force.</summary>
		public void AddForce(Vector3 force)
		{
			if (!isKinematic)
				velocity += force / mass * 0.02f;
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }
	}

	public static class Physics
	{
		internal static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>The nearest active collider that the ray enters within distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			RaycastHit[] hits = RaycastAll(ray);
			hitInfo = hits.Length > 0 && hits[0].distance <= distance ? hits[0] : new RaycastHit();
			return hitInfo.collider != null;
		}

		/// <summary>Every active collider the ray enters, nearest first; a ray starting inside a sphere does not hit it.</summary>
		public static RaycastHit[] RaycastAll(Ray ray)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject go in Engine.objects)
				if (go.activeSelf)
					foreach (Collider c in go.components.OfType<Collider>())
					{
						Vector3 oc = ray.origin - c.transform.position;
						float b = Vector3.Dot(oc, ray.direction);
						float inside = Vector3.Dot(oc, oc) - c.radius * c.radius;
						float disc = b * b - inside;
						if (inside <= 0 || disc < 0 || b > 0)
							continue;
						float t = -b - Mathf.Sqrt(disc);
						hits.Add(new RaycastHit { collider = c, distance = t, point = ray.origin + ray.direction * t });
					}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		/// <summary>Bodies that are not kinematic fall and move with their velocity.</summary>
		internal static void Move(float dt)
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				Rigidbody body = go.activeSelf ? go.rigidbody : null;
				if (body == null || body.isKinematic)
					continue;
				body.velocity += gravity * dt;
				go.transform.position += body.velocity * dt;
			}
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>A ray along the camera's forward from its position offset by the point's distance from the screen's centre, one unit a pixel.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = transform.position + transform.right * (position.x - Screen.width / 2) + transform.up * (position.y - Screen.height / 2);
			return new Ray(origin, transform.forward);
		}
	}
}
