// The gameplay scene's actors: the enemies and their projectiles, the creatures and people, the
// traffic, the breakables and the scenery effects and tools, each wired as the level has them.
using System;
using System.Linq;
using BehaviorDesigner.Runtime.Tactical;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
	public static partial class Scenes
	{
		// Prefabs that the enemies' inspector fields and LevelConfigurationManager point at.
		const string EnemyBulletPath = "Prefabs/EnemyBullet", RocketPath = "Prefabs/Rocket", SoldierPath = "Prefabs/Soldier",
			FiringRobotPath = "Prefabs/FiringRobot", BossRobotPath = "Prefabs/SuperVillianRobot", BossThundermanPath = "Prefabs/SuperVillianThunderman",
			PoliceCarPath = "Prefabs/PoliceCar", CarRoboPath = "Prefabs/CarRobo";

		/// <summary>The enemies that LevelConfigurationManager spawns per level (there is no helicopter script).</summary>
		static void WireLevelEnemies (LevelConfigurationManager manager)
		{
			manager.super_villian_thunderman = BossThunderman ();
			manager.super_villian_robot = BossRobot ();
			manager.Soldier = Soldier ();
			manager.FiringRobot = FiringRobot ();
			manager.PoliceCar = new[] { PoliceCar () };
			manager.CarRobo = CarRobo ();
		}

		/// <summary>
		/// The actors of the level, after its core objects: the level's enemy prefabs, the soldiers,
		/// creatures, people and traffic (the city's people and cars in the groups that the tutorial
		/// shows), the breakables and the scenery. The city is x -350..650, z -410..590 with the level
		/// points in x 0..300, z 0..180; the sea lies beyond z 590 and its creatures beyond z 700, its
		/// surface at 47.6 where the game puts the people thrown off boats.
		/// </summary>
		static void BuildActors ()
		{
			WireLevelEnemies (levelEnemies);
			var seaArea = NavArea ("SeaNavArea", ("SeaCube", new Vector3 (0, 30, 800), new Vector3 (200, 30, 200)), ("SurfaceCube", new Vector3 (0, 47, 800), new Vector3 (200, 4, 200)));
			var landArea = NavArea ("LandNavArea", ("ParkCube", new Vector3 (-300, 0, 300), new Vector3 (100, 4, 100)), ("SquareCube", new Vector3 (-60, 0, -10), new Vector3 (140, 4, 40)));
			BuildEnemies ();
			BuildCreatures (seaArea, landArea);
			BuildTraffic ();
			BuildBreakables (seaArea, landArea);
			BuildScenery ();
		}

		/// <summary>The stick-driven test bodies, away from the level points: one on the HUD joystick, one on the input axes.</summary>
		static void StickBodies ()
		{
			var monster = Object ("JoystickMonster", null, null, new Vector3 (-200, 0, -200));
			monster.AddComponent<Animator> ();
			monster.AddComponent<CharacterController> ();
			AddBody (monster, true);
			monster.AddComponent<MonsterController> ();
			var tester = Object ("AxisTester", null, null, new Vector3 (-250, 0, -200));
			AddBody (tester, false);
			var axisPlayer = tester.AddComponent<MYPlayer> ();
			axisPlayer.moveSpeed = 10;
			axisPlayer.currentType = MYPlayer.BehaviourType.Velocity;
		}

		// ---- helpers ----

		/// <summary>The prefab under path, registered with its builder and loaded as an asset.</summary>
		static GameObject Asset (string path, Func<GameObject> build)
		{
			Engine.RegisterPrefab (path, build);
			return (GameObject)Resources.Load (path);
		}

		/// <summary>A prefab instance placed in the scene under its prefab's name.</summary>
		static GameObject PlaceInstance (GameObject prefab, Transform parent, Vector3 position)
		{
			var go = UnityEngine.Object.Instantiate (prefab, parent);
			go.name = prefab.name;
			go.transform.position = position;
			return go;
		}
		static BoxCollider AddBox (GameObject go, Vector3 size, Vector3 center, bool trigger = false)
		{
			var box = go.AddComponent<BoxCollider> ();
			box.size = size;
			box.center = center;
			box.isTrigger = trigger;
			return box;
		}
		static SphereCollider AddSphere (GameObject go, float radius, bool trigger)
		{
			var sphere = go.AddComponent<SphereCollider> ();
			sphere.radius = radius;
			sphere.isTrigger = trigger;
			return sphere;
		}
		/// <summary>A standing capsule with its feet at the object's origin.</summary>
		static void AddCapsule (GameObject go, float radius, float height)
		{
			var capsule = go.AddComponent<CapsuleCollider> ();
			capsule.radius = radius;
			capsule.height = height;
			capsule.center = new Vector3 (0, height / 2, 0);
		}
		static Rigidbody AddBody (GameObject go, bool kinematic, float mass = 1, float drag = 0)
		{
			var rb = go.AddComponent<Rigidbody> ();
			rb.isKinematic = kinematic;
			rb.mass = mass;
			rb.drag = drag;
			return rb;
		}
		/// <summary>A person or creature: Animator and a standing capsule.</summary>
		static GameObject Person (string name, Transform parent, string tag, Vector3? position)
		{
			var go = Object (name, parent, tag, position);
			go.AddComponent<Animator> ();
			AddCapsule (go, 0.5f, 2);
			return go;
		}
		static Transform PointRow (string name, Transform parent, params Vector3[] points)
		{
			var root = Object (name, parent).transform;
			for (int i = 0; i < points.Length; i++) Object ("Point" + i, root, null, points [i]);
			return root;
		}
		/// <summary>A flat grid of (n+1)x(n+1) vertices, size across, with two triangles per cell.</summary>
		static Mesh GridMesh (int n, float size)
		{
			var vertices = new Vector3[(n + 1) * (n + 1)];
			for (int z = 0; z <= n; z++)
				for (int x = 0; x <= n; x++) vertices [z * (n + 1) + x] = new Vector3 ((x / (float)n - 0.5f) * size, 0, (z / (float)n - 0.5f) * size);
			var triangles = new int[n * n * 6];
			for (int z = 0, t = 0; z < n; z++)
				for (int x = 0; x < n; x++, t += 6) {
					int i = z * (n + 1) + x;
					triangles [t] = i; triangles [t + 1] = i + n + 1; triangles [t + 2] = i + 1;
					triangles [t + 3] = i + 1; triangles [t + 4] = i + n + 1; triangles [t + 5] = i + n + 2;
				}
			return new Mesh { vertices = vertices, triangles = triangles };
		}
		static void AddMesh (GameObject go, Mesh mesh)
		{
			go.AddComponent<MeshFilter> ().mesh = mesh;
			go.AddComponent<MeshRenderer> ();
		}
		/// <summary>The walk areas of the swimmers and walkers: boxes whose hidden renderers' bounds bound their random targets.</summary>
		static GameObject NavArea (string name, params (string name, Vector3 center, Vector3 size)[] cubes)
		{
			var area = Object (name);
			foreach (var c in cubes) {
				var cube = Object (c.name, area.transform, null, c.center);
				cube.transform.localScale = c.size;
				cube.AddComponent<MeshRenderer> ().enabled = false;
			}
			return area;
		}
		/// <summary>The prepared ragdoll, hidden under its owner until RagdollObjectRefrence swaps it in.</summary>
		static void Ragdoll (GameObject owner)
		{
			var ragdoll = Object ("Ragdoll", owner.transform);
			AddBody (ragdoll, false, 5, 1);
			AddCapsule (ragdoll, 0.5f, 2);
			ragdoll.SetActive (false);
			owner.AddComponent<RagdollObjectRefrence> ().ragdollRefrence = ragdoll;
		}
		/// <summary>A gun, its muzzle and flash, and the range trigger that starts the shooting.</summary>
		static void Shooter (GameObject go, float range)
		{
			var muzzle = Object ("BulletPosition", go.transform, null, new Vector3 (0, 1.5f, 0.8f));
			var flash = Object ("GunShotEffect", muzzle.transform).AddComponent<ParticleSystem> ();
			var gun = Object ("Gun", go.transform, null, new Vector3 (0.3f, 1.3f, 0.4f));
			AddBox (gun, new Vector3 (0.1f, 0.2f, 0.8f), Vector3.zero).enabled = false;
			AddBody (gun, true);
			var zone = Object ("Range", go.transform);
			AddSphere (zone, range, true);
			zone.AddComponent<TriggerEnter> ();
			var shooter = go.AddComponent<ShooterController> ();
			shooter.bullet = EnemyBullet ();
			shooter.bulletPosition = muzzle.transform;
			Set (shooter, "Gun", gun);
			Set (shooter, "gunShotEffect", flash);
		}

		// ---- enemies and their projectiles ----

		static GameObject EnemyBullet () { return Asset (EnemyBulletPath, BuildEnemyBullet); }
		static GameObject Rocket () { return Asset (RocketPath, BuildRocket); }
		static GameObject Soldier () { return Asset (SoldierPath, BuildSoldier); }
		static GameObject FiringRobot () { return Asset (FiringRobotPath, BuildFiringRobot); }
		static GameObject BossRobot () { return Asset (BossRobotPath, () => BuildSuperVillian ("SuperVillianRobot")); }
		static GameObject BossThunderman () { return Asset (BossThundermanPath, () => BuildSuperVillian ("SuperVillianThunderman")); }
		static GameObject PoliceCar () { return Asset (PoliceCarPath, BuildPoliceCar); }
		static GameObject CarRobo () { return Asset (CarRoboPath, BuildTank); }

		/// <summary>Prefab: an enemy's bullet, tagged Bullet for the player's health; it flies straight and expires.</summary>
		static GameObject BuildEnemyBullet ()
		{
			var go = Object ("EnemyBullet", null, "Bullet");
			AddSphere (go, 0.1f, true);
			AddBody (go, true);
			go.AddComponent<Bullet> ();
			go.AddComponent<destroyAfter> ().secondsToDestroy = 3;
			return go;
		}

		/// <summary>Prefab: the bazooka's homing rocket, tagged Bullet so that it also takes the player's health.</summary>
		static GameObject BuildRocket ()
		{
			var go = Object ("Rocket", null, "Bullet");
			AddSphere (go, 0.3f, true);
			AddBody (go, true);
			Set (go.AddComponent<RocketController> (), "rocketExplosionEffect", Effect ("RocketExplosion"));
			return go;
		}

		/// <summary>Prefab: a soldier who turns to the player in his range, shoots on the shoot clip's event and falls dead.</summary>
		static GameObject BuildSoldier ()
		{
			var go = Person ("Soldier", null, "Enemy", null);
			AddBody (go, true);
			Shooter (go, 8);
			go.AddComponent<NPCAnimationController> ();
			go.AddComponent<Shootable> ();
			return go;
		}

		/// <summary>Prefab: an enemy robot that walks at the player and shoots; it has health and ragdolls when it runs out.</summary>
		static GameObject BuildFiringRobot ()
		{
			var go = Person ("FiringRobot", null, "Robot", null);
			go.AddComponent<EnemyHealthController> ();
			go.AddComponent<NPCRobotMovement> ();
			Shooter (go, 10);
			go.AddComponent<NPCAnimationController> ();
			Ragdoll (go);
			return go;
		}

		/// <summary>Prefab: a boss that chases the player, strikes in reach and shows its health on the HUD bar.</summary>
		static GameObject BuildSuperVillian (string name)
		{
			var go = Object (name, null, "SuperVillian");
			go.AddComponent<Animator> ();
			AddCapsule (go, 1, 4);
			go.AddComponent<NavMeshAgent> ();
			Ragdoll (go);
			Object ("hit_effect_transform", go.transform, null, new Vector3 (0, 2, 1));
			go.AddComponent<NPCSuperVillian> ().hit_effects = new[] { Effect ("HitEffect1"), Effect ("HitEffect2") };
			return go;
		}

		/// <summary>Prefab: a police car that drives at the player, stops short, lets its policeman out and fires.</summary>
		static GameObject BuildPoliceCar ()
		{
			var go = Object ("PoliceCar", null, "TrafficCar");
			AddBox (go, new Vector3 (2, 1.5f, 4.5f), new Vector3 (0, 0.75f, 0));
			AddBody (go, true);
			go.AddComponent<NavMeshAgent> ().speed = 6;
			var policeMan = PlaceInstance (Soldier (), go.transform, new Vector3 (2.5f, 0, 0));
			policeMan.name = "PoliceMan";
			policeMan.SetActive (false);
			var ai = go.AddComponent<PoliceCarAi> ();
			ai.AIType = NPCAIType.Enemy;
			ai.StopDistance = 8;
			ai.PoliceMan = policeMan;
			ai.FirePosition = new[] { Object ("FirePosition", go.transform, null, new Vector3 (0, 1.2f, 2.4f)).transform };
			ai.SelfFire = true;
			ai.bullet = EnemyBullet ();
			return go;
		}

		/// <summary>Prefab: a tank that drives at the player in sight, turns its turret and fires, and knocks street props over.</summary>
		static GameObject BuildTank ()
		{
			var go = Object ("Tank", null, "Tanks");
			AddBox (go, new Vector3 (3, 2, 5), new Vector3 (0, 1, 0));
			AddBody (go, false, 5000);
			go.AddComponent<NavMeshAgent> ().speed = 3;
			var turret = Object ("Turret", go.transform, null, new Vector3 (0, 2, 0)).transform;
			var tank = go.AddComponent<NPCTank> ();
			tank.bulletEffect = Asset ("Effects/TankShell", BuildTankShell);
			tank.tankTurret = turret;
			tank.firingTransform = new[] { Object ("Muzzle", turret, null, new Vector3 (0, -0.5f, 3)).transform };
			tank.wheels = new[] { Object ("WheelLeft", go.transform, null, new Vector3 (-1.4f, 0.5f, 0)).transform, Object ("WheelRight", go.transform, null, new Vector3 (1.4f, 0.5f, 0)).transform };
			return go;
		}

		/// <summary>Prefab: the tank's shell, tagged Bullet for the player's health; pushed along the muzzle's facing, it expires after 5 seconds.</summary>
		static GameObject BuildTankShell ()
		{
			var go = Object ("TankShell", null, "Bullet");
			AddSphere (go, 0.3f, true);
			AddBody (go, false, 10).useGravity = false;
			go.AddComponent<Bullet_Player> ();
			return go;
		}

		/// <summary>A bazooka man who walks at the player, crouches in range and fires a rocket every 4 seconds.</summary>
		static GameObject BuildBazookaMan (Transform parent, Vector3 position)
		{
			var go = Object ("BazookaMan", parent, "Enemy", position);
			go.AddComponent<Animator> ();
			AddBox (go, new Vector3 (1, 2, 1), new Vector3 (0, 1, 0));
			AddBody (go, true);
			var launcher = Object ("RocketLauncher", go.transform, null, new Vector3 (0.3f, 1.5f, 0));
			AddBox (launcher, new Vector3 (0.2f, 0.2f, 1.2f), Vector3.zero).enabled = false;
			AddBody (launcher, true);
			var launch = Object ("LaunchPosition", launcher.transform, null, new Vector3 (0, 0.1f, 1));
			var bazooka = go.AddComponent<BazookaManController> ();
			Set (bazooka, "rocketLauncher", launcher);
			Set (bazooka, "rocket", Rocket ());
			Set (bazooka, "launchPosition", launch.transform);
			Set (bazooka, "rocketFireEffect", Object ("RocketFireEffect", launch.transform).AddComponent<ParticleSystem> ());
			go.AddComponent<NPCAnimationController> ();
			return go;
		}

		/// <summary>An alien that runs at the player inside its reach and attacks; a kill turns it into its ragdoll.</summary>
		static GameObject BuildAlien (Transform parent, Vector3 position)
		{
			var go = Person ("Alien", parent, "Enemy", position);
			AddSphere (go, 10, true);
			AddBody (go, true);
			go.AddComponent<NPCAttackController> ();
			var mesh = Object ("AlienMesh", go.transform);
			var ragdoll = Object ("AlienRagdoll", go.transform);
			var pelvis = AddBody (ragdoll, true, 5, 1);
			AddBox (ragdoll, new Vector3 (0.6f, 0.6f, 0.4f), new Vector3 (0, 1, 0));
			ragdoll.SetActive (false);
			var setter = go.AddComponent<RagdollSetter> ();
			Set (setter, "nonRagdollObjects", new[] { mesh });
			Set (setter, "ragdollObject", ragdoll);
			Set (setter, "pelvisRagdoll", pelvis);
			return go;
		}

		/// <summary>The soldiers standing south of the city from the start, well apart, and a bench on the tank's way.</summary>
		static void BuildEnemies ()
		{
			var enemies = Object ("Enemies").transform;
			BuildAlien (enemies, new Vector3 (0, 0, -300));
			PlaceInstance (Soldier (), enemies, new Vector3 (150, 0, -300));
			BuildBazookaMan (enemies, new Vector3 (400, 0, -300));
			var bench = Object ("Bench", enemies, "Bench", new Vector3 (240, 0, 10));
			AddBox (bench, new Vector3 (2, 1, 0.6f), new Vector3 (0, 0.5f, 0));
		}

		// ---- creatures and people ----

		/// <summary>The sea's fish and bather, the shore's crab, a pigeon, and the city's people in the group that the tutorial shows.</summary>
		static void BuildCreatures (GameObject seaArea, GameObject landArea)
		{
			var creatures = Object ("Creatures").transform;
			var humans = gameplayHumans.transform;

			// A fish that flees the player; its body renderer pauses it off screen.
			var fish = Object ("Fish", creatures, "fish", new Vector3 (0, 35, 800));
			fish.AddComponent<Animator> ();
			AddBox (fish, new Vector3 (0.6f, 0.6f, 1.5f), Vector3.zero);
			var swimmer = fish.AddComponent<Swimmer> ();
			swimmer.DoRun = true;
			swimmer.NavAreaParent = seaArea;
			var fishBody = Object ("FishBody", fish.transform);
			fishBody.AddComponent<MeshRenderer> ();
			fishBody.AddComponent<CameraRendererBasedOptimization> ();

			// A barracuda that chases and bites the player in its reach; tapping its selector aims the shark at it.
			var barracuda = Object ("Barracuda", creatures, "fish", new Vector3 (60, 35, 800));
			barracuda.AddComponent<Animator> ();
			AddBox (barracuda, new Vector3 (0.6f, 0.6f, 2), Vector3.zero);
			var attacker = barracuda.AddComponent<Swimmer> ();
			attacker.DoAttack = true;
			attacker.NavAreaParent = seaArea;
			Object ("Selector", barracuda.transform, null, new Vector3 (0, 1.5f, 0)).AddComponent<SelectorTarget> ();

			// A jellyfish whose bell stings and pushes back the player inside it.
			var jellyfish = Object ("Jellyfish", creatures, null, new Vector3 (-60, 35, 800));
			AddSphere (jellyfish, 2, true);
			jellyfish.AddComponent<JellyfishSting> ();

			// A bather on the sea surface who swims away from the player.
			var bather = Person ("Bather", creatures, "Enemy", new Vector3 (-40, 47, 760));
			var surface = bather.AddComponent<SurfaceMove> ();
			surface.DoRun = true;
			surface.NavAreaParent = seaArea;

			// A man walking about the square round the city's centre.
			Person ("SquareWalker", humans, null, new Vector3 (-100, 0, -10)).AddComponent<SurfaceMove> ().NavAreaParent = landArea;

			// A crab on the shore walking between its points, running while the player is near.
			var crabPoints = PointRow ("CrabPoints", creatures, new Vector3 (100, 0, 560), new Vector3 (120, 0, 560), new Vector3 (110, 0, 580));
			var crab = Object ("Crab", creatures, null, new Vector3 (100, 0, 550));
			crab.AddComponent<Animator> ();
			AddSphere (crab, 6, true);
			crab.AddComponent<NavMeshAgent> ();
			crab.AddComponent<AnimalBehaviour> ().PointsArray = crabPoints;

			// A man walking to the shelter, running once the player is within 20.
			var runner = Person ("Runner", humans, "Enemy", new Vector3 (-100, 0, -100));
			runner.AddComponent<NavMeshAgent> ();
			runner.AddComponent<walkRunAi> ().TargetPoint = Object ("Shelter", humans, null, new Vector3 (-100, 0, -180));

			// A pigeon that walks off, then flies away when the player comes close.
			var pigeon = Object ("Pigeon", creatures, null, new Vector3 (50, 0, -50));
			pigeon.AddComponent<Animator> ().enabled = false;
			AddBody (pigeon, false);
			AddSphere (pigeon, 10, true);
			pigeon.AddComponent<BirdsController> ();

			// A waving man, and a stroller who ragdolls when eaten.
			var waver = Person ("Waver", humans, "Enemy", new Vector3 (-20, 0, -60));
			var normal = waver.AddComponent<NormalHumanAI> ();
			normal.wave = true;
			normal.NormalAnimator = new RuntimeAnimatorController { name = "NormalHuman" };
			var stroller = Person ("Stroller", humans, "Enemy", new Vector3 (0, 0, -100));
			stroller.AddComponent<WanderingAI> ();
			stroller.AddComponent<DeAttachParent> ();
			Ragdoll (stroller);

			// A pedestrian whose animation and walk wait until its renderer is seen.
			var pedestrian = Person ("Pedestrian", humans, "Enemy", new Vector3 (-40, 0, -100));
			pedestrian.AddComponent<MeshRenderer> ();
			pedestrian.AddComponent<WanderingAI> ();
			pedestrian.AddComponent<RendrerPerformanceOptimization> ();
		}

		// ---- traffic ----

		/// <summary>The city's cars, in the group that the tutorial shows: a sedan on its path, a taxi on its route, a van on wheel colliders.</summary>
		static void BuildTraffic ()
		{
			var traffic = gameplayTraffic.transform;

			// A sedan looping its path, halting while anyone stands in front of it.
			var path = PointRow ("SedanPath", traffic, new Vector3 (-270, 0, 60), new Vector3 (-230, 0, 60), new Vector3 (-230, 0, -60), new Vector3 (-270, 0, -60));
			var sedan = Object ("Sedan", traffic, "TrafficCar", new Vector3 (-270, 0, -50));
			AddBox (sedan, new Vector3 (2, 1.5f, 4.5f), new Vector3 (0, 0.75f, 0));
			AddBody (sedan, true);
			AddBox (Object ("Sensor", sedan.transform, null, new Vector3 (0, 0, 4)), new Vector3 (2, 1.5f, 3), new Vector3 (0, 0.75f, 0), true);
			foreach (var z in new[] { 1.4f, -1.4f })
				Object ("SedanWheel", sedan.transform, null, new Vector3 (0.9f, 0.4f, z)).AddComponent<RotateBehaviour> ().RotationAmount = new Vector3 (360, 0, 0);
			var ai = sedan.AddComponent<TrafficAI> ();
			ai.path = path;
			ai.speed = 8;

			// A taxi driving its route once, stopping for the player or a person in front; the player's horn alert hears its Car tag.
			var route = Object ("TaxiRoute", traffic).transform;
			foreach (var p in new[] { new Vector3 (-200, 0.4f, -110), new Vector3 (-200, 0.4f, -50), new Vector3 (-200, 0.4f, 30) })
				AddBox (Object ("Waypoint", route, "Waypoint", p), new Vector3 (2, 0.8f, 2), Vector3.zero, true);
			var taxi = Object ("Taxi", traffic, "Car", new Vector3 (-200, 0, -150));
			AddBox (taxi, new Vector3 (2, 1.5f, 4.5f), new Vector3 (0, 0.75f, 0));
			AddBody (taxi, false, 1000);
			var stop = Object ("StopTrigger", taxi.transform, "Car", new Vector3 (0, 2.6f, 3.5f));
			AddBox (stop, new Vector3 (2.5f, 2.8f, 3), Vector3.zero, true);
			stop.AddComponent<CarStopScript> ();
			foreach (var z in new[] { 1.4f, -1.4f })
				Object ("TaxiWheel", taxi.transform, null, new Vector3 (0.9f, 0.4f, z)).AddComponent<WheelRotate> ();
			taxi.AddComponent<CarMove> ().PointsParent = route.gameObject;

			// A van driven by its wheel colliders round its path.
			var vanPath = PointRow ("VanPath", traffic, new Vector3 (-270, 0, -270), new Vector3 (-230, 0, -270), new Vector3 (-230, 0, -230), new Vector3 (-270, 0, -230));
			var van = Object ("Van", traffic, "TrafficCar", new Vector3 (-270, 0, -290));
			AddBox (van, new Vector3 (2, 2, 5), new Vector3 (0, 1.2f, 0));
			AddBody (van, false, 150);
			var car = van.AddComponent<CarControllerTraffic> ();
			car.centerOfMass = new Vector3 (0, -0.5f, 0);
			car.pathGroup = vanPath;
			var wheels = new WheelCollider[4];
			string[] names = { "WheelFL", "WheelFR", "WheelRL", "WheelRR" };
			for (int i = 0; i < 4; i++) {
				var w = Object (names [i], van.transform, null, new Vector3 (i % 2 == 0 ? -0.9f : 0.9f, 0.4f, i < 2 ? 1.6f : -1.6f));
				wheels [i] = w.AddComponent<WheelCollider> ();
				wheels [i].radius = 0.4f;
				Object ("WheelMesh", w.transform, i < 2 ? "FW" : null).AddComponent<WheelRotate1> ().wheel = wheels [i];
			}
			car.wheelFL = wheels [0]; car.wheelFR = wheels [1]; car.wheelRL = wheels [2]; car.wheelRR = wheels [3];
		}

		// ---- breakables ----

		/// <summary>What breaks: the cage and the boats at sea, the tube and the bridge in the park, a tree and a building in the city.</summary>
		static void BuildBreakables (GameObject seaArea, GameObject landArea)
		{
			var breakables = Object ("Breakables").transform;

			// An underwater cage that breaks after three hard hits and frees the fish inside.
			var cage = Object ("Cage", breakables, "Breakable", new Vector3 (-50, 35, 800));
			AddBox (cage, new Vector3 (4, 4, 4), Vector3.zero);
			AddBody (cage, true);
			var bars = Object ("CageBars", cage.transform);
			AddBox (bars, new Vector3 (4, 0.2f, 0.2f), new Vector3 (0, 2, 0));
			AddBody (bars, true);
			var caged = Object ("CagedFish", cage.transform, "fish");
			caged.AddComponent<Animator> ();
			AddBox (caged, new Vector3 (0.6f, 0.6f, 1.5f), Vector3.zero);
			var cagedSwimmer = caged.AddComponent<Swimmer> ();
			cagedSwimmer.isActive = false;
			cagedSwimmer.NavAreaParent = seaArea;
			cage.AddComponent<BreakingCage> ();

			// A glass tube in the park: a shot shatters it and throws the man held in it at the player.
			var held = Person ("TubeMan", breakables, "Enemy", new Vector3 (-300, 0, 300));
			var heldMove = held.AddComponent<SurfaceMove> ();
			heldMove.isActive = false;
			heldMove.NavAreaParent = landArea;
			var tube = Object ("Glass_Tube", breakables, "Breakable", new Vector3 (-300, 0, 300));
			AddBox (tube, new Vector3 (3, 5, 3), new Vector3 (0, 2.5f, 0));
			AddMesh (tube, GridMesh (1, 3));
			tube.AddComponent<SplitMeshIntoTriangles> ();
			tube.AddComponent<BreakingTube> ().Enemies = new[] { heldMove };

			// A footbridge that falls on its third blow; the man on it lands in the park and walks on.
			var landing = Object ("BridgeLanding", breakables, null, new Vector3 (-300, 0, 330));
			var landingMove = landing.AddComponent<SurfaceMove> ();
			landingMove.isActive = false;
			landingMove.NavAreaParent = landArea;
			var bridge = Object ("Bridge", breakables, null, new Vector3 (-300, 5, 450));
			AddBox (bridge, new Vector3 (10, 1, 30), Vector3.zero);
			AddMesh (bridge, GridMesh (2, 10));
			bridge.AddComponent<SplitMeshIntoTriangles> ();
			var walker = Person ("BridgeWalker", bridge.transform, "Enemy", new Vector3 (0, 0.5f, 0));
			var walkerMove = walker.AddComponent<SurfaceMove> ();
			walkerMove.isActive = false;
			walkerMove.NavAreaParent = landArea;
			var bridgeBreak = bridge.AddComponent<BridgeBreak> ();
			bridgeBreak.Parent = bridge;
			bridgeBreak.Cube = landing;
			bridgeBreak.Health = 2;

			// A tree that tips when the player runs into it, and a building worn down by pushing against it.
			var tree = Object ("Tree", breakables, "Tree", new Vector3 (20, 0, 20));
			AddBox (tree, new Vector3 (1, 6, 1), new Vector3 (0, 3, 0));
			AddBody (tree, false, 50, 2);
			Set (tree.AddComponent<treescript> (), "leavesEffect", Effect ("Leaves"));
			var building = Object ("Building", breakables, "Building", new Vector3 (-40, 0, -40));
			AddBox (building, new Vector3 (10, 20, 10), new Vector3 (0, 10, 0));
			building.AddComponent<ObjectShake> ();

			// A motor boat with its passenger, a jet ski with its driver, and a rowing boat that splinters on contact.
			var boat = Object ("Boat", breakables, "boat", new Vector3 (60, 47, 760));
			AddBox (boat, new Vector3 (3, 2, 6), new Vector3 (0, 1, 0));
			var boatMove = boat.AddComponent<SurfaceMove> ();
			boatMove.movementSpeed = 3;
			boatMove.NavAreaParent = seaArea;
			var passenger = Person ("Passenger", boat.transform, null, new Vector3 (0, 1, 0));
			var sitting = passenger.AddComponent<NormalHumanAI> ();
			sitting.sit = true;
			sitting.NormalAnimator = new RuntimeAnimatorController { name = "NormalHuman" };

			var jetSki = Object ("Jetski", breakables, "JetSki", new Vector3 (100, 47.6f, 760));
			AddBox (jetSki, new Vector3 (1.5f, 1.5f, 3), new Vector3 (0, 0.75f, 0));
			var jetMove = jetSki.AddComponent<SurfaceMove> ();
			jetMove.movementSpeed = 6;
			jetMove.NavAreaParent = seaArea;
			var hull = Object ("Hull", Object ("Jet_Ski_Boat_Animation_final", jetSki.transform).transform);
			AddMesh (hull, GridMesh (1, 2));
			hull.AddComponent<SplitMeshIntoTriangles> ();
			hull.AddComponent<CameraRendererBasedOptimization> ();
			var driver = Person ("JetSkiDriver", jetSki.transform, null, new Vector3 (0, 0.8f, 0));
			driver.GetComponent<Animator> ().enabled = false;
			var driverMove = driver.AddComponent<SurfaceMove> ();
			driverMove.isActive = false;
			driverMove.NavAreaParent = seaArea;
			Object ("Jet_Ski_Handle", driver.transform, null, new Vector3 (0, 1, 0.5f));
			jetSki.AddComponent<JetSki> ().Driver = driver;

			var rowingBoat = Object ("RowingBoat", breakables, "woodenboat", new Vector3 (-60, 47, 760));
			AddBox (rowingBoat, new Vector3 (2, 1, 4), new Vector3 (0, 0.5f, 0));
			Object ("Oars", rowingBoat.transform, null, new Vector3 (0, 0.8f, 0));
			rowingBoat.AddComponent<PlayerTriggersWithBoat> ();
		}

		// ---- scenery effects and tools ----

		/// <summary>The camera and scenery effects, an overlay canvas and the tools.</summary>
		static void BuildScenery ()
		{
			var scenery = Object ("Scenery").transform;
			var mainCamera = GameObject.FindWithTag ("MainCamera").GetComponent<Camera> ();

			// The fly-through: a camera flying round the waypoints under its route.
			var route = Object ("FlyRoute", scenery, null, new Vector3 (0, 80, 0));
			route.AddComponent<WaypointCam> ();
			foreach (var p in new[] { new Vector3 (200, 80, 0), new Vector3 (200, 80, 200), new Vector3 (0, 80, 200) })
				Object ("Waypoint", route.transform).transform.position = p;
			var flyCam = Object ("FlyCamera", scenery, null, new Vector3 (0, 80, -50));
			flyCam.AddComponent<Camera> ();
			flyCam.AddComponent<FlyCam> ();

			// A tweened tour along four marks, a tree sprite facing the camera, a floating label, the water reflection.
			var tour = Object ("Tour", scenery);
			var blimp = Object ("Blimp", scenery, null, new Vector3 (-100, 60, -100));
			var allign = tour.AddComponent<AllignScript> ();
			allign.follower = blimp.transform;
			allign.mover = new[] { new Vector3 (-100, 60, 0), new Vector3 (0, 60, 100), new Vector3 (100, 60, 0), new Vector3 (0, 60, -100) }
				.Select ((p, i) => Object ("TourMark" + i, tour.transform, null, p).transform).ToArray ();
			var billboard = Object ("BillboardTree", scenery, null, new Vector3 (30, 0, 30));
			billboard.AddComponent<MeshRenderer> ();
			billboard.AddComponent<CameraFacingBillboard> ().m_Camera = mainCamera;
			var label = Object ("FloatingText", scenery, null, new Vector3 (0, 5, 10));
			label.AddComponent<MeshRenderer> ();
			label.AddComponent<fadeOutText> ();
			var probe = Object ("ReflectionProbe", scenery);
			probe.AddComponent<ReflectionProbe> ();
			probe.AddComponent<RealtimeReflection> ();

			// Weather and sea: rain over the player, lightning flashing from its mark, waves on the sea mesh.
			var rain = Object ("Rain", scenery, null, new Vector3 (0, 30, 0));
			rain.AddComponent<ParticleSystem> ();
			rain.AddComponent<RainPositionController> ();
			Object ("LightningPos", scenery, "LightningPos", new Vector3 (50, 60, 50)).transform.rotation = Quaternion.Euler (60, 30, 0);
			var thunder = Object ("Thunder", scenery, null, new Vector3 (0, 60, 0));
			thunder.AddComponent<Light> ();
			thunder.AddComponent<ThunderRotation> ();
			var sea = Object ("Sea", scenery, null, new Vector3 (0, 47.6f, 800));
			AddMesh (sea, GridMesh (4, 200));
			sea.AddComponent<WavesGenerator> ();

			// The zone round the stroller that wakes people inside it, a looping explosion, wreckage that clears itself.
			var range = Object ("NPCRange", scenery, null, new Vector3 (0, 0, -100));
			AddSphere (range, 10, true);
			AddBody (range, true);
			range.AddComponent<NPCDisableEnableInSpecificRange> ();
			var demo = Object ("ExplosionDemo", scenery, null, new Vector3 (0, 0, -400));
			Object ("Blast", demo.transform).AddComponent<ParticleSystem> ();
			demo.AddComponent<ExplosionDemoReactivator> ();
			Object ("Wreckage", scenery, null, new Vector3 (10, 0, -400)).AddComponent<Destroy> ();
			Object ("Smoke", scenery, null, new Vector3 (20, 0, -400)).AddComponent<destroyAfter> ().secondsToDestroy = 6;

			// The overlay: a pulsing hint, the feed-the-player flash, the score event panel and the recording button.
			var overlay = Object ("ActorsCanvas", scenery);
			overlay.AddComponent<Canvas> ();
			var hint = Object ("TapHint", overlay.transform);
			hint.AddComponent<ImageFader> ().img = hint.AddComponent<Image> ();
			var feed = Object ("FeedPlayer", overlay.transform);
			feed.AddComponent<CanvasGroup> ();
			feed.AddComponent<FeedPlayerController> ();
			var scoreEvent = Object ("ScoreEvent", overlay.transform);
			var events = scoreEvent.AddComponent<ScoreEventManager> ();
			Set (events, "eventCanvasGroup", scoreEvent.AddComponent<CanvasGroup> ());
			Set (events, "eventText", Object ("EventText", scoreEvent.transform).AddComponent<Text> ());
			var record = Object ("RecordButton", overlay.transform);
			record.AddComponent<Image> ();
			var recording = record.AddComponent<RecordingScript> ();
			record.AddComponent<Button> ().onClick.AddListener (recording.recordingClicked);

			// The tools: K saves a screenshot, the FPS label, and the movie played at the start.
			var tools = Object ("Tools", scenery);
			tools.AddComponent<ScreenShot> ();
			tools.AddComponent<ExplosionsFPS> ();
			Object ("Movie", scenery).AddComponent<PlayMovie> ();
		}
	}
}
