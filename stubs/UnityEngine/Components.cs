// Stand-in of the engine's API, which can't run on these machines: the built-in components and assets
// that src/ uses. No physics, rendering or audio engine: these only keep their state.
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Blank placeholders for art and sound.
	/// </summary>
	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Texture2D : Object { }

	public class Material
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	/// <summary>
	/// Plays nothing: keeps its clip and whether it was started or muted.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	/// <summary>
	/// Moves its transform by its velocity each frame (StandIn.Frame); nothing else of physics.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	/// <summary>
	/// Detects nothing: contacts arrive as messages that the host sends.
	/// </summary>
	public class Collider2D : Behaviour
	{
		public Bounds bounds;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	/// <summary>
	/// An orthographic camera; renders nothing.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		/// <summary>
		/// The active camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera); } }

		/// <summary>
		/// Maps screen pixels through the orthographic view.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfWidth = orthographicSize * Screen.width / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x / Screen.width * 2f - 1f) * halfWidth, centre.y + (position.y / Screen.height * 2f - 1f) * orthographicSize, position.z);
		}
	}
}
