// Stand-in for the Unity engine and its UI, which are not rebuilt: what src/ and the example call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public record struct Vector3(float x, float y, float z);

	public record struct Quaternion(float x, float y, float z, float w);

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color red => new(1f, 0f, 0f, 1f);
	}

	public class HeaderAttribute(string header) : System.Attribute;

	public record WaitForSeconds(float seconds);

	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message) => System.Console.WriteLine(message);
	}

	/// <summary>
	/// Values live only in memory here, unlike Unity, which saves them to disk.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new();

		public static int GetInt(string key) => ints.GetValueOrDefault(key);

		public static void SetInt(string key, int value) => ints[key] = value;

		public static bool HasKey(string key) => ints.ContainsKey(key);

		public static void DeleteAll() => ints.Clear();
	}

	// The host's part: a new scene, and one frame at a time.
	public static class Engine
	{
		internal static List<GameObject> scene = new();

		static List<(IEnumerator routine, float at)> waiting = new();

		static float clock;

		public static void NewScene()
		{
			scene.Clear();
			waiting.Clear();
		}

		internal static void Step(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				waiting.Add((routine, clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
			}
		}

		// Start once on each new behaviour, Update, then the coroutines whose wait is over; true while one waits.
		public static bool Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			var behaviours = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
			behaviours.ForEach(b => b.Call("Update"));
			var due = waiting.Where(w => w.at <= clock).ToList();
			waiting.RemoveAll(due.Contains);
			due.ForEach(w => Step(w.routine));
			return waiting.Count > 0;
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Makes a bare object with the name, tag and pose but no components, unlike Unity, which
		/// clones every component of the original.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			return new GameObject(original.name + "(Clone)") { tag = original.tag, transform = new Transform { position = position, rotation = rotation } };
		}

		/// <summary>
		/// Removes the object from the scene at once, unlike Unity, which destroys it only after
		/// the current update loop.
		/// </summary>
		public static void Destroy(GameObject obj) => Engine.scene.Remove(obj);
	}

	public class Sprite : Object;

	public class Transform
	{
		public Vector3 position;

		public Quaternion rotation;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";

		public bool activeSelf = true;

		public Transform transform = new();

		internal List<Component> components = new();

		public GameObject(string name)
		{
			this.name = name;
			Engine.scene.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Also finds inactive objects, unlike Unity, which returns only active ones.
		/// </summary>
		public static GameObject Find(string name) => Engine.scene.Find(o => o.name == name);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public string tag => gameObject.tag;
	}

	public class Collider : Component;

	public class Animator : Component
	{
		Dictionary<string, bool> bools = new();

		public void SetBool(string name, bool value) => bools[name] = value;

		public bool GetBool(string name) => bools.GetValueOrDefault(name);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		internal void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

		public void StartCoroutine(IEnumerator routine) => Engine.Step(routine);

		public static void print(object message) => Debug.Log(message);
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
}
