// Stand-in for the Unity engine (UnityEngine, UnityEngine.Events, UnityEngine.UI, UnityEngine.SceneManagement):
// only the members that the scripts, the example and the tests call. There is no renderer, speaker or
// browser: drawing does nothing, and sound, URLs and quitting print a line. The host program builds the
// scenes (SceneManager.build) and runs the frames (SceneManager.RunFrame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static implicit operator bool(Object o) => o != null;

		// New components with the public fields copied, as Unity copies what the inspector set; children too.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Copy((GameObject)original);
			copy.transform.position = position;
			return copy;
		}

		static GameObject Copy(GameObject original)
		{
			GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
			copy.SetActive(original.activeSelf);
			copy.transform.position = original.transform.position;
			foreach (Component c in original.components.Skip(1))
			{
				Component n = copy.AddComponent(c.GetType());
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					f.SetValue(n, f.GetValue(c));
			}
			foreach (Transform child in original.transform)
				Copy(child.gameObject).transform.SetParent(copy.transform);
			return copy;
		}

		public static Object FindObjectOfType(Type type) =>
			SceneManager.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public static void print(object message) => Debug.Log(message);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			SceneManager.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// A name, or a path of names from a parent down ("Canvas/Top Panel/Solution/Main").
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			Transform t = SceneManager.objects.Find(g => g.name == names[0])?.transform;
			foreach (string n in names.Skip(1))
				t = t?.FindChild(n);
			return t?.gameObject;
		}

		public static GameObject FindWithTag(string tag) => SceneManager.objects.Find(g => g.tag == tag && g.activeInHierarchy);

		// Calls the method of that name, private ones too, on each component that has it.
		public void SendMessage(string method, object value = null)
		{
			foreach (Component c in components.ToArray())
				Call(c, method, value);
		}

		internal static void Call(Component c, string method, object value)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			try
			{
				m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				// Unity logs a script's exception and goes on with the frame.
				Debug.LogError(e.InnerException.Message);
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 worldPosition;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 eulerAngles;
		public Transform parent { get; private set; }

		// The world position; children move with their parent.
		public Vector3 position
		{
			get => worldPosition;
			set
			{
				foreach (Transform c in children)
					c.position += value - worldPosition;
				worldPosition = value;
			}
		}

		// Keeps the world position.
		public void SetParent(Transform p)
		{
			parent?.children.Remove(this);
			parent = p;
			p.children.Add(this);
		}

		public Transform FindChild(string n) => children.Find(c => c.gameObject.name == n);
		public void Rotate(Vector3 eulers) => eulerAngles += eulers;
		public IEnumerator GetEnumerator() => children.GetEnumerator();
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 down => new Vector3(0, -1, 0);
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
		public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
		public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
		public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0);
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class Physics
	{
		// The nearest box collider on a layer in layerMask that the ray enters within maxDistance; a collider
		// that holds the ray's origin is not hit.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			float nearest = maxDistance;
			foreach (GameObject g in SceneManager.objects)
			{
				BoxCollider box = g.GetComponent<BoxCollider>();
				if (box == null || !g.activeInHierarchy || (layerMask & 1 << g.layer) == 0)
					continue;
				Vector3 min = g.transform.position + box.center - box.size / 2, max = min + box.size;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					float a = (min[i] - ray.origin[i]) / ray.direction[i], b = (max[i] - ray.origin[i]) / ray.direction[i];
					enter = Math.Max(enter, Math.Min(a, b));
					exit = Math.Min(exit, Math.Max(a, b));
				}
				if (enter > 0 && enter <= exit && enter <= nearest)
				{
					nearest = enter;
					hit = new RaycastHit { collider = box, point = ray.origin + ray.direction * enter };
				}
			}
			return hit.collider != null;
		}
	}

	public class Material
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string name, Color color) => colors[name] = color;
		public Color GetColor(string name) => colors.GetValueOrDefault(name);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		// A property, so that each copy gets its own material.
		public Material material { get; set; } = new Material();
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Sprite : Object { }

	public static class Resources
	{
		// From the Resources folder beside the program: path.json as a TextAsset, path.png as a Sprite; null when missing.
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (type == typeof(TextAsset))
				return File.Exists(file + ".json") ? new TextAsset { name = path, text = File.ReadAllText(file + ".json") } : null;
			return File.Exists(file + ".png") ? new Sprite { name = path } : null;
		}

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Application
	{
		public static void OpenURL(string url) => Console.WriteLine("Opening " + url);
		public static void Quit() => Console.WriteLine("Quitting");
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public void Play() => Console.WriteLine("Playing " + clip.name);
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Mathf
	{
		public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	// The Java bridge: makes the .NET class of the given full name and calls its methods by name.
	public class AndroidJavaObject
	{
		readonly object target;

		public AndroidJavaObject(string className, params object[] args) =>
			target = Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null), args);

		public void Call(string method, params object[] args) => Call<object>(method, args);
		public T Call<T>(string method, params object[] args) => (T)target.GetType().GetMethod(method).Invoke(target, args);
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction calls;
		public void AddListener(UnityAction call) => calls += call;
		public void RemoveAllListeners() => calls = null;
		public void Invoke() => calls?.Invoke();
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
	}

	public class Button : Component
	{
		public UnityEvent onClick { get; } = new UnityEvent();
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// The current scene's objects, and how the host builds a scene by name.
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static Action<string> build;
		public static string current;
		static string pending;

		// As in Unity, the scene changes at the start of the next frame.
		public static void LoadScene(string name) => pending = name;

		// One frame: a pending scene load (OnDestroy on the old objects, then the host builds the new scene),
		// Start once for each new behaviour, then Update on the active ones.
		public static void RunFrame(float deltaTime)
		{
			if (pending != null)
			{
				foreach (GameObject g in objects.ToArray())
					g.SendMessage("OnDestroy");
				objects.Clear();
				current = pending;
				pending = null;
				build(current);
			}
			Time.deltaTime = deltaTime;
			for (List<MonoBehaviour> fresh; (fresh = Behaviours().FindAll(b => !b.started)).Count > 0;)
				foreach (MonoBehaviour b in fresh)
				{
					b.started = true;
					GameObject.Call(b, "Start", null);
				}
			foreach (MonoBehaviour b in Behaviours())
				if (b.gameObject.activeInHierarchy)
					GameObject.Call(b, "Update", null);
		}

		static List<MonoBehaviour> Behaviours() =>
			objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
	}
}
