// Stand-in for the Unity engine's scripting API: only the members that the game's scripts, the example host
// and the tests call. Nothing is rendered; there is no physics and no transform hierarchy maths.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only a null reference is false here; Unity's operator also gives false for a destroyed
		/// object.
		/// </summary>
		public static implicit operator bool(Object o) => o is not null;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		internal object Call(string method) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

		public void Invoke(string methodName, float time) => Engine.invokes.Add((Time.time + time, this, methodName));

		public void StartCoroutine(string methodName) => Engine.Resume((System.Collections.IEnumerator)Call(methodName));

		public static void print(object message) => Debug.Log(message);
	}

	public class GameObject : Object
	{
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Awake and OnEnable wait here for the next Engine.Frame; Unity calls them as soon as
			// the component is added to an active object.
			var component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Switching off calls nothing here, where Unity calls OnDisable, and switching on skips
		/// scripts never awoken, which Unity would awake.
		/// </summary>
		public void SetActive(bool value)
		{
			bool turnsOn = value && !activeSelf;
			activeSelf = value;
			if (turnsOn)
				foreach (var behaviour in components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList())
					behaviour.Call("OnEnable");
		}

		public void SendMessage(string methodName)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Call(methodName);
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeSelf);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;
		public Transform parent;

		/// <summary>
		/// Same field as position here, even with a parent set; in Unity localPosition is relative
		/// to the parent.
		/// </summary>
		public Vector3 localPosition { get => position; set => position = value; }
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero => new Vector2(0, 0);

		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 one => new Vector3(1, 1, 1);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Distance(Vector3 a, Vector3 b)
		{
			var d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance(current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	/// <summary>Holds Euler angles in degrees; no rotation maths beyond a lerp of the angles.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) =>
			new Quaternion { eulerAngles = a.eulerAngles + (b.eulerAngles - a.eulerAngles) * Math.Clamp(t, 0, 1) };
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public static class Mathf
	{
		public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Next(), Next(), Next());
				while (Vector3.Distance(v, new Vector3()) > 1);
				return v;
			}
		}

		static float Next() => (float)random.NextDouble() * 2 - 1;
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/60 s here; Unity's deltaTime is the measured length of the last frame.
		/// </summary>
		public static float deltaTime => 1 / 60f;
		public static float time => Engine.frame / 60f;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class SerializeField : Attribute { }

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Texture2D : Object { }

	public class Sprite : Object { }

	public class Camera : Component
	{
		public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class AudioSource : Component
	{
		public void Play() => Debug.Log(name + " sound plays");
	}

	public static class GUI
	{
		/// <summary>
		/// Draws nothing here; Unity draws the texture into the rect during OnGUI.
		/// </summary>
		public static void DrawTexture(Rect position, Texture2D image) { }
	}

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>The touches of this frame; the host sets them before it runs the frame.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
	}

	/// <summary>Kept in PlayerPrefs.txt in the working folder, one key=value a line, as a device keeps them between runs.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
					AppDomain.CurrentDomain.ProcessExit += (_, _) => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
				}
				return values;
			}
		}

		static string Get(string key, string missing) => Values.TryGetValue(key, out var value) ? value : missing;

		public static int GetInt(string key) => int.Parse(Get(key, "0"));
		public static float GetFloat(string key) => float.Parse(Get(key, "0"), CultureInfo.InvariantCulture);
		public static string GetString(string key) => Get(key, "");
		public static void SetInt(string key, int value) => Values[key] = value.ToString();
		public static void SetFloat(string key, float value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
		public static void SetString(string key, string value) => Values[key] = value;
		public static void DeleteAll() => Values.Clear();
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int targetFrameRate;

		public static void LoadLevel(string name) => Engine.pending = name;
	}
}
