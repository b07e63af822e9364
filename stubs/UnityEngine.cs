// Stand-in for the part of the Unity engine that src/ calls; Unity itself cannot run here.
// Engine plays the host: it holds the running scene's objects and runs its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> Objects = new List<GameObject>();
		class Routine { public IEnumerator Steps; public float ResumeAt; public bool EndOfFrame; }
		class Repeat { public MonoBehaviour Owner; public string Method; public float Next, Rate; }
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Repeat> repeats = new List<Repeat>();

		/// <summary>Loads an empty scene of that name, for the host to fill.</summary>
		public static void Load(string sceneName)
		{
			Objects.Clear();
			routines.Clear();
			repeats.Clear();
			Application.loadedLevelName = sceneName;
		}

		public static void Run(float seconds, float deltaTime = 0.1f)
		{
			for (float end = Time.time + seconds; Time.time < end - deltaTime / 2; )
				Frame(deltaTime);
		}

		public static void Frame(float deltaTime = 0.1f)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Routine[] waiting = routines.ToArray();
			foreach (GameObject gameObject in Objects.ToArray())
				foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
					if (gameObject.activeSelf && behaviour.enabled)
					{
						if (!behaviour.started)
						{
							behaviour.started = true;
							Call(behaviour, "Start");
						}
						Call(behaviour, "Update");
					}
			foreach (Routine routine in waiting)
				if (!routine.EndOfFrame && Time.time >= routine.ResumeAt)
					Step(routine);
			foreach (Repeat repeat in repeats.ToArray())
				if (repeats.Contains(repeat) && Time.time >= repeat.Next)
				{
					repeat.Next += repeat.Rate;
					Call(repeat.Owner, repeat.Method);
				}
			foreach (Routine routine in routines.Where(r => r.EndOfFrame).ToArray())
				Step(routine);
		}

		internal static void Call(Component target, string method, params object[] args)
		{
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null)
				info.Invoke(target, args);
		}

		internal static void StartCoroutine(IEnumerator steps)
		{
			Routine routine = new Routine { Steps = steps };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			if (!routine.Steps.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			routine.EndOfFrame = routine.Steps.Current is WaitForEndOfFrame;
			routine.ResumeAt = Time.time + ((routine.Steps.Current as WaitForSeconds)?.seconds ?? 0);
		}

		internal static void InvokeRepeating(MonoBehaviour owner, string method, float delay, float rate)
		{
			repeats.Add(new Repeat { Owner = owner, Method = method, Next = Time.time + delay, Rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour owner)
		{
			repeats.RemoveAll(r => r.Owner == owner);
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Copies only the name with (Clone) appended, the tag, position and rotation; the clone
		/// has no components, unlike Unity, which copies the object with all its components and
		/// children. An original that is not a GameObject throws an InvalidCastException here.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform = new Transform();
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.Objects.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>Calls the named method on every script of this object; the host delivers triggers so.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component component in components.ToArray())
				Engine.Call(component, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(routine);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.InvokeRepeating(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Engine.CancelInvoke(this);
		}
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 eulerAngles;

		/// <summary>
		/// Adds straight onto the stored angles with no wrapping, so turning 180 degrees backwards
		/// leaves -180, where Unity reports eulerAngles within 0 to 360.
		/// </summary>
		public void Rotate(Vector3 eulers)
		{
			eulerAngles = eulerAngles + eulers;
		}
	}

	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 operator -(Vector3 v) { return v * -1; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 v, float d) { return new Vector3(v.x * d, v.y * d, v.z * d); }
	}

	public record struct Quaternion(float x, float y, float z, float w);

	public record struct Rect(float x, float y, float width, float height);

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	/// <summary>
	/// Prefs live in memory for this process only, where Unity saves them to the device between
	/// runs.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key)
		{
			return prefs.TryGetValue(key, out object value) && value is int i ? i : 0;
		}

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}

		public static string GetString(string key)
		{
			return prefs.TryGetValue(key, out object value) && value is string s ? s : "";
		}

		public static void SetString(string key, string value)
		{
			prefs[key] = value;
		}

		public static void DeleteAll()
		{
			prefs.Clear();
		}
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static string loadedLevelName;
		public static int loadedLevel = -1;
		public static string openedURL;

		/// <summary>
		/// Only records the index; no scene is loaded and nothing is cleared, unlike Unity's
		/// LoadLevel.
		/// </summary>
		public static void LoadLevel(int index)
		{
			loadedLevel = index;
		}

		public static void OpenURL(string url)
		{
			openedURL = url;
			Console.WriteLine("OpenURL " + url);
		}
	}

	public class AndroidJavaObject
	{
		public static readonly AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");
		static readonly Dictionary<string, object> statics = new Dictionary<string, object>
		{
			{ "ACTION_SEND", "android.intent.action.SEND" },
			{ "EXTRA_TEXT", "android.intent.extra.TEXT" },
			{ "currentActivity", currentActivity },
		};
		public readonly string className;
		public readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)statics[fieldName];
		}

		public void Call(string methodName, params object[] args)
		{
			Call<object>(methodName, args);
		}

		/// <summary>
		/// Records the call and returns the default value without reaching Java, unlike Unity,
		/// which invokes the Java method and returns its result.
		/// </summary>
		public T Call<T>(string methodName, params object[] args)
		{
			calls.Add(methodName + "(" + string.Join(", ", args.Select(a => a.ToString())) + ")");
			if (methodName == "startActivity")
				Console.WriteLine(className + " " + calls.Last());
			return default(T);
		}

		public override string ToString()
		{
			return className + " [" + string.Join("; ", calls) + "]";
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public enum TouchPhase { Began, Ended }

	public record struct Touch(Vector2 position, TouchPhase phase);

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;

		public bool HitTest(Vector2 screenPosition)
		{
			return screenPosition.x >= pixelInset.x && screenPosition.x < pixelInset.x + pixelInset.width
				&& screenPosition.y >= pixelInset.y && screenPosition.y < pixelInset.y + pixelInset.height;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Sprite : Object
	{
	}

	public class Collider : Component
	{
	}

	public class WWW
	{
		public static string EscapeURL(string s)
		{
			return System.Net.WebUtility.UrlEncode(s);
		}
	}
}
