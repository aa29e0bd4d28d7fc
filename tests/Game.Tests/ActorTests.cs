/*
 * Drives the game through GameRun scripts and checks what the level's actors do. Each test starts
 * a fresh run with Level, then passes command strings such as move, call, set, key, axis, frames
 * and seconds to Run. It then checks the state of the components and objects it found by name, the
 * static score in Variables.points, and the log text that Run returns. Assert.False or Assert.True
 * on a Unity object relies on a destroyed Object converting to false. Variables.points reads 0
 * right after Level, as the robot test checks, so each score check counts from a fresh run.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The level's actors: enemy health and death (J14), the enemies that shoot (J15), creatures and
	/// people (J16), traffic (J17), breakables (J18), camera and scenery effects (J23) and the
	/// screenshot, FPS label, movie and recording button (J24).
	/// </summary>
	public class ActorTests
	{
		/// <summary>A new run from the start scene into the gameplay scene at level (0-based), the tutorial finished so the city's people and cars are out; the player stays where a test puts it.</summary>
		static GameRun Level (int level)
		{
			var run = new GameRun ();
			// The UserPrefs and other static settings go in while the Plugins scene is loaded,
			// before the gameplay scene is entered, and the player's gravity is set to 0 only
			// after that scene has run two frames.
			run.Run ("scene Plugins", "frames 2", "set UserPrefs.currentLevel " + level, "set UserPrefs.isTutorialFinished true", "set UserPrefs.isRobo true", "set UserPrefs.isSound true",
				"set Variables.isInWater false", "set HornAlert.gamePaused false", "scene " + Play.Scenes.GameplayScene, "frames 2", "set Player.PlayerController.Gravity 0");
			return run;
		}
		/// <summary>
		/// GameRun.Find gives null for a name it cannot find (the alien test relies on this), so
		/// Get on such a name throws a NullReferenceException rather than returning null.
		/// </summary>
		static T Get<T> (string name) where T : Component { return GameRun.Find (name).GetComponent<T> (); }
		static float Health () { return Get<HealthController> ("Player").health; }

		// ---- J14: enemy health and death (level 2 starts the player at (120, 0, 0) among robots and bosses; a robot scores 15) ----

		[Fact]
		public void AKilledRobotTurnsIntoItsRagdollAndScores ()
		{
			var run = Level (2);
			var robot = GameRun.Find ("FiringRobot");
			// The robot is placed three units in front of the player's level 2 start at (120, 0,
			// 0), and a single frame is enough for the kill to take effect.
			run.Run ("move FiringRobot 120 0 3", "call Player AttackTarget HIT 4", "frames 1");
			Assert.False (robot);
			var body = Get<Rigidbody> ("Ragdoll");
			Assert.Null (body.transform.parent);
			Assert.False (body.isKinematic);
			Assert.True (body.velocity.z > 0);
			Assert.Equal (15, Variables.points);
			// The ragdoll is checked again after four seconds, by which time it has been
			// destroyed.
			run.Run ("seconds 4");
			Assert.False (body);
		}

		[Fact]
		public void ARobotLivesWhileItHasHealthAndDiesAtZero ()
		{
			var run = Level (2);
			var robot = Get<EnemyHealthController> ("FiringRobot");
			// Health starts at 20 here, and one HIT leaves 10, so a HIT takes 10. The next two
			// HITs bring it to 0, and the 15 points arrive only with the death, not with the first
			// hit.
			run.Run ("set FiringRobot.EnemyHealthController.health 20", "move FiringRobot 120 0 3", "call Player AttackTarget HIT 4", "frames 1");
			Assert.Equal (10, robot.health);
			Assert.Equal (0, Variables.points);
			run.Run ("call Player AttackTarget HIT 4", "call Player AttackTarget HIT 4", "frames 1");
			Assert.False (robot);
			Assert.Equal (15, Variables.points);
		}

		[Fact]
		public void TheBossRunsAtThePlayerShowsItsBarInReachAndDiesOnceAtZero ()
		{
			var run = Level (2);
			var hud = Get<EventHandlerHUD> ("Hud");
			var boss = Get<NPCSuperVillian> ("SuperVillianRobot");
			var animator = boss.GetComponent<Animator> ();
			// At z = 10 the boss is ten units from the player and is running. At z = 3 it has
			// stopped, its health bar is shown full, and it has already taken some of the player's
			// health.
			run.Run ("move SuperVillianRobot 120 0 10", "frames 1");
			Assert.True (animator.GetBool ("isRun"));
			run.Run ("move SuperVillianRobot 120 0 3", "frames 1");
			Assert.False (animator.GetBool ("isRun"));
			Assert.True (hud.enemy_health_bar.activeSelf);
			Assert.Equal (1, hud.enemyHealthBar.fillAmount);
			Assert.True (Health () < 20);
			// Moving the player to z = -20 puts it 23 units from the boss, which hides the bar.
			run.Run ("move Player 120 0 -20", "frames 1");
			Assert.False (hud.enemy_health_bar.activeSelf);

			// The boss is placed at z = -17, three units from the player at z = -20. After two
			// KILLs and one HIT its health is exactly 0, it is destroyed, its bar is hidden, a
			// Ragdoll remains, and the score is 10, not the robot's 15.
			run.Run ("move SuperVillianRobot 120 0 -17", "call Player AttackTarget KILL 4", "call Player AttackTarget KILL 4", "call Player AttackTarget HIT 4", "frames 1");
			Assert.Equal (0, boss.health);
			Assert.False (boss);
			Assert.False (hud.enemy_health_bar.activeSelf);
			Assert.NotNull (GameRun.Find ("Ragdoll"));
			Assert.Equal (10, Variables.points);
		}

		[Fact]
		public void AKilledAlienSwapsItsMeshForItsRagdollOnce ()
		{
			var run = Level (0);
			run.Run ("move Player 0 0 -297", "call Player AttackTarget KILL 4", "frames 1");
			Assert.False (Get<Animator> ("Alien").enabled);
			Assert.False (Get<CapsuleCollider> ("Alien").enabled);
			Assert.Null (GameRun.Find ("AlienMesh"));
			var ragdoll = Get<Rigidbody> ("AlienRagdoll");
			Assert.False (ragdoll.isKinematic);
			Assert.True (ragdoll.velocity.z > 0);
			Assert.Equal (8, Variables.points);
			float speed = ragdoll.velocity.z;
			// A second Kill on the dead alien must not throw, and must not push the ragdoll any
			// faster along z than the first kill did.
			string log = run.Run ("call Alien Kill", "frames 1");
			Assert.DoesNotContain ("Exception", log);
			Assert.True (ragdoll.velocity.z <= speed);
		}

		// ---- J15: enemies that shoot (the soldier and the bazooka man stand south of the city; police cars from level 3, tanks from level 4) ----

		[Fact]
		public void ABazookaManInRangeFiresARocketThatHomesInOnThePlayer ()
		{
			var run = Level (0);
			// After 4.2 seconds at this spot a Rocket exists. Thirty frames later it is gone and
			// the player's health reads 19.
			run.Run ("move Player 400 0 -285.1", "seconds 4.2");
			var rocket = GameRun.Find ("Rocket");
			Assert.NotNull (rocket);
			run.Run ("frames 30");
			Assert.False (rocket);
			Assert.Equal (19, Health ());
		}

		[Fact]
		public void ASoldierAimsWhileThePlayerIsInHisRangeAndFallsDeadWhenKilled ()
		{
			var run = Level (0);
			var soldier = Get<ShooterController> ("Soldier");
			run.Run ("move Player 150 0 -296", "frames 2");
			Assert.True (soldier.isFire);
			Assert.True (soldier.shooterAnimator.GetBool ("IsShoot"));
			// At z = -320 the player is out of the soldier's range, so he stops firing and goes
			// idle. At z = -296 he is aiming.
			run.Run ("move Player 150 0 -320", "frames 2");
			Assert.False (soldier.isFire);
			Assert.True (soldier.shooterAnimator.GetBool ("IsIdle"));

			// ReleaseGun is called directly after the kill. The gun must then have no parent and
			// be dynamic, and the soldier must be disabled, destroyed four seconds later.
			run.Run ("move Player 150 0 -297", "frames 2", "call Player AttackTarget KILL 4", "call Soldier ReleaseGun", "frames 1");
			Assert.False (soldier.enabled);
			Assert.True (soldier.shooterAnimator.GetBool ("IsDeath"));
			var gun = Get<Rigidbody> ("Gun");
			Assert.Null (gun.transform.parent);
			Assert.False (gun.isKinematic);
			run.Run ("seconds 4");
			Assert.False (soldier);
		}

		[Fact]
		public void APoliceCarStopsShortLetsItsPolicemanOutAndShootsThePlayer ()
		{
			var run = Level (3);
			run.Run ("move PoliceCar 180 0 20", "seconds 3");
			var car = GameRun.Find ("PoliceCar");
			// The car starts at z = 20, and after three seconds it has stopped between z = 7 and
			// 8.5, its agent halted and its policeman unparented.
			Assert.InRange (car.transform.position.z, 7, 8.5f);
			Assert.True (car.GetComponent<NavMeshAgent> ().isStopped);
			Assert.Null (GameRun.Find ("PoliceMan").transform.parent);
			Assert.True (Health () < 20);
		}

		[Fact]
		public void ATankDrivesAtThePlayerFiresAndKnocksTheBenchOver ()
		{
			var run = Level (4);
			var tank = GameRun.Find ("Tank").transform;
			run.Run ("move Tank 240 0 18", "seconds 3");
			// Starting at z = 18, the tank must have covered more than six units in three seconds,
			// fired a TankShell, and left the bench untagged and moving at over 1 unit per second.
			Assert.True (tank.position.z < 12);
			Assert.NotNull (GameRun.Find ("TankShell"));
			var bench = GameRun.Find ("Bench");
			Assert.Equal ("Untagged", bench.tag);
			Assert.True (bench.GetComponent<Rigidbody> ().velocity.magnitude > 1);
		}

		[Fact]
		public void ATanksShellTakesHealth ()
		{
			var run = Level (4);
			// With the tank at z = -14, two seconds are enough for its shell to bring the player's
			// health to 19.
			run.Run ("move Tank 240 0 -14", "seconds 2");
			Assert.Equal (19, Health ());
		}

		// ---- J16: creatures and people ----

		[Fact]
		public void AFishFleesFasterFromThePlayerAndSwimsOnTenSecondsLater ()
		{
			var run = Level (0);
			var fish = Get<Swimmer> ("Fish");
			// Seen by the player nearby, it meets a jellyfish ahead on its right and turns up, the other way from one on its left; one ahead below turns it right, the other way from one above.
			run.Run ("move Player 0 35 780", "seconds 1");
			var t = fish.transform;
			// The fish's up vector is taken before the jellyfish is placed, so the dot product
			// measures how far its heading has turned toward its old up within one frame.
			Vector3 up = t.up, at = t.position + t.right * 2.5f + t.forward * 3.5f;
			run.Run (FormattableString.Invariant ($"move Jellyfish {at.x} {at.y} {at.z}"), "frames 1");
			Assert.True (Vector3.Dot (t.forward, up) > 0.05f);
			Vector3 right = t.right;
			at = t.position - t.up * 2.5f + t.forward * 3.5f;
			run.Run (FormattableString.Invariant ($"move Jellyfish {at.x} {at.y} {at.z}"), "frames 1");
			Assert.True (Vector3.Dot (t.forward, right) > 0.05f);

			// At (0, 35, 806) the fish sees the player and speeds up past 4. Ten seconds after the
			// player leaves, its speed is back to 4, compared to three decimal places.
			run.Run ("move Player 0 35 806", "frames 2");
			Assert.True (fish.isPlayer);
			float fleeing = fish.movementSpeed;
			Assert.True (fleeing > 4);
			run.Run ("move Player 0 0 0", "seconds 10");
			Assert.False (fish.isPlayer);
			Assert.Equal (4, fish.movementSpeed, 3);
		}

		[Fact]
		public void TheBarracudaChasesThePlayerInItsReachAndBites ()
		{
			var run = Level (0);
			var eye = Get<AttackerAI> ("AttackEye");
			// Standing at (60, 35, 808) sets the eye attacking and the barracuda's speed to 12.
			// Three seconds later it is within six units of the player, and one AttackOnPlayer
			// leaves health at 13.
			run.Run ("move Player 60 35 808", "frames 2");
			Assert.True (eye.isAttack);
			Assert.Equal (12, Get<Swimmer> ("Barracuda").movementSpeed);
			run.Run ("seconds 3");
			Assert.True (Vector3.Distance (GameRun.Find ("Barracuda").transform.position, GameRun.Find ("Player").transform.position) < 6);
			run.Run ("call Barracuda AttackOnPlayer", "frames 1");
			Assert.Equal (13, Health ());
		}

		[Fact]
		public void TheCrabAndTheRunnerRunWhileThePlayerIsNear ()
		{
			var run = Level (0);
			var crab = Get<NavMeshAgent> ("Crab");
			var runner = Get<NavMeshAgent> ("Runner");
			// Both speeds are compared as one tuple, so the values must match in type as well
			// (0.5f and 2f are floats).
			Assert.Equal ((0.5f, 2f), (crab.speed, runner.speed));
			run.Run ("move Player 103 0 556", "frames 2");
			Assert.Equal (3, crab.speed);
			// Near the runner, the runner goes to 5 while the crab, now far away, is back at 0.5.
			// Far from both, the runner returns to 2 and walks instead of runs.
			run.Run ("move Player -100 0 -115", "frames 2");
			Assert.Equal ((0.5f, 5f), (crab.speed, runner.speed));
			var anim = runner.GetComponent<Animator> ();
			Assert.Equal ((true, false), (anim.GetBool ("Run"), anim.GetBool ("Walk")));
			run.Run ("move Player 150 0 150", "frames 2");
			Assert.Equal ((2f, true, false), (runner.speed, anim.GetBool ("Walk"), anim.GetBool ("Run")));
		}

		[Fact]
		public void APigeonWalksOffFromThePlayerThenFliesUp ()
		{
			var run = Level (0);
			var pigeon = GameRun.Find ("Pigeon");
			var anim = pigeon.GetComponent<Animator> ();
			// Ten frames after the player stands at z = -42, the pigeon walks and is already south
			// of z = -50. Closer, at z = -48, it is flying above y = 0.4 after two seconds.
			run.Run ("move Player 50 0 -42", "frames 10");
			Assert.True (anim.GetBool ("IsWalk"));
			Assert.True (pigeon.transform.position.z < -50);
			run.Run ("move Player 50 0 -48", "seconds 2");
			Assert.True (anim.GetBool ("IsFly"));
			Assert.True (pigeon.transform.position.y > 0.4f);

			// Met from the east, it walks off west.
			run = Level (0);
			pigeon = GameRun.Find ("Pigeon");
			// A fresh run is needed so the pigeon starts from its own place. With the player to
			// its east at x = 57, it must end west of x = 49.5.
			run.Run ("move Player 57 0 -50", "frames 20");
			Assert.True (pigeon.transform.position.x < 49.5f);
		}

		[Fact]
		public void ABatherSwimsRoundABoatAndAManWalksAboutHisSquare ()
		{
			var run = Level (0);
			// The man's targets are points of his square, not the world origin that it holds.
			var walker = Get<SurfaceMove> ("SquareWalker");
			Assert.NotEqual (Vector3.zero, walker.target);
			// Renderer.bounds comes from the cube's mesh mapped to world space, so this checks
			// that the target lies inside the square's world box.
			Assert.True (Get<MeshRenderer> ("SquareCube").bounds.Contains (walker.target));

			// A boat ahead on the bather's left turns her right.
			var t = GameRun.Find ("Bather").transform;
			Vector3 right = t.right, at = t.position - t.right * 2.5f + t.forward * 3;
			// The boat goes half a unit below the bather's height, 2.5 units to her left and 3
			// ahead. One frame later her heading must lean toward her old right.
			run.Run (FormattableString.Invariant ($"move RowingBoat {at.x} {at.y - 0.5f} {at.z}"), "frames 1");
			Assert.True (Vector3.Dot (t.forward, right) > 0.05f);
		}

		// ---- J17: traffic ----

		[Fact]
		public void TheTaxiStopsForThePlayerAndHonksThenDrivesOn ()
		{
			var run = Level (0);
			var taxi = Get<CarMove> ("Taxi");
			var wheel = GameRun.Find ("TaxiWheel").transform;
			// Three seconds near the taxi stop it, and the log shows the honk played on the Main
			// Camera. Over the next five frames its z and its wheel's rotation must not change at
			// all.
			string log = run.Run ("move Player -200 0 -120", "seconds 3");
			Assert.True (taxi.StopCar);
			Assert.Contains ("[audio] Main Camera plays", log);
			float z = taxi.transform.position.z;
			var turn = wheel.localRotation;
			run.Run ("frames 5");
			Assert.Equal (z, taxi.transform.position.z);
			Assert.Equal (turn, wheel.localRotation);

			// Moving the player 50 units along x, to x = -150, lets the taxi drive on and turn its
			// wheel within five frames.
			run.Run ("move Player -150 0 -120", "frames 5");
			Assert.False (taxi.StopCar);
			Assert.True (taxi.transform.position.z > z);
			Assert.NotEqual (turn, wheel.localRotation);
		}

		[Fact]
		public void TheSedanHaltsWhileThePlayerStandsInFrontOfIt ()
		{
			var run = Level (0);
			var sedan = Get<TrafficAI> ("Sedan");
			// While the player stands at (-270, 0, -40) the sedan is inactive and its z stays
			// fixed. Seventy units away it drives more than five units in one second.
			run.Run ("move Player -270 0 -40", "seconds 2");
			Assert.False (sedan.active);
			float z = sedan.transform.position.z;
			run.Run ("frames 5");
			Assert.Equal (z, sedan.transform.position.z);
			run.Run ("move Player -200 0 -40", "seconds 1");
			Assert.True (sedan.active);
			Assert.True (sedan.transform.position.z > z + 5);
		}

		[Fact]
		public void TheVanDrivesItsPathOnItsWheelCollidersAndBrakesWhenStopped ()
		{
			var run = Level (0);
			var van = Get<CarControllerTraffic> ("Van");
			var mesh = GameRun.Find ("WheelMesh").transform;
			var turn = mesh.localRotation;
			run.Run ("seconds 2");
			// After two seconds of driving, the rear-left wheel collider has 100 motor torque and
			// a positive rpm, the van is north of z = -285, and the wheel mesh has turned.
			Assert.Equal (100, van.wheelRL.motorTorque);
			Assert.True (van.wheelRL.rpm > 0);
			Assert.True (van.transform.position.z > -285);
			Assert.NotEqual (turn, mesh.localRotation);
			run.Run ("set Van.CarControllerTraffic.StopCar true", "frames 2");
			// Setting StopCar swaps the drive for the brakes within two frames: 0 motor torque and
			// 1000 brake torque.
			Assert.Equal ((0f, 1000f), (van.wheelRL.motorTorque, van.wheelRL.brakeTorque));
		}

		// ---- J18: breakables ----

		[Fact]
		public void TheRobotsShotBreaksTheCageAndFreesTheFish ()
		{
			var run = Level (0);
			var fish = Get<Swimmer> ("CagedFish");
			// One shot from the robot at (-50, 34, 790) opens the cage. Ten frames later its
			// collider is off, its bars fly off at over 10 units per second, and the freed fish is
			// renamed human, active, given a NavCube and scored.
			run.Run ("move Player -50 34 790", "call Robo Fire", "frames 10");
			Assert.False (Get<BoxCollider> ("Cage").enabled);
			var bars = Get<Rigidbody> ("CageBars");
			Assert.False (bars.isKinematic);
			Assert.True (bars.velocity.magnitude > 10);
			Assert.Equal ("human", fish.name);
			Assert.True (fish.isActive);
			Assert.NotNull (fish.NavCube);
			Assert.True (Variables.points > 0);

			// Two volleys at a free fish: it dies and scores once.
			int points = Variables.points;
			var free = Get<Swimmer> ("Fish");
			// Two volleys are fired at the free fish two frames apart, yet the score must rise by
			// exactly 10, so the kill counts once.
			run.Run ("move Player 0.8 33 790", "move Fish 0 35 800", "call Robo Fire", "frames 2", "call Robo Fire", "frames 20");
			Assert.True (free.Health <= 0);
			Assert.Equal (points + 10, Variables.points);
		}

		[Fact]
		public void ShotsWreckTheJetSkiAndTheBoatAndTheirRidersGetOff ()
		{
			var run = Level (0);
			var driver = GameRun.Find ("JetSkiDriver");
			// The jet ski is placed one unit above and four ahead of the player. After the shot
			// its hull is hidden and points are scored. Two seconds later its driver is
			// unparented, tagged Enemy and moving on his own.
			run.Run ("move Player 100 46.6 750", "move Jetski 100 47.6 754", "call Robo Fire", "frames 5");
			Assert.False (Get<MeshRenderer> ("Hull").enabled);
			int points = Variables.points;
			Assert.True (points > 0);
			run.Run ("seconds 2");
			Assert.Null (driver.transform.parent);
			Assert.Equal ("Enemy", driver.tag);
			Assert.True (driver.GetComponent<SurfaceMove> ().isActive);

			var boat = GameRun.Find ("Boat");
			var passenger = GameRun.Find ("Passenger");
			// The boat's passenger is unparented and running right after the shot. Four seconds
			// later the boat is destroyed while the passenger remains.
			run.Run ("move Player 60 46 750", "move Boat 60 47 755", "call Robo Fire", "frames 5");
			Assert.True (Variables.points > points);
			Assert.Null (passenger.transform.parent);
			Assert.True (passenger.GetComponent<SurfaceMove> ().DoRun);
			run.Run ("seconds 4");
			Assert.False (boat);
			Assert.True (passenger);
		}

		[Fact]
		public void TheShotGlassTubeShattersAndThrowsItsManAtThePlayer ()
		{
			var run = Level (0);
			var man = Get<SurfaceMove> ("TubeMan");
			// The log must show BREAKINGGLASS. The tube's renderer and collider are off, and its
			// man is active and thrown toward negative z. His Rigidbody is gone three seconds
			// later.
			string log = run.Run ("move Player -300 0 290", "call Robo Fire", "frames 10");
			Assert.Contains ("BREAKINGGLASS", log);
			Assert.False (Get<MeshRenderer> ("Glass_Tube").enabled);
			Assert.False (Get<BoxCollider> ("Glass_Tube").enabled);
			Assert.True (man.isActive);
			Assert.True (man.GetComponent<Rigidbody> ().velocity.z < 0);
			run.Run ("seconds 3");
			Assert.Null (man.GetComponent<Rigidbody> ());
		}

		[Fact]
		public void TheBridgeFallsOnItsThirdBlowAndItsWalkerLandsInThePark ()
		{
			var run = Level (0);
			var walker = Get<SurfaceMove> ("BridgeWalker");
			// Two blows leave the bridge's BoxCollider in place (an existing component converts to
			// true). The third removes it, drops the bridge, and hands its walker to ParkCube. The
			// walker is active a second later, and the bridge is gone after four more seconds.
			run.Run ("call Bridge Break", "call Bridge Break", "frames 1");
			Assert.True (Get<BoxCollider> ("Bridge"));
			run.Run ("call Bridge Break", "frames 1");
			Assert.Null (Get<BoxCollider> ("Bridge"));
			Assert.True (Get<Rigidbody> ("Bridge").velocity.y < 0);
			Assert.Null (walker.transform.parent);
			Assert.Equal ("ParkCube", walker.NavCube.name);
			run.Run ("seconds 1");
			Assert.True (walker.isActive);
			run.Run ("seconds 4");
			Assert.Null (GameRun.Find ("Bridge"));
		}

		[Fact]
		public void WhatThePlayerRunsIntoBreaks ()
		{
			var run = Level (0);
			var building = Get<ObjectShake> ("Building");
			// Five frames against the building take its health below 10 and start it shaking.
			// After 2.5 more seconds it is untagged and scored, and two seconds after that it is
			// destroyed.
			run.Run ("move Player -40 0 -44.5", "frames 5");
			Assert.True (building.buildingsHealth < 10 && building.shakeDuration > 0);
			run.Run ("seconds 2.5");
			Assert.Equal ("Untagged", building.tag);
			Assert.True (Variables.points > 0);
			run.Run ("seconds 2");
			Assert.False (building);

			run.Run ("move Player 20 0 19.2", "frames 3");
			Assert.True (Get<Rigidbody> ("Tree").velocity.z > 0);
			Assert.NotNull (GameRun.Find ("Leaves"));

			var boat = GameRun.Find ("RowingBoat");
			// The boat breaks only once the water state is set and Manager.PlayerInWater has run,
			// before the player moves onto the boat.
			run.Run ("set Variables.isInWater true", "call Manager PlayerInWater", "move Player -60 46.5 758", "frames 3");
			Assert.False (boat);
		}

		// ---- J23: camera and scenery effects ----

		[Fact]
		public void TheFlyCameraTheBillboardTheWavesAndTheHintMoveOnTheirOwn ()
		{
			var run = Level (0);
			var fly = GameRun.Find ("FlyCamera").transform;
			var start = fly.position;
			var sea = Get<MeshRenderer> ("Sea");
			// The sea's top comes from its mesh vertices through Renderer.bounds, so a different
			// max y after 1.5 seconds means the wave code moved the vertices.
			float top = sea.bounds.max.y;
			run.Run ("seconds 1.5");
			Assert.True (fly.position.z > start.z + 10);
			Assert.NotEqual (top, sea.bounds.max.y);
			// An alpha between 0.3 and 0.7 means the hint's CrossFadeAlpha is midway through a
			// fade, as the stub interpolates it from the run's time.
			Assert.InRange (Get<Image> ("TapHint").canvasAlpha, 0.3f, 0.7f);
			Assert.True (Quaternion.Angle (Camera.main.transform.rotation, GameRun.Find ("BillboardTree").transform.rotation) < 0.1f);
			// Thunder is switched on for one frame and then off, and after two seconds the
			// lightning position must sit on the thunder's within 0.01.
			run.Run ("call Thunder setIsThunderActive true", "frames 1", "call Thunder setIsThunderActive false", "seconds 2");
			Assert.True (Vector3.Distance (GameRun.Find ("LightningPos").transform.position, GameRun.Find ("Thunder").transform.position) < 0.01f);
		}

		[Fact]
		public void UnseenActorsPauseAndDebrisClearsOnItsTimers ()
		{
			var run = Level (0);
			var stroller = Get<Animator> ("Stroller");
			// The stroller moved to (0, 0, -130) has its animator disabled within two frames,
			// while the jet ski's SurfaceMove stays enabled.
			run.Run ("move Stroller 0 0 -130", "frames 2");
			Assert.False (stroller.enabled);
			Assert.True (Get<SurfaceMove> ("Jetski").enabled);

			var wreckage = GameRun.Find ("Wreckage");
			var smoke = GameRun.Find ("Smoke");
			// Wreckage is gone within four seconds, but smoke outlasts it and clears within two
			// more.
			run.Run ("seconds 4");
			Assert.False (wreckage);
			Assert.True (smoke);
			run.Run ("seconds 2");
			Assert.False (smoke);

			var fish = Get<Swimmer> ("Fish");
			run.Run ("move Player 0 35 770", "seconds 1");
			Assert.True (fish.enabled);
			// After 2.8 seconds of horizontal input and then 3 seconds of vertical input, the
			// fish's Swimmer that was on near the player is disabled.
			run.Run ("axis Horizontal 1", "seconds 2.8", "axis Horizontal 0", "axis Vertical 1", "seconds 3", "axis Vertical 0");
			Assert.False (fish.enabled);
		}

		// ---- J24: screenshot, FPS label, movie, recording button ----

		[Fact]
		public void TheKKeySavesAScreenshotPerPress ()
		{
			var run = Level (0);
			// The screenshots land in a Desktop folder under Application.dataPath. Old copies are
			// deleted first so the check proves these two presses wrote them.
			string folder = Path.Combine (Application.dataPath, "Desktop");
			var files = new[] { "testscreen-0.png", "testscreen-1.png" }.Select (f => Path.Combine (folder, f)).ToArray ();
			bool hadFolder = Directory.Exists (folder);
			foreach (var file in files) if (File.Exists (file)) File.Delete (file);
			try {
				run.Run ("key k", "frames 2", "key k", "frames 2");
				Assert.True (files.All (File.Exists));
			} finally {
				foreach (var file in files) if (File.Exists (file)) File.Delete (file);
				// The folder is removed only if this test created it and it is now empty, so an
				// existing folder and its other files are left alone.
				if (!hadFolder && Directory.Exists (folder) && !Directory.EnumerateFileSystemEntries (folder).Any ()) Directory.Delete (folder);
			}
		}

		[Fact]
		public void TheStartMovieTheFpsLabelAndTheRecordButton ()
		{
			var run = Level (0);
			Assert.Contains ("[app] PlayFullScreenMovie TestVideo.mp4 Full Fill", run.Transcript);
			run.Run ("seconds 1.2");
			// After 1.2 seconds the label must read between 49 and 50 and 51 frames per second.
			Assert.Matches (@"^FPS: (49|50|51)$", GUI.lastLabel);

			string log = run.Run ("call RecordButton recordingClicked", "show RecordButton RecordingScript.recording",
				"call RecordButton OnReadyForRecording true", "call RecordButton recordingClicked", "show RecordButton RecordingScript.recording RecordingScript.stopped",
				"call RecordButton recordingClicked", "show RecordButton RecordingScript.stopped");
			// Tracing the script: recording reads False before the button is ready. After
			// OnReadyForRecording and a click, recording is True and stopped is False. A further
			// click makes stopped True.
			Assert.Equal (new[] { "False", "True", "False", "True" }, Regex.Matches (log, @"\[show\] .* = (\w+)").Select (m => m.Groups [1].Value));
		}
	}
}
