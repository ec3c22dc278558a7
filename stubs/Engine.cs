// Stand-in for the Unity 4.6 engine: the objects, scripts, messages and frames that the game's scripts use,
// written from their callers. Host is the engine's own side, for example/ and the tests alone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
		public static void Destroy(Object obj, float t = 0f) { Host.Destroy(obj, t); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool woken, started;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Returns nothing here, where Unity returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			Host.objects.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes here: unlike Unity, no OnEnable or OnDisable runs, and a script
		/// never woken gets its Awake at the next Host.Frame rather than at once.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public void SetActiveRecursively(bool value)
		{
			active = value;
			foreach (GameObject child in Host.ChildrenOf(this)) child.SetActiveRecursively(value);
		}

		public T AddComponent<T>() where T : Component, new() { return (T)Add(new T()); }

		public Component AddComponent(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);
			return Add((Component)Activator.CreateInstance(type));
		}

		Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (!Host.building) Host.Wake(component);
			return component;
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// Matches the whole name only; unlike Unity, a path such as A/B is not walked through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo method = script.GetType().GetMethod(methodName, Host.Any);
				if (method == null) continue;
				received = true;
				ParameterInfo[] parameters = method.GetParameters();
				Host.Call(script, method, parameters.Length == 0 ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType) });
			}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored: unlike Unity, AddComponent here never adds the required component.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	/// <summary>
	/// The engine's side: the build's scene list, the function that builds a scene's objects by its name, the keys
	/// held, one frame of a given time, and a reset.
	/// </summary>
	public static class Host
	{
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		public static string[] Scenes = new string[0];
		public static Action<string> Build;
		public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool Quit;
		internal static bool building;
		internal static string pending;
		static double clock;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<Object, double> doomed = new Dictionary<Object, double>();

		sealed class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt;
		}

		/// <summary>The old scene's objects go, then the new scene is built and its scripts wake.</summary>
		public static void Load(string scene)
		{
			foreach (GameObject o in objects.ToList()) Remove(o);
			Application.loadedLevelName = scene;
			building = true;
			if (Build != null) Build(scene);
			building = false;
			foreach (Component c in objects.SelectMany(o => o.components).ToList()) Wake(c);
		}

		/// <summary>Runs one frame of the given seconds; says whether a scene was loaded at its end.</summary>
		public static bool Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			List<Behaviour> scripts = objects.SelectMany(o => o.components.OfType<Behaviour>()).ToList();
			foreach (Behaviour b in scripts.Where(Live).ToList())
			{
				Wake(b);
				if (!b.started && Live(b)) { b.started = true; Invoke(b, "Start"); }
			}
			foreach (Behaviour b in scripts) if (b.started && Live(b)) Invoke(b, "Update");
			held.Clear();
			held.UnionWith(Keys);
			foreach (Routine r in routines.ToList())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (clock >= r.resumeAt) Step(r);
			}
			foreach (Object o in doomed.Keys.ToList()) if (clock >= doomed[o]) { doomed.Remove(o); Remove(o); }
			if (pending == null) return false;
			string scene = pending;
			pending = null;
			Load(scene);
			return true;
		}

		public static void Reset()
		{
			foreach (GameObject o in objects.ToList()) Remove(o);
			routines.Clear();
			doomed.Clear();
			PlayerPrefs.values.Clear();
			Keys.Clear();
			held.Clear();
			Time.timeScale = 1f;
			pending = null;
			Quit = false;
		}

		static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		internal static void Wake(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.woken || !c.gameObject.activeInHierarchy) return;
			b.woken = true;
			Invoke(b, "Awake");
		}

		static void Invoke(Behaviour b, string name)
		{
			MethodInfo method = b.GetType().GetMethod(name, Any, null, Type.EmptyTypes, null);
			if (method != null) Call(b, method, null);
		}

		/// <summary>As in the engine, a script's exception is logged and the frame goes on.</summary>
		internal static void Call(object target, MethodInfo method, object[] args)
		{
			try { method.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) { routines.Remove(r); return; }
				// Anything yielded other than WaitForSeconds resumes next frame, so unlike Unity a
				// yielded nested coroutine is not waited for.
				WaitForSeconds wait = r.body.Current as WaitForSeconds;
				r.resumeAt = clock + (wait != null ? wait.seconds : 0f);
			}
			catch (Exception e) { routines.Remove(r); Debug.LogError(e); }
		}

		internal static void Destroy(Object obj, float t)
		{
			double at;
			if (!doomed.TryGetValue(obj, out at) || clock + t < at) doomed[obj] = clock + t;
		}

		internal static IEnumerable<GameObject> ChildrenOf(GameObject parent)
		{
			return objects.Where(o => o.transform.parent == parent.transform).ToList();
		}

		static void Remove(Object o)
		{
			o.destroyed = true;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (g != null)
			{
				foreach (GameObject child in ChildrenOf(g)) Remove(child);
				objects.Remove(g);
				foreach (Component part in g.components) part.destroyed = true;
			}
			else if (c != null) c.gameObject.components.Remove(c);
		}
	}
}
