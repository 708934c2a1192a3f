// Stand-in for the Unity engine, which no registry serves: not the engine, only the members the
// scripts in src/ use, and in Engine the engine's own work each frame. Sound and animation are
// not played; each change is printed as one console line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
	}

	/// <summary>
	/// Kept as Euler angles in degrees, enough for the turns the scripts make about one axis.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public class Sprite
	{
		public string name;
	}

	public class Component
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;

		public Quaternion rotation;

		public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);

		public void Rotate(float x, float y, float z) => rotation.eulerAngles += new Vector3(x, y, z);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	/// <summary>
	/// A box of this size around its object's position.
	/// </summary>
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Sees orthographicSize up and down of its position, and that times aspect to either side.
	/// </summary>
	public class Camera : Component
	{
		public float orthographicSize = 5f;

		public float aspect = 16f / 9f;
	}

	public class Animator : Component
	{
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

		public void SetBool(string name, bool value)
		{
			if (GetBool(name) != value)
				Console.WriteLine($"[{gameObject.name}] animation {name} = {value}");
			bools[name] = value;
		}
	}

	public class AudioSource : Component
	{
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine($"[{gameObject.name}] sound plays");
		}

		public void Pause()
		{
			isPlaying = false;
			Console.WriteLine($"[{gameObject.name}] sound paused");
		}
	}

	public class GameObject
	{
		public string name;

		public string tag;

		public readonly Transform transform;

		internal readonly List<Component> components = new List<Component>();

		internal bool visible;

		public bool activeSelf { get; private set; } = true;

		/// <summary>
		/// Made in the loaded scene, as the engine does.
		/// </summary>
		public GameObject(string name, string tag = "Untagged")
		{
			this.name = name;
			this.tag = tag;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool CompareTag(string tag) => this.tag == tag;

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
	}

	public static class Time
	{
		public static float timeScale = 1f;

		public static float unscaledDeltaTime { get; internal set; }

		public static float deltaTime => unscaledDeltaTime * timeScale;
	}

	/// <summary>
	/// Values kept while the program runs.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static bool HasKey(string key) => ints.ContainsKey(key);

		public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value) => ints[key] = value;

		public static void DeleteAll() => ints.Clear();
	}

	/// <summary>
	/// Records what the scripts ask for; the host program loads the scene, or ends.
	/// </summary>
	public static class Application
	{
		public static int loadedLevel;

		/// <summary>
		/// The scene's name or build index, until the host loads it.
		/// </summary>
		public static object levelToLoad;

		public static bool quitting;

		public static void LoadLevel(string name) => levelToLoad = name;

		public static void LoadLevel(int index) => levelToLoad = index;

		public static void Quit() => quitting = true;
	}

	/// <summary>
	/// The engine's own work, which no script calls: Start once and then Update on each behaviour
	/// of each active object, OnTriggerEnter to both objects when two colliders begin to overlap,
	/// and OnBecameInvisible when an object leaves every camera's view. Inactive objects get no
	/// messages.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();

		private static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Clear()
		{
			objects.Clear();
			touching.Clear();
		}

		public static void Start()
		{
			foreach (GameObject o in objects.ToArray())
				foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToArray())
					if (o.activeSelf && !behaviour.started)
					{
						behaviour.started = true;
						Call(behaviour, "Start");
					}
		}

		public static void Frame(float seconds)
		{
			Time.unscaledDeltaTime = seconds;
			Start();
			foreach (GameObject o in objects.ToArray())
				SendMessage(o, "Update");

			List<Collider> colliders = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Collider>()).ToList();
			touching.RemoveWhere(pair => !colliders.Contains(pair.Item1) || !colliders.Contains(pair.Item2) || !Overlap(pair.Item1, pair.Item2));
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (Overlap(colliders[i], colliders[j]) && touching.Add((colliders[i], colliders[j])))
					{
						SendMessage(colliders[i].gameObject, "OnTriggerEnter", colliders[j]);
						SendMessage(colliders[j].gameObject, "OnTriggerEnter", colliders[i]);
					}

			List<Camera> cameras = objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Camera>()).Where(c => c != null).ToList();
			foreach (GameObject o in objects.ToArray())
			{
				bool seen = o.activeSelf && cameras.Exists(c => InView(c, o.transform.position));
				if (o.visible && !seen)
					SendMessage(o, "OnBecameInvisible");
				o.visible = seen;
			}
		}

		private static bool Overlap(Collider a, Collider b)
		{
			Vector3 p = a.transform.position, q = b.transform.position;
			return Math.Abs(p.x - q.x) * 2 < a.size.x + b.size.x && Math.Abs(p.y - q.y) * 2 < a.size.y + b.size.y && Math.Abs(p.z - q.z) * 2 < a.size.z + b.size.z;
		}

		private static bool InView(Camera camera, Vector3 p)
		{
			Vector3 c = camera.transform.position;
			return Math.Abs(p.x - c.x) <= camera.orthographicSize * camera.aspect && Math.Abs(p.y - c.y) <= camera.orthographicSize;
		}

		private static void SendMessage(GameObject o, string message, params object[] args)
		{
			foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToArray())
				if (o.activeSelf)
					Call(behaviour, message, args);
		}

		/// <summary>
		/// Messages are found by their exact name, public or not, as the engine does.
		/// </summary>
		private static void Call(MonoBehaviour behaviour, string message, params object[] args)
		{
			behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Button : Component
	{
		public Image image;
	}
}
