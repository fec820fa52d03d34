// Stand-in for what Unity draws and plays: cameras with a plain orthographic projection, the
// immediate-mode GUI (which records what it draws each frame so the host can print the screen),
// placeholder textures, skins and sprites, text meshes, animations and audio (each sound played
// is written to the log).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>Half the view's height in world units, as in Unity.</summary>
		public float orthographicSize = 5f;

		public static Camera main { get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); } }
		public static Camera[] allCameras
		{
			get { return Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled).ToArray(); }
		}

		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((l.x / halfWidth + 1f) / 2f * Screen.width, (l.y / orthographicSize + 1f) / 2f * Screen.height, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 l = new Vector3((s.x / Screen.width * 2f - 1f) * halfWidth, (s.y / Screen.height * 2f - 1f) * orthographicSize, s.z);
			return transform.position + transform.rotation * l;
		}

		public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0f)), transform.forward); }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	/// <summary>A blank placeholder of a fixed size.</summary>
	public class Texture2D : Texture
	{
		public Texture2D() : this(100, 50) { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class GUIStyleState
	{
		public Texture2D background = new Texture2D();
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle(), label = new GUIStyle();
		public GUISkin() { }
		internal GUISkin(string path) { name = path; }
	}

	/// <summary>One thing GUI drew in the last frame, for the host to print.</summary>
	public class Drawn
	{
		public string kind, text;
		public Rect rect;
		public bool enabled;
		public override string ToString() { return kind + " \"" + text + "\" " + rect + (enabled ? "" : " disabled"); }
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static bool enabled = true;
		public static int depth;
		public static readonly List<Drawn> drawn = new List<Drawn>();

		internal static void BeginFrame() { drawn.Clear(); enabled = true; }

		static void Record(string kind, Rect rect, string text) { drawn.Add(new Drawn { kind = kind, rect = rect, text = text, enabled = enabled }); }

		/// <summary>True on the frame the mouse is released inside it (GUI y counts from the top).</summary>
		public static bool Button(Rect rect, string text)
		{
			Record("button", rect, text != "" ? text : skin != null ? skin.name : "");
			Vector3 m = Input.mousePosition;
			return enabled && Input.GetMouseButtonUp(0) && rect.Contains(new Vector2(m.x, Screen.height - m.y));
		}

		public static void Label(Rect rect, string text) { Record("label", rect, text); }
		public static void DrawTexture(Rect rect, Texture image) { Record("texture", rect, image ? image.name : ""); }
		public static void DrawTextureWithTexCoords(Rect rect, Texture image, Rect texCoords) { Record("texture", rect, image ? image.name : ""); }
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { rect = rect, name = texture.name }; }
	}

	public class Renderer : Behaviour { }

	public class SpriteRenderer : Renderer { public Sprite sprite; }

	public class TextMesh : Component { public string text = ""; }

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public class Animation : Behaviour
	{
		public string playing;
		public bool Play(string clip) { playing = clip; Engine.Write("animation " + name + ": " + clip); return true; }
	}

	public class AudioClip : Object { }

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public static class AudioListener { public static float volume = 1f; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float pitch = 1f, volume = 1f;
		public AudioRolloffMode rolloffMode;
		bool playing;
		float startsAt;

		/// <summary>Stand-in for the audio shortcut on an AudioSource itself.</summary>
		public AudioSource audio { get { return this; } }
		public bool isPlaying { get { return playing && Time.realtimeSinceStartup >= startsAt; } }

		public void Play() { PlayDelayed(0f); }

		public void PlayDelayed(float delay)
		{
			playing = true;
			startsAt = Time.realtimeSinceStartup + delay;
			Engine.Write("sound " + (clip ? clip.name : "(none)") + (loop ? " (loop)" : "") + (delay > 0f ? " in " + delay + " s" : ""));
		}

		public void PlayOneShot(AudioClip shot) { Engine.Write("sound " + (shot ? shot.name : "(none)")); }

		public void Stop() { playing = false; }
	}
}
