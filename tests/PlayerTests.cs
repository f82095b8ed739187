/*
 * Tests PlayerMove. Each test builds a player with PlayerOn, whose MoveSpeed of 4 sets the
 * distances checked. It holds keys or mouse buttons through Host and reads the Rigidbody's
 * vertical velocity or the transform. Tags on touched bodies pick the behaviour: ground, spikes,
 * jump zones, form pickups, finish and buttons.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : Kit {
	public PlayerTests() => MainCamera();

	static float Y(PlayerMove p) => p.GetComponent<Rigidbody>().velocity.y;

	[Fact]
	public void Player_runs_jumps_only_when_grounded_and_dies_on_spikes() {
		var p = Player();
		Host.Step();
		Host.Hold("d");
		Host.Step(0.1f);
		Host.Release("d");
		// 4 units a second for 0.1 s gives 0.4.
		Assert.Equal(0.4f, p.transform.position.x, 3);
		Press(KeyCode.Space);
		Assert.Equal(5.9f, Y(p), 3);
		Host.Step(0.1f, 4);
		// Stopped in midair, a JumpController press is ignored; touching Ground lets w jump again.
		p.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Press("JumpController");
		Assert.Equal(0, Y(p));
		Host.Enter(p.gameObject, Body("Ground"));
		Press("w");
		Assert.True(Y(p) > 0);
		// Spikes destroy the player and leave exactly one PlayerDead from its deadPlayer prefab.
		Host.Enter(p.gameObject, Body("Spikes"));
		Host.Step();
		Assert.False(p);
		Assert.Equal(1, Count("PlayerDead"));
	}

	[Fact]
	public void Jump_zones_block_jumps_or_a_side_and_reversed_gravity_jumps_down() {
		var p = Player();
		Host.Step();
		var noJump = Body("DontJump");
		Host.Enter(p.gameObject, noJump);
		Press(KeyCode.UpArrow);
		Assert.Equal(0, Y(p));
		Host.Exit(p.gameObject, noJump);
		// With normalGravity off the jump points down and is stronger: -7.8 against 5.9.
		p.normalGravity = false;
		Press(KeyCode.Space);
		Assert.Equal(-7.8f, Y(p), 3);
		var side = Body("DontJump2");
		// A DontJump2 zone named RIGHT clears canJump and holds x at 0 while a is held. After
		// leaving, one 0.1 s step moves the player to -0.4.
		side.name = "RIGHT";
		Host.Stay(p.gameObject, side);
		Assert.False(p.canJump);
		Host.Hold("a");
		Host.Step(0.1f);
		Assert.Equal(0, p.transform.position.x);
		Host.Exit(p.gameObject, side);
		Host.Step(0.1f);
		Assert.True(p.canJump);
		Assert.Equal(-0.4f, p.transform.position.x, 3);
	}

	[Fact]
	public void Edges_wrap_with_a_portal_and_the_focus_form_wraps_wider() {
		var p = Player(x: 8.5f);
		p.portalEffect = Prefab("Portal");
		Body("Canvas").AddComponent<CanvasScriptMine>().ImageToChange = new GameObject("hint");
		var focus = Player("PlayerWithSuperPowers", 13.5f);
		focus.hasFocus = true;
		Host.Step();
		// The plain player wraps with a portal from 8.5 to -8 and from -8.5 to 8. The focus form
		// stays at 13.5 and wraps from -14.5 to 14.
		Assert.Equal(-8, p.transform.position.x);
		Assert.Equal(1, Count("Portal"));
		Assert.Equal(5.8f, Y(focus), 3);
		Assert.Equal(13.5f, focus.transform.position.x);
		p.transform.position = new Vector3(-8.5f, 0, 0);
		focus.transform.position = new Vector3(-14.5f, 0, 0);
		Host.Step();
		Assert.Equal((8f, 14f), (p.transform.position.x, focus.transform.position.x));
	}

	[Fact]
	public void Four_direction_form_walks_in_depth_on_w_and_s() {
		var p = Player();
		// In the four-direction form, w moves 0.4 in depth without jumping, and 0.2 s of s then
		// takes it from 0.4 to -0.4.
		p.canMove4Directions = true;
		Host.Step();
		Host.Hold("w");
		Host.Step(0.1f);
		Assert.Equal(0.4f, p.transform.position.z, 3);
		Assert.Equal(0, Y(p));
		Host.Release("w");
		Host.Hold("s");
		Host.Step(0.1f, 2);
		Assert.Equal(-0.4f, p.transform.position.z, 3);
	}

	[Fact]
	public void Mouse_click_moves_toward_the_clicked_point_and_the_mask_picks_the_floor() {
		var floor = Body("Ground");
		floor.transform.position = new Vector3(0, 0, 5);
		floor.transform.localScale = new Vector3(40, 1, 1);
		// Only layer 8 passes mask 1 << 8 = 256. The click at 1400 moves x by 0.4 in 0.1 s. With
		// the mask set, the click at 960 moves z by 0.4 and leaves x at 0.
		floor.layer = 8;
		var p = Player();
		Host.Step();
		Host.Mouse(new Vector3(1400, 540, 0));
		Host.Hold("mouse0");
		Host.Step(0.1f);
		Assert.Equal(0.4f, p.transform.position.x, 3);
		p.canMove4Directions = true;
		p.mask = 1 << 8;
		p.transform.position = Vector3.zero;
		Host.Mouse(new Vector3(960, 540, 0));
		Host.Step(0.1f);
		Assert.Equal((0f, 0.4f), (p.transform.position.x, System.MathF.Round(p.transform.position.z, 3)));
	}

	[Fact]
	public void Pickups_swap_the_form_and_the_super_form_keeps_the_cycle() {
		var p = Player();
		(p.are3, p.ReihenfolgeBei3, p.dontUsePortal) = (true, 2, true);
		p.SuperPlayer = PlayerOn(Prefab("PlayerWithSuperPowers")).gameObject;
		Host.Enter(p.gameObject, Body("SuperPlayer"));
		Host.Step();
		Assert.False(p);
		var super = GameObject.FindGameObjectWithTag("PlayerWithSuperPowers").GetComponent<PlayerMove>();
		Assert.Equal((true, 2, true), (super.are3, super.ReihenfolgeBei3, super.dontUsePortal));
		var walkerForm = PlayerOn(Prefab("Walker"));
		walkerForm.SuperFocus = PlayerOn(Prefab("Focus")).gameObject;
		super.DirectionGuy = walkerForm.gameObject;
		// The 4Directions pickup replaces the super form with DirectionGuy. SuperFocus then
		// replaces the walker with its SuperFocus prefab, and neither pickup body is left.
		Host.Enter(super.gameObject, Body("4Directions"));
		Host.Step();
		Assert.Equal((0, 1), (Count("PlayerWithSuperPowers"), Count("Walker")));
		var walker = GameObject.FindGameObjectWithTag("Walker");
		Host.Enter(walker, Body("SuperFocus"));
		Host.Step();
		Assert.False(walker);
		Assert.Equal((0, 0, 1), (Count("SuperFocus"), Count("4Directions"), Count("Focus")));
	}

	[Fact]
	public void Super_sphere_grows_until_right_click_activates_it() {
		Body("Canvas").AddComponent<CanvasScriptMine>().ImageToChange = new GameObject("hint");
		var p = Player("PlayerWithSuperPowers");
		p.isSuperDude = true;
		p.superSphere = new GameObject("sphere");
		p.superSphere.SetActive(false);
		p.superSphere.transform.localScale = Vector3.zero;
		// Two 1 s steps grow the inactive sphere to 1.5. Right click shows it and stops the player
		// being played, and the press's steps add 0.015.
		Host.Step(1f, 2);
		Assert.Equal(1.5f, p.superSphere.transform.localScale.x, 3);
		Press("mouse1");
		Assert.True(p.superSphere.activeSelf);
		Assert.False(p.CanBePlayed);
		Assert.Equal(1.515f, p.superSphere.transform.localScale.x, 3);
	}

	[Fact]
	public void F2_loads_the_next_level_and_the_finish_reloads() {
		Scenes(3, () => {
			MainCamera();
			Player();
		});
		Host.Load(1);
		Host.Step();
		var p = GameObject.FindGameObjectWithTag("Player");
		// Finish removes the player and reloads level 1; F2 loads level 2.
		Host.Enter(p, Body("Finish"));
		Host.Step();
		Assert.False(p);
		Assert.Equal(1, Application.loadedLevel);
		Host.Hold(KeyCode.F2);
		Host.Step();
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void Q_and_E_shoot_one_bullet_a_press_left_and_right() {
		var p = Player();
		p.canShoot = true;
		p.bulletToShoot = Prefab("Bullet");
		p.bulletToShoot.AddComponent<ChangeTagAfter>();
		p.bulletToShoot.AddComponent<AudioSource>();
		Host.Step();
		Host.Hold("q");
		// Three frames holding q fire one bullet with direction 0, and e fires one with direction
		// 1; each bullet records its shooter.
		Host.Step(0.01f, 3);
		Host.Release("q");
		Host.Hold("e");
		Host.Step(0.01f);
		var shots = GameObject.FindGameObjectsWithTag("Bullet").Select(b => b.GetComponent<ChangeTagAfter>()).ToArray();
		Assert.Equal(new[] { 0, 1 }, shots.Select(s => s.direction));
		Assert.All(shots, s => Assert.Same(p.gameObject, s.whoShotIt));
	}

	[Fact]
	public void C_toggles_two_characters_until_a_yellow_button_blocks_it() {
		Body("Canvas").AddComponent<CanvasScriptMine>();
		var (a, b) = (Player(), Player(x: 2));
		// b starts unplayable with its sleeping marker shown, and c swaps both flags. Once b
		// stands on a yellow button, c no longer swaps.
		b.CanBePlayed = false;
		Host.Step();
		Assert.True(b.sleeping.activeSelf);
		Press("c");
		Assert.Equal((false, true, true, false), (a.CanBePlayed, b.CanBePlayed, a.sleeping.activeSelf, b.sleeping.activeSelf));
		var yellow = Make<Button>("Button");
		yellow.isYellowButton = true;
		yellow.anim = yellow.gameObject.AddComponent<Animator>();
		yellow.gameObject.AddComponent<AudioSource>();
		Host.Enter(b.gameObject, yellow.gameObject);
		Press("c");
		Assert.Equal((false, true), (a.CanBePlayed, b.CanBePlayed));
	}

	[Fact]
	public void Three_characters_cycle_with_one_playable() {
		Body("Canvas").AddComponent<CanvasScriptMine>();
		var players = new[] { Player(), Player(x: 2), Player(x: 4) };
		for (int i = 0; i < 3; i++) (players[i].are3, players[i].ReihenfolgeBei3, players[i].CanBePlayed) = (true, i, i == 0);
		Host.Step();
		// Starting from 0, each c hands play down the order: 0 to 2 to 1 and back to 0.
		foreach (var next in new[] { 2, 1, 0 }) {
			Press("c");
			Assert.Equal(new[] { next }, Enumerable.Range(0, 3).Where(i => players[i].CanBePlayed));
		}
	}
}
