// Stand-in for the Unity 4.6 engine: the game's services, maths, sound, animation, navigation and physics,
// each doing the simple real thing that the scripts ask of it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get { return Array.IndexOf(Host.Scenes, loadedLevelName); } }
		public static void LoadLevel(string name) { Host.pending = name; }
		public static void LoadLevel(int index) { Host.pending = Host.Scenes[index]; }
		public static void Quit() { Host.Quit = true; }
		/// <summary>
		/// Prints the address instead of opening it, unlike Unity.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("URL opened: " + url); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and Host.Reset clears them, unlike Unity, which saves them
		/// between runs.
		/// </summary>
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { int value; return values.TryGetValue(key, out value) ? value : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		/// <summary>True only in the frame the key went down.</summary>
		public static bool GetKeyDown(KeyCode key) { return Host.Keys.Contains(key) && !Host.held.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 0f ? this * (1f / m) : this; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	}

	/// <summary>Keeps only the direction that a rotation faces, which is all the scripts turn by.</summary>
	public struct Quaternion
	{
		Vector3 facing;
		internal Vector3 forward { get { return facing.magnitude > 0f ? facing : Vector3.forward; } }
		public static Quaternion LookRotation(Vector3 forward) { return new Quaternion { facing = forward.normalized }; }

		/// <summary>
		/// Blends the two facings in a straight line and normalizes, where Unity turns along the
		/// arc; t is clamped to 0 to 1 as in Unity.
		/// </summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return LookRotation(a.forward + (b.forward - a.forward) * Math.Max(0f, Math.Min(t, 1f)));
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
	}

	/// <summary>Positions are world positions; the parent only decides what is active.</summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Transform parent;
		public Vector3 forward { get { return rotation.forward; } }
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		/// <summary>
		/// isPlaying stays set until Stop, with no clip length to end it; Unity clears it when a
		/// clip that doesn't loop ends, and plays nothing without a clip.
		/// </summary>
		public void Play() { isPlaying = enabled; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { if (enabled) oneShots.Add(clip); }
	}

	public class AnimationClip : Object { }
	public class AnimationState { public AnimationClip clip; }
	public enum PlayMode { StopAll }
	public enum WrapMode { Default, Loop }

	/// <summary>Its clips are blank placeholders, made when first asked for; it keeps the clip last cross-faded to.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state)) states[name] = state = new AnimationState { clip = new AnimationClip { name = name } };
				return state;
			}
		}

		/// <summary>
		/// Sets clip, which Unity's CrossFade leaves as the default clip; the indexer also makes a
		/// state for any name, where Unity gives null.
		/// </summary>
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { clip = this[animation].clip; }
	}

	/// <summary>Moves its object straight towards its destination at its speed, and stops within stoppingDistance.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, acceleration = 8f, stoppingDistance;
		Vector3 destination;
		bool moving;

		public void SetDestination(Vector3 target) { destination = target; moving = true; }

		void Update()
		{
			Vector3 way = destination - transform.position;
			// An agent stopped with no acceleration can't start again.
			if (moving && acceleration > 0f && way.magnitude > stoppingDistance)
				transform.position = transform.position + way.normalized * Math.Min(speed * Time.deltaTime, way.magnitude);
		}
	}

	/// <summary>A flat terrain.</summary>
	public class Terrain : Behaviour
	{
		public static Terrain activeTerrain { get { return Host.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Terrain>()).FirstOrDefault(t => t != null); } }
		public float SampleHeight(Vector3 worldPosition) { return 0f; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	public class Collider : Component { }

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>Hits the nearest active object whose sphere collider the ray crosses.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			direction = direction.normalized;
			foreach (GameObject o in Host.objects.Where(o => o.activeInHierarchy))
			{
				SphereCollider sphere = o.GetComponent<SphereCollider>();
				if (sphere == null) continue;
				Vector3 toCentre = o.transform.position - origin;
				float along = Vector3.Dot(toCentre, direction);
				if (along >= 0f && along < hitInfo.distance && (toCentre - direction * along).magnitude <= sphere.radius)
					hitInfo = new RaycastHit { collider = sphere, distance = along };
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>Keeps each sphere it draws.</summary>
	public static class Gizmos
	{
		public struct Sphere { public Color color; public Vector3 center; public float radius; }
		public static Color color;
		public static readonly List<Sphere> drawn = new List<Sphere>();
		public static void DrawSphere(Vector3 center, float radius) { drawn.Add(new Sphere { color = color, center = center, radius = radius }); }
	}
}

namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable { }

	public class Toggle : Selectable
	{
		/// <summary>
		/// Setting isOn calls no listener here, unlike Unity, whose setter raises onValueChanged.
		/// </summary>
		public bool isOn;
	}

	public class Slider : Selectable
	{
		float current;
		public float maxValue = 1f;
		public float value { get { return current; } set { current = Math.Max(0f, Math.Min(value, maxValue)); } }
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }
}
