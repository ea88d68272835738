// Stand-in for the Unity engine, not Unity: values, camera, taps, time and chance that src/ calls.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion ();
	}

	public struct Color
	{
		public float a;
	}

	public struct Bounds
	{
		public Vector3 extents;
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	/// <summary>
	/// A fixed camera looking straight into the screen: a screen point is a point of the scene.
	/// </summary>
	public class Camera
	{
		public static readonly Camera main = new Camera ();

		public Ray ScreenPointToRay (Vector3 position)
		{
			return new Ray { origin = position };
		}
	}

	public static class Physics
	{
		/// <summary>
		/// Hits the active collider whose square holds the ray's point.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit ();
			foreach (GameObject o in Player.objects) {
				Vector3 p = o.transform.position, s = o.transform.localScale;
				hit.collider = o.GetComponent<Collider> ();
				if (o.activeSelf && hit.collider && Math.Abs (ray.origin.x - p.x) <= s.x / 2 && Math.Abs (ray.origin.y - p.y) <= s.y / 2) {
					return true;
				}
			}
			hit.collider = null;
			return false;
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;

		internal static bool down;

		/// <summary>
		/// True in the one frame in which the host taps.
		/// </summary>
		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && down;
		}

		/// <summary>
		/// The host's tap at a point, for the next frame.
		/// </summary>
		public static void Tap (Vector3 position)
		{
			mousePosition = position;
			down = true;
		}
	}

	public static class Time
	{
		public static float deltaTime;

		public static float timeScale = 1f;

		internal static double time;
	}

	public static class Random
	{
		static System.Random source = new System.Random ();

		/// <summary>
		/// A whole number from min up to max, max excluded.
		/// </summary>
		public static int Range (int min, int max)
		{
			return source.Next (min, max);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}
