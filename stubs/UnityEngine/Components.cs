// Stand-in for the Unity engine's built-in components (UnityEngine), not the real engine: camera, sprites, sound, boxes and bodies.
using System;
using System.Linq;

namespace UnityEngine {

	public class Camera : Behaviour {
		/// <summary>
		/// The active object tagged MainCamera.
		/// </summary>
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(); }
		}
	}

	public class Renderer : Behaviour {
		public bool isVisible {
			get { return enabled && gameObject.activeInHierarchy; }
		}
	}

	public class SpriteRenderer : Renderer {
		public Color color = new Color(1, 1, 1, 1);
		public Sprite sprite;
	}

	/// <summary>
	/// No art here: a sprite is a blank placeholder.
	/// </summary>
	public class Sprite : Object {
	}

	public class AudioSource : Behaviour {
		public float pitch = 1;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			Console.WriteLine("Sound: " + gameObject.name);
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class Collider2D : Behaviour {
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);

		/// <summary>
		/// Boxes are the size times the world scale, around the position.
		/// </summary>
		internal bool Overlaps(BoxCollider2D other) {
			Vector3 a = transform.position, b = other.transform.position;
			Vector3 scale = transform.lossyScale, otherScale = other.transform.lossyScale;
			return Math.Abs(a.x - b.x) * 2 < Math.Abs(size.x * scale.x) + Math.Abs(other.size.x * otherScale.x)
				&& Math.Abs(a.y - b.y) * 2 < Math.Abs(size.y * scale.y) + Math.Abs(other.size.y * otherScale.y);
		}
	}

	/// <summary>
	/// Moves by its velocity each fixed step, with no gravity; a force adds one fixed step's worth
	/// of velocity to a body of mass 1.
	/// </summary>
	public class Rigidbody2D : Component {
		public bool isKinematic;
		internal Vector2 velocity;

		public void AddForce(Vector2 force) {
			velocity = new Vector2(velocity.x + force.x * Player.Step, velocity.y + force.y * Player.Step);
		}
	}
}
