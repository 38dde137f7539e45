// Stand-in for UnityEngine's built-in components and assets (camera, audio, renderers, materials,
// textures, text assets, colliders and the 2D trigger test, animation, IMGUI buttons, attributes, uGUI Text).
// No renderer, no sound, no physics engine: each keeps its state, and the 2D triggers are a plain overlap test.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;
		public static Camera[] allCameras { get { return Engine.FindObjectsOfType(typeof(Camera)).Cast<Camera>().ToArray(); } }
	}

	public class AudioClip : Object { public float length; }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		/// <summary>
		/// These calls do nothing here, and no sound state is kept, where Unity plays, stops or
		/// pauses the clip.
		/// </summary>
		public void Play() { }
		public void Stop() { }
		public void Pause() { }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
	}

	public class Texture : Object { }
	public enum TextureFormat { ARGB32 = 5 }
	public class Texture2D : Texture
	{
		public Texture2D() { }
		/// <summary>
		/// The size, format and mipmap arguments are ignored in this stub, unlike Unity.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
	}
	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		/// <summary>
		/// Only _MainTex is kept; Unity keeps a texture under any property name.
		/// </summary>
		public void SetTexture(string prop, Texture tex) { if (prop == "_MainTex") mainTexture = tex; }
	}
	public class TextAsset : Object
	{
		readonly byte[] m_bytes;
		public TextAsset(byte[] bytes) { m_bytes = bytes; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF'); } }
	}

	public class Renderer : Component
	{
		Material m_material;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material material { get { return m_material ?? (m_material = new Material { name = name }); } set { m_material = value; } }
		/// <summary>
		/// In this stub sharedMaterial and material are one object, where Unity's material is a
		/// copy of sharedMaterial made for this renderer alone.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return new[] { material }; } set { if (value != null && value.Length > 0) m_material = value[0]; } }
	}
	public class MeshRenderer : Renderer { }
	public class TextMesh : Component { public string text = ""; }

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class BoxCollider : Collider { public Vector3 size = Vector3.one; public Vector3 center; }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
		public float mass = 1f;
		public bool isKinematic;
		public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }
	}
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		internal Vector2 Center() { Vector3 s = transform.lossyScale; return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y); }
		internal virtual Vector2 HalfSize() { return Vector2.zero; }
		internal virtual float Radius() { return -1f; }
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
					// Pairs of two solid colliders are skipped: there is no contact response and
					// no OnCollision message, unlike Unity.
					if ((!a.isTrigger && !b.isTrigger) || ReferenceEquals(a.gameObject, b.gameObject)) continue;
					// A circle paired with a box is tested as its bounding square, and rotation is
					// ignored, so some pairs touch here that Unity would keep apart.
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

	public class AnimationClip : Object { }
	public class AnimationState { public float speed = 1f, time, length = 1f; }
	/// <summary>Legacy animation: plays named states over simulated time, no curves.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		string m_playing;
		float m_end;
		public AnimationState this[string name]
		{
			get { AnimationState s; if (!m_states.TryGetValue(name, out s)) m_states[name] = s = new AnimationState(); return s; }
		}
		public bool Play() { return Play(clip != null ? clip.name : "default"); }
		/// <summary>
		/// Unlike Unity, a name with no state still plays, as a new state of one second, and
		/// returns true.
		/// </summary>
		public bool Play(string name) { m_playing = name; AnimationState s = this[name]; s.time = 0; m_end = Time.time + s.length / Math.Max(0.001f, Math.Abs(s.speed)); return true; }
		public bool IsPlaying(string name) { return m_playing == name && isPlaying; }
		public bool isPlaying { get { if (m_playing != null && Time.time >= m_end) m_playing = null; return m_playing != null; } }
	}

	public static class GUI
	{
		/// <summary>True once, in the frame the host taps the button of that label.</summary>
		public static bool Button(Rect r, string text)
		{
			// The rect is ignored: the first Button asked with the tapped label in that frame
			// takes the tap, and later ones with the same label get false.
			if (Engine.s_guiTap != text) return false;
			Engine.s_guiTap = null;
			return true;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
}

namespace UnityEngine.UI
{
	/// <summary>uGUI Text: keeps its text.</summary>
	public class Text : MonoBehaviour
	{
		public string text = "";
	}
}
