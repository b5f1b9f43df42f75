// Stand-in for Unity's camera, colliders, ray casts, mouse input and screen: a collider is a
// rectangle on the screen, and the host presses and releases the mouse at a point.
using System;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Camera : Component
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					if (go.GetComponent<Camera>() != null)
						return go.GetComponent<Camera>();
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 point)
		{
			return new Ray(point, new Vector3(0, 0, 1));
		}
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size;
	}

	public static class Physics
	{
		/// <summary>Hits the collider of an active object whose rectangle holds the ray's origin,
		/// the last made first.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			for (int i = Engine.objects.Count - 1; i >= 0; --i)
			{
				BoxCollider box = Engine.objects[i].GetComponent<BoxCollider>();
				if (box != null && Engine.objects[i].activeSelf
					&& Math.Abs(ray.origin.x - box.center.x) * 2 <= box.size.x
					&& Math.Abs(ray.origin.y - box.center.y) * 2 <= box.size.y)
				{
					hit.collider = box;
					return true;
				}
			}
			return false;
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		static bool down, up;

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && up;
		}

		/// <summary>The host's press; it lasts one frame.</summary>
		public static void Press(Vector3 point)
		{
			mousePosition = point;
			down = true;
		}

		public static void Release()
		{
			up = true;
		}

		internal static void EndFrame()
		{
			down = false;
			up = false;
		}
	}

	public static class Screen
	{
		public static int width = 720, height = 1280;
		public static float dpi = 320;
	}
}
