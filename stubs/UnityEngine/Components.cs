// Stand-in for the Unity engine (not Unity itself): the built-in components as plain data that the
// scripts read and set. Nothing is drawn or heard; art is blank placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Orthographic, looking along z.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 10;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled) return camera;
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 at = transform.position;
			return new Vector3(
				at.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
				at.y + (position.y / Screen.height * 2 - 1) * orthographicSize,
				at.z + position.z);
		}
	}

	/// <summary>Records the state it plays and sends the animation events the scene gives that state.</summary>
	public class Animator : Behaviour
	{
		public string state = "";
		/// <summary>The state it plays when it wakes, as an animator controller's default state.</summary>
		public string entryState;
		public Dictionary<string, string> events = new Dictionary<string, string>();

		public void Play(string stateName) { Play(stateName, -1, 0); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			state = stateName;
			if (enabled && events.TryGetValue(stateName, out string method) && Engine.IsLive(gameObject) && gameObject.activeInHierarchy)
				Engine.Send(gameObject, method);
		}
	}

	public class Animation : Behaviour
	{
		public string clip = "";
		public int plays;

		public bool Play() { return Play("default"); }

		public bool Play(string animation)
		{
			clip = animation;
			plays++;
			return true;
		}
	}

	/// <summary>No sound device: it records that it plays.</summary>
	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public int plays;
		public float time;

		public void Play()
		{
			isPlaying = true;
			plays++;
		}

		public void Stop() { isPlaying = false; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float gravityScale = 1;
		public float mass = 1;

		/// <summary>A force over one fixed step.</summary>
		public void AddForce(Vector2 force)
		{
			if (!isKinematic) velocity += force / mass * Engine.FixedStep;
		}

		public void AddTorque(float torque)
		{
			if (!isKinematic) angularVelocity += torque / mass * Engine.FixedStep;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
	}

	/// <summary>A box from the position, offset and size, scaled and turned with the object; its
	/// bounds are the axis-aligned box around the turned box.</summary>
	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		public Vector2 size = new Vector2(1, 1);
		public bool isTrigger;

		public Bounds bounds
		{
			get
			{
				Vector3 scale = Absolute(transform.lossyScale);
				Quaternion turn = transform.rotation;
				Vector3 half = Vector3.Scale(scale, size) / 2;
				Vector3 across = turn * new Vector3(half.x, 0, 0), up = turn * new Vector3(0, half.y, 0);
				Vector3 extent = new Vector3(System.Math.Abs(across.x) + System.Math.Abs(up.x), System.Math.Abs(across.y) + System.Math.Abs(up.y), 0);
				return new Bounds(transform.position + turn * Vector3.Scale(scale, offset), extent * 2);
			}
		}

		static Vector3 Absolute(Vector3 s) { return new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), 1); }

		internal Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parentField)
				{
					Rigidbody2D body = t.GetComponent<Rigidbody2D>();
					if (body != null) return body;
				}
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D { }

	public class PolygonCollider2D : Collider2D { }

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject;
		public ContactPoint2D[] contacts;

		/// <summary>The other collider; its object is its body's object where it has one.</summary>
		internal Collision2D(Collider2D other, Vector2 point)
		{
			collider = other;
			Rigidbody2D body = other.attachedRigidbody;
			gameObject = body != null ? body.gameObject : other.gameObject;
			contacts = new[] { new ContactPoint2D { point = point } };
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		[System.NonSerialized] Material own;

		/// <summary>Each renderer gets its own material, as Unity's material property does.</summary>
		public Material material { get { return own ?? (own = new Material()); } }

		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	/// <summary>Blank placeholder for missing art.</summary>
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	/// <summary>Blank placeholder for missing art.</summary>
	public class Texture : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
	}
}
