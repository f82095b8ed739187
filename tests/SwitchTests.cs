/*
 * Tests the Button switch and the ChangeTagAfter bullet. Switch builds a button with an Animator,
 * a click sound and one linked object, and the player is a plain Player-tagged body. Results are
 * read from the linked object, the Anim parameters, audio and tags after Host reports stays,
 * entries and exits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SwitchTests : Kit {
	readonly GameObject player;

	public SwitchTests() => player = Body("Player");

	static Button Switch(out GameObject linked) {
		var b = Make<Button>("Button");
		b.anim = b.gameObject.AddComponent<Animator>();
		b.gameObject.AddComponent<AudioSource>().clip = Clip();
		b.otherObject = linked = new GameObject("linked");
		return b;
	}

	[Fact]
	public void Floor_switch_shows_linked_objects_while_pressed_with_one_click() {
		var b = Switch(out var door);
		door.SetActive(false);
		var click = b.GetComponent<AudioSource>();
		// A DynamicParticle shows the door without the click. The player sets Anim 1 and plays the
		// click once, a further stay does not replay it, and leaving hides the door and resets
		// Anim to 0.
		Host.Stay(Body("DynamicParticle"), b.gameObject);
		Assert.True(door.activeSelf);
		Assert.False(click.isPlaying);
		Host.Stay(player, b.gameObject);
		Assert.Equal(1, b.anim.GetInteger("Anim"));
		Assert.True(click.isPlaying);
		click.Stop();
		Host.Stay(player, b.gameObject);
		Assert.False(click.isPlaying);
		Host.Exit(player, b.gameObject);
		Assert.False(door.activeSelf);
		Assert.Equal(0, b.anim.GetInteger("Anim"));
	}

	[Fact]
	public void Hiding_and_animated_switches_and_a_dying_player_releases_them() {
		var hider = Switch(out var wall);
		// With appear off, pressing hides the linked wall, and a PlayerDead entering releases it.
		hider.appear = false;
		Host.Stay(player, hider.gameObject);
		Assert.False(wall.activeSelf);
		Host.Enter(Body("PlayerDead"), hider.gameObject);
		Assert.True(wall.activeSelf);
		var animated = Switch(out var gate);
		animated.Animated = true;
		var inverse = Switch(out var lift);
		inverse.Animated = inverse.InverseAnimated = true;
		var (gateAnim, liftAnim) = (gate.AddComponent<Animator>(), lift.AddComponent<Animator>());
		// The first step puts the inverse switch's lift at Anim 1. Pressing sets the gate to 1 and
		// the lift to 0, and leaving or a dying player restores both.
		Host.Step();
		Assert.Equal(1, liftAnim.GetInteger("Anim"));
		Host.Stay(player, animated.gameObject);
		Host.Stay(player, inverse.gameObject);
		Assert.Equal((1, 0), (gateAnim.GetInteger("Anim"), liftAnim.GetInteger("Anim")));
		Host.Exit(player, animated.gameObject);
		Host.Enter(Body("PlayerDead"), inverse.gameObject);
		Assert.Equal((0, 1), (gateAnim.GetInteger("Anim"), liftAnim.GetInteger("Anim")));
	}

	[Fact]
	public void Pick_up_switch_swaps_players_and_pickups_after_3_seconds_with_one_playable() {
		MainCamera();
		var b = Switch(out _);
		b.isPickUpButton = true;
		b.pickUpObjects = Prefab("Pickup");
		b.playerObj = PlayerOn(Prefab("Player")).gameObject;
		var pickers = new[] { Body("UpPicker", 2), Body("UpPicker", 4) };
		foreach (var p in pickers) p.AddComponent<Animator>();
		// Pressing sets Anim 1 on the pickers, and 2.5 s later the old player is still there. By
		// 3.5 s players stand at the pickers' x of 2 and 4, only the first is playable, one Pickup
		// has spawned and the pickers are gone.
		Host.Stay(player, b.gameObject);
		Assert.Equal(1, pickers[1].GetComponent<Animator>().GetInteger("Anim"));
		Host.Step(0.5f, 5);
		Assert.True(player);
		Host.Step(0.5f, 2);
		var players = GameObject.FindGameObjectsWithTag("Player").Select(g => g.GetComponent<PlayerMove>()).ToArray();
		Assert.Equal(new[] { 2f, 4f }, players.Select(p => p.transform.position.x));
		Assert.Equal(new[] { true, false }, players.Select(p => p.CanBePlayed));
		Assert.Equal((1, 0), (Count("Pickup"), Count("UpPicker")));
	}

	static ChangeTagAfter Bullet(int direction) {
		var b = Make<ChangeTagAfter>("Bullet");
		b.gameObject.AddComponent<AudioSource>();
		b.direction = direction;
		b.destroyedBrocken = Prefab("Rubble");
		return b;
	}

	[Fact]
	public void Bullet_flies_breaks_pushes_hits_other_players_and_becomes_spikes() {
		var breaker = Bullet(0);
		// Direction 1 covers 1.5 in 0.1 s, or 15 units a second. The breaker and the glass it
		// touched are gone, leaving one Rubble.
		Host.Step(0.01f);
		var glass = Body("Breakable");
		Host.Enter(breaker.gameObject, glass);
		var shot = Bullet(1);
		shot.whoShotIt = player;
		Host.Step(0.1f);
		Assert.False(breaker || glass);
		Assert.Equal(1, Count("Rubble"));
		Assert.Equal(1.5f, shot.transform.position.x, 3);
		Host.Step(0.05f);
		// Touching its own shooter keeps the Bullet tag, while a PlayerToKill turns it into
		// Spikes.
		Host.Enter(shot.gameObject, player);
		Assert.Equal("Bullet", shot.tag);
		Host.Enter(shot.gameObject, Body("PlayerToKill"));
		Assert.Equal("Spikes", shot.tag);
		var pusher = Bullet(1);
		var crate = Body("Crate").AddComponent<Rigidbody>();
		Host.Step(0.05f, 2);
		Assert.Equal("Bullet", pusher.tag);
		Host.Enter(pusher.gameObject, crate.gameObject);
		Host.Step(0.05f);
		Assert.False(pusher);
		// A hit crate is pushed to 0.72 along x and the bullet is removed; a direction 2 bullet
		// turns into Spikes within 0.2 s.
		Assert.Equal(0.72f, crate.velocity.x, 3);
		var idle = Bullet(2);
		Host.Step(0.05f, 4);
		Assert.Equal("Spikes", idle.tag);
	}

	[Theory]
	[InlineData(9, 0, 3)]
	[InlineData(9, 2, 1)]
	[InlineData(10, 1, 3)]
	[InlineData(10, 3, 0)]
	[InlineData(11, 1, 2)]
	[InlineData(11, 3, 0)]
	[InlineData(12, 0, 2)]
	[InlineData(12, 3, 1)]
	public void Reflector_layers_turn_the_bullet_once_per_reflector(int layer, int from, int to) {
		var bullet = Bullet(from);
		Host.Step(0.05f, 2);
		var mirror = Body();
		mirror.layer = layer;
		mirror.transform.parent = new GameObject("reflector").transform;
		// A second entry into the same reflector must not turn the bullet again.
		Host.Enter(bullet.gameObject, mirror);
		Host.Enter(bullet.gameObject, mirror);
		Assert.Equal(to, bullet.direction);
		Assert.True(bullet);
	}
}
