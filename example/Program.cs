// The start: does the engine's part with the stand-in in stubs/. It registers the build list as
// scene builders made of the project's classes, plays from the menu through level 5 to level 6 by
// stepping frames, holding keys and sending trigger contacts, and prints what the objects show.
using System;
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

static class Program {
	/// <summary>
	/// Each CameraAndCanvas call makes a new Text and stores it here, so Say reads the text of the
	/// latest scene built; scene 0 builds none, so it prints empty there.
	/// </summary>
	static Text shownText;

	// Art is a blank placeholder: silent clips of one second.
	static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

	static GameObject Body(string name, string tag, float x, float y) {
		var g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, 0);
		g.AddComponent<BoxCollider>();
		return g;
	}

	static void Persistent() {
		var g = new GameObject("Alpha") { tag = "Alpha" };
		var alpha = g.AddComponent<Alpha>();
		g.AddComponent<AudioSource>();
		// GetComponent<AudioSource>() returns the first source added above; this second one is
		// kept apart for levelLoadedaudio.
		alpha.levelLoadedaudio = g.AddComponent<AudioSource>();
		alpha.levelLoadedaudio.clip = Clip("level loaded");
		alpha.clips = new[] { Clip("music 1"), Clip("music 2") };
		g.AddComponent<SceneFader>();
	}

	/// <summary>
	/// Builds the camera with its effect components, an event system and a fresh level text, and
	/// returns the canvas script so each scene can wire that text into the field it uses.
	/// </summary>
	static CanvasScriptMine CameraAndCanvas() {
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(0, 4, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<Animator>();
		camera.AddComponent<Fisheye>();
		camera.AddComponent<EdgeDetection>();
		camera.AddComponent<ScreenSpaceAmbientOcclusion>();
		camera.AddComponent<BleedBehavior>();
		camera.AddComponent<CamScript>();
		camera.AddComponent<AspectRatio>();
		new GameObject("EventSystem").AddComponent<EventSystem>();
		shownText = new GameObject("Level text").AddComponent<Text>();
		return new GameObject("Canvas") { tag = "Canvas" }.AddComponent<CanvasScriptMine>();
	}

	static void Menu() => CameraAndCanvas().mainMenuLevelIndicator = shownText;

	static void Level() {
		CameraAndCanvas().levelTxt = shownText;
		var dead = Host.Prefab("Dead player");
		dead.tag = "PlayerDead";
		dead.AddComponent<NextLevel>();
		var player = Body("Player", "Player", 0, 1);
		player.AddComponent<Rigidbody>();
		var move = player.AddComponent<PlayerMove>();
		move.MoveSpeed = 4;
		move.animator = player.AddComponent<Animator>();
		move.audioRun = player.AddComponent<AudioSource>();
		move.audioJump = player.AddComponent<AudioSource>();
		move.audioFeder = player.AddComponent<AudioSource>();
		move.runningClipsNormal = new[] { Clip("step") };
		move.deadPlayer = dead;
		move.sleeping = new GameObject("Sleeping");
		move.sleeping.transform.parent = player.transform;
		move.sleeping.SetActive(false);
		// The door starts hidden; the button at x 2 holds it as otherObject, and Main reads
		// activeSelf before and after stepping off the button.
		var door = Body("Door", "Untagged", 5, 1);
		door.SetActive(false);
		var button = Body("Button", "Button", 2, 0);
		var floorSwitch = button.AddComponent<Button>();
		floorSwitch.anim = button.AddComponent<Animator>();
		floorSwitch.otherObject = door;
		button.AddComponent<AudioSource>().clip = Clip("click");
		Body("Spikes", "Spikes", -4, 0);
	}

	/// <summary>
	/// Only active objects in the scene are searched, so a destroyed or hidden player gives null,
	/// which Say prints as gone; the null check covers a scene with no Button.
	/// </summary>
	static GameObject Find(string name) => GameObject.FindGameObjectsWithTag("Player").Concat(new[] { GameObject.FindGameObjectWithTag("Button") })
		.FirstOrDefault(g => g != null && g.name == name);

	static void Say(string step) {
		var achieved = new[] { "Die1Time", "Die50Times", "Die125Times", "Restart1", "Cheater01" }
			.Where(a => SteamUserStats.GetAchievement(a, out bool on) && on);
		var player = Find("Player");
		Console.WriteLine($"{step,-36} level {Application.loadedLevel}  text \"{shownText?.text}\"  player x {(player ? player.transform.position.x.ToString("0.00") : "gone")}"
			+ $"  LEVEL {PlayerPrefs.GetInt("LEVEL")}  KillNumber {PlayerPrefs.GetInt("KillNumber")}  achievements [{string.Join(", ", achieved)}]");
	}

	static void Main() {
		// Build list: 0 is the persistent object, 1 the menu, 2 to 4 empty, and 5 to 7 each a
		// fresh Level, so moving from 5 to 6 rebuilds the same layout.
		Host.Scenes(Persistent, Menu, () => { }, () => { }, () => { }, Level, Level, Level);
		Host.Load(0);
		Host.Step();
		Say("scene 0");
		Application.LoadLevel(1);
		Host.Step(0.02f, 2);
		Say("main menu");
		// SendMessage throws if no behaviour on the canvas has a NewGame method.
		GameObject.FindGameObjectWithTag("Canvas").SendMessage("NewGame");
		Host.Step(0.02f, 2);
		Say("NewGame clicked");
		Host.Hold("d");
		Host.Step(0.02f, 25);
		Host.Release("d");
		Say("held d for 25 frames");
		var player = Find("Player");
		var button = Find("Button");
		var door = button.GetComponent<Button>().otherObject;
		Host.Enter(player, button);
		Host.Stay(player, button);
		Host.Step();
		Say($"on the button: door {(door.activeSelf ? "shown" : "hidden")}");
		Host.Exit(player, button);
		Host.Step();
		Say($"off the button: door {(door.activeSelf ? "shown" : "hidden")}");
		// Held for a single step: GetKeyDown is true only in the frame after the press.
		Host.Hold(KeyCode.Space);
		Host.Step();
		Host.Release(KeyCode.Space);
		Say($"jump: velocity y {player.GetComponent<Rigidbody>().velocity.y:0.0}");
		Host.Enter(player, GameObject.FindGameObjectWithTag("Spikes"));
		Host.Step(0.02f, 2);
		Say("touched the spikes");
		// Waits for the death to move play off level 5, capped at 1000 frames so a level that
		// never changes cannot hang the run.
		for (int frame = 0; frame < 1000 && Application.loadedLevel == 5; frame++) Host.Step();
		// Strongest alpha among last frame's GUI draws, SceneFader's black overlay among them;
		// DefaultIfEmpty makes it 0 when nothing was drawn.
		float overlay = Host.drawn.Select(d => d.color.a).DefaultIfEmpty().Max();
		Say($"death screen over: overlay {overlay:0.00}");
		// If each step lasts 0.02 s, these 60 are 1.2 s, while SceneFader at 1.5 per second clears
		// a full overlay in about 0.67 s.
		Host.Step(0.02f, 60);
		Say($"level 6 shown: overlay {Host.drawn.Select(d => d.color.a).DefaultIfEmpty().Max():0.00}");
	}
}
