// Part of the engine stand-in (stubs/UnityEngine): physics without a physics engine (raycasts hit nothing, bodies keep their values, colliders give bounds).

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public override string ToString() { return "Origin: " + origin + ", Dir: " + direction; }
	}

	// Never filled by a raycast here (nothing is hit); settable so a test can build one.
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

		public int value;

		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < names.Length; i++)
				if (names[i] != null && names[i] == layerName)
					return i;
			return -1;
		}

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		/// <summary>The object under the player's touch this frame (set by the player's down/up with a path), as the engine's ray would find it.</summary>
		public static Collider touched;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			if (touched == null || !touched.enabled || !touched.gameObject.activeInHierarchy) return false;
			hitInfo.collider = touched;
			hitInfo.point = touched.transform.position;
			return true;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return false; }
	}

	public static class Physics2D
	{
		public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
	}

	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public enum ForceMode2D { Force, Impulse }

	// Keeps what it is given; nothing moves it.
	public class Rigidbody2D : Component
	{
		bool sleeping;

		public Vector2 velocity { get; set; }
		public float mass { get; set; } = 1f;
		public bool simulated { get; set; } = true;
		public RigidbodyType2D bodyType { get; set; } = RigidbodyType2D.Dynamic;

		public bool isKinematic
		{
			get { return bodyType == RigidbodyType2D.Kinematic; }
			set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
		}

		public Rigidbody2D() { }

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }

		// Impulse: velocity += force / mass; Force: velocity += force / mass * fixedDeltaTime.
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			float m = mass > 0f ? mass : 1f;
			Vector2 dv = force / m;
			if (mode == ForceMode2D.Force)
				dv = dv * Time.fixedDeltaTime;
			velocity = velocity + dv;
			sleeping = false;
		}

		public void Sleep() { sleeping = true; }
		public void WakeUp() { sleeping = false; }
	}

	// 3D collider: a Component with its own enabled flag.
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		public Collider() { }
	}

	// 2D collider; its bounds are a 1x1 unit box scaled by the object's world scale, centred on it.
	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }

		public Collider2D() { }

		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public BoxCollider2D() { }
	}

	public class CircleCollider2D : Collider2D
	{
		public CircleCollider2D() { }
	}

	public class EdgeCollider2D : Collider2D
	{
		public EdgeCollider2D() { }
	}

	public class PolygonCollider2D : Collider2D
	{
		public PolygonCollider2D() { }
	}

	public struct ContactPoint2D
	{
		public ContactPoint2D(Vector2 point) { this.point = point; }

		public Vector2 point { get; }
	}

	// A collision with another object, as the player or a test delivers it to OnCollisionEnter2D.
	public class Collision2D
	{
		public Collision2D(GameObject other) : this(other, null) { }

		/// <summary>The collision of self with other; the contact lies halfway between the two (at other when self is not given).</summary>
		public Collision2D(GameObject other, GameObject self)
		{
			gameObject = other;
			transform = other.transform;
			collider = other.GetComponent<Collider2D>();
			Vector3 at = self == null ? other.transform.position : (other.transform.position + self.transform.position) / 2f;
			contacts = new ContactPoint2D[] { new ContactPoint2D(at) };
		}

		public GameObject gameObject { get; }
		public Transform transform { get; }
		public Collider2D collider { get; }
		public ContactPoint2D[] contacts { get; }
	}
}
