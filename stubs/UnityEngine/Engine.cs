// A stand-in for the Unity engine, which can't run here: only the members that the game's scripts
// and the example call. Player is the stand-in's own frame loop, driven by the example.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			return length <= maxDistanceDelta || length == 0 ? target : current + d * (maxDistanceDelta / length);
		}
		public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
	}

	// Holds Euler angles in degrees; no rotation maths is needed by the scripts.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity;
		public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
	}

	public enum KeyCode { Space, Escape }

	public static class Time
	{
		public static float timeScale = 1, deltaTime;
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	// mouseHeld and key are set by the example before a frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld, wasHeld;
		public static KeyCode? key;
		/// <summary>
		/// The button number is ignored here, unlike Unity, which checks the given mouse button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return mouseHeld && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return !mouseHeld && wasHeld; }
		public static bool GetKeyDown(KeyCode code) { return key == code; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs = new Dictionary<string, string>();
		public static string GetString(string key) { string value; return prefs.TryGetValue(key, out value) ? value : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		/// <summary>
		/// Saves nothing here, unlike Unity, which writes the preferences to disk. Values last only
		/// while the process runs.
		/// </summary>
		public static void Save() { }
	}

	public static class Application
	{
		public static int loadedLevel;
		public static void LoadLevel(int index) { Player.next = index; }
		public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(Player.sceneNames, name)); }
		public static void Quit() { Player.quit = true; }
	}

	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Children are not copied and each component is a shallow copy, unlike Unity, which
			// clones the whole hierarchy.
			GameObject prefab = (GameObject)original, copy = new GameObject(prefab.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.localRotation = rotation;
			foreach (Component c in prefab.components)
			{
				Component component = (Component)c.MemberwiseClone();
				component.gameObject = copy;
				copy.components.Add(component);
			}
			return copy;
		}

		/// <summary>
		/// Only a GameObject can be passed, and a component fails the cast. Unity also destroys
		/// components and assets.
		/// </summary>
		public static void Destroy(Object obj) { Player.destroyed.Add((GameObject)obj); }
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class GameObject : Object
	{
		public Transform transform = new Transform();
		public List<Component> components = new List<Component>();
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform.gameObject = this;
			Player.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelf = value; }
		public void SendMessage(string methodName, params object[] args) { foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Player.Send(b, methodName, args); }
		/// <summary>
		/// The transform is not in components, so GetComponent&lt;Transform&gt;() gives null here,
		/// unlike Unity, which returns the transform.
		/// </summary>
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion localRotation;
		public Transform parent;

		// Read back in 0..360, as the engine does.
		public Vector3 eulerAngles
		{
			get { Vector3 e = localRotation.eulerAngles; return new Vector3(degrees(e.x), degrees(e.y), degrees(e.z)); }
			set { localRotation = Quaternion.Euler(value); }
		}
		static float degrees(float angle) { angle %= 360; return angle < 0 ? angle + 360 : angle; }

		/// <summary>
		/// Moves in world axes and ignores rotation, unlike Unity, whose Translate(Vector3) moves
		/// along the object's own rotated axes.
		/// </summary>
		public void Translate(Vector3 translation) { position += translation; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) { Player.StartCoroutine(this, routine); }
		public static void print(object message) { Console.WriteLine(message); }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("audio: " + clip.name + " at volume " + volume); }
	}

	// A box of the given width (x) and height (y) around the object's position.
	public class Collider2D : Behaviour
	{
		public Vector3 size;
	}

	// Screen pixels map to world units at 100 a unit, the screen's centre at x 0.
	public class Camera : Behaviour
	{
		public static Camera main = new Camera();
		public float pixelWidth = 480;
		public Vector3 ScreenToWorldPoint(Vector3 position) { return new Vector3((position.x - pixelWidth / 2) / 100, position.y / 100, position.z); }
	}

	// The player loop: frames of 1/60 s, scenes, coroutines and trigger contacts.
	public static class Player
	{
		public static string[] sceneNames;
		public static Action[] scenes;
		public static List<GameObject> objects = new List<GameObject>();
		public static int next = -1;
		public static bool quit;
		internal static List<GameObject> destroyed = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		public static void Load(int index)
		{
			next = -1;
			objects = new List<GameObject>();
			Application.loadedLevel = index;
			scenes[index]();
		}

		internal static void Send(Component target, string method, params object[] args)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(target, args);
		}

		public static void Frame()
		{
			Time.deltaTime = Time.timeScale / 60;
			List<GameObject> active = objects.Where(g => g.activeInHierarchy).ToList();
			List<MonoBehaviour> live = active.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			touch(active);
			foreach (MonoBehaviour b in live.Where(b => b.gameObject.activeInHierarchy)) Send(b, "Update");
			foreach (Routine r in routines.ToList())
				if (!objects.Contains(r.owner.gameObject) || (r.wait -= Time.deltaTime) <= 0 && !step(r)) routines.Remove(r);
			Input.wasHeld = Input.mouseHeld;
			Input.key = null;
			objects.RemoveAll(destroyed.Contains);
			destroyed.Clear();
			if (next >= 0) Load(next);
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wait;
		}

		// A coroutine runs to its first yield at once, then resumes once its wait has passed in scaled time.
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			if (step(r)) routines.Add(r);
		}

		static bool step(Routine r)
		{
			if (!r.steps.MoveNext()) return false;
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.wait = wait == null ? 0 : wait.seconds;
			return true;
		}

		// Sends OnTriggerEnter2D to both objects when two colliders begin to overlap.
		static void touch(List<GameObject> active)
		{
			List<Collider2D> colliders = active.Select(g => g.GetComponent<Collider2D>()).Where(c => c != null).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Vector3 d = a.transform.position - b.transform.position;
					if (Math.Abs(d.x) * 2 >= a.size.x + b.size.x || Math.Abs(d.y) * 2 >= a.size.y + b.size.y) continue;
					now.Add((a, b));
					if (contacts.Contains((a, b))) continue;
					a.gameObject.SendMessage("OnTriggerEnter2D", b);
					b.gameObject.SendMessage("OnTriggerEnter2D", a);
				}
			contacts = now;
		}
	}
}
