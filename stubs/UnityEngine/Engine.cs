// Stand-in for the Unity engine's player loop, with the calls a host uses to register scenes, set keys and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The host's side of the engine. One runFrame is 1/30 s times Time.timeScale: fixed steps with
	/// the trigger check, Start and Update, due Invokes and coroutines, the Animators, LateUpdate,
	/// then deferred Destroys and a requested scene load.
	/// </summary>
	public static class Engine {
		internal class Routine {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public float resumeAt;
			public int resumeFrame;
			public bool stopped;
		}

		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static bool building;
		internal static string sceneToLoad;
		private static readonly List<GameObject> doomed = new List<GameObject>();
		private static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		private static int frame;
		private static float fixedDue;

		/// <summary>Registers a scene of the build; its index is the order of registration.</summary>
		public static void addScene(string name, Action build) {
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static void setKey(KeyCode key, bool held) {
			Input.set(key, held);
		}

		/// <summary>Empties the world, the scenes, time, keys and PlayerPrefs, and seeds Random with 0.</summary>
		public static void reset() {
			foreach (GameObject go in all.ToArray()) {
				wipe(go);
			}
			routines.Clear();
			doomed.Clear();
			scenes.Clear();
			touching.Clear();
			sceneToLoad = null;
			Application.loadedLevelName = null;
			frame = 0;
			fixedDue = 0f;
			Time.time = 0f;
			Time.realtimeSinceStartup = 0f;
			Time.timeScale = 1f;
			Input.clear();
			PlayerPrefs.clear();
			Random.InitState(0);
		}

		public static void runFrame() {
			frame++;
			Input.nextFrame();
			Time.deltaTime = Time.timeScale / 30f;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += 1f / 30f;
			startAll();
			fixedDue += Time.deltaTime;
			while (fixedDue >= Time.fixedDeltaTime - 1E-05f) {
				fixedDue -= Time.fixedDeltaTime;
				each("FixedUpdate", null, true);
				checkTriggers();
			}
			startAll();
			each("Update", null, true);
			foreach (Routine r in routines.ToArray()) {
				if (r.stopped || frame < r.resumeFrame || Time.time < r.resumeAt) {
					continue;
				}
				if (r.owner.destroyed) {
					end(r);
				} else if (r.body == null) {
					end(r);
					call(r.owner, r.name, null);
				} else {
					step(r);
				}
			}
			foreach (GameObject go in all.ToArray()) {
				Animator anim = go.activeInHierarchy ? go.GetComponent<Animator>() : null;
				if (anim != null) {
					anim.advance(Time.deltaTime);
				}
			}
			each("LateUpdate", null, true);
			flushDestroys();
			if (sceneToLoad != null) {
				load();
			}
		}

		/// <summary>Calls a method by name along the class and its base classes, private ones too.</summary>
		internal static object call(object target, string methodName, object arg) {
			MethodInfo m = method(target.GetType(), methodName);
			if (m == null) {
				return null;
			}
			try {
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				// As in Unity, a script's exception is printed and the frame goes on.
				Console.WriteLine(e.InnerException);
				return null;
			}
		}

		private static MethodInfo method(Type type, string methodName) {
			MethodInfo found;
			if (!methods.TryGetValue((type, methodName), out found)) {
				for (Type t = type; t != null && found == null; t = t.BaseType) {
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length < 2);
				}
				methods[(type, methodName)] = found;
			}
			return found;
		}

		/// <summary>Enabled scripts on active objects, checked as each is reached.</summary>
		private static IEnumerable<MonoBehaviour> scripts() {
			foreach (GameObject go in all.ToArray()) {
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.enabled && go.activeInHierarchy) {
						yield return mb;
					}
				}
			}
		}

		private static void each(string message, object arg, bool startedOnly) {
			foreach (MonoBehaviour mb in scripts()) {
				if (mb.started || !startedOnly) {
					call(mb, message, arg);
				}
			}
		}

		private static void startAll() {
			foreach (MonoBehaviour mb in scripts()) {
				if (!mb.started && mb.awoken) {
					mb.started = true;
					call(mb, "Start", null);
				}
			}
		}

		internal static void enable(MonoBehaviour mb) {
			if (!mb.awoken) {
				mb.awoken = true;
				call(mb, "Awake", null);
			}
			if (mb.enabled && mb.gameObject.activeInHierarchy) {
				call(mb, "OnEnable", null);
			}
		}

		/// <summary>Awake and OnEnable on becoming active; deactivation stops the coroutines.</summary>
		internal static void activeChanged(GameObject go, bool on) {
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && on && !building) {
					enable(mb);
				} else if (mb != null && !on) {
					routines.FindAll(r => r.owner == mb && r.body != null).ForEach(end);
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.gameObject.activeSelf) {
					activeChanged(child.gameObject, on);
				}
			}
		}

		internal static void step(Routine r) {
			if (r.body == null) {
				return;
			}
			bool more;
			try {
				more = r.body.MoveNext();
			} catch (Exception e) {
				Console.WriteLine(e);
				more = false;
			}
			if (!more || r.stopped) {
				end(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resumeFrame = frame + 1;
			r.resumeAt = wait == null ? 0f : Time.time + wait.seconds;
			if (!routines.Contains(r)) {
				routines.Add(r);
			}
		}

		internal static void stop(MonoBehaviour owner, string name, bool coroutines) {
			routines.FindAll(r => r.owner == owner && r.name == name && (r.body != null) == coroutines).ForEach(end);
		}

		private static void end(Routine r) {
			r.stopped = true;
			routines.Remove(r);
		}

		internal static void destroyLater(GameObject go) {
			doomed.Add(go);
		}

		private static void flushDestroys() {
			foreach (GameObject go in doomed.ToArray()) {
				if (!go.destroyed) {
					go.transform.parent = null;
					wipe(go);
				}
			}
			doomed.Clear();
		}

		private static void wipe(GameObject go) {
			foreach (Transform child in go.transform.children) {
				wipe(child.gameObject);
			}
			go.destroyed = true;
			all.Remove(go);
			foreach (Component c in go.components) {
				c.destroyed = true;
			}
		}

		/// <summary>
		/// Destroys the roots not kept, builds the scene, then wakes its objects and sends
		/// OnLevelWasLoaded(index) to every active script.
		/// </summary>
		private static void load() {
			int index = scenes.FindIndex(s => s.Key == sceneToLoad);
			sceneToLoad = null;
			foreach (GameObject go in all.ToArray()) {
				if (!go.destroyed && go.transform.parent == null && !go.kept) {
					wipe(go);
				}
			}
			touching.Clear();
			int first = all.Count;
			building = true;
			scenes[index].Value();
			building = false;
			Application.loadedLevelName = scenes[index].Key;
			foreach (GameObject go in all.GetRange(first, all.Count - first)) {
				if (go.activeInHierarchy) {
					foreach (Component c in go.components.ToArray()) {
						if (c is MonoBehaviour) {
							enable((MonoBehaviour)c);
						}
					}
				}
			}
			// Duplicates that destroyed themselves while waking are gone before the message.
			flushDestroys();
			each("OnLevelWasLoaded", index, false);
		}

		/// <summary>Copies an object with its children and its components' fields, pointing references inside the copy at the copy.</summary>
		internal static GameObject copy(GameObject original, Transform parent) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = clone(original, parent, map);
			foreach (Object made in map.Values) {
				for (Type t = made.GetType(); made is MonoBehaviour && t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = f.GetValue(made) as Object;
						if ((object)value != null && map.ContainsKey(value)) {
							f.SetValue(made, map[value]);
						}
					}
				}
			}
			if (root.activeInHierarchy) {
				activeChanged(root, true);
			}
			return root;
		}

		private static GameObject clone(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(original.name) { tag = original.tag };
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			go.transform.localScale = original.transform.localScale;
			go.SetActive(original.activeSelf);
			map[original] = go;
			map[original.transform] = go.transform;
			foreach (Component c in original.components) {
				if (!(c is Transform)) {
					Component made = c.copyFor(go);
					if (made is MonoBehaviour) {
						((MonoBehaviour)made).awoken = false;
						((MonoBehaviour)made).started = false;
					}
					go.components.Add(made);
					map[c] = made;
				}
			}
			foreach (Transform child in original.transform.children) {
				clone(child.gameObject, go.transform, map);
			}
			return go;
		}

		/// <summary>Sends OnTriggerEnter2D to both objects of each pair of boxes that overlap now and did not at the last check.</summary>
		private static void checkTriggers() {
			List<BoxCollider2D> boxes = new List<BoxCollider2D>();
			foreach (GameObject go in all) {
				BoxCollider2D box = go.activeInHierarchy ? go.GetComponent<BoxCollider2D>() : null;
				if (box != null && box.enabled) {
					boxes.Add(box);
				}
			}
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			List<(BoxCollider2D, BoxCollider2D)> entered = new List<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Count; i++) {
				Bounds a = boxes[i].box;
				for (int j = i + 1; j < boxes.Count; j++) {
					if (a.overlaps(boxes[j].box)) {
						now.Add((boxes[i], boxes[j]));
						if (!touching.Contains((boxes[i], boxes[j]))) {
							entered.Add((boxes[i], boxes[j]));
						}
					}
				}
			}
			touching = now;
			foreach ((BoxCollider2D a, BoxCollider2D b) in entered) {
				a.gameObject.SendMessage("OnTriggerEnter2D", b);
				b.gameObject.SendMessage("OnTriggerEnter2D", a);
			}
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		public static int targetFrameRate { get; set; }

		/// <summary>The load happens at the end of the frame.</summary>
		public static void LoadLevel(string name) {
			Engine.sceneToLoad = name;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Input {
		private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		private static HashSet<KeyCode> before = new HashSet<KeyCode>();
		private static HashSet<KeyCode> down = new HashSet<KeyCode>();
		private static HashSet<KeyCode> up = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		internal static void set(KeyCode key, bool isHeld) {
			if (isHeld) {
				held.Add(key);
			} else {
				held.Remove(key);
			}
		}

		internal static void nextFrame() {
			down = new HashSet<KeyCode>(held.Except(before));
			up = new HashSet<KeyCode>(before.Except(held));
			before = new HashSet<KeyCode>(held);
		}

		internal static void clear() {
			held.Clear();
			nextFrame();
			nextFrame();
		}
	}

	public enum KeyCode {
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, RightShift, LeftShift, RightControl, LeftControl,
	}

	/// <summary>Kept in memory; Save writes them to PlayerPrefs.txt in the working folder, read back at the first use.</summary>
	public static class PlayerPrefs {
		private const string file = "PlayerPrefs.txt";
		private static readonly Dictionary<string, string> values = File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { values[key] = value.ToString("R", CultureInfo.InvariantCulture); }

		public static float GetFloat(string key, float defaultValue = 0f) {
			string value;
			return values.TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void Save() {
			File.WriteAllLines(file, values.Select(kv => kv.Key + "\t" + kv.Value));
		}

		internal static void clear() {
			values.Clear();
		}
	}

	public static class Random {
		private static System.Random generator = new System.Random();

		public static void InitState(int seed) {
			generator = new System.Random(seed);
		}

		/// <summary>max excluded.</summary>
		public static int Range(int min, int max) {
			return max <= min ? min : generator.Next(min, max);
		}

		/// <summary>max included.</summary>
		public static float Range(float min, float max) {
			return min + (max - min) * (generator.Next(0, 16777217) / 16777216f);
		}
	}
}
