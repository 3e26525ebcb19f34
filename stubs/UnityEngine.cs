// A plain stand-in for the Unity engine (namespace UnityEngine), not Unity itself: only the members that
// the scripts in src/ use, doing plainly what Unity does for them, and the class Engine, with which the
// example plays the host. As the screen and speakers it stands in for, it prints each change that a
// player would see or hear, the time since the start first.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static KeyCode? key;
		public static Vector3? click;
		public static int level = -1;
		public static bool quit;
		// True while the host lays out a scene: the layout prints nothing.
		internal static bool loading;
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static float clock;

		class Routine
		{
			public IEnumerator steps;
			public float wait;
			public MonoBehaviour owner;
		}

		class Line
		{
			public string subject, text;
			public object before, now;
		}
		static List<Line> lines = new List<Line>();

		// A sound or a request, printed at the end of the frame.
		internal static void Print(string text)
		{
			lines.Add(new Line { text = text });
		}

		// A change that a player sees or hears, printed at the end of the frame unless undone by then.
		internal static void Change<T>(ref T field, T value, string subject, string state)
		{
			Line line = lines.Find(l => l.subject == subject);
			if (line == null && !loading && !Equals(field, value))
				lines.Add(line = new Line { subject = subject, before = field });
			if (line != null)
			{
				line.now = value;
				line.text = subject + " " + state;
			}
			field = value;
		}

		public static void Clear()
		{
			objects.Clear();
			routines.Clear();
			level = -1;
			quit = false;
			loading = true;
		}

		public static void Frame()
		{
			loading = false;
			List<Routine> waiting = routines.ToList();
			List<MonoBehaviour> scripts = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();
			foreach (MonoBehaviour s in scripts.Where(s => !s.started))
			{
				s.started = true;
				Call(s, "Start");
			}
			foreach (MonoBehaviour s in scripts.Where(s => s.enabled && s.gameObject.activeInHierarchy))
				Call(s, "Update");
			foreach (Routine r in waiting)
			{
				r.wait -= Time.deltaTime;
				if (r.wait <= 0)
					Next(r);
			}
			foreach (MonoBehaviour s in scripts.Where(s => s.enabled && s.gameObject.activeInHierarchy))
				Call(s, "OnGUI");
			foreach (Line line in lines.Where(l => l.subject == null || !Equals(l.before, l.now)))
				Console.WriteLine(clock.ToString("0.00") + "  " + line.text);
			lines.Clear();
			clock += 0.02f;
			key = null;
			click = null;
		}

		public static void Send(GameObject target, string message, Collider other)
		{
			foreach (MonoBehaviour s in target.components.OfType<MonoBehaviour>().ToList())
				Call(s, message, other);
		}

		static void Call(MonoBehaviour script, string message, params object[] args)
		{
			MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			IEnumerator steps = method == null ? null : method.Invoke(script, args) as IEnumerator;
			if (steps != null)
			{
				Routine r = new Routine { steps = steps, owner = script };
				routines.Add(r);
				Next(r);
			}
		}

		internal static void Stop(MonoBehaviour owner)
		{
			routines.RemoveAll(r => r.owner == owner);
		}

		static void Next(Routine r)
		{
			if (r.steps.MoveNext())
				r.wait = r.steps.Current is WaitForSeconds w ? w.seconds : 0;
			else
				routines.Remove(r);
		}
	}

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public Light light => GetComponent<Light>();
		public GUIText guiText => GetComponent<GUIText>();

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public void SetActive(bool value)
		{
			Engine.Change(ref active, value, name, value ? "shown" : "hidden");
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Unlike Unity, which by default returns components only from active objects, this stub
		/// also searches inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component => GetComponent<T>() ?? Engine.objects.Where(o => o.transform.parent == transform).Select(o => o.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public AudioSource audio => gameObject.audio;
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled { get => on; set => Engine.Change(ref on, value, gameObject.name + " " + GetType().Name, value ? "on" : "off"); }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StopAllCoroutines() => Engine.Stop(this);
	}

	public class Transform : Component
	{
		/// <summary>
		/// A plain field here: Unity keeps the world position when the parent is set, but this stub
		/// keeps the local offset.
		/// </summary>
		public Transform parent;
		Vector3 local;
		Quaternion turn = Quaternion.LookRotation(Vector3.forward);
		public Vector3 position { get => parent == null ? local : parent.position + local; set => Engine.Change(ref local, parent == null ? value : value - parent.position, gameObject.name + " at", value.ToString()); }
		public Quaternion rotation { get => turn; set => Engine.Change(ref turn, value, gameObject.name + " facing", (value * Vector3.forward).ToString()); }

		public void LookAt(Vector3 point)
		{
			rotation = Quaternion.LookRotation(point - position);
		}

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(Dot(this, this));
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		float x, y, z, w;

		// Turns forward (+z) to face direction: a yaw about y after a pitch about x.
		internal static Quaternion LookRotation(Vector3 direction)
		{
			double yaw = Math.Atan2(direction.x, direction.z) / 2, pitch = -Math.Asin(direction.y / direction.magnitude) / 2;
			return new Quaternion { x = (float)(Math.Cos(yaw) * Math.Sin(pitch)), y = (float)(Math.Sin(yaw) * Math.Cos(pitch)), z = (float)(-Math.Sin(yaw) * Math.Sin(pitch)), w = (float)(Math.Cos(yaw) * Math.Cos(pitch)) };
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
		/// <summary>
		/// Unity's Color also has an alpha channel; this stub has none.
		/// </summary>
		public float r, g, b;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}

		public override string ToString() => $"({r}, {g}, {b})";
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class AudioClip
	{
		public string name;
	}

	public class AudioSource : Behaviour
	{
		float loud = 1;
		public float volume { get => loud; set => Engine.Change(ref loud, value, gameObject.name + " volume", value.ToString()); }
		public void Play() => Engine.Print(gameObject.name + " plays");
		public void PlayDelayed(float delay) => Engine.Print(gameObject.name + " plays in " + delay + " s");
		public void PlayOneShot(AudioClip clip, float volumeScale) => Engine.Print(gameObject.name + " plays " + clip.name + " at " + volumeScale);
		public void Stop() => Engine.Print(gameObject.name + " stops");
	}

	public class Renderer : Component
	{
		bool shown = true;
		Material mat;
		public bool enabled { get => shown; set => Engine.Change(ref shown, value, gameObject.name + " renderer", value ? "shown" : "hidden"); }
		public Material material => mat ?? (mat = new Material { name = gameObject.name });
	}

	public class Material
	{
		public string name;
		Color c = new Color(1, 1, 1);
		public Color color { get => c; set => Engine.Change(ref c, value, name + " colour", value.ToString()); }
	}

	public class Light : Behaviour
	{
		Color c = new Color(1, 1, 1);
		float strength = 1;
		public Color color { get => c; set => Engine.Change(ref c, value, gameObject.name + " light colour", value.ToString()); }
		public float intensity { get => strength; set => Engine.Change(ref strength, value, gameObject.name + " intensity", value.ToString()); }
	}

	public class GUIText : Behaviour
	{
		string t = "";
		public string text { get => t; set => Engine.Change(ref t, value, gameObject.name + " text:", value); }
	}

	public class GUISkin
	{
	}

	public class Collider : Component
	{
		internal const float radius = 0.5f;
	}

	public class CharacterController : Collider
	{
		/// <summary>
		/// Unity's CharacterController.velocity is read-only and comes from movement; here it is a
		/// field that the host sets.
		/// </summary>
		public Vector3 velocity;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		static float scale = 1;
		/// <summary>
		/// A fixed 0.02 s scaled by timeScale, where Unity measures the real frame time.
		/// </summary>
		public static float deltaTime => 0.02f * scale;
		public static float timeScale { get => scale; set => Engine.Change(ref scale, value, "time scale", value.ToString()); }
	}

	public enum KeyCode
	{
		E, F, Escape
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.key == key;
		public static bool GetKeyDown(string name) => Engine.key.ToString().ToLower() == name;
	}

	public static class Screen
	{
		static bool cursor;
		/// <summary>
		/// Fixed at 800 × 600, where Unity reports the actual screen size.
		/// </summary>
		public static int width => 800;
		public static int height => 600;
		public static bool showCursor { get => cursor; set => Engine.Change(ref cursor, value, "cursor", value ? "shown" : "hidden"); }
	}

	public static class Application
	{
		public static void LoadLevel(int index) => Engine.Change(ref Engine.level, index, "level", index + " loads");
		public static void Quit() => Engine.Change(ref Engine.quit, true, "quit", "asked");
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		/// <summary>
		/// An empty body, where Unity draws the line in the scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir)
		{
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		// Each collider is a sphere around its object; a ray that starts inside one passes through it.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction * (1 / direction.magnitude);
			foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<Collider>() != null))
			{
				Vector3 c = o.transform.position - origin;
				float along = Vector3.Dot(c, d), miss = Vector3.Dot(c, c) - along * along;
				if (c.magnitude <= Collider.radius || along < 0 || miss > Collider.radius * Collider.radius)
					continue;
				float enter = along - (float)Math.Sqrt(Collider.radius * Collider.radius - miss);
				if (enter <= distance)
				{
					distance = enter;
					hitInfo.transform = o.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static bool Button(Rect position, string text) => Engine.click is Vector3 p && p.x >= position.x && p.x <= position.x + position.width && p.y >= position.y && p.y <= position.y + position.height;
	}
}
