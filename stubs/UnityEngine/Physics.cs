// Plain stand-in for the Unity engine's 2D physics and camera: bodies fall, move by their
// velocity and land on top of colliders that they meet from above; an orthographic camera with
// its view planes. Only the members that the game, its stand-ins and example/ call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
		public bool isKinematic;
		private Collider2D contact;

		/// <summary>
		/// The physics step: gravity (0, -9.81), the move by velocity, and landing on top of an
		/// enabled collider, which stops the fall and sends OnCollisionEnter2D to both.
		/// </summary>
		internal static void Simulate (List<GameObject> live)
		{
			List<BoxCollider2D> colliders = live.Select (g => g.GetComponent<BoxCollider2D> ()).Where (c => c != null && c.enabled).ToList ();
			foreach (Rigidbody2D body in live.Select (g => g.GetComponent<Rigidbody2D> ()).Where (b => b != null && !b.isKinematic).ToList ()) {
				body.velocity += new Vector2 (0, -9.81f * body.gravityScale * Time.deltaTime);
				float fall = body.velocity.y * Time.deltaTime;
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
				BoxCollider2D own = body.GetComponent<BoxCollider2D> ();
				Collider2D ground = null;
				if (own != null && own.enabled && fall <= 0) {
					Bounds b = own.bounds;
					ground = colliders.FirstOrDefault (c => c.gameObject != body.gameObject && b.max.x > c.bounds.min.x && b.min.x < c.bounds.max.x
						&& b.min.y - fall >= c.bounds.max.y - 0.1f && b.min.y <= c.bounds.max.y);
				}
				if (ground != null) {
					body.transform.position += new Vector3 (0, ground.bounds.max.y - own.bounds.min.y);
					body.velocity = new Vector2 (body.velocity.x, 0);
					if (ground != body.contact) {
						body.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D (ground.gameObject));
						ground.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D (body.gameObject));
					}
				}
				body.contact = ground;
			}
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);

		public override Bounds bounds {
			get { return new Bounds (this.transform.position, this.size); }
		}
	}

	public class Collision2D
	{
		public GameObject gameObject { get; private set; }

		public Collision2D (GameObject other)
		{
			this.gameObject = other;
		}

		public Transform transform {
			get { return this.gameObject.transform; }
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds (Vector3 center, Vector3 size)
		{
			this.center = center;
			this.extents = size * 0.5f;
		}

		public Vector3 min {
			get { return this.center - this.extents; }
		}

		public Vector3 max {
			get { return this.center + this.extents; }
		}
	}

	public struct Plane
	{
		public Vector3 normal;
		public float distance;

		public Plane (Vector3 inNormal, float d)
		{
			this.normal = inNormal;
			this.distance = d;
		}
	}

	public static class GeometryUtility
	{
		/// <summary>
		/// The left, right, bottom and top planes of an orthographic camera's view, facing in.
		/// </summary>
		public static Plane[] CalculateFrustumPlanes (Camera camera)
		{
			Vector3 c = camera.transform.position;
			float h = camera.orthographicSize;
			float w = h * camera.aspect;
			return new[] {
				new Plane (new Vector3 (1, 0), w - c.x),
				new Plane (new Vector3 (-1, 0), w + c.x),
				new Plane (new Vector3 (0, 1), h - c.y),
				new Plane (new Vector3 (0, -1), h + c.y)
			};
		}

		/// <summary>
		/// True when the box is on the inner side of every plane, in part at least.
		/// </summary>
		public static bool TestPlanesAABB (Plane[] planes, Bounds bounds)
		{
			return planes.All (p => p.normal.x * bounds.center.x + p.normal.y * bounds.center.y + p.normal.z * bounds.center.z + p.distance
				+ Math.Abs (p.normal.x) * bounds.extents.x + Math.Abs (p.normal.y) * bounds.extents.y + Math.Abs (p.normal.z) * bounds.extents.z >= 0);
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Half the view's height, and its width over its height (the screen's, 640 x 1136).
		/// </summary>
		public float orthographicSize = 5f;
		public float aspect = 640f / 1136f;

		public static Camera current { get; internal set; }

		/// <summary>
		/// The camera of the object tagged "MainCamera".
		/// </summary>
		public static Camera main {
			get { return Engine.Live ().Where (g => g.tag == "MainCamera").Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}

		public Vector3 ViewportToWorldPoint (Vector3 position)
		{
			Vector3 c = this.transform.position;
			return new Vector3 (c.x + (position.x - 0.5f) * 2 * this.orthographicSize * this.aspect, c.y + (position.y - 0.5f) * 2 * this.orthographicSize, c.z + position.z);
		}
	}
}
