// Stand-in for the Unity engine (not on these machines): scene loading, time, prefs, input, random,
// screen and the little physics the scripts in src/ call. The host sets what a player or a device
// would, through Host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		internal static int loaded;
		public static int sceneCountInBuildSettings => Host.scenes.Count;

		// Loads at the end of the frame; an index outside the build list loads nothing.
		public static void LoadScene(int sceneBuildIndex) {
			if (sceneBuildIndex >= 0 && sceneBuildIndex < sceneCountInBuildSettings) Host.pendingLoad = sceneBuildIndex;
			else Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded: it is not in the build settings.");
		}
	}
}

namespace UnityEngine {
	using UnityEngine.SceneManagement;

	public static class Application {
		public static int loadedLevel => SceneManager.loaded;
		public static int levelCount => SceneManager.sceneCountInBuildSettings;
		public static void LoadLevel(int index) => SceneManager.LoadScene(index);
		public static void Quit() => Host.quit = true;
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) => values.GetValueOrDefault(key) is int i ? i : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => values.GetValueOrDefault(key) as string ?? "";
		public static void SetString(string key, string value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public static class Random {
		static System.Random random = new System.Random(0);
		public static void InitState(int seed) => random = new System.Random(seed);
		public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	public static class Cursor {
		public static bool visible = true;
	}

	public static class Screen {
		public static int width { get; internal set; } = 1920;
		public static int height { get; internal set; } = 1080;
	}

	public static class QualitySettings {
		static int level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
		public static int GetQualityLevel() => level;
	}

	public enum KeyCode { H, Space, UpArrow, LeftArrow, RightArrow, KeypadPlus, KeypadMinus, F1, F2, F5, F7, F8, F10 }

	// Keys, virtual buttons and mouse buttons ("mouse0") are one set of held names, lower case; a
	// Down or Up holds only in the frame after the change.
	public static class Input {
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKey(string name) => Host.held.Contains(name.ToLowerInvariant());
		public static bool GetKey(KeyCode key) => GetKey(key.ToString());
		public static bool GetKeyDown(string name) => GetKey(name) && !Host.before.Contains(name.ToLowerInvariant());
		public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString());
		public static bool GetButton(string buttonName) => GetKey(buttonName);
		public static bool GetButtonDown(string buttonName) => GetKeyDown(buttonName);
		public static float GetAxis(string axisName) => Host.axes.GetValueOrDefault(axisName);
		public static bool GetMouseButton(int button) => GetKey("mouse" + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown("mouse" + button);
		public static bool GetMouseButtonUp(int button) => !GetKey("mouse" + button) && Host.before.Contains("mouse" + button);
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		// The nearest active BoxCollider on a layer of the mask along the ray, as an axis-aligned box.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = -5) {
			hitInfo = default;
			foreach (var box in Host.objects.Where(g => g.inScene && g.activeInHierarchy && (layerMask & 1 << g.layer) != 0).SelectMany(g => g.components.OfType<BoxCollider>())) {
				var t = box.transform;
				var centre = t.position + Vector3.Scale(box.center, t.localScale);
				var half = Vector3.Scale(box.size, t.localScale) / 2;
				float near = 0, far = maxDistance;
				for (int i = 0; i < 3 && near <= far; i++) {
					float o = ray.origin[i], d = ray.direction[i], lo = centre[i] - Math.Abs(half[i]), hi = centre[i] + Math.Abs(half[i]);
					if (Math.Abs(d) < 1e-7f) {
						if (o < lo || o > hi) near = float.MaxValue;
						continue;
					}
					float a = (lo - o) / d, b = (hi - o) / d;
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (near <= far && (hitInfo.collider == null || near < hitInfo.distance))
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, distance = near, collider = box };
			}
			return hitInfo.collider != null;
		}
	}

	// Keeps what was drawn in the last frame's OnGUI for the host to read.
	public static class GUI {
		public static Color color = Color.white;
		internal static readonly List<(Rect position, Texture image, Color color)> drawn = new List<(Rect, Texture, Color)>();
		public static void DrawTexture(Rect position, Texture image) => drawn.Add((position, image, color));
	}

	public static class GL {
		public static bool invertCulling;
		public static void SetRevertBackfacing(bool revertBackFaces) => invertCulling = revertBackFaces;
	}
}
