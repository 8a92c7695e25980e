// Stand-in for the Unity engine (not rebuilt): its object model (Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform) and the frame loop that calls into the scripts. No rendering,
// physics or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj)
		{
			// Only a GameObject is destroyed here: a component passed gives null, which DestroyNow
			// skips, while Unity removes that component from its object.
			Stubs.Engine.doomed.Add(obj as GameObject);
		}

		public static void Destroy(Object obj, float t)
		{
			Stubs.Engine.After(t, null, () => Stubs.Engine.DestroyNow(obj as GameObject));
		}

		public static Object FindObjectOfType(Type type)
		{
			// Only enabled MonoBehaviours on active objects are searched, so a built-in component
			// such as Text or Transform is never returned, while Unity's FindObjectOfType finds
			// any active object of the type.
			return Stubs.Engine.Live().FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform = new Transform();
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform.gameObject = this;
			components.Add(transform);
			Stubs.Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			List<GameObject> changed = Subtree().Where(o => o.activeInHierarchy != value).ToList();
			activeSelf = value;
			foreach (GameObject o in changed.Where(o => o.activeInHierarchy == value))
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => b.enabled && b.awake))
					Stubs.Engine.Call(b, value ? "OnEnable" : "OnDisable");
		}

		internal IEnumerable<GameObject> Subtree()
		{
			return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Subtree()));
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			Stubs.Engine.Added(component as MonoBehaviour);
			return component;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag just gives an empty array here, where Unity throws.
			return Stubs.Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		private bool on = true;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				if (this is MonoBehaviour b && b.awake && gameObject.activeInHierarchy)
					Stubs.Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public void StartCoroutine(IEnumerator routine)
		{
			Stubs.Engine.Run(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			Stubs.Engine.After(time, this, () => Stubs.Engine.Call(this, methodName));
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion rotation;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			// Only offsets are added, ignoring the parent's rotation and scale, which Unity
			// applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}
}

namespace Stubs
{
	/// <summary>
	/// The engine's part that a host drives: the scene's objects, the scene list and builder, the
	/// keys held, and one call a frame.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static string[] scenes = new string[0];
		public static Action<string> buildScene = name => { };
		internal static string nextScene;
		internal static AsyncOperation loading;
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		private static readonly List<(double due, int frame, MonoBehaviour owner, Action act)> timers = new List<(double, int, MonoBehaviour, Action)>();
		private static List<MonoBehaviour> building;
		private static double time;
		private static int frame;

		public static void Reset()
		{
			Load(null);
			held.Clear();
			PlayerPrefs.values.Clear();
			Time.timeScale = 1;
		}

		/// <summary>
		/// Destroys the scene's objects and builds the named one; its behaviours wake once all of
		/// them are built, as at a scene load.
		/// </summary>
		public static void Load(string name)
		{
			foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList())
				DestroyNow(o);
			timers.Clear();
			doomed.Clear();
			nextScene = null;
			loading = null;
			Application.loadedLevelName = name;
			Application.loadedLevel = Array.IndexOf(scenes, name);
			if (name == null)
				return;
			building = new List<MonoBehaviour>();
			buildScene(name);
			List<MonoBehaviour> built = building;
			building = null;
			built.ForEach(Wake);
		}

		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour b in Live())
				if (!b.started && Alive(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (MonoBehaviour b in Live())
				if (Alive(b))
					Call(b, "Update");
			foreach (var t in timers.Where(t => t.due <= time + 1e-6 && t.frame < frame).ToList())
			{
				timers.Remove(t);
				if (t.owner == null || !t.owner.gameObject.destroyed)
					t.act();
			}
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in Live())
				if (Alive(b))
					Call(b, "OnGUI");
			GUI.click = null;
			held.Clear();
			held.UnionWith(keys);
			keys.Clear();
			doomed.ForEach(DestroyNow);
			doomed.Clear();
			// Progress grows by half each frame, so an asynchronous load always takes effect at
			// the end of the second frame after it starts, however large the scene, unlike Unity's
			// real loading.
			if (loading != null && (loading.progress += 0.5f) >= 1)
				nextScene = loading.scene;
			if (nextScene != null)
				Load(nextScene);
		}

		/// <summary>
		/// The enabled behaviours of the active objects, in the order they were made.
		/// </summary>
		public static List<MonoBehaviour> Live()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		private static bool Alive(MonoBehaviour b)
		{
			return b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Calls a script's method by name, private or public, as the engine does; what it throws
		/// is logged and the frame goes on.
		/// </summary>
		public static void Call(object target, string method, params object[] args)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
			if (m != null)
				Safely(() => m.Invoke(target, args));
		}

		private static void Safely(Action act)
		{
			try
			{
				act();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e is TargetInvocationException ? e.InnerException : e);
			}
		}

		/// <summary>
		/// Runs the action once the scaled time has advanced by the given seconds, not before the
		/// next frame; nothing runs for an owner whose object is destroyed.
		/// </summary>
		internal static void After(float seconds, MonoBehaviour owner, Action act)
		{
			timers.Add((time + seconds, frame, owner, act));
		}

		internal static void Run(MonoBehaviour owner, IEnumerator routine)
		{
			bool more = false;
			Safely(() => more = routine.MoveNext());
			if (more)
				After((routine.Current as WaitForSeconds)?.seconds ?? 0, owner, () => Run(owner, routine));
		}

		internal static void Added(MonoBehaviour b)
		{
			if (b == null)
				return;
			if (building != null)
				building.Add(b);
			else
				Wake(b);
		}

		private static void Wake(MonoBehaviour b)
		{
			b.awake = true;
			Call(b, "Awake");
			if (b.enabled && b.gameObject.activeInHierarchy)
				Call(b, "OnEnable");
		}

		internal static void DestroyNow(GameObject target)
		{
			if (target == null || target.destroyed)
				return;
			foreach (GameObject o in target.Subtree().ToList())
			{
				if (o.activeInHierarchy)
					foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => b.enabled && b.awake))
						Call(b, "OnDisable");
				o.destroyed = true;
				objects.Remove(o);
			}
			target.transform.parent = null;
		}

		/// <summary>
		/// Delivers a message as UnitySendMessage does: to the scripts of the first object of that
		/// name.
		/// </summary>
		public static void SendMessage(string objectName, string method, string message)
		{
			GameObject target = objects.FirstOrDefault(o => o.name == objectName && o.activeInHierarchy);
			if (target != null)
				foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>())
					Call(b, method, message);
		}
	}
}
