// Plain stand-in of the Unity 4 engine (namespace UnityEngine), not Unity itself: only the types and
// members that the game's scripts, the example and the tests call, written from those callers.
// The frames, scenes and messages that Unity runs are driven by Engine (Engine.cs).
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string ownName;
		internal bool destroyed;
		public virtual string name { get { return ownName; } set { ownName = value; } }
		internal virtual bool Dead { get { return destroyed; } }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.Dead; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? ((Component)target).gameObject;
			g.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly System.Collections.Generic.List<Component> components = new System.Collections.Generic.List<Component>();
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			active = value;
			if (!value) Engine.StopInactive();
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		/// <summary>Adds a component with its string and array fields set as the inspector leaves them: "" and empty.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.IsNotSerialized || f.GetValue(c) != null) continue;
				if (f.FieldType == typeof(string)) f.SetValue(c, "");
				if (f.FieldType.IsArray) f.SetValue(c, System.Array.CreateInstance(f.FieldType.GetElementType(), 0));
			}
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, new object[0]); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, new[] { value }); }

		/// <summary>
		/// Names match whole here, unlike Unity, where a name holding '/' is read as a path through
		/// the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal override bool Dead { get { return gameObject.destroyed; } }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: setting it calls no OnEnable or OnDisable, unlike Unity's property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.InvokeRepeating(this, methodName, time, repeatRate); }
	}

	public sealed class Coroutine { }

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly System.Collections.Generic.List<Transform> children = new System.Collections.Generic.List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
			}
		}
		public Vector3 position
		{
			// The world position is the parent's position plus localPosition, ignoring the
			// parent's rotation and scale, which Unity applies.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		/// <summary>
		/// The setter is the only accessor here; Unity's eulerAngles can also be read.
		/// </summary>
		public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		internal static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		internal Vector3 normalized { get { float m = magnitude; return m > 1e-6f ? this * (1 / m) : new Vector3(); } }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		static Quaternion Axis(float degrees, float ax, float ay, float az)
		{
			double h = degrees * Math.PI / 360;
			float s = (float)Math.Sin(h);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
		}
		/// <summary>Turns round z, then x, then y, in degrees.</summary>
		public static Quaternion Euler(float x, float y, float z) { return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1); }

		/// <summary>The rotation whose forward (z) axis points along forward, keeping y up.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			if (f.magnitude == 0) return identity;
			Vector3 r = Vector3.Cross(new Vector3(0, 1, 0), f).normalized;
			if (r.magnitude == 0) r = new Vector3(1, 0, 0);
			Vector3 u = Vector3.Cross(f, r);
			float t = r.x + u.y + f.z;
			if (t > 0) { float s = (float)Math.Sqrt(t + 1) * 2; return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4); }
			if (r.x > u.y && r.x > f.z) { float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2; return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s); }
			if (u.y > f.z) { float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2; return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s); }
			float q = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
			return new Quaternion((f.x + r.z) / q, (f.y + u.z) / q, q / 4, (r.y - u.x) / q);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Max(0, Math.Min(1, t));
			double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) { dot = -dot; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
			double wa = 1 - t, wb = t;
			if (dot < 0.9995)
			{
				double angle = Math.Acos(dot), sin = Math.Sin(angle);
				wa = Math.Sin((1 - t) * angle) / sin;
				wb = Math.Sin(t * angle) / sin;
			}
			Quaternion q = new Quaternion((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w));
			float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
	}

	public static class Random
	{
		internal static System.Random source = new System.Random();
		/// <summary>A whole number from min up to, not including, max.</summary>
		public static int Range(int min, int max) { return source.Next(min, max); }
	}

	public static class Time
	{
		internal static double now;
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float time { get { return (float)now; } }
	}

	public enum KeyCode { Space, Delete, LeftShift, L }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly System.Collections.Generic.Dictionary<KeyCode, int> held = new System.Collections.Generic.Dictionary<KeyCode, int>();
		static readonly System.Collections.Generic.Dictionary<string, float> axes = new System.Collections.Generic.Dictionary<string, float>();
		static bool mouseHeld;
		static int mouseDownFrame;
		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches = new Touch[0];

		public static bool GetKey(KeyCode key) { return held.ContainsKey(key); }
		public static bool anyKey { get { return held.Count > 0 || mouseHeld; } }
		public static bool anyKeyDown { get { return held.Values.Contains(Engine.frame) || GetMouseButtonDown(0); } }
		/// <summary>
		/// Only button 0 can ever be down, unlike Unity, which tracks the other mouse buttons too.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return GetMouseButton(button) && mouseDownFrame == Engine.frame; }
		/// <summary>
		/// An axis never set reads 0, unlike Unity, which throws an ArgumentException for an axis
		/// not set up in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		// Host side: what the player holds, from the next frame on.
		public static void SetKey(KeyCode key, bool down)
		{
			if (!down) held.Remove(key);
			else if (!held.ContainsKey(key)) held[key] = Engine.frame + 1;
		}
		public static void SetMouse(Vector3 position, bool down)
		{
			mousePosition = position;
			if (down && !mouseHeld) mouseDownFrame = Engine.frame + 1;
			mouseHeld = down;
		}
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		internal static void Reset()
		{
			held.Clear();
			axes.Clear();
			mouseHeld = false;
			mousePosition = new Vector3();
			touches = new Touch[0];
		}
	}

	public enum RuntimePlatform { WindowsPlayer, Android }
	public enum SystemLanguage { English, Italian }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) { LoadLevel(Engine.scenes.FindIndex(s => s.Key == name), name); }
		public static void LoadLevel(int index) { LoadLevel(index, "" + index); }
		static void LoadLevel(int index, string asked)
		{
			if (index < 0 || index >= Engine.scenes.Count)
				Debug.Log("Level '" + asked + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			else
				Engine.pending = index;
		}

		/// <summary>
		/// The frames go on after Quit and only the quit flag records it, where a Unity player
		/// would close.
		/// </summary>
		public static void Quit()
		{
			foreach (MonoBehaviour s in Engine.Scripts()) Engine.Call(s, "OnApplicationQuit", new object[0]);
			Engine.quit = true;
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class PlayerPrefs
	{
		internal static readonly System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>
		/// Save writes nothing, so values live only in memory for this process, where Unity writes
		/// them to disk.
		/// </summary>
		public static void Save() { }
	}

	public class AudioClip : Object { }
	public class Texture : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// No sound plays, and isPlaying, once set, is never cleared, unlike Unity, where it goes
		/// false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		/// <summary>
		/// Does nothing here; Unity plays the clip once.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public int fontSize;
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public enum ForceMode { VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force; }
	}

	/// <summary>A box centred on its object.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Every Collider here is a box with a size; in Unity size belongs to BoxCollider only.
		/// </summary>
		public Vector3 size = new Vector3(1, 1, 1);
		internal bool Holds(float px, float py)
		{
			Vector3 p = transform.position;
			return Math.Abs(px - p.x) <= size.x / 2 && Math.Abs(py - p.y) <= size.y / 2;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject g = Engine.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null);
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
		/// <summary>One screen pixel is one world unit: the ray starts at the point, at the camera's depth, and runs along +z.</summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1)); }
	}

	public static class Physics
	{
		/// <summary>Hits the nearest enabled collider, on an active object, whose box holds the ray's x and y.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			// The ray's direction is ignored and it has no length limit, unlike Unity's Raycast:
			// every box whose far face lies at or beyond the origin's z counts.
			hitInfo.collider = Engine.Live<Collider>()
				.Where(c => c.enabled && c.Holds(ray.origin.x, ray.origin.y) && c.transform.position.z + c.size.z / 2 >= ray.origin.z)
				.OrderBy(c => c.transform.position.z - c.size.z / 2).FirstOrDefault();
			return hitInfo.collider != null;
		}
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Texture texture;
		/// <summary>The point lies in pixelInset moved by the object's position times the screen's size.</summary>
		public bool HitTest(Vector3 screenPosition)
		{
			float left = pixelInset.x + transform.position.x * Screen.width, bottom = pixelInset.y + transform.position.y * Screen.height;
			return screenPosition.x >= left && screenPosition.x <= left + pixelInset.width && screenPosition.y >= bottom && screenPosition.y <= bottom + pixelInset.height;
		}
	}

	public static class Resources
	{
		/// <summary>A Texture of that name when the Resources folder beside the program holds such a file, else null.</summary>
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			// A matching file of any type gives an empty Texture, where Unity returns the asset as
			// the type it was imported as.
			if (!Directory.Exists(folder) || !Directory.GetFiles(folder, path + ".*").Any()) return null;
			Texture t = new Texture();
			t.name = path;
			return t;
		}
	}
}
