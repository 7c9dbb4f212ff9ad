// A plain stand-in of the Unity engine for running the game's scripts here: an orthographic camera
// looking straight down, and ray casts against sphere colliders.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Looks down (-y) from its position, turned by its yaw (eulerAngles.y); the screen centre shows the
	/// ground under it and the screen height spans 2 * orthographicSize world units.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		/// <summary>The first enabled camera tagged "MainCamera", else the first enabled camera.</summary>
		public static Camera main {
			get {
				Camera first = null;
				foreach(var camera in Host.All<Camera>()) {
					if(!camera.enabled)
						continue;
					if(camera.gameObject.tag == "MainCamera")
						return camera;
					first = first ?? camera;
				}
				return first;
			}
		}

		float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

		float Yaw { get { return transform.eulerAngles.y * System.MathF.PI / 180; } }

		public Ray ScreenPointToRay(Vector3 position) {
			float k = PixelsPerUnit, dx = (position.x - Screen.width / 2f) / k, dy = (position.y - Screen.height / 2f) / k;
			float cos = System.MathF.Cos(Yaw), sin = System.MathF.Sin(Yaw);
			var eye = transform.position;
			return new Ray(new Vector3(eye.x + dx * cos + dy * sin, eye.y, eye.z - dx * sin + dy * cos), new Vector3(0, -1, 0));
		}

		/// <summary>Screen pixels of a world point; z is its depth below the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			var eye = transform.position;
			float k = PixelsPerUnit, x = position.x - eye.x, z = position.z - eye.z;
			float cos = System.MathF.Cos(Yaw), sin = System.MathF.Sin(Yaw);
			return new Vector3(Screen.width / 2f + (x * cos - z * sin) * k, Screen.height / 2f + (x * sin + z * cos) * k, eye.y - position.y);
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction / System.MathF.Sqrt(Dot(direction, direction));
		}

		public Vector3 GetPoint(float distance) { return origin + direction * distance; }

		internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Vector3 point;
	}

	public abstract class Collider : Component {
		internal abstract bool Raycast(Ray ray, out float distance);
	}

	/// <summary>A sphere of `radius` around transform.position.</summary>
	public class SphereCollider : Collider {
		public float radius = 0.5f;

		internal override bool Raycast(Ray ray, out float distance) {
			var offset = ray.origin - transform.position;
			float b = Ray.Dot(offset, ray.direction), d = b * b - Ray.Dot(offset, offset) + radius * radius;
			distance = d < 0 ? -1 : -b - System.MathF.Sqrt(d);
			return distance >= 0;
		}
	}

	public static class Physics {
		/// <summary>Every collider on an active object that the ray hits, in no order.</summary>
		public static RaycastHit[] RaycastAll(Ray ray) {
			var hits = new List<RaycastHit>();
			foreach(var collider in Host.All<Collider>())
				if(collider.Raycast(ray, out var distance))
					hits.Add(new RaycastHit { collider = collider, distance = distance, point = ray.GetPoint(distance) });
			return hits.ToArray();
		}
	}
}
