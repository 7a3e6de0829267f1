// Stand-in for the game engine's physics: colliders as world-space boxes (spheres and capsules by their
// bounding boxes), rigidbodies that carry velocity and gravity, ray and line casts against the boxes,
// and OnTriggerEnter/Stay/Exit and OnCollisionEnter/Exit when a rigidbody's collider meets another.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		// The project's layers, by the numbers its scenes would give them.
		static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground", "Player", "NPC", "Prab", "Section", "Lod", "Noway" };

		public static int NameToLayer(string name)
		{
			return Array.IndexOf(s_Names, name);
		}
	}

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public bool isTrigger { get; set; }

		public Rigidbody attachedRigidbody
		{
			get { return transform.GetComponentInParent<Rigidbody>(); }
		}

		// Local-space box of the collider.
		internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.one); } }

		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBox;
				Matrix4x4 m = transform.localToWorldMatrix;
				Bounds b = new Bounds(m.MultiplyPoint3x4(local.center), Vector3.zero);
				Vector3 e = local.extents;
				for (int i = 0; i < 8; i++)
					b.Encapsulate(m.MultiplyPoint3x4(local.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
				return b;
			}
		}

		/// <summary>
		/// Tests the collider's world bounding box, so spheres, capsules and meshes are hit where
		/// their box lies, not on their true surface as in Unity.
		/// </summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float d;
			if (!bounds.IntersectRay(ray, out d) || d > maxDistance)
				return false;
			// An origin inside the box gives a hit at distance 0 at the origin, whereas Unity's
			// raycasts do not detect a collider they start inside.
			d = Mathf.Max(d, 0f);
			hitInfo = new RaycastHit { m_Collider = this, point = ray.GetPoint(d), distance = d };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }

		public Vector3 size { get; set; } = Vector3.one;

		internal override Bounds LocalBox { get { return new Bounds(center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }

		public float radius { get; set; } = 0.5f;

		internal override Bounds LocalBox { get { return new Bounds(center, Vector3.one * radius * 2f); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }

		public float radius { get; set; } = 0.5f;

		public float height { get; set; } = 2f;

		public int direction { get; set; } = 1;

		internal override Bounds LocalBox
		{
			get
			{
				Vector3 size = Vector3.one * radius * 2f;
				size[direction] = Mathf.Max(height, radius * 2f);
				return new Bounds(center, size);
			}
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }

		internal override Bounds LocalBox { get { return sharedMesh != null ? sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }

		public float mass { get; set; } = 1f;

		public bool useGravity { get; set; } = true;

		public bool isKinematic { get; set; }

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic)
				return;
			float m = Mathf.Max(mass, 0.0001f);
			if (mode == ForceMode.Impulse)
				velocity += force / m;
			else if (mode == ForceMode.VelocityChange)
				velocity += force;
			else if (mode == ForceMode.Acceleration)
				velocity += force * Time.deltaTime;
			else
				velocity += force / m * Time.deltaTime;
		}

		/// <summary>
		/// Empty here: torque never changes a body's rotation, unlike Unity, which adds angular
		/// velocity.
		/// </summary>
		public void AddTorque(Vector3 torque, ForceMode mode) { }
	}

	public class Joint : Component
	{
		public float breakForce { get; set; } = Mathf.Infinity;
	}

	public class HingeJoint : Joint
	{
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;

		public Vector3 point { get; set; }

		public float distance { get; set; }

		public Collider collider { get { return m_Collider; } }

		public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
	}

	public class ContactPoint
	{
		public Vector3 normal { get; set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }

		public GameObject gameObject { get { return collider.gameObject; } }

		/// <summary>
		/// Always an empty array in this stub, so reading contacts[0] throws, while Unity fills it
		/// with the collision's contact points.
		/// </summary>
		public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		// Pairs of colliders touching in the last step: trigger or collision.
		static HashSet<KeyValuePair<Collider, Collider>> s_Touching = new HashSet<KeyValuePair<Collider, Collider>>();

		static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (Object o in Runtime.FindAll(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (c.enabled)
					all.Add(c);
			}
			return all;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}

		public static bool Raycast(Ray ray, float maxDistance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(ray, out hit, maxDistance, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		public static RaycastHit[] RaycastAll(Ray ray)
		{
			return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers);
		}

		// Hits nearest first; triggers count, as the engine's default does.
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				RaycastHit hit;
				if (c.Raycast(ray, out hit, maxDistance))
					hits.Add(hit);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			Vector3 d = end - start;
			return Raycast(new Ray(start, d), out hitInfo, d.magnitude, layerMask);
		}

		// Moves the rigidbodies and sends the contact messages for this frame.
		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (Object o in Runtime.FindAll(typeof(Rigidbody)))
			{
				Rigidbody r = (Rigidbody)o;
				if (r.isKinematic)
					continue;
				if (r.useGravity)
					r.velocity += gravity * dt;
				// Bodies move by velocity alone. Overlaps only send messages and are never pushed
				// apart, unlike Unity's solver. The step runs once per frame with Time.deltaTime
				// rather than at a fixed timestep.
				if (r.velocity != Vector3.zero)
					r.transform.position += r.velocity * dt;
			}
			List<Collider> all = Colliders();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			Bounds[] boxes = new Bounds[all.Count];
			Rigidbody[] bodies = new Rigidbody[all.Count];
			for (int i = 0; i < all.Count; i++)
			{
				boxes[i] = all[i].bounds;
				bodies[i] = all[i].attachedRigidbody;
			}
			for (int i = 0; i < all.Count; i++)
			{
				if (bodies[i] == null)
					continue;
				for (int j = 0; j < all.Count; j++)
				{
					// Each pair once: a moving one against a still one, or two moving ones in list order.
					if (i == j || bodies[i] == bodies[j] || (bodies[j] != null && j < i))
						continue;
					if (boxes[i].Intersects(boxes[j]))
						now.Add(new KeyValuePair<Collider, Collider>(all[i], all[j]));
				}
			}
			foreach (KeyValuePair<Collider, Collider> pair in now)
				Contact(pair.Key, pair.Value, s_Touching.Contains(pair) ? "Stay" : "Enter");
			foreach (KeyValuePair<Collider, Collider> pair in s_Touching)
				if (!now.Contains(pair) && pair.Key && pair.Value)
					Contact(pair.Key, pair.Value, "Exit");
			s_Touching = now;
		}

		static void Contact(Collider a, Collider b, string phase)
		{
			if (a.isTrigger || b.isTrigger)
			{
				Notify(a, "OnTrigger" + phase, b);
				Notify(b, "OnTrigger" + phase, a);
			}
			else
			{
				Notify(a, "OnCollision" + phase, new Collision { collider = b });
				Notify(b, "OnCollision" + phase, new Collision { collider = a });
			}
		}

		// To the collider's object and, when it is a rigidbody's child, to the rigidbody's object.
		static void Notify(Collider c, string message, object arg)
		{
			if (!c || !c.gameObject.activeInHierarchy)
				return;
			c.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody r = c.attachedRigidbody;
			if (r != null && r.gameObject != c.gameObject)
				r.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
