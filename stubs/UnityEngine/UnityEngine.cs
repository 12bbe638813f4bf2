// A plain stand-in for the Unity engine: only the members that the game's scripts and the
// example call. It runs the frames and the scripts' messages; it renders nothing, plays no sound,
// simulates no physics and finds no paths. The example (example/) plays the device and the scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The frame loop, the scene list and the loading of scenes.</summary>
	public static class Engine
	{
		public const float step = 0.02f;
		public static string[] levels = { };
		public static Action<string> build;
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static string pending;
		internal static double now;

		/// <summary>Drops every object and builds the scene NAME through the example's builder.</summary>
		public static void Load(string name)
		{
			pending = null;
			objects.Clear();
			Application.loadedLevelName = name;
			build(name);
			Console.WriteLine("Loaded level " + name);
		}

		/// <summary>Every script of an active object; after the Start phase only the started ones.</summary>
		static void Each(Action<MonoBehaviour> call, bool starting = false)
		{
			foreach (var go in objects.ToArray())
				foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
					if (go.activeSelf && b.enabled && (b.started || starting))
						call(b);
		}

		public static void Frame()
		{
			GUI.drawn.Clear();
			GUI.taken = false;
			Each(b => { if (!b.started) { b.started = true; b.Call("Start"); } }, true);
			if (Time.timeScale > 0)
				Each(b => b.Call("FixedUpdate"));
			Each(b => b.Call("Update"));
			Each(b => b.Resume());
			Each(b => b.Call("LateUpdate"));
			Each(b => { GUI.matrix = Matrix4x4.identity; b.Call("OnGUI"); });
			Input.touches.Clear();
			Input.click = null;
			now += Time.deltaTime;
			if (pending != null)
				Load(pending);
		}
	}

	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>Calls METHOD on every script of this object that has it.</summary>
		public void SendMessage(string method, object value = null)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToArray())
				b.Call(method, value);
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		readonly List<(IEnumerator routine, double at)> routines = new List<(IEnumerator, double)>();

		internal void Call(string method, object value = null)
		{
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			var result = m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			if (result is IEnumerator routine)
				StartCoroutine(routine);
		}

		/// <summary>Runs the routine up to its first yield; a WaitForSeconds holds it for that much scaled time.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			// A routine that yields anything but WaitForSeconds is due at once, so one started
			// before the Resume phase continues within the same frame; Unity resumes it on the
			// next frame.
			if (routine.MoveNext())
				routines.Add((routine, Engine.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal void Resume()
		{
			foreach (var r in routines.ToArray())
				if (r.at <= Engine.now + 1e-6)
				{
					routines.Remove(r);
					StartCoroutine(r.routine);
				}
		}

		public static void print(object message) => Console.WriteLine(message);
	}

	public class WaitForSeconds
	{
		internal readonly double seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Transform : Component
	{
		public Vector3 position, eulerAngles;

		/// <summary>
		/// The angles are added straight onto eulerAngles, whereas Unity composes a rotation about
		/// the object's own axes; the two agree only while the yaw alone is used.
		/// </summary>
		public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);

		/// <summary>Turns the yaw to face the target.</summary>
		public void LookAt(Transform target)
		{
			var d = target.position - position;
			// Only the yaw is set here; Unity's LookAt turns the pitch as well.
			eulerAngles.y = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
		}

		public void Translate(Vector3 v) => position += TransformDirection(v);

		/// <summary>From the object's own axes (turned by its yaw) to the world's.</summary>
		public Vector3 TransformDirection(Vector3 v)
		{
			var a = eulerAngles.y * Math.PI / 180;
			float cos = (float)Math.Cos(a), sin = (float)Math.Sin(a);
			return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;

		public void AddRelativeForce(float x, float y, float z)
		{
			if (Time.timeScale > 0)
				velocity += transform.TransformDirection(new Vector3(x, y, z)) * (Engine.step / mass);
		}
	}

	public class Collider : Component { }
	public class Animator : Behaviour { }

	public class Collision
	{
		public GameObject gameObject;
	}

	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;
	}

	public class AnimationState
	{
		public bool enabled;
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		public readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();

		/// <summary>
		/// An unknown clip gets a fresh state here; Unity's indexer gives null for a clip the
		/// Animation lacks, and Play of it returns false.
		/// </summary>
		public AnimationState this[string clip] => clips.TryGetValue(clip, out var s) ? s : clips[clip] = new AnimationState();

		public void Play(string clip)
		{
			foreach (var s in clips.Values)
				s.enabled = false;
			this[clip].enabled = true;
		}

		public void Stop(string clip) => this[clip].enabled = false;
	}

	public class GUITexture : Behaviour
	{
		/// <summary>Screen pixels from the bottom left, as touches are.</summary>
		public Rect pixelInset;
		/// <summary>
		/// Only the pixel inset is tested here; in Unity the texture's screen rectangle also
		/// depends on its transform position.
		/// </summary>
		public bool HitTest(Vector2 point) => pixelInset.Contains(point);
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class Texture2D : Object { }
	public class GUISkin : Object { }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static float Distance(Vector3 a, Vector3 b) { var d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	/// <summary>Only translation and scale: what the GUI layouts use.</summary>
	public struct Matrix4x4
	{
		internal Vector3 translation, scale;
		public static Matrix4x4 identity => TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) =>
			new Matrix4x4 { translation = position, scale = scale };
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public struct Resolution
	{
		public int width, height;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		/// <summary>The frame's touches and mouse click (GUI pixels from the top left), given by the example.</summary>
		public static List<Touch> touches = new List<Touch>();
		public static Vector2? click;
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Screen
	{
		public static int width, height;
		public static bool fullScreen;
		public static Resolution[] resolutions;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Every frame lasts a fixed 0.02 s before scaling, whereas Unity's deltaTime follows the
		/// real frame time.
		/// </summary>
		public static float deltaTime => Engine.step * timeScale;
		public static float time => (float)Engine.now;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel => Array.IndexOf(Engine.levels, loadedLevelName);
		public static void LoadLevel(string name) => Engine.pending = name;
		public static void LoadLevel(int index) => Engine.pending = Engine.levels[index];
		public static void Quit() => Engine.quit = true;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class PlayerPrefs
	{
		/// <summary>The saved-preferences file; read again whenever this setting changes.</summary>
		public static string path = "PlayerPrefs.txt";
		static string read;
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> All()
		{
			if (read != path)
			{
				read = path;
				prefs = File.Exists(path)
					? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
					: new Dictionary<string, int>();
			}
			return prefs;
		}

		public static int GetInt(string key, int defaultValue) => All().TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => All()[key] = value;
		public static void Save() => File.WriteAllLines(path, All().Select(p => p.Key + "\t" + p.Value));
	}

	/// <summary>Immediate-mode controls: a control under the frame's click (taken back through
	/// the matrix) takes it, unless an earlier one has. Each records what it drew.</summary>
	public static class GUI
	{
		public static GUISkin skin;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static readonly List<string> drawn = new List<string>();
		internal static bool taken;

		static Vector2? Hit(Rect r, string what)
		{
			drawn.Add(what);
			if (taken || !(Input.click is Vector2 c))
				return null;
			var p = new Vector2((c.x - matrix.translation.x) / matrix.scale.x, (c.y - matrix.translation.y) / matrix.scale.y);
			if (!r.Contains(p))
				return null;
			taken = true;
			return p;
		}

		public static void Box(Rect r, string text) => drawn.Add("Box " + text);
		public static void Label(Rect r, string text) => drawn.Add("Label " + text);
		public static void Label(Rect r, Texture2D image) => drawn.Add("Label " + image?.name);
		public static bool Button(Rect r, string text) => Hit(r, "Button " + text) != null;
		public static bool Button(Rect r, Texture2D image) => Hit(r, "Button " + image?.name) != null;

		public static float HorizontalSlider(Rect r, float value, float min, float max)
		{
			var p = Hit(r, "Slider " + value.ToString("0.##", CultureInfo.InvariantCulture));
			return p is Vector2 at ? min + (at.x - r.x) / r.width * (max - min) : value;
		}
	}
}
