// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), which cannot run here: only the
// members that the menu scripts call, run as Unity runs them, plus Host, which loads a scene and runs
// frames for the example and the tests. Nothing is drawn and no sound is played; log lines print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's part: loads a scene built in code and runs frames.
	/// </summary>
	public static class Host
	{
		public static List<GameObject> Objects = new List<GameObject>();
		public static Dictionary<string, object> Prefs = new Dictionary<string, object>();
		const float FrameTime = 0.02f;
		internal static bool loading;

		/// <summary>
		/// Builds the scene with no callbacks, then gives every active object Awake and OnEnable.
		/// </summary>
		public static void Load(Action build)
		{
			Objects = new List<GameObject>();
			loading = true;
			build();
			loading = false;
			foreach (var go in Objects.ToArray())
				if (go.activeSelf)
					go.Notify(true);
		}

		/// <summary>
		/// Each frame: Start for behaviours not started yet, Update, then coroutines whose wait is over.
		/// </summary>
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds; t += FrameTime)
			{
				Time.deltaTime = FrameTime * Time.timeScale;
				Time.time += Time.deltaTime;
				var behaviours = Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
				foreach (var b in behaviours)
					if (b.gameObject.activeSelf && !b.started)
					{
						b.started = true;
						b.Call("Start");
					}
				foreach (var b in behaviours)
					if (b.gameObject.activeSelf)
						b.Call("Update");
				foreach (var b in behaviours)
					b.Resume();
			}
		}
	}

	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			Host.Objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			activeSelf = value;
			if (!Host.loading)
				Notify(value);
		}

		internal void Notify(bool on)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToArray())
				b.Enable(on);
		}

		public static GameObject Find(string name)
		{
			return Host.Objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		}

		/// <summary>
		/// Calls the method of that name on every behaviour of this object that has one.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (var c in components.ToArray())
			{
				var m = c.GetType().GetMethod(methodName, MonoBehaviour.Flags);
				if (m == null)
					continue;
				received = true;
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal bool started;
		bool awoken, isEnabled;
		readonly List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>>();

		internal void Call(string method)
		{
			var m = GetType().GetMethod(method, Flags, null, Type.EmptyTypes, null);
			if (m != null)
				m.Invoke(this, null);
		}

		/// <summary>
		/// Awake the first time only, then OnEnable; OnDisable stops this behaviour's coroutines.
		/// </summary>
		internal void Enable(bool on)
		{
			if (on == isEnabled)
				return;
			isEnabled = on;
			if (on && !awoken)
			{
				awoken = true;
				Call("Awake");
			}
			if (!on)
				routines.Clear();
			Call(on ? "OnEnable" : "OnDisable");
		}

		/// <summary>
		/// Runs the routine to its first yield at once.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Step(routine);
		}

		void Step(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				var wait = routine.Current as WaitForSeconds;
				routines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + (wait == null ? 0 : wait.seconds)));
			}
		}

		internal void Resume()
		{
			foreach (var r in routines.ToArray())
				if (routines.Contains(r) && Time.time >= r.Value - 0.0001f)
				{
					routines.Remove(r);
					Step(r.Key);
				}
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class HideInInspector : Attribute { }

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}

	/// <summary>
	/// PlayerPrefs kept in memory, in Host.Prefs.
	/// </summary>
	public static class PlayerPrefs
	{
		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return Host.Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			object v;
			return Host.Prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Host.Prefs[key] = value; }
		public static void SetFloat(string key, float value) { Host.Prefs[key] = value; }
		public static bool HasKey(string key) { return Host.Prefs.ContainsKey(key); }
		public static void DeleteAll() { Host.Prefs.Clear(); }
	}

	/// <summary>
	/// Sends nothing: this stand-in reaches no network, so it never finishes.
	/// </summary>
	public class Ping
	{
		public Ping(string address) { }
		public bool isDone { get { return false; } }
	}

	/// <summary>
	/// A named blank placeholder for art.
	/// </summary>
	public class Sprite : Object { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log("Sound " + gameObject.name + " plays");
		}

		public void Stop()
		{
			if (isPlaying)
				Debug.Log("Sound " + gameObject.name + " stops");
			isPlaying = false;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}
