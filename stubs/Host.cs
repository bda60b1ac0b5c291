// Stand-in for the Unity engine's player loop and scene loading (not a Unity API): the example and
// the tests register the scenes and drive the frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// Each frame: Awake for newly active scripts, Start before their first Update, Update, coroutines,
	/// tweens, OnTriggerEnter2D for colliders that begin to overlap, due destroys, then a requested
	/// scene load. Unity's messages are found by name on the scripts, private or public.
	/// </summary>
	public static class Host
	{
		public const float FrameTime = 0.02f;
		public static string PrefsPath = "playerprefs.txt";
		public static string Scene;

		internal static List<GameObject> objects = new List<GameObject>();
		static readonly List<(string name, Action build)> _scenes = new List<(string, Action)>();
		static readonly List<Routine> _routines = new List<Routine>();
		static readonly List<(GameObject obj, float due)> _doomed = new List<(GameObject, float)>();
		static HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();
		static string _next;
		static AsyncOperation _loading;
		static int _frame;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public object wait;
			public float until;
			public int frame;
		}

		/// <summary>
		/// Drops every object, scene and tween, and reads PlayerPrefs anew from the given file.
		/// </summary>
		public static void Reset(string prefsPath)
		{
			foreach (var o in objects)
				o.destroyed = true;
			objects.Clear();
			_scenes.Clear();
			_routines.Clear();
			_doomed.Clear();
			_touching.Clear();
			DG.Tweening.ShortcutExtensions.tweens.Clear();
			PrefsPath = prefsPath;
			PlayerPrefs.data = null;
			Time.time = 0f;
			Time.timeScale = 1f;
			Scene = _next = null;
		}

		public static void AddScene(string name, Action build) => _scenes.Add((name, build));

		/// <summary>
		/// Takes an object and its children out of the scene, so they run only as instantiated copies.
		/// </summary>
		public static GameObject Prefab(GameObject prefab)
		{
			objects.RemoveAll(o => ReferenceEquals(Root(o), prefab));
			return prefab;
		}

		static GameObject Root(GameObject o)
		{
			var t = o.transform;
			while (t.parent is not null)
				t = t.parent;
			return t.gameObject;
		}

		public static List<T> Live<T>() => objects.Where(o => !o.IsDestroyed && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

		public static T FindObjectOfType<T>() where T : Component => Live<T>().FirstOrDefault();

		internal static AsyncOperation LoadLevel(string name)
		{
			_next = name;
			return _loading = new AsyncOperation();
		}

		/// <summary>
		/// Destroys all but the DontDestroyOnLoad objects, builds the scene and tells those that stayed.
		/// </summary>
		public static void Load(string name)
		{
			var stay = objects.Where(o => Root(o).kept && !o.IsDestroyed).ToList();
			foreach (var o in objects.Except(stay))
				o.destroyed = true;
			objects = stay.ToList();
			Scene = name;
			int index = _scenes.FindIndex(s => s.name == name);
			_scenes[index].build();
			foreach (var b in stay.SelectMany(o => o.components.OfType<MonoBehaviour>()))
				Send(b, "OnLevelWasLoaded", index);
		}

		public static void Wait(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
				Frame();
		}

		public static void Frame(params KeyCode[] keys)
		{
			Input.keys = keys;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			_frame++;

			Each(b => !b.awoken, b => { b.awoken = true; Send(b, "Awake"); });
			Each(b => !b.started, b =>
			{
				b.started = true;
				if (Send(b, "Start") is IEnumerator routine)
					StartCoroutine(b, routine);
			});
			Each(b => b.started, b => Send(b, "Update"));

			foreach (var r in _routines.ToList())
				if (!r.owner || !r.owner.gameObject.activeInHierarchy)
					_routines.Remove(r);
				else if (r.frame < _frame && (r.wait is WaitForSeconds ? Time.time + 1e-4f >= r.until : !(r.wait is AsyncOperation op) || op.isDone))
					Step(r);

			DG.Tweening.ShortcutExtensions.Step(Time.deltaTime);
			Triggers();

			foreach (var d in _doomed.Where(d => d.due <= Time.time).ToList())
			{
				d.obj.destroyed = true;
				_doomed.Remove(d);
			}
			objects.RemoveAll(o => o.IsDestroyed);
			Input.keys = new KeyCode[0];

			if (_next != null)
			{
				var next = _next;
				_next = null;
				Load(next);
				_loading.isDone = true;
			}
		}

		static void Each(Func<MonoBehaviour, bool> when, Action<MonoBehaviour> send)
		{
			foreach (var b in Live<MonoBehaviour>())
				if (b && b.gameObject.activeInHierarchy && when(b))
					send(b);
		}

		static void Triggers()
		{
			var colliders = Live<Collider2D>();
			var touching = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					var d = a.transform.position - b.transform.position;
					float reach = a.radius + b.radius;
					if (!a || !b || d.x * d.x + d.y * d.y >= reach * reach)
						continue;
					touching.Add((a, b));
					if (!_touching.Contains((a, b)))
					{
						Touch(a, b);
						Touch(b, a);
					}
				}
			_touching = touching;
		}

		static void Touch(Collider2D collider, Collider2D other)
		{
			foreach (var b in collider.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (b && other)
					Send(b, "OnTriggerEnter2D", other);
		}

		internal static void Destroy(GameObject obj, float t)
		{
			if (t <= 0f)
				obj.destroyed = true;
			else
				_doomed.Add((obj, Time.time + t));
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body };
			_routines.Add(routine);
			Step(routine);
		}

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled time, AsyncOperation its end.
		static void Step(Routine r)
		{
			r.frame = _frame;
			if (!r.body.MoveNext())
			{
				_routines.Remove(r);
				return;
			}
			r.wait = r.body.Current;
			if (r.wait is WaitForSeconds w)
				r.until = Time.time + w.seconds;
		}

		internal static object Send(MonoBehaviour b, string message, params object[] args)
		{
			var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				return method?.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}
}
