/*
 * Tests the smaller level scripts one at a time. Each test puts a component on a plain Body,
 * reports stays, entries and exits through Host, steps time, and checks what was destroyed,
 * spawned or changed. Several scripts react only to certain tags, so those tests also send a tag
 * that must be ignored.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Kit {
	[Fact]
	public void Run_sound_zone_unmutes_while_something_stays_and_mutes_when_it_leaves() {
		var zone = Body();
		var audio = zone.AddComponent<AudioSource>();
		audio.mute = true;
		zone.AddComponent<AudioRunFixBug>();
		var player = Body("Player");
		var block = Body("Brocken");
		// A staying Player does not unmute but a Brocken does, and the sound stays on until the
		// last body inside leaves.
		Host.Stay(player, zone);
		Assert.True(audio.mute);
		Host.Stay(block, zone);
		Assert.False(audio.mute);
		Host.Exit(player, zone);
		Assert.False(audio.mute);
		Host.Exit(block, zone);
		Assert.True(audio.mute);
	}

	[Fact]
	public void Spawner_places_a_shooter_every_4_seconds_and_the_menu_alternates_two() {
		var tags = new[] { "S1", "S2", "S3", "S4" };
		var level = Make<Beta>();
		(level.shooter, level.shooter2, level.shooter3, level.shooter4) = (Prefab("S1"), Prefab("S2"), Prefab("S3"), Prefab("S4"));
		var menu = Make<Beta>();
		menu.isMainMenu = true;
		(menu.shooter, menu.shooter2) = (Prefab("M1"), Prefab("M2"));
		// Nothing spawns in the first 4 s. At 4.5 s one shooter sits within x -7..7 and y 1..8,
		// and by 8.5 s there are two.
		Host.Step(0.5f, 8);
		Assert.Equal(0, tags.Sum(Count));
		Host.Step(0.5f);
		var p = tags.SelectMany(GameObject.FindGameObjectsWithTag).Single().transform.position;
		Assert.True(p.x >= -7 && p.x <= 7 && p.y >= 1 && p.y <= 8);
		Host.Step(0.5f, 8);
		Assert.Equal(2, tags.Sum(Count));
		for (int second = 5; second < 60; second++) {
			Host.Step(1f);
			// The menu spawner alternates starting with M1: M1 never trails M2 and never leads it
			// by more than one.
			Assert.InRange(Count("M1") - Count("M2"), 0, 1);
			if (second == 25) Assert.True(Count("M1") > 0);
		}
		Assert.True(Count("M2") > 1);
	}

	[Fact]
	public void Drone_touched_by_a_player_leaves_its_dead_body_in_its_pose() {
		var drone = Body("Drone", 3, 2);
		drone.transform.rotation = Quaternion.Euler(0, 0, 30);
		var bot = drone.AddComponent<BotScript>();
		bot.wholeObj = drone;
		bot.deadbody = Prefab("DeadDrone");
		// The Brocken is ignored. The super player kills the drone, and the dead body keeps the
		// drone's x of 3 and its 30 degree tilt.
		Host.Enter(Body("Brocken"), drone);
		Host.Enter(Body("PlayerWithSuperPowers"), drone);
		Host.Step();
		var body = GameObject.FindGameObjectWithTag("DeadDrone").transform;
		Assert.False(drone);
		Assert.Equal(3, body.position.x);
		Assert.Equal(30, body.eulerAngles.z, 3);
	}

	[Fact]
	public void Goal_box_takes_the_player_and_becomes_the_new_box() {
		var box = Make<BoxScript>();
		box.transform.position = new Vector3(4, 1, 0);
		box.newBox = Prefab("NewBox");
		var player = Body("Player");
		Host.Enter(player, box.gameObject);
		Host.Step();
		Assert.False(player || box);
		Assert.Equal(4, GameObject.FindGameObjectWithTag("NewBox").transform.position.x);
	}

	[Fact]
	public void Bridge_breaks_only_with_two_loads_on_it() {
		var bridge = Make<BridgeScript>();
		bridge.destroyedBridge = Prefab("Broken");
		var (block, victim) = (Body("Brocken"), Body("PlayerToKill"));
		Host.Step();
		Host.Enter(block, bridge.gameObject);
		Host.Enter(victim, bridge.gameObject);
		// One load plus a visitor that left keeps the bridge; two loads at once break it into one
		// Broken.
		Host.Exit(victim, bridge.gameObject);
		Host.Step();
		Assert.True(bridge);
		Host.Enter(victim, bridge.gameObject);
		Host.Step();
		Assert.False(bridge);
		Assert.Equal(1, Count("Broken"));
	}

	[Fact]
	public void Falling_block_arms_spikes_while_moving_crushes_with_sound_and_drags_in_spheres() {
		var block = Body("Brocken");
		var rb = block.AddComponent<Rigidbody>();
		var brocken = block.AddComponent<Brocken>();
		brocken.spikes = new GameObject("spikes");
		brocken.audio = block.AddComponent<AudioSource>();
		brocken.audio.clip = Clip();
		rb.velocity = Vector3.down;
		// Falling while touching Ground and Player arms the spikes, plays the crush sound and sets
		// mass 4. Rising at 0.2 disarms them and drops the mass to 0.5, while rising at 0.3 arms
		// them again.
		Host.Stay(block, Body("Ground"));
		Host.Stay(block, Body("Player"));
		Host.Step();
		Assert.True(brocken.spikes.activeSelf && brocken.audio.isPlaying);
		Assert.Equal(4, rb.mass);
		rb.velocity = Vector3.up * 0.2f;
		Host.Step();
		Assert.False(brocken.spikes.activeSelf);
		Assert.Equal(0.5f, rb.mass);
		rb.velocity = Vector3.up * 0.3f;
		Host.Step();
		Assert.True(brocken.spikes.activeSelf);
		// A Sphere sets drag 13, which holds while mouse0 is down and returns to 0 once it is
		// released.
		Host.Stay(block, Body("Sphere"));
		Assert.Equal(13, rb.drag);
		Host.Hold("mouse0");
		Host.Step();
		Assert.Equal(13, rb.drag);
		Host.Release("mouse0");
		Host.Step();
		Assert.Equal(0, rb.drag);
	}

	[Fact]
	public void Floor_guard_lifts_an_entering_player() {
		var guard = Make<BugFixer>().gameObject;
		var player = Body("Player", 2, 1);
		var crate = Body("Crate", 0, 1);
		Host.Enter(player, guard);
		Host.Enter(crate, guard);
		// Only the Player is lifted, from 1 to 1.5.
		Assert.Equal(1.5f, player.transform.position.y);
		Assert.Equal(1, crate.transform.position.y);
	}

	[Fact]
	public void Real_time_wait_lasts_unscaled_seconds() {
		Time.timeScale = 1.5f;
		bool done = false;
		IEnumerator Wait() {
			yield return CoroutineUtilities.WaitForRealTime(2);
			done = true;
		}
		Make<MonoBehaviour>().StartCoroutine(Wait());
		// At time scale 1.5 the 2 s wait still counts unscaled time: 19 steps of 0.1 s fall short
		// and two more pass it.
		Host.Step(0.1f, 19);
		Assert.False(done);
		Host.Step(0.1f, 2);
		Assert.True(done);
	}

	[Fact]
	public void Kill_zone_spares_the_super_player_and_can_remove_itself_after_7_seconds() {
		var zone = Make<DestroyOther>();
		zone.destroyself = true;
		var (crate, hero) = (Body("Crate"), Body("PlayerWithSuperPowers"));
		Host.Enter(crate, zone.gameObject);
		Host.Enter(hero, zone.gameObject);
		// After 1 s the crate is gone and the super player is spared; the zone is still there at 7
		// s and gone by 8 s.
		Host.Step(1f);
		Assert.False(crate);
		Assert.True(hero);
		Host.Step(1f, 6);
		Assert.True(zone);
		Host.Step(1f);
		Assert.False(zone);
	}

	static Follow Missile(float x) {
		var m = Make<Follow>("Missile");
		m.transform.position = new Vector3(x, 0, 0);
		(m.moveSpeed, m.rotationSpeed) = (10, 5);
		(m.hit, m.explosion, m.ShooterDown) = (Prefab("Hit"), Prefab("Boom"), Prefab("Down"));
		return m;
	}

	[Fact]
	public void Missile_homes_on_the_player_kills_it_and_then_removes_itself() {
		var player = Body("Player", 0, 5);
		var missile = Missile(0);
		Host.Step(0.1f, 3);
		// Homing from y 0 toward the player at y 5, the missile has climbed to between 1 and 5
		// after 0.3 s. Hitting the player kills it with one Hit, and the missile is gone after the
		// next step.
		Assert.InRange(missile.transform.position.y, 1, 5);
		Host.Enter(player, missile.gameObject);
		Host.Step();
		Assert.False(player);
		Assert.Equal(1, Count("Hit"));
		Host.Step();
		Assert.False(missile);
	}

	[Fact]
	public void Missile_passes_lasers_downs_shooters_explodes_and_slows_every_missile() {
		Body("Player", 0, 5);
		var (missile, other) = (Missile(0), Missile(3));
		var shooter = Body("Shooter", 1, 0);
		// A Laser has no effect. A Shooter is downed, with it and the missile removed, one Down
		// and one Boom spawned, and the other missile slowed from 10 to 5.
		Host.Enter(Body("Laser"), missile.gameObject);
		Assert.Equal(10, other.moveSpeed);
		Host.Enter(shooter, missile.gameObject);
		Host.Step();
		Assert.False(shooter || missile);
		Assert.Equal(1, Count("Down"));
		Assert.Equal(1, Count("Boom"));
		Assert.Equal(5, other.moveSpeed);
	}

	[Fact]
	public void Laser_replaces_a_touching_player_with_the_dead_body() {
		var laser = Make<LaserScript>();
		laser.deadbody = Prefab("PlayerDead");
		var player = Body("Player", 2, 3);
		Host.Enter(player, laser.gameObject);
		Host.Step();
		Assert.False(player);
		// The dead body takes the player's y of 3.
		Assert.Equal(3, GameObject.FindGameObjectWithTag("PlayerDead").transform.position.y);
	}

	[Fact]
	public void Gravity_zone_flips_once_for_each_new_entrant() {
		var zone = Make<Magnet>();
		zone.anim = zone.gameObject.AddComponent<Animator>();
		zone.gameObject.AddComponent<AudioSource>();
		var player = Body("Player");
		var move = player.AddComponent<PlayerMove>();
		var block = Body("Brocken");
		// A repeat entry without leaving does not flip again. The first flip turns gravity up,
		// clears normalGravity, sets Anim 1 and rotates the Brocken 180 degrees though it never
		// entered; the block's own entry then flips everything back.
		Host.Enter(player, zone.gameObject);
		Host.Enter(player, zone.gameObject);
		Assert.Equal(9.81f, Physics.gravity.y, 3);
		Assert.False(move.normalGravity);
		Assert.Equal(180, block.transform.eulerAngles.z, 3);
		Assert.Equal(1, zone.anim.GetInteger("Anim"));
		Host.Enter(block, zone.gameObject);
		Assert.Equal(-9.81f, Physics.gravity.y, 3);
		Assert.True(move.normalGravity);
		Assert.Equal(0, block.transform.eulerAngles.z, 3);
		Assert.Equal(0, zone.anim.GetInteger("Anim"));
		Host.Exit(player, zone.gameObject);
		Host.Enter(player, zone.gameObject);
		Assert.Equal(9.81f, Physics.gravity.y, 3);
	}

	[Fact]
	public void Useless_object_swaps_this_for_its_useless_prefab() {
		var thing = Make<MakeUseless>();
		thing.uslessObj = Prefab("Junk");
		Host.Enter(Body("Player"), thing.gameObject);
		// A Player is ignored; a Useless body swaps this object for one Junk.
		Host.Enter(Body("Useless"), thing.gameObject);
		Host.Step();
		Assert.False(thing);
		Assert.Equal(1, Count("Junk"));
	}

	[Fact]
	public void Rotator_turns_by_its_degrees_a_second() {
		var spin = Make<ZenraVel.Rotate>();
		(spin.x, spin.y, spin.z) = (0, 30, 0);
		var tilt = Make<ZenraVel.Rotate>();
		(tilt.x, tilt.y, tilt.z) = (20, 0, 0);
		// 1 s at 30 and 20 degrees a second ends at 30 and 20.
		Host.Step(0.5f, 2);
		Assert.Equal(30, spin.transform.eulerAngles.y, 2);
		Assert.Equal(20, tilt.transform.eulerAngles.x, 2);
	}
}
