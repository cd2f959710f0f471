// Stand-in for the Unity engine: the player loop the host drives (scenes, frames, coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine {

	/// <summary>
	/// Imitates Unity's player loop. The host loads scenes by name and runs fixed frames of 1/30 s,
	/// paced by the wall clock. Each frame calls Start on behaviours not yet started, then Update,
	/// then due coroutines and Invoke calls, then advances animations, then performs any scene load
	/// that was asked for. Event methods and messages are found by name through reflection and
	/// cached per type.
	/// </summary>
	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal object wait;
		internal float resumeAt;
		internal int frame;
		internal bool done, failed;
	}

	/// <summary>What the host uses to drive the engine: scenes by name, frames at 30 a second.</summary>
	public static class Engine {
		public const float frameTime = 1f / 30f;
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Pending> invokes = new List<Pending>();
		static List<Component> toAwake;
		static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static string pendingScene;
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static double nextFrame;

		internal class Pending { public MonoBehaviour owner; public string method; public float at; }

		public static IEnumerable<GameObject> all { get { return objects.ToArray(); } }
		public static GameObject Find(string name) { return objects.FirstOrDefault(g => g.name == name); }
		internal static void LoadLater(string name) { pendingScene = name; }

		/// <summary>Destroys the current scene, builds the named one, then calls Awake on every component.</summary>
		public static void LoadScene(string name) {
			foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
			coroutines.Clear();
			invokes.Clear();
			toAwake = new List<Component>();
			scenes[name]();
			List<Component> built = toAwake;
			toAwake = null;
			foreach (Component c in built) Call(c, "Awake");
		}

		internal static void Created(Component c) {
			// Awake runs at once even when the object is inactive, unlike Unity, which waits until
			// the object becomes active.
			if (toAwake != null) toAwake.Add(c); else Call(c, "Awake");
		}

		/// <summary>Runs frames for this many seconds of game time, paced by the clock.</summary>
		public static void Run(float seconds) {
			for (int i = Mathf.RoundToInt(seconds / frameTime); i > 0; i--) Frame();
		}

		public static void Frame() {
			double wait = nextFrame - clock.Elapsed.TotalSeconds;
			if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
			nextFrame = Math.Max(nextFrame, clock.Elapsed.TotalSeconds - frameTime) + frameTime;
			Time.frameCount++;
			Time.time += frameTime;
			MonoBehaviour[] live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray();
			foreach (MonoBehaviour b in live.Where(b => !b.started)) {
				b.started = true;
				object r;
				if (Call(b, "Start", null, out r) && r is IEnumerator e) StartCoroutine(b, e, null);
			}
			foreach (MonoBehaviour b in live) if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Call(b, "Update");
			foreach (Coroutine co in coroutines.ToArray()) if (Ready(co)) Step(co);
			coroutines.RemoveAll(c => c.done);
			foreach (Pending p in invokes.ToArray()) {
				if (Time.time + 0.0001f < p.at || !invokes.Remove(p)) continue;
				if (p.owner != null) Call(p.owner, p.method);
			}
			foreach (Animation a in objects.SelectMany(g => g.components.OfType<Animation>()).ToArray()) a.Advance(frameTime);
			if (pendingScene != null) {
				string s = pendingScene;
				pendingScene = null;
				LoadScene(s);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name) {
			Coroutine co = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name) {
			foreach (Coroutine co in coroutines) if (co.owner == owner && (name == null || co.name == name)) co.done = co.failed = true;
		}

		static bool Ready(Coroutine co) {
			if (co.owner == null) co.done = co.failed = true;
			if (co.done || co.frame >= Time.frameCount) return false;
			if (co.wait is WaitForSeconds) return Time.time + 0.0001f >= co.resumeAt;
			if (co.wait is WWW w) return w.isDone;
			if (co.wait is Coroutine other) {
				if (other.failed) co.done = co.failed = true;
				return other.done && !co.done;
			}
			return true;
		}

		/// <summary>An exception ends the coroutine, and is logged.</summary>
		static void Step(Coroutine co) {
			try {
				if (!co.routine.MoveNext()) { co.done = true; return; }
				co.wait = co.routine.Current;
				co.frame = Time.frameCount;
				if (co.wait is WaitForSeconds ws) co.resumeAt = Time.time + ws.seconds;
			} catch (Exception e) {
				co.done = co.failed = true;
				Debug.LogException(e);
			}
		}

		internal static bool Call(Component c, string method) { object r; return Call(c, method, null, out r); }

		/// <summary>Calls a method by name (public or not) with the value when it takes one; exceptions are logged.</summary>
		internal static bool Call(Component c, string method, object value, out object result) {
			result = null;
			var key = (c.GetType(), method, value == null);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = c.GetType(); t != null && m == null; t = t.BaseType) {
					MethodInfo[] found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == method && x.GetParameters().Length < 2).ToArray();
					m = found.FirstOrDefault(x => x.GetParameters().Length == (value == null ? 0 : 1)) ?? found.FirstOrDefault();
				}
				methods[key] = m;
			}
			if (m == null) return false;
			try {
				result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		/// <summary>Sends a message to every behaviour of the object; says whether one had the method.</summary>
		public static bool Send(GameObject go, string method, object value) {
			bool any = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) {
				object r;
				any |= Call(b, method, value, out r);
			}
			return any;
		}

		internal static GameObject Clone(GameObject original, Transform parent) {
			GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag, active = original.active };
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where(c => !(c is Transform))) {
				// The copy is shallow: its fields still point to the original's objects and lists.
				// Unity's Instantiate copies serialized values and points references within the
				// cloned hierarchy at the clone.
				Component k = c.Copy();
				k.gameObject = copy;
				copy.components.Add(k);
				Created(k);
			}
			foreach (Transform t in original.transform.children) Clone(t.gameObject, copy.transform);
			return copy;
		}
	}
}
