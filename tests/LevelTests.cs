/*
 * Tests the level-wide scripts: Alpha's music, level bookkeeping and beta keys, the NextLevel
 * death screen, menu buttons, the CanvasScriptMine HUD and the settings UI. Each constructor
 * registers builders with Scenes, so Host.Load(n) rebuilds scene n. Handlers are reached by
 * SendMessage followed by one Host.Step. Builders that store a component reassign their field on
 * every load, while the Alpha built in scene 0 is expected to outlive later loads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class AlphaTests : Kit {
	Alpha alpha;

	public AlphaTests() {
		Scenes(8, () => { if (Application.loadedLevel == 0) alpha = AlphaObject(); });
		Host.Load(0);
	}

	[Fact]
	public void Music_plays_on_and_each_load_is_booked() {
		Host.Step();
		var music = alpha.GetComponent<AudioSource>();
		Assert.Same(alpha.clips[0], music.clip);
		Host.Step(2f);
		Assert.True(music.isPlaying);
		// Loading 4 plays the loaded sound, hides the cursor and sets time scale 1.5, yet LEVEL
		// stays 0, while loading 5 stores 5. Loading 5 again counts one restart and does not
		// replay the stopped sound.
		Host.Load(4);
		Assert.True(alpha && alpha.levelLoadedaudio.isPlaying);
		Assert.False(Cursor.visible);
		Assert.Equal(1.5f, Time.timeScale);
		Assert.Equal(0, PlayerPrefs.GetInt("LEVEL"));
		Host.Load(5);
		alpha.levelLoadedaudio.Stop();
		Host.Load(5);
		Assert.False(alpha.levelLoadedaudio.isPlaying);
		Assert.Equal(5, PlayerPrefs.GetInt("LEVEL"));
		Assert.Equal(1, PlayerPrefs.GetInt("NumberOfRestarts"));
	}

	[Fact]
	public void Restarts_unlock_at_25_75_and_150_and_never_below_level_3() {
		Host.Load(2);
		Host.Load(2);
		Assert.Equal(0, PlayerPrefs.GetInt("NumberOfRestarts"));
		foreach (var (count, name) in new[] { (25, "Restart1"), (75, "Restart2"), (150, "Restart3") }) {
			// Trace for 25: the count is preset to 23. The first load of 3 is a change of level
			// and keeps 23, the second makes 24 with no unlock, and the third makes 25 and unlocks
			// Restart1. Loading 4 afterwards makes the next first load of 3 a change of level
			// again.
			PlayerPrefs.SetInt("NumberOfRestarts", count - 2);
			Host.Load(3);
			Host.Load(3);
			Assert.False(Achieved(name));
			Host.Load(3);
			Assert.True(Achieved(name));
			Host.Load(4);
		}
	}

	[Fact]
	public void Beta_keys_unlock_cheater_and_reset_player_settings() {
		PlayerPrefs.SetInt("HidePopUps", 42);
		// F7 alone leaves the settings untouched. F5 and F10 held together unlock Cheater01 and
		// rewrite all seven keys, which puts HidePopUps back to 0.
		Host.Hold(KeyCode.F7);
		Host.Step();
		Assert.Equal(42, PlayerPrefs.GetInt("HidePopUps"));
		Host.Hold(KeyCode.F5);
		Host.Hold(KeyCode.F10);
		Host.Step();
		Assert.True(Achieved("Cheater01"));
		var keys = new[] { "ComicLook", "ScreenSpaceAmbientOcclusion", "AntiA", "CamEffects", "CamProjection", "CameraFlipped", "HidePopUps" };
		Assert.Equal(new[] { -1, 1, 1, 1, -1, 1, 0 }, keys.Select(PlayerPrefs.GetInt));
	}
}

public class DeathTests : Kit {
	readonly GameObject dead;

	public DeathTests() {
		// Alpha is built once, by the initial load of scene 0; every other scene gets a camera
		// with the effects the death screen changes.
		Scenes(6, () => {
			if (Application.loadedLevel == 0) AlphaObject();
			else MainCamera();
		});
		Host.Load(0);
		dead = Prefab("PlayerDead");
		// Every instantiated dead body carries NextLevel and so starts the death sequence.
		dead.AddComponent<NextLevel>();
	}

	/// <summary>
	/// Single throws unless exactly one overlay was drawn, so each read checks that as well.
	/// </summary>
	static float Overlay => Host.drawn.Single().color.a;

	void Die(int level) {
		Host.Load(level);
		Object.Instantiate(dead, Vector3.zero, Quaternion.identity);
		Host.Step();
	}

	[Fact]
	public void Death_screen_counts_fades_out_loads_the_next_level_and_fades_in() {
		Die(3);
		var camera = Camera.main;
		Assert.InRange(camera.GetComponent<BleedBehavior>().BloodAmount, 0.15f, 1.3f);
		Assert.Equal(0.8f, camera.GetComponent<Fisheye>().strengthY);
		Assert.Equal(1, PlayerPrefs.GetInt("KillNumber"));
		Assert.True(Achieved("Die1Time"));
		// 19 steps of 0.1 s leave the overlay clear. The loop then allows at most 16 × 0.05 = 0.8
		// s for level 4 to load, which must arrive fully covered and be clear again within 1 s.
		Host.Step(0.1f, 19);
		Assert.Equal(0, Overlay);
		for (int i = 0; i < 16 && Application.loadedLevel == 3; i++) Host.Step(0.05f);
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(1, Overlay);
		Host.Step(0.1f, 10);
		Assert.Equal(0, Overlay);
	}

	[Fact]
	public void Only_the_1st_50th_and_125th_deaths_unlock_and_low_levels_do_not_count() {
		Die(2);
		Assert.Equal(0, PlayerPrefs.GetInt("KillNumber"));
		for (int death = 1; death <= 126; death++) {
			// Stats are reset and KillNumber preset each round, so each check covers only this
			// death. SingleOrDefault throws if two achievements unlock together, and death 126
			// must unlock nothing.
			Steamworks.SteamUserStats.ResetAllStats(true);
			PlayerPrefs.SetInt("KillNumber", death - 1);
			Die(3);
			var unlocked = new[] { "Die1Time", "Die50Times", "Die125Times" }.SingleOrDefault(Achieved);
			Assert.Equal(death == 1 ? "Die1Time" : death == 50 ? "Die50Times" : death == 125 ? "Die125Times" : null, unlocked);
		}
	}

	[Fact]
	public void A_player_left_alive_keeps_the_level() {
		Host.Load(3);
		Body("PlayerToKill");
		Object.Instantiate(dead, Vector3.zero, Quaternion.identity);
		// Six seconds pass without a level change while a PlayerToKill remains.
		Host.Step(0.1f, 60);
		Assert.Equal(3, Application.loadedLevel);
	}
}

public class SceneButtonTests : Kit {
	public SceneButtonTests() {
		// All 12 scenes get the same canvas, so only the loaded index tells the buttons apart; the
		// restart panel starts hidden.
		Scenes(12, () => {
			var g = Body("Canvas");
			g.AddComponent<BackToMenu>();
			g.AddComponent<RestartLevel>();
			g.AddComponent<CanvasScriptMine>().objrestart = new GameObject("restart panel");
			g.GetComponent<CanvasScriptMine>().objrestart.SetActive(false);
		});
		Host.Load(7);
	}

	static GameObject Canvas => GameObject.FindGameObjectWithTag("Canvas");

	static void Click(string handler) {
		// SendMessage calls the named handler on each component of the canvas, and the step lets
		// any requested load happen.
		Canvas.SendMessage(handler);
		Host.Step();
	}

	[Theory]
	[InlineData("GoBack", 1)]
	[InlineData("Restart", 7)]
	[InlineData("CancelJumpToLevel", 7)]
	[InlineData("Survive", 4)]
	[InlineData("MiniGame", 4)]
	[InlineData("Settings", 3)]
	[InlineData("Back", 1)]
	[InlineData("BackToMainMenu", 1)]
	[InlineData("ShowCredits", 2)]
	[InlineData("EndlessRunner", 5)]
	public void Buttons_load_their_scene(string handler, int level) {
		var before = Canvas;
		Click(handler);
		// The old canvas comparing false proves a real reload, even for handlers that land on 7
		// again.
		Assert.False(before);
		Assert.Equal(level, Application.loadedLevel);
	}

	[Fact]
	public void New_game_continues_above_level_5_and_restart_game_starts_over() {
		// A saved 6 loads 6 while a saved 4 loads 5.
		PlayerPrefs.SetInt("LEVEL", 6);
		Click("NewGame");
		Assert.Equal(6, Application.loadedLevel);
		PlayerPrefs.SetInt("LEVEL", 4);
		Click("NewGame");
		Assert.Equal(5, Application.loadedLevel);
		// RestartGame2 only opens the restart panel.
		Click("RestartGame2");
		Assert.True(Canvas.GetComponent<CanvasScriptMine>().objrestart.activeSelf);
		PlayerPrefs.SetInt("KillNumber", 9);
		PlayerPrefs.SetInt("NumberOfRestarts", 9);
		Host.Load(8);
		// From level 8 this loads 5, zeroes both counters and writes 42 to HidePopUps, which the
		// reset prefs had left at 0.
		Click("RestartGame");
		Assert.Equal(5, Application.loadedLevel);
		Assert.Equal(new[] { 42, 0, 0 }, new[] { "HidePopUps", "KillNumber", "NumberOfRestarts" }.Select(PlayerPrefs.GetInt));
		Click("QuitGame");
		Assert.True(Host.quit);
	}
}

public class HudTests : Kit {
	CanvasScriptMine hud;

	/// <summary>
	/// Reflection gives every public GameObject field its own named object, so the handlers that
	/// toggle panels have targets.
	/// </summary>
	public HudTests() => Scenes(12, () => {
		hud = Body("Canvas").AddComponent<CanvasScriptMine>();
		hud.mainMenuLevelIndicator = new GameObject("menu text").AddComponent<Text>();
		hud.levelTxt = new GameObject("level text").AddComponent<Text>();
		foreach (var f in typeof(CanvasScriptMine).GetFields().Where(f => f.FieldType == typeof(GameObject)))
			f.SetValue(hud, new GameObject(f.Name));
		hud.deactivate = new[] { new GameObject("old panel") };
		hud.activate = new[] { new GameObject("new panel") };
		hud.activate[0].SetActive(false);
	});

	void Click(string handler) {
		hud.gameObject.SendMessage(handler);
		Host.Step();
	}

	[Fact]
	public void Texts_show_the_levels_r_reloads_and_F1_toggles_the_saved_profiler() {
		// LEVEL 10 shows "4/144" and level index 9 shows "3"; both numbers sit 6 below the raw
		// values.
		PlayerPrefs.SetInt("LEVEL", 10);
		Host.Load(9);
		Host.Step();
		Assert.Equal("4/144", hud.mainMenuLevelIndicator.text);
		Assert.Equal("3", hud.levelTxt.text);
		// With ShowProfiler unset the HUD hides profiler1; F1 shows both and saves 1.
		Assert.False(hud.profiler1.activeSelf);
		Host.Hold(KeyCode.F1);
		Host.Step();
		Assert.True(hud.profiler1.activeSelf && hud.profiler2.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("ShowProfiler"));
		var before = hud;
		// r reloads the scene and destroys the old HUD, and the rebuilt one keeps profiler2 shown
		// with ShowProfiler at 1.
		Press("r");
		Assert.False(before);
		Assert.True(hud.profiler2.activeSelf);
	}

	[Fact]
	public void Handlers_pause_set_quality_swap_panels_and_save_the_pop_up_choice() {
		Host.Load(9);
		Click("PauseGame");
		Assert.Equal(0, Time.timeScale);
		Click("PauseGame");
		Assert.Equal(1.5f, Time.timeScale);
		foreach (var (handler, level) in new[] { ("HighQuality", 0), ("NormalQuality", 2), ("LowQuality", 4) }) {
			Click(handler);
			Assert.Equal(level, QualitySettings.GetQualityLevel());
		}
		Click("ChangeQuality");
		Assert.False(hud.deactivate[0].activeSelf);
		Assert.True(hud.activate[0].activeSelf);
		hud.ImageToChange.SetActive(false);
		Click("JumpLevel");
		Assert.True(hud.ImageToChange.activeSelf);
		// ChangePopUp gets its bool through SendMessage: true saves 42, false saves 0.
		hud.gameObject.SendMessage("ChangePopUp", true);
		Assert.Equal(42, PlayerPrefs.GetInt("HidePopUps"));
		hud.gameObject.SendMessage("ChangePopUp", false);
		Assert.Equal(0, PlayerPrefs.GetInt("HidePopUps"));
	}

	[Fact]
	public void Jump_to_level_field_and_skip_keep_to_their_bounds() {
		Host.Load(9);
		hud.extra2.SetActive(false);
		hud.ValueChanged("");
		Assert.False(hud.extra.activeSelf);
		hud.ValueChanged("6");
		Assert.True(hud.extra.activeSelf);
		// The jump to 6 is refused: the level stays 9 and extra2 appears. The jump to 5 is
		// accepted and loads 5 + 6 = 11.
		Click("JumpRightNow");
		Assert.Equal(9, Application.loadedLevel);
		Assert.True(hud.extra2.activeSelf);
		hud.ValueChanged("5");
		Click("JumpRightNow");
		Assert.Equal(11, Application.loadedLevel);
		// SkipLevel loads nothing with LEVEL 6 and loads 8 with LEVEL 7.
		PlayerPrefs.SetInt("LEVEL", 6);
		Click("SkipLevel");
		Assert.Equal(11, Application.loadedLevel);
		PlayerPrefs.SetInt("LEVEL", 7);
		Click("SkipLevel");
		Assert.Equal(8, Application.loadedLevel);
	}
}

public class SettingsUiTests : Kit {
	[Fact]
	public void Comic_look_shows_the_setting_and_the_first_click_turns_it_on() {
		// The first step reads the unset ComicLook and turns the toggle and edge detection off.
		// changeToggle then flips between 1 with edges on and -1 with edges off.
		var edges = MainCamera().GetComponent<EdgeDetection>();
		var toggle = Make<Toggle>();
		toggle.isOn = true;
		toggle.gameObject.AddComponent<ComicLookScript>();
		Host.Step();
		Assert.False(toggle.isOn || edges.enabled);
		toggle.gameObject.SendMessage("changeToggle");
		Assert.Equal(1, PlayerPrefs.GetInt("ComicLook"));
		Assert.True(edges.enabled);
		toggle.gameObject.SendMessage("changeToggle");
		Assert.Equal(-1, PlayerPrefs.GetInt("ComicLook"));
		Assert.False(edges.enabled);
	}

	[Fact]
	public void First_run_answers_save_and_open_the_next_panel() {
		var first = Make<FirstSceneScript>();
		first.animatedUi = Make<Animation>().gameObject;
		first.toActivate = Make<Animation>().gameObject;
		first.toActivate2 = new GameObject("last panel");
		// Each answer saves its value, opens the next panel and plays PopUpOut on the panel it
		// closes. The AntiA pair opens toActivate over animatedUi, and the CamEffects pair opens
		// toActivate2 over toActivate.
		foreach (var (answer, key, value) in new[] { ("Yes", "AntiA", -1), ("No", "AntiA", 1), ("Yes2", "CamEffects", -1), ("No2", "CamEffects", 1) }) {
			first.toActivate.SetActive(false);
			first.toActivate2.SetActive(false);
			first.gameObject.SendMessage(answer);
			Assert.Equal(value, PlayerPrefs.GetInt(key));
			var (opened, closing) = key == "AntiA" ? (first.toActivate, first.animatedUi) : (first.toActivate2, first.toActivate);
			Assert.True(opened.activeSelf);
			Assert.True(closing.GetComponent<Animation>().IsPlaying("PopUpOut"));
		}
	}

	[Fact]
	public void Pop_ups_follow_the_hide_setting() {
		// With HidePopUps at 42, a plain pop-up destroys itself within two 0.02 s steps, a
		// reversed one stays, and the toggler turns its toggle on. With 0, the two plain kinds
		// swap outcomes.
		PlayerPrefs.SetInt("HidePopUps", 42);
		var shown = Make<PopUpMessage>();
		var reversed = Make<PopUpMessage>();
		reversed.umgekehrt = true;
		var toggle = Make<Toggle>();
		toggle.gameObject.AddComponent<PopUpMessage>().isPopUpToggler = true;
		Host.Step(0.02f, 2);
		Assert.False(shown);
		Assert.True(reversed && toggle.isOn);
		PlayerPrefs.SetInt("HidePopUps", 0);
		shown = Make<PopUpMessage>();
		reversed = Make<PopUpMessage>();
		reversed.umgekehrt = true;
		Host.Step(0.02f, 2);
		Assert.True(shown);
		Assert.False(reversed);
	}
}
