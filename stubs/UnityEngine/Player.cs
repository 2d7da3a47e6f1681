// Stand-in for Unity's player loop, input, time, scene loading and log (UnityEngine: Input, Time,
// Application, SceneManager, Debug), and Player: the host's handle that plays frames and touches.
// Player is this stand-in's own and not Unity API. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		const double Epsilon = 1e-6;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static double now;
		internal static int level;
		static readonly List<(MonoBehaviour owner, double due, Action run, bool coroutine)> timers = new List<(MonoBehaviour, double, Action, bool)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static GameObject held;
		static List<string> sceneList;

		// One frame of 1/60 s: Start, the drag of the held object, Update, then due invokes and coroutines.
		public static void Frame()
		{
			now += Time.deltaTime;
			keys = pressedKeys;
			pressedKeys = new HashSet<KeyCode>();
			foreach (MonoBehaviour b in Running())
				StartOnce(b);
			if (held != null && held.activeInHierarchy)
				held.Send("OnMouseDrag", new object[0]);
			foreach (MonoBehaviour b in Running())
			{
				StartOnce(b);
				if (b.enabled && b.gameObject.activeInHierarchy && !b.destroyed)
					Call(b, "Update");
			}
			var due = timers.Where(t => t.due <= now + Epsilon).OrderBy(t => t.due).ToList();
			foreach (var t in due)
			{
				timers.Remove(t);
				if (!t.owner.destroyed && (!t.coroutine || t.owner.gameObject.activeInHierarchy))
					t.run();
			}
			keys = new HashSet<KeyCode>();
		}

		// Frames until that much game time has passed.
		public static void Run(float seconds)
		{
			double end = now + seconds;
			while (now + Epsilon < end)
				Frame();
		}

		// A touch at a screen point: the active object whose enabled box collider holds it (lowest z, then the
		// first made) gets OnMouseDown and is held.
		public static void Press(Vector3 screenPoint)
		{
			Input.mousePosition = screenPoint;
			Vector3 p = Camera.main.ScreenToWorldPoint(screenPoint);
			held = objects.Where(o => o.activeInHierarchy)
				.Select(o => (o, c: o.GetComponent<BoxCollider>()))
				.Where(h => h.c != null && h.c.enabled && h.c.bounds.min.x <= p.x && p.x <= h.c.bounds.max.x
					&& h.c.bounds.min.y <= p.y && p.y <= h.c.bounds.max.y)
				.OrderBy(h => h.c.bounds.center.z).Select(h => h.o).FirstOrDefault();
			held?.Send("OnMouseDown", new object[0]);
		}

		public static void Move(Vector3 screenPoint) => Input.mousePosition = screenPoint;

		public static void Release()
		{
			if (held != null && held.activeInHierarchy)
				held.Send("OnMouseUp", new object[0]);
			held = null;
		}

		// GetKeyDown(key) is true during the next frame.
		public static void PressKey(KeyCode key) => pressedKeys.Add(key);

		static List<MonoBehaviour> Running() => objects.Where(o => o.activeInHierarchy)
			.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		static void StartOnce(MonoBehaviour b)
		{
			if (!b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed)
			{
				b.started = true;
				Call(b, "Start");
			}
		}

		internal static object Call(MonoBehaviour target, string name, params object[] args)
		{
			var key = (target.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = target.GetType(); method == null && t != null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
				methods[key] = method;
			}
			try
			{
				return method?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		internal static void Schedule(MonoBehaviour owner, double delay, Action run, bool coroutine) =>
			timers.Add((owner, now + delay, run, coroutine));

		// Runs a coroutine to its next yield; WaitForSeconds resumes it that much later, anything else next frame.
		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				Schedule(owner, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => Step(owner, routine), true);
		}

		internal static List<string> Scenes => sceneList ??= File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "EditorBuildSettings.asset"))
			.Where(l => l.Trim().StartsWith("path:")).Select(l => Path.GetFileNameWithoutExtension(l.Trim().Substring(5).Trim())).ToList();

		internal static void Load(int index, string asked)
		{
			if (index < 0 || index >= Scenes.Count)
			{
				// This stub writes this as a plain log line, where Unity reports a scene missing
				// from the build settings as an error.
				Debug.Log($"Scene '{asked}' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
				o.Remove();
			level = index;
		}
	}

	/// <summary>
	/// Only Escape exists in this stub, unlike Unity's KeyCode, which lists every key.
	/// </summary>
	public enum KeyCode { Escape }

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode key) => Player.keys.Contains(key);
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/60 s in this stub, unlike Unity, where deltaTime is the measured length of
		/// the last frame.
		/// </summary>
		public static float deltaTime => 1f / 60;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static int loadedLevel => Player.level;

		public static string loadedLevelName => Player.Scenes[Player.level];

		public static void LoadLevel(int index) => Player.Load(index, index.ToString());

		public static void LoadLevel(string name) => Player.Load(Player.Scenes.IndexOf(name), name);

		/// <summary>
		/// This stub only prints the URL, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

		/// <summary>
		/// This stub only prints a line and keeps running, where Unity's Quit closes the player.
		/// </summary>
		public static void Quit() => Console.WriteLine("Application.Quit");
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => Application.LoadLevel(sceneBuildIndex);
	}
}

namespace UnityEngine.UI
{
}
