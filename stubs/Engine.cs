// Stand-in for the Unity engine's player loop and its static services (Time, Application,
// Screen, Input, Debug, PlayerPrefs, Resources, Handheld). Engine is the host-facing part: the
// start program registers scene builders, sets input and calls Frame() once per 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static int frameCount;
		internal static int pendingLevel = -1;
		static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

		/// <summary>Scene builders by index, for Application.LoadLevel.</summary>
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		/// <summary>Where logs and sounds go, each line with the level time.</summary>
		public static TextWriter Out = Console.Out;
		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.destroyed); } }

		public static void Write(string line)
		{
			Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0,7:F2}] {1}", Time.timeSinceLevelLoad, line));
		}

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
		}

		internal static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null);
		}

		static MethodInfo Find(Type type, string name, int args)
		{
			Tuple<Type, string, int> key = Tuple.Create(type, name, args);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= args);
				methods[key] = m;
			}
			return m;
		}

		internal static object Invoke(Behaviour b, string name, object value)
		{
			MethodInfo m = Find(b.GetType(), name, 1);
			return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
		}

		/// <summary>Calls a message if the script has it; a returned IEnumerator runs as a coroutine.</summary>
		internal static bool Call(Behaviour b, string name, object value = null)
		{
			MethodInfo m = Find(b.GetType(), name, value == null ? 0 : 1) ?? Find(b.GetType(), name, 1);
			if (m == null) return false;
			try
			{
				IEnumerator routine = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
				if (routine != null) ((MonoBehaviour)b).StartCoroutine(routine);
			}
			catch (Exception e) { Report(e); }
			return true;
		}

		static List<MonoBehaviour> Scripts()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(m => m.enabled && !m.destroyed).ToList();
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour m in Scripts())
			{
				// Only Start is sent on a script's first turn. Awake is never called in this stub,
				// unlike Unity, which calls it as soon as a script is created.
				if (!m.started) { m.started = true; Call(m, "Start"); }
				if (message != null && m.enabled && m.gameObject.activeInHierarchy) Call(m, message);
			}
		}

		/// <summary>One frame of 1/60 s of real time, in Unity's order.</summary>
		public static void Frame()
		{
			frameCount++;
			Input.BeginFrame();
			// Each frame lasts exactly 1/60 s times timeScale here, unlike Unity, where deltaTime
			// measures the real time since the last frame.
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Time.realtimeSinceStartup += 1f / 60f;
			Each(null);
			Physics.Step(Time.deltaTime);
			Each("Update");
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (c.lastFrame != frameCount && Time.time >= c.resumeAt) c.Step();
			}
			coroutines.RemoveAll(c => c.done);
			Each("LateUpdate");
			GUI.BeginFrame();
			// OnGUI runs once per frame here. Unity calls it at least twice per frame, once for
			// each GUI event such as layout and repaint.
			Each("OnGUI");
			EndFrame();
		}

		static void EndFrame()
		{
			foreach (Object o in pendingDestroy.ToList())
			{
				GameObject g = o as GameObject;
				if (g != null)
				{
					MarkDestroyed(g);
					g.transform.SetParentKeepLocal(null);
				}
				else
				{
					o.destroyed = true;
					((Component)o).gameObject.components.Remove((Component)o);
				}
			}
			pendingDestroy.Clear();
			objects.RemoveAll(g => g.destroyed);
			if (pendingLevel >= 0) LoadScene(pendingLevel);
		}

		/// <summary>The object and all below it, active or not.</summary>
		static void MarkDestroyed(GameObject g)
		{
			g.destroyed = true;
			foreach (Transform child in g.transform.children) MarkDestroyed(child.gameObject);
		}

		/// <summary>Clears the scene and runs the builder registered for the index.</summary>
		public static void LoadScene(int index)
		{
			// Every object is dropped without OnDisable or OnDestroy, unlike Unity, which sends
			// both to the scripts of a scene it unloads.
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			Physics.touching.Clear();
			pendingLevel = -1;
			Time.timeSinceLevelLoad = 0f;
			Application.loadedLevel = index;
			Action build;
			if (Scenes.TryGetValue(index, out build)) build();
			else Write("Loaded scene " + index + ": it has no builder here, so it is empty");
		}

		/// <summary>Makes a copy of an object with its children and its components' fields; references
		/// into the copied tree point at the copies.</summary>
		internal static GameObject Clone(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, map);
			// Every instance field is copied here, private and unserialized ones too. Unity's
			// Instantiate copies only serialized fields and leaves the rest at their defaults.
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					if (t != typeof(MonoBehaviour))
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							object v = f.GetValue(pair.Key);
							Object mapped;
							if (v is Object && map.TryGetValue((Object)v, out mapped)) v = mapped;
							f.SetValue(pair.Value, v);
						}
			return clone;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			clone.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				clone.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children.ToList())
				CloneTree(child.gameObject, map).transform.SetParentKeepLocal(clone.transform);
			return clone;
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		/// <summary>The host sets a phone platform; the pointer then arrives as touches.</summary>
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static int loadedLevel { get; internal set; }
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, Landscape = 3 }

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
		public static ScreenOrientation orientation { get; set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	/// <summary>The host sets the pointer, keys and tilt; the changes show in the next frame.</summary>
	public static class Input
	{
		public static Vector2 pointer;
		public static bool pointerDown;
		public static Vector3 acceleration { get; set; }
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
		static bool down, wasDown;
		static Vector2 at, lastAt;

		public static void PressKey(KeyCode key) { pressed.Add(key); }

		internal static void BeginFrame()
		{
			wasDown = down;
			lastAt = at;
			down = pointerDown;
			at = pointer;
			keys.Clear();
			keys.UnionWith(pressed);
			pressed.Clear();
		}

		static bool phone { get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; } }
		public static Vector3 mousePosition { get { return at; } }
		public static bool GetMouseButton(int button) { return button == 0 && down; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down && !wasDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !down && wasDown; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// There is at most one touch here, always with fingerId 0, whatever index GetTouch is
		/// given. Unity reports each finger separately.
		/// </summary>
		public static int touchCount { get { return phone && (down || wasDown) ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			TouchPhase phase = !down ? TouchPhase.Ended : !wasDown ? TouchPhase.Began : (at - lastAt).magnitude > 0f ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { position = at, phase = phase };
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write("" + message); }
		public static void LogError(object message) { Engine.Write("ERROR " + message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class Handheld
	{
		public static void Vibrate() { Engine.Write("vibrate"); }
	}

	/// <summary>Int, float and string keys; Save writes them to the host's file, if it names one.</summary>
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> Values = new SortedDictionary<string, object>();
		public static string FilePath;

		static T Get<T>(string key, T defaultValue) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Save()
		{
			if (FilePath != null)
				File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value.GetType().Name + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		/// <summary>Reads what Save wrote.</summary>
		public static void Load(string path)
		{
			FilePath = path;
			if (!File.Exists(path)) return;
			foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
				Values[f[0]] = f[1] == "Int32" ? int.Parse(f[2]) : f[1] == "Single" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
		}
	}

	/// <summary>Every asset is a blank placeholder of the asked type, named by its path.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, path.StartsWith("Sounds/") ? typeof(AudioClip) : typeof(Texture2D)); }

		public static Object Load(string path, Type type)
		{
			Object asset;
			if (!loaded.TryGetValue(type.Name + ":" + path, out asset))
			{
				// Any path yields a blank asset here, never null, unlike Unity, which returns null
				// when nothing is found at the path.
				asset = type == typeof(GUISkin) ? new GUISkin(path) : (Object)Activator.CreateInstance(type);
				asset.name = path;
				loaded[type.Name + ":" + path] = asset;
			}
			return asset;
		}
	}
}
