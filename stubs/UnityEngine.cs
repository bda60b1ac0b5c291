// Stand-in for the Unity engine's scripting API (namespace UnityEngine), so that the game's scripts run
// without Unity: only the members they call. Rotation is kept as Euler angles and turns no directions
// or child positions; colliders are trigger circles. Host.cs runs the frames.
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

		internal virtual bool IsDestroyed => false;

		// As in Unity, a destroyed object counts as null.
		public static implicit operator bool(Object o) => !(o is null) && !o.IsDestroyed;
		public static bool operator ==(Object a, Object b) => (a ? (object)a : null) == (b ? (object)b : null);
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Destroy and DontDestroyOnLoad take only a GameObject here, and a component gives an
		/// invalid cast; Unity accepts components too.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f) => Host.Destroy((GameObject)obj, t);

		public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).kept = true;

		/// <summary>
		/// Copies a prefab with its children and components; links inside the prefab point to the copies.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var map = new Dictionary<object, object>();
			var copy = Copy((GameObject)(Object)original, map);
			foreach (var c in map.Values.OfType<Component>())
				for (var type = c.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is object value && map.TryGetValue(value, out var linked))
							f.SetValue(c, linked);
			copy.transform.position = position;
			return (T)(Object)copy;
		}

		static GameObject Copy(GameObject original, Dictionary<object, object> map)
		{
			// The copy keeps the original's name; Unity adds "(Clone)" to the copied root.
			var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.eulerAngles = original.transform.eulerAngles;
			foreach (var c in original.components.Skip(1))
				copy.components.Add((Component)(map[c] = c.MemberwiseClone()));
			foreach (var child in original.transform.children)
				Copy(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept, destroyed;
		public string tag = "Untagged";

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		internal bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		internal override bool IsDestroyed => destroyed || (transform.parent is not null && transform.parent.IsDestroyed);

		/// <summary>
		/// Only the flag changes here; Unity also sends OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal override bool IsDestroyed => gameObject.IsDestroyed;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public bool CompareTag(string tag) => gameObject.tag == tag;
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine(System.Collections.IEnumerator routine) => Host.StartCoroutine(this, routine);
		public void StartCoroutine(string methodName) => StartCoroutine((System.Collections.IEnumerator)Host.Send(this, methodName));
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition, eulerAngles, localScale = new Vector3(1f, 1f, 1f);

		public Transform parent
		{
			get => _parent;
			set
			{
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			// The parent's scale is not applied either, unlike Unity.
			get => _parent is null ? localPosition : _parent.position + localPosition;
			set => localPosition = _parent is null ? value : value - _parent.position;
		}

		public Vector3 up => Vector3.up;

		public void Translate(Vector3 translation) => localPosition += translation;

		public Transform Find(string path)
		{
			var found = this;
			foreach (var name in path.Split('/'))
				found = found?.children.Find(c => c.gameObject.name == name);
			return found;
		}

		public Transform FindChild(string name) => Find(name);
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

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public static class Random
	{
		static readonly System.Random _random = new System.Random();

		/// <summary>
		/// The maximum is never returned here; Unity's float Range can return it.
		/// </summary>
		public static float Range(float min, float max) => min + (float)_random.NextDouble() * (max - min);
		public static int Range(int min, int max) => _random.Next(min, max);
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1f;
	}

	public class Camera : Component
	{
		/// <summary>
		/// Any camera qualifies here; Unity looks for the one tagged MainCamera.
		/// </summary>
		public static Camera main => Host.FindObjectOfType<Camera>();
	}

	public class Animation : Component
	{
		// Made on first use, so the copies of a prefab do not share it.
		Dictionary<string, AnimationState> _states;

		public AnimationState this[string name]
		{
			get
			{
				_states ??= new Dictionary<string, AnimationState>();
				if (!_states.ContainsKey(name))
					_states[name] = new AnimationState();
				return _states[name];
			}
		}
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Collider2D : Component
	{
		public float radius = 0.5f;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		/// <summary>
		/// Stays true until Stop, unlike Unity, where it ends with the clip.
		/// </summary>
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;

		// There is no sound device: the clip's name is printed as it would play.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) => Console.WriteLine("sound: " + clip.name);
	}

	/// <summary>
	/// Kept as key=value lines in the file Host.PrefsPath names; read on first use, written by Save.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> data;

		static Dictionary<string, string> Data => data ??= File.Exists(Host.PrefsPath)
			? File.ReadAllLines(Host.PrefsPath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var s) ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
		public static void SetInt(string key, int value) => Data[key] = value.ToString(CultureInfo.InvariantCulture);
		public static float GetFloat(string key, float defaultValue = 0f) => Data.TryGetValue(key, out var s) ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
		public static void SetFloat(string key, float value) => Data[key] = value.ToString(CultureInfo.InvariantCulture);
		public static void Save() => File.WriteAllLines(Host.PrefsPath, Data.Select(p => p.Key + "=" + p.Value));
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Host.LoadLevel(name);
		public static AsyncOperation LoadLevelAsync(string name) => Host.LoadLevel(name);

		// There is no browser: the address is printed.
		public static void OpenURL(string url) => Console.WriteLine("open: " + url);
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Input
	{
		// The keys pressed in this frame; a press lasts one frame.
		internal static KeyCode[] keys = new KeyCode[0];

		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		/// <summary>
		/// GetKey is true only in the press frame, as GetKeyDown is; in Unity it holds while the
		/// key is down.
		/// </summary>
		public static bool GetKey(KeyCode key) => keys.Contains(key);
	}

	public enum KeyCode
	{
		Tab,
		LeftShift,
		Escape
	}
}
