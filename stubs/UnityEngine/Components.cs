// Stand-in for UnityEngine's built-in components and assets (camera, audio, renderers, materials,
// textures, text assets, colliders and the 2D trigger test, animation, IMGUI buttons, attributes, uGUI Text).
// No renderer, no sound, no physics engine: each keeps its state, and the 2D triggers are a plain overlap test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;
		public bool orthographic = true;
		public float fieldOfView = 60f;
		public Color backgroundColor;
		public int cullingMask = -1;
		public float depth;
		public static Camera main { get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera") ?? allCameras.FirstOrDefault(); } }
		public static Camera[] allCameras { get { return Engine.FindObjectsOfType(typeof(Camera)).Cast<Camera>().ToArray(); } }
		public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
	}

	public class AudioClip : Object { public float length; }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute, loop, playOnAwake;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Play(ulong delay) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
	}

	public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }
	public class Texture : Object { public int width, height; }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public bool LoadImage(byte[] data) { return true; }
		public void Apply() { }
	}
	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Shader shader;
		public Material() { }
		public Material(Material source) { mainTexture = source.mainTexture; color = source.color; shader = source.shader; name = source.name; }
		public Material(Shader shader) { this.shader = shader; }
		public void SetTexture(string prop, Texture tex) { if (prop == "_MainTex") mainTexture = tex; }
		public Texture GetTexture(string prop) { return mainTexture; }
		public void SetColor(string prop, Color c) { color = c; }
		public Color GetColor(string prop) { return color; }
		public void SetFloat(string prop, float v) { }
	}
	public class TextAsset : Object
	{
		readonly byte[] m_bytes;
		public TextAsset() { m_bytes = new byte[0]; }
		public TextAsset(byte[] bytes) { m_bytes = bytes; }
		public byte[] bytes { get { return m_bytes; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF'); } }
	}

	public class Renderer : Component
	{
		Material m_material;
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material material { get { return m_material ?? (m_material = new Material { name = name }); } set { m_material = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return new[] { material }; } set { if (value != null && value.Length > 0) m_material = value[0]; } }
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
		public bool isVisible { get { return enabled; } }
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Color color = Color.white; }
	public class TextMesh : Component { public string text = ""; public Color color = Color.white; }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class BoxCollider : Collider { public Vector3 size = Vector3.one; public Vector3 center; }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
		public float mass = 1f;
		public float angularVelocity;
		public bool isKinematic;
		public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }
	}
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Bounds bounds { get { Vector2 h = HalfSize(); return new Bounds(Center(), new Vector3(h.x * 2, h.y * 2, 0)); } }
		internal Vector2 Center() { Vector3 s = transform.lossyScale; return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y); }
		internal virtual Vector2 HalfSize() { return Vector2.zero; }
		internal virtual float Radius() { return -1f; }
		public bool OverlapPoint(Vector2 p) { Vector2 c = Center(), h = HalfSize(); return Math.Abs(p.x - c.x) <= h.x && Math.Abs(p.y - c.y) <= h.y; }
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2 HalfSize() { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); }
	}
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override float Radius() { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
		internal override Vector2 HalfSize() { float r = Radius(); return new Vector2(r, r); }
	}
	public class PolygonCollider2D : BoxCollider2D { }

	/// <summary>Each frame: moves rigid bodies by their velocity and gravity, then sends
	/// OnTriggerEnter2D/Stay2D/Exit2D between overlapping enabled 2D colliders, one of the two with a Rigidbody2D.</summary>
	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static HashSet<(Collider2D, Collider2D)> s_touching = new HashSet<(Collider2D, Collider2D)>();
		static Rigidbody2D Body(Collider2D c)
		{
			for (Transform t = c.transform; t != null; t = t.parent) { Rigidbody2D b = (Rigidbody2D)t.gameObject.FindComponent(typeof(Rigidbody2D)); if (b != null) return b; }
			return null;
		}
		internal static void Step()
		{
			foreach (Rigidbody2D rb in Engine.FindObjectsOfType(typeof(Rigidbody2D)).Cast<Rigidbody2D>())
			{
				if (rb.isKinematic) continue;
				rb.velocity += gravity * rb.gravityScale * Time.fixedDeltaTime;
				rb.transform.position += (Vector3)(rb.velocity * Time.fixedDeltaTime);
			}
			List<Collider2D> cols = Engine.FindObjectsOfType(typeof(Collider2D)).Cast<Collider2D>().ToList();
			// Each collider's body, centre, radius and half size, worked out once a step.
			bool[] body = cols.Select(c => Body(c) != null).ToArray();
			Vector2[] center = cols.Select(c => c.Center()).ToArray(), half = cols.Select(c => c.HalfSize()).ToArray();
			float[] radius = cols.Select(c => c.Radius()).ToArray();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					if (!body[i] && !body[j]) continue;
					Collider2D a = cols[i], b = cols[j];
					if ((!a.isTrigger && !b.isTrigger) || ReferenceEquals(a.gameObject, b.gameObject)) continue;
					bool overlap = radius[i] >= 0 && radius[j] >= 0
						? (center[i] - center[j]).sqrMagnitude <= (radius[i] + radius[j]) * (radius[i] + radius[j])
						: Math.Abs(center[i].x - center[j].x) <= half[i].x + half[j].x && Math.Abs(center[i].y - center[j].y) <= half[i].y + half[j].y;
					if (overlap) now.Add((a, b));
				}
			foreach (var p in now) Send(p, s_touching.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			foreach (var p in s_touching) if (!now.Contains(p)) Send(p, "OnTriggerExit2D");
			s_touching = now;
		}
		static void Send((Collider2D a, Collider2D b) p, string message)
		{
			if (!Object.IsNull(p.a)) p.a.gameObject.SendMessage(message, p.b, SendMessageOptions.DontRequireReceiver);
			if (!Object.IsNull(p.b)) p.b.gameObject.SendMessage(message, p.a, SendMessageOptions.DontRequireReceiver);
		}
	}

	public class AnimationClip : Object { public float length = 1f; }
	public class AnimationState
	{
		public string name;
		public float speed = 1f, time, length = 1f, normalizedTime;
		public bool enabled;
		public AnimationClip clip;
	}
	/// <summary>Legacy animation: plays named states over simulated time, no curves.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		string m_playing;
		float m_end;
		public AnimationState this[string name]
		{
			get { AnimationState s; if (!m_states.TryGetValue(name, out s)) m_states[name] = s = new AnimationState { name = name }; return s; }
		}
		public bool Play() { return Play(clip != null ? clip.name : "default"); }
		public bool Play(string name) { m_playing = name; AnimationState s = this[name]; s.time = 0; s.enabled = true; m_end = Time.time + s.length / Math.Max(0.001f, Math.Abs(s.speed)); return true; }
		public void Stop() { m_playing = null; }
		public void Stop(string name) { if (m_playing == name) m_playing = null; }
		public bool IsPlaying(string name) { return m_playing == name && isPlaying; }
		public bool isPlaying { get { if (m_playing != null && Time.time >= m_end) m_playing = null; return m_playing != null; } }
		public void CrossFade(string name) { Play(name); }
		public void Rewind() { }
		public void Sample() { }
		public AnimationClip GetClip(string name) { return new AnimationClip { name = name }; }
		public IEnumerator GetEnumerator() { return m_states.Values.GetEnumerator(); }
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		/// <summary>True once, in the frame the host taps the button of that label.</summary>
		public static bool Button(Rect r, string text)
		{
			if (Engine.s_guiTap != text) return false;
			Engine.s_guiTap = null;
			return true;
		}
		public static void Label(Rect r, string text) { }
		public static void Box(Rect r, string text) { }
	}

	public class AndroidJavaClass : IDisposable
	{
		public AndroidJavaClass(string name) { }
		public void Dispose() { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { }
}

namespace UnityEngine.UI
{
	/// <summary>uGUI Text: keeps its text.</summary>
	public class Text : MonoBehaviour
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize = 14;
	}
}
