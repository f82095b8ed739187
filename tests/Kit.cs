/*
 * Shared base for the test classes. Its constructor wipes the Host engine state and every Steam
 * stat and achievement. Its static helpers build tagged bodies with box colliders, tagged prefabs,
 * one-second clips, and fully wired Alpha, camera and PlayerMove objects, which the tests then
 * drive through Host. Parallel runs are switched off because every test resets and reads the same
 * static state.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.ImageEffects;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine: no objects, scenes, prefs, input or achievements.
public abstract class Kit {
	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test; passing
	/// true clears achievements too, so Achieved starts false.
	/// </summary>
	protected Kit() {
		Host.Reset();
		SteamUserStats.ResetAllStats(true);
	}

	protected static GameObject Body(string tag = "Untagged", float x = 0, float y = 0) {
		var g = new GameObject(tag) { tag = tag };
		g.transform.position = new Vector3(x, y, 0);
		g.AddComponent<BoxCollider>();
		return g;
	}

	protected static T Make<T>(string tag = "Untagged") where T : Component, new() => Body(tag).AddComponent<T>();

	protected static GameObject Prefab(string tag) {
		var p = Host.Prefab(tag);
		p.tag = tag;
		return p;
	}

	/// <summary>
	/// 100 samples at 100 Hz on one channel make a one-second clip.
	/// </summary>
	protected static AudioClip Clip() => AudioClip.Create("clip", 100, 1, 100, false);

	protected static bool Achieved(string name) => SteamUserStats.GetAchievement(name, out bool on) && on;

	protected static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

	/// <summary>
	/// Every index from 0 to count-1 gets the same builder, so builders branch on
	/// Application.loadedLevel.
	/// </summary>
	protected static void Scenes(int count, System.Action build) => Host.Scenes(Enumerable.Repeat(build, count).ToArray());

	/// <summary>
	/// The key is down for one step and up for the next. A KeyCode is passed by its name, so
	/// KeyCode.Space becomes "Space".
	/// </summary>
	protected static void Press(object key) {
		Host.Hold(key.ToString());
		Host.Step();
		Host.Release(key.ToString());
		Host.Step();
	}

	/// <summary>
	/// GetComponent returns the first AudioSource added, so that one serves as the music source
	/// while the second holds the level-loaded sound.
	/// </summary>
	protected static Alpha AlphaObject() {
		var g = new GameObject("Alpha") { tag = "Alpha" };
		g.AddComponent<AudioSource>();
		var alpha = g.AddComponent<Alpha>();
		alpha.levelLoadedaudio = g.AddComponent<AudioSource>();
		alpha.levelLoadedaudio.clip = Clip();
		alpha.clips = new[] { Clip() };
		g.AddComponent<SceneFader>();
		return alpha;
	}

	protected static GameObject MainCamera() {
		var c = new GameObject("Main Camera") { tag = "MainCamera" };
		c.transform.position = new Vector3(0, 0, -10);
		c.AddComponent<Camera>();
		c.AddComponent<Animator>();
		c.AddComponent<Fisheye>();
		c.AddComponent<EdgeDetection>();
		c.AddComponent<ScreenSpaceAmbientOcclusion>();
		c.AddComponent<BleedBehavior>();
		new GameObject("EventSystem").AddComponent<EventSystem>();
		return c;
	}

	protected static PlayerMove PlayerOn(GameObject p) {
		p.AddComponent<Rigidbody>();
		var m = p.AddComponent<PlayerMove>();
		m.MoveSpeed = 4;
		m.animator = p.AddComponent<Animator>();
		m.audioRun = m.audioJump = m.audioFeder = p.AddComponent<AudioSource>();
		m.runningClipsNormal = new[] { Clip() };
		m.sleeping = new GameObject("sleeping");
		m.sleeping.SetActive(false);
		m.deadPlayer = Prefab("PlayerDead");
		return m;
	}

	protected static PlayerMove Player(string tag = "Player", float x = 0) => PlayerOn(Body(tag, x));
}
