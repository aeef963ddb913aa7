// Stand-in for the Unity engine (not served by any registry): layers, 2D boxes with point, circle
// and trigger overlaps, 3D box bounds and the orthographic camera's view box.
using System;
using System.Linq;

namespace UnityEngine
{
	public static class LayerMask
	{
		static string[] names = new string[0];

		/// <summary>Host call: the layer names, index 0 first, as the project's layer settings hold them.</summary>
		public static void SetNames (params string[] layerNames)
		{
			names = layerNames;
		}

		public static int NameToLayer (string layerName)
		{
			return Array.IndexOf (names, layerName);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal bool Live { get { return enabled && !Gone && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);
		public Vector2 offset;

		/// <summary>The box's centre and half size in the world.</summary>
		(Vector2 center, Vector2 half) Box ()
		{
			Vector3 position = transform.position, scale = transform.lossyScale;
			return (new Vector2 (position.x + offset.x, position.y + offset.y), new Vector2 (Math.Abs (size.x * scale.x) / 2, Math.Abs (size.y * scale.y) / 2));
		}

		/// <summary>How far the point lies outside the box on each axis, 0 inside.</summary>
		internal Vector2 Outside (Vector2 point)
		{
			var (center, half) = Box ();
			return new Vector2 (Math.Max (0, Math.Abs (point.x - center.x) - half.x), Math.Max (0, Math.Abs (point.y - center.y) - half.y));
		}

		internal bool Overlaps (BoxCollider2D other)
		{
			var (center, half) = Box ();
			var (otherCenter, otherHalf) = other.Box ();
			return Math.Abs (center.x - otherCenter.x) < half.x + otherHalf.x && Math.Abs (center.y - otherCenter.y) < half.y + otherHalf.y;
		}
	}

	public static class Physics2D
	{
		public static Collider2D[] OverlapPointAll (Vector2 point, int layerMask)
		{
			return OverlapCircleAll (point, 0, layerMask);
		}

		public static Collider2D[] OverlapCircleAll (Vector2 point, float radius, int layerMask)
		{
			return Engine.Colliders.Where (c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Live).Where (c => {
				Vector2 d = c.Outside (point);
				return d.x * d.x + d.y * d.y <= radius * radius;
			}).ToArray<Collider2D> ();
		}
	}

	public abstract class Collider : Component
	{
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3 (1, 1, 1);

		public override Bounds bounds {
			get {
				Vector3 scale = transform.lossyScale;
				return new Bounds (transform.position + center, new Vector3 (size.x * scale.x, size.y * scale.y, size.z * scale.z));
			}
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
	}

	public static class GeometryUtility
	{
		/// <summary>The six planes of the camera's view box, normals inward: left, right, bottom, top, near, far.</summary>
		public static Plane[] CalculateFrustumPlanes (Camera camera)
		{
			Vector3 p = camera.transform.position;
			float height = camera.orthographicSize, width = height * Screen.width / Screen.height;
			return new [] {
				new Plane (new Vector3 (1, 0, 0), width - p.x), new Plane (new Vector3 (-1, 0, 0), width + p.x),
				new Plane (new Vector3 (0, 1, 0), height - p.y), new Plane (new Vector3 (0, -1, 0), height + p.y),
				new Plane (new Vector3 (0, 0, 1), -p.z - 0.3f), new Plane (new Vector3 (0, 0, -1), p.z + 1000)
			};
		}

		/// <summary>True when the box meets the space on the inner side of every plane.</summary>
		public static bool TestPlanesAABB (Plane[] planes, Bounds bounds)
		{
			return planes.All (plane => {
				Vector3 n = plane.normal, c = bounds.center, s = bounds.size;
				float reach = (Math.Abs (n.x * s.x) + Math.Abs (n.y * s.y) + Math.Abs (n.z * s.z)) / 2;
				return n.x * c.x + n.y * c.y + n.z * c.z + reach + plane.distance >= 0;
			});
		}
	}
}
