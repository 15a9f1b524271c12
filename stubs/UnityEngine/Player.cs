// Stand-in for the Unity engine's player loop (UnityEngine), not the real engine: frames, Awake and Start, invokes, coroutines, triggers, time, input and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	/// <summary>
	/// Host-only: runs the frames that the engine would run, in Unity's order. One frame is 1/50 s
	/// of unscaled time.
	/// </summary>
	public static class Player {
		public const float Step = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		private static readonly List<Scheduled> invokes = new List<Scheduled>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		private static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		private static bool loading;
		internal static string pending;
		internal static float time, unscaledTime;

		public static string scene { get; private set; }

		public static IEnumerable<GameObject> Objects {
			get { return objects.Where(o => o.activeInHierarchy); }
		}

		private class Scheduled {
			public MonoBehaviour owner;
			public Action action;
			public float due, rate;
		}

		internal static void Schedule(MonoBehaviour owner, Action action, float time, float rate) {
			invokes.Add(new Scheduled { owner = owner, action = action, due = Player.time + time, rate = rate });
		}

		internal static MethodInfo Method(Type type, string name, int parameters) {
			if (!methods.TryGetValue((type, name, parameters), out MethodInfo method)) {
				for (Type t = type; method == null && t != null; t = t.BaseType) {
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
				}
				methods[(type, name, parameters)] = method;
			}
			return method;
		}

		/// <summary>
		/// As in the engine, an exception in a script is printed and the frame goes on.
		/// </summary>
		internal static void Call(MonoBehaviour script, string name, params object[] args) {
			try {
				Method(script.GetType(), name, args.Length)?.Invoke(script, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine("Exception: " + e.InnerException);
			}
		}

		/// <summary>
		/// Awake for the scripts of an active hierarchy that have not had it; none while a scene is
		/// being built, which gets Awake as a whole afterwards.
		/// </summary>
		internal static void Awaken(GameObject root) {
			if (loading || !root.activeInHierarchy) return;
			foreach (GameObject o in root.Hierarchy().ToList()) {
				foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList()) {
					if (!script.awoken && o.activeInHierarchy) {
						script.awoken = true;
						Call(script, "Awake");
					}
				}
			}
		}

		/// <summary>
		/// Destroys every object not kept by DontDestroyOnLoad and builds the scene with the builder
		/// registered for it.
		/// </summary>
		public static void Load(string name) {
			foreach (GameObject o in objects.Where(o => !o.kept && o.transform.parent == null).ToList()) Object.Destroy(o);
			Sweep();
			scene = name;
			loading = true;
			SceneManager.builders[name]();
			loading = false;
			foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList()) Awaken(o);
		}

		/// <summary>
		/// A cleared world: no objects, invokes or coroutines, time at 0.
		/// </summary>
		public static void Reset() {
			foreach (GameObject o in objects.ToList()) Object.Destroy(o);
			Sweep();
			invokes.Clear();
			coroutines.Clear();
			touching.Clear();
			pending = null;
			time = unscaledTime = 0;
			Time.timeScale = 1;
			Application.hasQuit = false;
			Input.Clear();
		}

		public static void Run(float seconds) {
			for (int i = (int) Math.Round(seconds / Step); i > 0 && !Application.hasQuit; i--) Frame();
		}

		private static IEnumerable<MonoBehaviour> Scripts() {
			return Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.awoken).ToList();
		}

		private static bool Live(MonoBehaviour script) {
			return script.enabled && !script.destroyed && script.gameObject.activeInHierarchy;
		}

		private static void Send(string message) {
			foreach (MonoBehaviour script in Scripts()) {
				if (script.started && Live(script)) Call(script, message);
			}
		}

		private static void Frame() {
			unscaledTime += Step;
			Time.deltaTime = Step * Time.timeScale;
			time += Time.deltaTime;
			List<MonoBehaviour> starting;
			while ((starting = Scripts().Where(s => !s.started && s.enabled).ToList()).Count > 0) {
				foreach (MonoBehaviour script in starting) {
					script.started = true;
					if (Live(script)) Call(script, "Start");
				}
			}
			if (Time.timeScale > 0) {
				Send("FixedUpdate");
				foreach (Rigidbody2D body in Objects.SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList()) {
					if (!body.isKinematic) body.transform.position = body.transform.position + (Vector3) body.velocity * Time.deltaTime;
				}
				Triggers();
			}
			Send("Update");
			foreach (Scheduled entry in invokes.Where(e => e.due <= time).ToList()) {
				if (entry.rate > 0) entry.due += entry.rate;
				else invokes.Remove(entry);
				if (entry.owner?.destroyed != true) entry.action();
			}
			foreach (var coroutine in coroutines.ToList()) {
				object wait = coroutine.routine.Current;
				bool ready = wait is WaitForSeconds w ? time >= w.due
					: wait is WaitForSecondsRealtime r ? unscaledTime >= r.due
					: !(wait is WWW www) || www.isDone;
				if (ready && !coroutine.owner.destroyed && !Next(coroutine.routine)) coroutines.Remove(coroutine);
			}
			Input.Clear();
			Sweep();
			if (pending != null) {
				string name = pending;
				pending = null;
				Load(name);
			}
		}

		/// <summary>
		/// Steps a coroutine; one that throws is printed and ended, as in the engine.
		/// </summary>
		internal static bool Next(IEnumerator routine) {
			try {
				return routine.MoveNext();
			} catch (Exception e) {
				Console.WriteLine("Exception: " + e);
				return false;
			}
		}

		/// <summary>
		/// Enter on the first frame two boxes overlap, Stay after, Exit when they part; one of the
		/// pair needs a Rigidbody2D.
		/// </summary>
		private static void Triggers() {
			var boxes = Objects.SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					if ((boxes[i].GetComponent<Rigidbody2D>() != null || boxes[j].GetComponent<Rigidbody2D>() != null) && boxes[i].Overlaps(boxes[j])) {
						now.Add((boxes[i], boxes[j]));
					}
				}
			}
			foreach (var pair in now) Touch(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Touch(pair, "OnTriggerExit2D");
			touching = now;
		}

		private static void Touch((BoxCollider2D a, BoxCollider2D b) pair, string message) {
			foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) }) {
				foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList()) {
					if (Live(script)) Call(script, message, other);
				}
			}
		}

		private static void Sweep() {
			foreach (GameObject o in objects.Where(o => o.destroyed).ToList()) {
				o.transform.SetParent(null);
				objects.Remove(o);
			}
			invokes.RemoveAll(e => e.owner?.destroyed == true);
			coroutines.RemoveAll(c => c.owner.destroyed);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public class WaitForSeconds {
		internal readonly float due;

		public WaitForSeconds(float seconds) {
			due = Player.time + seconds;
		}
	}

	public class WaitForSecondsRealtime {
		internal readonly float due;

		public WaitForSecondsRealtime(float seconds) {
			due = Player.unscaledTime + seconds;
		}
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Ended }

	public struct Touch {
		public TouchPhase phase;
	}

	/// <summary>
	/// The host's Tap and Press hold for the next frame only.
	/// </summary>
	public static class Input {
		private static bool tapped;
		private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static int touchCount {
			get { return 0; }
		}

		public static Touch GetTouch(int index) {
			return new Touch();
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && tapped;
		}

		public static bool GetKeyDown(KeyCode key) {
			return keys.Contains(key);
		}

		public static void Tap() {
			tapped = true;
		}

		public static void Press(KeyCode key) {
			keys.Add(key);
		}

		internal static void Clear() {
			tapped = false;
			keys.Clear();
		}
	}
}
