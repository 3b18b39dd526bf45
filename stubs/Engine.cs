// The host part of the engine stand-in, not Unity's API: the example and the tests drive the game
// through it. It holds the scenes in build order and runs the frames, messages, coroutines and scene
// loads that Unity runs (the rules are written up in shared/ENGINE.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Engine
{
	sealed class Routine
	{
		public MonoBehaviour owner;
		public IEnumerator body;
		public int frame;
		public double time;
	}

	sealed class Repeat
	{
		public MonoBehaviour owner;
		public string method;
		public double next;
		public float rate;
	}

	internal static readonly List<GameObject> objects = new List<GameObject>();
	internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
	static readonly List<Routine> routines = new List<Routine>();
	static readonly List<Repeat> repeats = new List<Repeat>();
	static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
	static GameObject under, pressed;
	internal static int frame;
	internal static int pending;

	/// <summary>True once Application.Quit has run.</summary>
	public static bool quit;

	static Engine() { Reset(); }

	/// <summary>Adds a scene to the build order; build creates its objects as the scene's data would.</summary>
	public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

	/// <summary>No scenes, no objects, empty PlayerPrefs, default time, input, screen and platform.</summary>
	public static void Reset()
	{
		objects.Clear();
		scenes.Clear();
		routines.Clear();
		repeats.Clear();
		touching.Clear();
		under = pressed = null;
		frame = 0;
		pending = -1;
		quit = false;
		PlayerPrefs.DeleteAll();
		Time.now = 0;
		Time.deltaTime = 0;
		Time.timeScale = 1;
		Input.Reset();
		Application.platform = RuntimePlatform.WindowsPlayer;
		Application.systemLanguage = SystemLanguage.English;
		Application.loadedLevel = -1;
		Application.loadedLevelName = "";
		Screen.width = 1024;
		Screen.height = 768;
		AudioListener.volume = 1;
		AudioListener.pause = false;
		Store.answerPaid = false;
	}

	/// <summary>One frame: Awake and Main, Start, Update, physics and the mouse, coroutines and invokes, a scene load.</summary>
	public static void Frame(float step = 0.02f)
	{
		frame++;
		if (Application.loadedLevel < 0 && pending < 0 && scenes.Count > 0) Load(0, false);
		Time.deltaTime = step * Time.timeScale;
		Time.now += Time.deltaTime;

		for (bool more = true; more;)
		{
			more = false;
			foreach (MonoBehaviour s in Scripts().Where(s => !s.awoken).ToList())
			{
				if (!s.gameObject.activeInHierarchy) continue;
				s.awoken = more = true;
				Call(s, "Awake", new object[0]);
				Call(s, "Main", new object[0]);
			}
		}
		for (bool more = true; more;)
		{
			more = false;
			foreach (MonoBehaviour s in Scripts().Where(s => s.awoken && !s.started).ToList())
			{
				if (!s.enabled || !s.gameObject.activeInHierarchy) continue;
				s.started = more = true;
				Call(s, "Start", new object[0]);
			}
		}
		foreach (MonoBehaviour s in Scripts().Where(s => s.started).ToList())
			if (s.enabled && s.gameObject.activeInHierarchy) Call(s, "Update", new object[0]);

		Physics();
		Mouse();

		foreach (Routine r in routines.ToList())
		{
			if (!routines.Contains(r) || frame < r.frame || Time.now < r.time) continue;
			routines.Remove(r);
			Step(r);
		}
		foreach (Repeat r in repeats.ToList())
		{
			if (!r.owner) repeats.Remove(r);
			else if (Time.now >= r.next)
			{
				r.next += r.rate;
				Call(r.owner, r.method, new object[0]);
			}
		}

		if (pending >= 0) Load(pending, true);
	}

	static void Physics()
	{
		// Unlike Unity, a Rigidbody here never falls by gravity: the position moves by velocity
		// alone, and only assignments and AddForce change the velocity.
		foreach (Rigidbody b in Live<Rigidbody>().ToList()) b.transform.position = b.transform.position + b.velocity * Time.deltaTime;
		List<Collider> colliders = Live<Collider>().Where(c => c.enabled).ToList();
		HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
		for (int i = 0; i < colliders.Count; i++)
			for (int j = i + 1; j < colliders.Count; j++)
			{
				Collider a = colliders[i], b = colliders[j];
				Vector3 d = a.transform.position - b.transform.position;
				// Boxes are axis-aligned and ignore rotation and scale, unlike Unity's colliders.
				if (Math.Abs(d.x) > (a.size.x + b.size.x) / 2 || Math.Abs(d.y) > (a.size.y + b.size.y) / 2 || Math.Abs(d.z) > (a.size.z + b.size.z) / 2) continue;
				Tuple<Collider, Collider> pair = Tuple.Create(a, b);
				now.Add(pair);
				if (touching.Contains(pair)) continue;
				// Each new overlap sends OnTriggerEnter both ways without the trigger flag or
				// Rigidbody that Unity requires, and no OnTriggerStay or OnTriggerExit ever
				// follows.
				Send(a.gameObject, "OnTriggerEnter", new object[] { b });
				Send(b.gameObject, "OnTriggerEnter", new object[] { a });
			}
		touching = now;
	}

	static void Mouse()
	{
		Camera camera = Camera.main;
		RaycastHit hit;
		GameObject now = camera != null && UnityEngine.Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit) ? hit.collider.gameObject : null;
		if (under != null && under != now) Send(under, "OnMouseExit", new object[0]);
		under = now;
		if (now != null) Send(now, "OnMouseOver", new object[0]);
		// Only OnMouseOver, OnMouseExit and OnMouseUp are sent; Unity's OnMouseEnter, OnMouseDown
		// and OnMouseDrag never are.
		if (Input.GetMouseButtonDown(0)) pressed = now;
		if (!Input.GetMouseButton(0) && pressed != null)
		{
			GameObject released = pressed;
			pressed = null;
			Send(released, "OnMouseUp", new object[0]);
		}
	}

	/// <summary>Every object not kept by DontDestroyOnLoad goes, the scene is built, and OnLevelWasLoaded is sent.</summary>
	static void Load(int index, bool announce)
	{
		pending = -1;
		foreach (GameObject g in objects.ToList())
			if (!Kept(g))
			{
				g.destroyed = true;
				objects.Remove(g);
			}
		StopInactive();
		scenes[index].Value();
		Application.loadedLevel = index;
		Application.loadedLevelName = scenes[index].Key;
		if (announce)
			foreach (MonoBehaviour s in Scripts().ToList())
				if (s.gameObject.activeInHierarchy) Call(s, "OnLevelWasLoaded", new object[] { index });
	}

	static bool Kept(GameObject g) { return g.kept || (g.transform.parent != null && Kept(g.transform.parent.gameObject)); }

	internal static IEnumerable<MonoBehaviour> Scripts() { return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()); }

	internal static IEnumerable<T> Live<T>() where T : Component
	{
		return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>());
	}

	/// <summary>Calls the script's method of that name, if it has one, running an IEnumerator as a coroutine.</summary>
	internal static bool Call(MonoBehaviour script, string name, object[] args)
	{
		MethodInfo m = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
			.FirstOrDefault(x => x.Name == name && (x.GetParameters().Length == args.Length || x.GetParameters().Length == 0));
		if (m == null) return false;
		object result = m.Invoke(script, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
		IEnumerator routine = result as IEnumerator;
		if (routine != null) StartCoroutine(script, routine);
		return true;
	}

	static bool Send(GameObject target, string name, object[] args)
	{
		bool received = false;
		foreach (MonoBehaviour s in target.components.OfType<MonoBehaviour>().ToList()) received |= Call(s, name, args);
		return received;
	}

	internal static void SendMessage(GameObject target, string name, object[] args)
	{
		if (!Send(target, name, args)) Debug.Log("SendMessage " + name + " has no receiver!");
	}

	internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
	{
		Step(new Routine { owner = owner, body = body });
		return new Coroutine();
	}

	static void Step(Routine r)
	{
		if (!r.body.MoveNext() || !r.owner.gameObject.activeInHierarchy) return;
		WaitForSeconds wait = r.body.Current as WaitForSeconds;
		r.frame = frame + 1;
		r.time = wait == null ? 0 : Time.now + wait.seconds;
		routines.Add(r);
	}

	/// <summary>A coroutine stops when its script's object is deactivated or destroyed.</summary>
	internal static void StopInactive() { routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy); }

	internal static void InvokeRepeating(MonoBehaviour owner, string method, float delay, float rate)
	{
		repeats.Add(new Repeat { owner = owner, method = method, next = Time.now + delay, rate = rate });
	}
}
