// Stand-in for the Unity engine (not on these machines): its player loop, and the host side that
// example/ and the tests drive it through (not Unity's API). The host registers the build list, loads
// scenes, steps frames, holds input, sends trigger contacts, makes prefabs and resets every static
// state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class Host {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroys = new List<Object>();
		internal static readonly List<Action> scenes = new List<Action>();
		internal static readonly HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int pendingLoad = -1;
		static int frame;
		static bool building;

		public static bool pointerOverUI, quit;
		// GL's culling state while the main camera rendered in the last frame.
		public static bool cullingInvertedWhileRendering;
		public static IReadOnlyList<(Rect position, Texture image, Color color)> drawn => GUI.drawn;

		public static void Reset() {
			foreach (var g in objects.ToArray()) Kill(g);
			foreach (var list in new IList[] { destroys, scenes, routines, GUI.drawn }) list.Clear();
			held.Clear();
			before.Clear();
			axes.Clear();
			pendingLoad = -1;
			frame = SceneManager.loaded = 0;
			building = pointerOverUI = quit = cullingInvertedWhileRendering = GL.invertCulling = false;
			PlayerPrefs.DeleteAll();
			Random.InitState(0);
			Time.timeScale = 1;
			Time.deltaTime = Time.time = Time.realtimeSinceStartup = 0;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Input.mousePosition = default;
			ScreenSize(1920, 1080);
			Cursor.visible = true;
			QualitySettings.SetQualityLevel(0, true);
			GUI.color = Color.white;
			EventSystem.current = null;
		}

		public static void Scenes(params Action[] builders) {
			scenes.Clear();
			scenes.AddRange(builders);
		}

		// An object outside every scene: it gets no messages and no Find returns it; its copies join the scene.
		public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

		// Destroys the scene but what DontDestroyOnLoad keeps, builds the new one, wakes it, then
		// tells every live behaviour which level was loaded.
		public static void Load(int index) {
			foreach (var g in objects.Where(g => g.inScene && !g.transform.root.gameObject.kept).ToArray()) Kill(g);
			SceneManager.loaded = index;
			building = true;
			scenes[index]();
			building = false;
			foreach (var g in objects.ToArray()) Wake(g);
			foreach (var m in Behaviours()) Send(m, "OnLevelWasLoaded", index);
		}

		public static void Step(float seconds = 0.02f, int frames = 1) {
			for (int f = 0; f < frames; f++) {
				frame++;
				Time.realtimeSinceStartup += seconds;
				Time.deltaTime = seconds * Time.timeScale;
				Time.time += Time.deltaTime;
				foreach (var m in Behaviours()) {
					Wake(m.gameObject);
					if (m.enabled && !m.started) {
						m.started = true;
						Send(m, "Start");
					}
				}
				foreach (var m in Behaviours()) if (m.enabled && m.started) Send(m, "Update");
				routines.RemoveAll(r => !r.owner || !r.owner.gameObject.activeInHierarchy);
				foreach (var r in routines.ToArray()) if (r.frame < frame && Time.time >= r.wakeAt) Advance(r);
				var camera = Camera.main;
				if (camera != null) {
					Broadcast(camera.gameObject, "OnPreCull");
					Broadcast(camera.gameObject, "OnPreRender");
					cullingInvertedWhileRendering = GL.invertCulling;
					Broadcast(camera.gameObject, "OnPostRender");
				}
				GUI.drawn.Clear();
				// OnGUI runs once per frame here, unlike Unity, which calls it once per GUI event
				// and so at least twice a frame; code that moves a value inside OnGUI, as
				// SceneFader does, advances more slowly here than in Unity.
				foreach (var m in Behaviours()) if (m.enabled) Send(m, "OnGUI");
				// Destroyed objects go only after OnGUI here, while Unity removes them after the
				// Update loop but before rendering, so camera callbacks and OnGUI here still reach
				// objects Unity would already have removed.
				foreach (var o in destroys.ToArray()) {
					if (o is GameObject g) Kill(g);
					else if (o is Component c && !(c is Transform)) {
						c.destroyed = true;
						c.gameObject.components.Remove(c);
					}
				}
				destroys.Clear();
				before.Clear();
				before.UnionWith(held);
				if (pendingLoad >= 0) {
					int index = pendingLoad;
					pendingLoad = -1;
					Load(index);
				}
			}
		}

		public static void Hold(string key) => held.Add(key.ToLowerInvariant());
		public static void Hold(KeyCode key) => Hold(key.ToString());
		public static void Release(string key) => held.Remove(key.ToLowerInvariant());
		public static void Release(KeyCode key) => Release(key.ToString());
		public static void Axis(string name, float value) => axes[name] = value;
		public static void Mouse(Vector3 position) => Input.mousePosition = position;

		public static void ScreenSize(int width, int height) {
			Screen.width = width;
			Screen.height = height;
		}

		public static void Enter(GameObject a, GameObject b) => Contact("OnTriggerEnter", a, b);
		public static void Stay(GameObject a, GameObject b) => Contact("OnTriggerStay", a, b);
		public static void Exit(GameObject a, GameObject b) => Contact("OnTriggerExit", a, b);

		static void Contact(string message, GameObject a, GameObject b) {
			Broadcast(a, message, b.GetComponent<Collider>());
			Broadcast(b, message, a.GetComponent<Collider>());
		}

		static void Broadcast(GameObject g, string message, object arg = null) {
			foreach (var m in g.components.OfType<MonoBehaviour>().ToArray()) Send(m, message, arg);
		}

		static IEnumerable<MonoBehaviour> Behaviours() => objects.ToArray()
			.SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray())
			.Where(m => m && m.gameObject.inScene && m.gameObject.activeInHierarchy);

		internal static void Wake(GameObject g) {
			if (building || !g.inScene || !g.activeInHierarchy) return;
			foreach (var m in g.components.OfType<MonoBehaviour>().ToArray()) {
				if (m.awoken) continue;
				m.awoken = true;
				Send(m, "Awake");
			}
		}

		static void Kill(GameObject g) {
			foreach (var child in g.transform.children.ToArray()) Kill(child.gameObject);
			g.transform.parent?.children.Remove(g.transform);
			g.destroyed = true;
			foreach (var c in g.components) c.destroyed = true;
			objects.Remove(g);
		}

		// Messages reach private methods too, as in Unity; a script's exception is thrown to the host.
		internal static bool Send(MonoBehaviour m, string name, object arg = null) {
			var key = (m.GetType(), name);
			if (!methods.TryGetValue(key, out var method))
				methods[key] = method = m.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return false;
			// Unity instead logs a script's exception and goes on with the other scripts and the
			// frame; here the exception ends Step at once.
			try {
				method.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		// Runs the routine to its first yield at once; WaitForSeconds waits scaled time, anything
		// else a frame, and a yielded IEnumerator runs nested.
		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine) {
			var r = new Coroutine { owner = owner };
			r.stack.Push(routine);
			routines.Add(r);
			Advance(r);
			return r;
		}

		static void Advance(Coroutine r) {
			r.frame = frame;
			while (r.stack.Count > 0) {
				var top = r.stack.Peek();
				if (!top.MoveNext()) r.stack.Pop();
				else if (top.Current is IEnumerator inner) r.stack.Push(inner);
				else {
					r.wakeAt = Time.time + (top.Current is WaitForSeconds w ? w.seconds : 0);
					return;
				}
			}
			routines.Remove(r);
		}
	}
}
