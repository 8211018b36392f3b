// Part of the Unity engine stand-in: renderers, text, colliders, physics, audio, particles, camera, sprites,
// materials, Input and Screen as blank placeholders that keep the values set on them and draw or play nothing.
using System;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		Material _material;
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;

		public Material material
		{
			get { if (_material == null) _material = new Material(); return _material; }
			set { _material = value; }
		}

		// Nothing is drawn, so a renderer covers no area: a zero-sized box at its object's position.
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour { }

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	// No physics runs: forces are not simulated, and the body's position is its object's position.
	public class Rigidbody2D : Component
	{
		public float gravityScale = 1f;
		public bool isKinematic;

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		public void MovePosition(Vector2 p) { position = p; }
		public void AddForce(Vector2 force) { }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = default(RaycastHit); return false; }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float pitch = 1f, volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	// An orthographic camera looking along +z; the main camera is the one on the object "Main Camera".
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera main { get { GameObject go = GameObject.Find("Main Camera"); return go != null ? go.GetComponent<Camera>() : null; } }

		public float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float h = orthographicSize, w = h * aspect;
			float sx = (p.x / Screen.width - rect.x) / rect.width, sy = (p.y / Screen.height - rect.y) / rect.height;
			return new Vector3(c.x + (sx * 2f - 1f) * w, c.y + (sy * 2f - 1f) * h, c.z + p.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), new Vector3(0f, 0f, 1f)); }
	}

	// No input device: the player's `click` is the only press (mouse button 0 goes down in the frame after
	// OnMouseDown and up in the frame after OnMouseUp); nothing is touched.
	public static class Input
	{
		internal static int downFrame = -1, upFrame = -1;
		internal static bool held;

		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static int touchCount { get { return 0; } }

		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Time.frameCount == downFrame; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Time.frameCount == upFrame; }
	}

	public static class Screen
	{
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public class RectTransform : Transform
	{
		// Anchors are taken as centred on the parent, so the anchored position is the local position.
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}
