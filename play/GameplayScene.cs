// The gameplay scene: the manager, the player spawn and its per-level points, the follow camera,
// the HUD with its control panels, the tutorial and the level data; and the player prefab and the
// projectiles that the attacks load by path.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

namespace Play
{
	public static partial class Scenes
	{
		/// <summary>The scene that MenuManager.LoadScene loads.</summary>
		public const string GameplayScene = "Ultimate Shark Attack 2017";
		/// <summary>UserPrefs.currentLevel runs 0 to 23: one spawn point and one jump base each.</summary>
		internal const int LevelCount = 24;
		// Prefabs that the scene's inspector fields point at; the code does not load them by path.
		const string PlayerPath = "Prefabs/Player", Spell2Path = "Prefabs/Spell2Effect";

		/// <summary>The groups that TutorialManager shows once the tutorial is finished: the city's people and traffic go in them.</summary>
		internal static GameObject gameplayHumans, gameplayTraffic;
		/// <summary>Spawns a level's enemies; its enemy prefab fields are the actors' to fill.</summary>
		internal static LevelConfigurationManager levelEnemies;

		/// <summary>Where the player starts level i, facing +z: a 6 x 4 grid of the city, 60 apart.</summary>
		internal static Vector3 LevelPoint (int level)
		{
			return new Vector3 (level % 6 * 60, 0, level / 6 * 60);
		}

		static void RegisterGameplay ()
		{
			Engine.RegisterScene (GameplayScene, BuildGameplay);
			foreach (var name in new[] { "BulletFire", "MissleFire", "MouthBlast", "ShoulderBlast", "ShoulderFire", "AutoFire" })
				Engine.RegisterPrefab ("Effects/" + name, () => PlayerBullet (name, name != "BulletFire"));
			Engine.RegisterPrefab (PlayerPath, PlayerPrefab);
			Engine.RegisterPrefab (Spell2Path, Spell2Effect);
			Engine.RegisterPrefab ("Effects/Fireball1", Fireball);
			Engine.RegisterPrefab ("Effects/LionClone", LionClone);
			Engine.RegisterPrefab ("Single Joystick", SingleJoystick);
		}

		/// <summary>
		/// The gameplay scene. Creation order is the order of Awake and Start: the player is spawned
		/// before the camera looks for its EmptyBody, and the chase trigger finds the tutorial popups
		/// before the tutorial hides them.
		/// </summary>
		static void BuildGameplay ()
		{
			var manager = Object ("Manager", null, "Manager");
			var references = manager.AddComponent<References> ();
			var points = manager.AddComponent<PointsManager> ();
			manager.AddComponent<PauseResume> ();
			manager.AddComponent<DeviceSpecificationCheck> ();
			var shadows = manager.AddComponent<ShadowsPerDevice> ();
			references.hit_effects = new[] { Effect ("HitEffect1"), Effect ("HitEffect2") };
			references.lightningEffect = Effect ("Lightning");
			references.sparks = Effect ("Sparks");

			var ground = Object ("Ground", null, "Road");
			var box = ground.AddComponent<BoxCollider> ();
			box.center = new Vector3 (150, -0.5f, 90);
			box.size = new Vector3 (1000, 1, 1000);
			// The sea from the shore, where the ground ends at z 590, out past the sea's creatures; its surface at 47.6.
			AddBox (Object ("Water", null, "Water"), new Vector3 (1000, 100, 320), new Vector3 (150, -2.4f, 750), true);
			var sun = Object ("Directional Light").AddComponent<Light> ();
			shadows.ObjectsCastingShadows = new MeshRenderer[0];
			shadows.ObjectsReciveingShadows = new[] { ground.AddComponent<MeshRenderer> () };
			shadows.Lights = new[] { sun };
			Object ("camera_switch_point_super_villian_fight", null, null, LevelPoint (0) + new Vector3 (0, 4, -6));

			var spawn = Object ("PlayerSpawnManager");
			var player = (GameObject)Resources.Load (PlayerPath);
			Set (spawn.AddComponent<PlayerSpawnManager> (), "playerPrefab", new[] { player, player, player, player });
			var positions = Object ("PlayerPositions").transform;
			for (int i = 0; i < LevelCount; i++) Object ("Level" + (i + 1), positions, null, LevelPoint (i));
			spawn.AddComponent<PlayerAndLevelsPositionListener> ().player_position_parent = positions;

			var camera = Object ("Main Camera", null, "MainCamera", LevelPoint (UserPrefs.currentLevel) + new Vector3 (0, 6, -8));
			camera.AddComponent<Camera> ();
			var horn = camera.AddComponent<AudioSource> ();
			horn.playOnAwake = false;
			horn.clip = new AudioClip { name = "Horn" };
			camera.AddComponent<GameOverManager> ();
			var follow = camera.AddComponent<SmoothFollowNew> ();
			follow.distance = 8;
			follow.height = 6;
			follow.rotationDamping = 3;
			follow.heightDamping = 2;
			camera.AddComponent<ObjectShake> ();
			camera.AddComponent<CameraCollision> ();
			camera.AddComponent<ManualCameraClipping> ();
			camera.AddComponent<SphereCollider> ().isTrigger = true;
			camera.AddComponent<Rigidbody> ().isKinematic = true;

			var chase = Object ("ChaseTrigger", null, null, LevelPoint (1) + new Vector3 (0, 1, 12));
			AddBox (chase, new Vector3 (20, 2, 12), Vector3.zero, true);
			chase.AddComponent<Rigidbody> ().isKinematic = true;
			chase.AddComponent<TutorialTrigger> ();

			var hud = Hud (references, points);
			StickBodies (); // before the tutorial hides the joystick
			var tutorial = Tutorial (hud, references);

			references._eventHandlerHUD = hud;
			references._tutorialManager = tutorial;
			references._pointsmanager = points;
			references.smooth_follow = follow;

			gameplayHumans = Inactive (Object ("Humans"));
			gameplayTraffic = Inactive (Object ("TrafficCars"));
			tutorial.Humans = gameplayHumans;
			tutorial.TrafficCar = gameplayTraffic;
			tutorial.Level1Data = LevelData (0, 4, 3);
			tutorial.Level2Data = LevelData (1, 9, 0);
			tutorial.Level3Data = LevelData (2, 12, 0);
			tutorial.Level4Data = LevelData (3, 14, 0);
			AddBox (Object ("TutorialPoint", tutorial.Level1Data.transform, "Tutorial", LevelPoint (0) + new Vector3 (0, 1, 8)), new Vector3 (12, 2, 4), Vector3.zero, true);

			levelEnemies = Object ("LevelConfigurationManager").AddComponent<LevelConfigurationManager> ();
			var regions = new Transform[4][];
			for (int r = 0; r < 4; r++) {
				regions [r] = new Transform[6];
				for (int i = 0; i < 6; i++)
					regions [r] [i] = Object ("Region" + (r + 1) + "Point" + (i + 1), levelEnemies.transform, null, new Vector3 (r % 2 * 180 + i * 30 - 15, 0, r / 2 * 120 + 30)).transform;
			}
			levelEnemies.PointsRegion1 = regions [0];
			levelEnemies.PointsRegion2 = regions [1];
			levelEnemies.PointsRegion3 = regions [2];
			levelEnemies.PointsRegion4 = regions [3];

			var jumpBases = Object ("JumpBaseObjects");
			jumpBases.AddComponent<JumpBaseObjectsController> ();
			for (int i = 0; i < LevelCount; i++) Object ("JumpBase" + (i + 1), jumpBases.transform, null, LevelPoint (i) + new Vector3 (0, 0, 20));

			BuildActors ();
		}

		/// <summary>The HUD canvas: prey count, score popup, health bars, joystick, the four control panels and the transform buttons.</summary>
		static EventHandlerHUD Hud (References references, PointsManager points)
		{
			var go = Object ("Hud", null, "Hud");
			go.AddComponent<Canvas> ();
			go.AddComponent<CanvasGroup> ();
			go.AddComponent<JoyStickInsantiate> ();
			var hud = go.AddComponent<EventHandlerHUD> ();
			var t = go.transform;
			hud.preyCountLabel = Widget<Text> ("txt_PreyCount", t);
			points.points_text = Widget<Text> ("txt_Points", t);
			points.points_text.gameObject.AddComponent<Animator> ();
			hud.playerHealthBar = Widget<Image> ("bar_PlayerHealthFill", t);
			hud.enemy_health_bar = Object ("EnemyHealthBar", t);
			hud.enemyHealthBar = Widget<Image> ("bar_EnemyHealthFill", hud.enemy_health_bar.transform);
			hud.LoadingImage = Widget<Image> ("LoadingImage", t).gameObject;
			hud.GrabCallOut = Inactive (Widget<Image> ("GrabCallOut", t).gameObject);
			hud.Joystick = Object ("Joystick", t, "Joystick");
			hud.Joystick.AddComponent<EasyMobileJoystick> ();
			hud.runSprite = Resources.Load<Sprite> ("Sprites/Run");
			hud.walkSprite = Resources.Load<Sprite> ("Sprites/Walk");

			var roboLand = Inactive (Object ("RoboLandControls", t)).transform;
			hud.SimpleAttackBtn = Widget<Button> ("btn_SimpleAttack", roboLand).gameObject;
			hud.simple_attack_timer = Widget<Image> ("img_SimpleAttackTimer", hud.SimpleAttackBtn.transform);
			hud.stompLandButton = hud.StompAttackBtn = Widget<Button> ("btn_Stomp", roboLand).gameObject;
			hud.stomp_attack_timer = Widget<Image> ("img_StompTimer", hud.StompAttackBtn.transform);
			hud.rightAttackButton = Widget<Button> ("btn_Grab", roboLand).gameObject;
			hud.special_attack_timmer = Widget<Image> ("img_SpecialAttackTimer", hud.rightAttackButton.transform);
			hud.leftAttackButton = hud.GunFire = Widget<Button> ("btn_Fire", roboLand).gameObject;
			hud.MissleFire = Widget<Button> ("btn_Missile", roboLand).gameObject;
			hud.runButton = Widget<Button> ("btn_Run", roboLand).gameObject;

			var roboWater = Inactive (Object ("RoboWaterControls", t)).transform;
			hud.stompWaterButton = Widget<Button> ("btn_StompWater", roboWater).gameObject;
			hud.lazerAttack = Widget<Button> ("btn_Laser", roboWater).gameObject;

			var sharkLand = Inactive (Object ("SharkLandControls", t)).transform;
			hud.TailAttack = Widget<Button> ("btn_TailAttack", sharkLand).gameObject;
			hud.biteAttackBtn = Widget<Button> ("btn_Bite", sharkLand).gameObject;
			hud.FireAttack = Widget<Button> ("btn_SharkFire", sharkLand).gameObject;
			hud.spinAttackBtn = Widget<Button> ("btn_SharkStomp", sharkLand).gameObject;

			var sharkWater = Inactive (Object ("SharkWaterControls", t)).transform;
			var speed = Widget<Image> ("btn_Speed", sharkWater).gameObject;
			speed.AddComponent<ETCButton> ();
			var toggle = speed.AddComponent<UIButtonToggle> ();
			toggle.FillImage = Widget<Image> ("img_SpeedFill", speed.transform);
			toggle.pressedImg = Resources.Load<Sprite> ("Sprites/Speed");

			// The robot's jets (the up button) work on land and in water; the level-4 tutorial shows it on land.
			hud.jetsButton = Widget<Button> ("btn_Jets", t).gameObject;
			references.roboLandControls = roboLand.gameObject;
			references.roboWaterControls = roboWater.gameObject;
			references.sharkLandControls = sharkLand.gameObject;
			references.sharkWaterControls = sharkWater.gameObject;
			references.sharkTransformButton = Widget<Button> ("btn_TransformShark", t).gameObject;
			references.robotTransformButton = Widget<Button> ("btn_TransformRobot", t).gameObject;
			return hud;
		}

		/// <summary>The tutorial canvas: its popups over the HUD's buttons, the chase callout and the controls panel that its Okay button closes.</summary>
		static TutorialManager Tutorial (EventHandlerHUD hud, References references)
		{
			var go = Object ("TutorialCanvas");
			go.AddComponent<Canvas> ();
			go.AddComponent<CanvasGroup> ();
			var tutorial = go.AddComponent<TutorialManager> ();
			var t = go.transform;
			tutorial.SimpleAttackButton = hud.SimpleAttackBtn;
			tutorial.TailAttackButton = hud.TailAttack;
			tutorial.SpecialAttackButton = hud.rightAttackButton;
			tutorial.FireBallAttackButton = hud.leftAttackButton;
			tutorial.StompAttackButton = hud.stompLandButton;
			tutorial.TransformButton = references.sharkTransformButton;
			tutorial.WalkRunToggle = hud.runButton;
			tutorial.JetsButton = hud.jetsButton;
			tutorial.JoystickPopup = Widget<Image> ("JoystickPopup", t).gameObject;
			tutorial.SimpleAttackButtonPopup = Widget<Image> ("SimpleAttackPopup", t).gameObject;
			tutorial.StompAttackButtonPopup = Widget<Image> ("StompAttackPopup", t).gameObject;
			tutorial.SpellAttack1ButtonPopup = Widget<Image> ("SpecialAttackPopup", t).gameObject;
			tutorial.TransformPopup = Widget<Image> ("TransformPopup", t).gameObject;
			tutorial.KillingTutorial = Widget<Image> ("KillingPopup", t).gameObject;
			tutorial.WalkRunTutorial = Widget<Image> ("WalkRunPopup", t).gameObject;
			tutorial.JetsPopup = Widget<Image> ("JetsPopup", t).gameObject;
			tutorial.swipPopup = Widget<Image> ("SwipePopup", t).gameObject;
			tutorial.NotInRangePopup = Inactive (Widget<Image> ("NotInRangePopup", t).gameObject);
			Widget<Text> ("Text", Widget<Image> ("ChaseToKill", t).transform);
			var panel = Object ("ControlsPanel", t, "Tutorial");
			panel.AddComponent<PauseResume> ();
			Widget<Button> ("btn_Okay", panel.transform).gameObject.AddComponent<CancelTutorial> ();
			return tutorial;
		}

		/// <summary>A tutorial level's data: people standing near its spawn point, a ring of them ahead and, if asked, a second ring further on.</summary>
		static GameObject LevelData (int level, int near, int far)
		{
			var data = Inactive (Object ("Level" + (level + 1) + "Data"));
			for (int i = 0; i < near + far; i++) {
				float angle = i * Mathf.PI * 2 / (i < near ? near : far);
				var center = LevelPoint (level) + new Vector3 (0, 0, i < near ? 12 : 27);
				var human = Object (i % 2 == 0 ? "Tutorial Human" : "Tutorial Human Female", data.transform, "Enemy", center + new Vector3 (Mathf.Cos (angle), 0, Mathf.Sin (angle)) * 2.5f);
				human.AddComponent<CapsuleCollider> ().center = Vector3.up;
				human.AddComponent<Animator> ();
			}
			return data;
		}

		/// <summary>
		/// The player prefab, one for all four players (PlayerTextureHandler picks the skin): the root
		/// moves on land by its CharacterController and in water by its Rigidbody, with the robot, the
		/// shark and the shift between them as children. Animation events fire on the Robo, Shark and
		/// Shift objects.
		/// </summary>
		static GameObject PlayerPrefab ()
		{
			var root = new GameObject ("Player") { tag = "Player" };
			var t = root.transform;
			root.AddComponent<Rigidbody> ().isKinematic = true;
			root.AddComponent<CharacterController> ().center = Vector3.up;
			root.AddComponent<Animator> ();
			var player = root.AddComponent<PlayerController> ();
			root.AddComponent<HealthController> ().health = 20;
			root.AddComponent<NPCDetectionManager> ();
			root.AddComponent<SharkController> ();
			root.AddComponent<PropsUpdateScore> ();
			root.AddComponent<HornAlert> ();
			// The body box is a thin core of the controller: a bullet or rocket meets the controller more than a physics step before the box and is gone by then.
			var box = root.AddComponent<BoxCollider> ();
			box.center = Vector3.up;
			box.size = new Vector3 (0.1f, 1, 0.1f);
			// The body's own trigger, so that only its contacts with buildings and trees reach the collision script.
			var bodyTrigger = Object ("BodyTrigger", t);
			AddBox (bodyTrigger, new Vector3 (1.2f, 2, 1.2f), Vector3.up, true);
			bodyTrigger.AddComponent<Rigidbody> ().isKinematic = true;
			bodyTrigger.AddComponent<PlayerCollisionController> ();
			var emptyBody = Object ("EmptyBody", t, null, new Vector3 (0, 2, 0)).transform;
			player.camTarget = player.camTransformeTarget = emptyBody;
			player.roboCamPos = Object ("RoboCamPos", t, null, new Vector3 (0, 2, 0)).transform;
			player.sharkCamPos = Object ("SharkCamPos", t, null, new Vector3 (0, 1, 2)).transform;
			AddBox (Object ("GroundDetect", t), new Vector3 (1, 0.4f, 1), Vector3.zero, true).gameObject.AddComponent<GroundDetect> ();

			var robo = Object ("Robo", t);
			player.Robo = robo;
			robo.AddComponent<Animator> ();
			var attack = robo.AddComponent<PlayerAttackController> ();
			var roboAttack = robo.AddComponent<RoboAttackController> ();
			var r = robo.transform;
			var body = Object ("RoboBody", r);
			body.AddComponent<SkinnedMeshRenderer> ();
			body.AddComponent<PlayerTextureHandler> ().material = new[] { Skin (0), Skin (1), Skin (2), Skin (3) };
			attack.Head = Object ("Head", r, null, new Vector3 (0, 3, 0.3f)).transform;
			attack.Mouth = Object ("Mouth", r, null, new Vector3 (0, 2.8f, 0.8f));
			attack.FirePoint = Object ("FirePoint", r, null, new Vector3 (0, 2.8f, 0.8f));
			attack.Hand = Object ("Hand", r, null, new Vector3 (0.8f, 1.5f, 0.6f));
			attack.GrabPosition = Object ("GrabPosition", r, null, new Vector3 (0.8f, 2, 0.8f));
			attack.attackPoint = attack.Spell2AttackTarget = attack.meteorRainMobileEffectTarget = Object ("AttackPoint", r, null, new Vector3 (0, 1, 15));
			attack.laserAttack = Object ("LaserAttack", attack.Mouth.transform);
			attack.laserAttackTransform = attack.laserAttack.transform;
			attack.WinEffectObj = Inactive (Object ("WinEffect", r));
			attack.TrailEffect = Inactive (Object ("TrailEffect", r));
			attack.punchJumpStompEffect = Inactive (Object ("PunchJumpStompEffect", r));
			attack.punchJumpStompEffect2 = Inactive (Object ("PunchJumpStompEffect2", r));
			attack.playerPlevis = r;
			attack.player_hit_Effect_position = attack.groundBeatEffectRightHandTransform = attack.Hand.transform;
			attack.groundBeatEffectleftHandTransform = Object ("LeftHand", r, null, new Vector3 (-0.8f, 1.5f, 0.6f)).transform;
			attack.stompAttackTransform = roboAttack.stompAttackTransform = Object ("StompPoint", r, null, new Vector3 (0, 0, 1.5f)).transform;
			attack.AtEffect = Effect ("AttackEffect");
			attack.cracks = Effect ("Cracks");
			attack.effectForSpell2Attack = (GameObject)Resources.Load (Spell2Path);
			attack.squashEffects = new[] { Effect ("Squash") };
			attack.FireEffect = Effect ("FireEffect");
			attack.hit_effects = new[] { Effect ("HitEffect1"), Effect ("HitEffect2") };
			attack.groundBeatEffectSmall = Effect ("GroundBeatSmall");
			attack.groundBeatEffectBig = Effect ("GroundBeatBig");
			attack.stompEffect = roboAttack.stompEffect = Effect ("StompEffect");
			var fire1 = Object ("FirePosition1", r, null, new Vector3 (-0.8f, 2, 0.8f));
			var fire2 = Object ("FirePosition2", r, null, new Vector3 (0.8f, 2, 0.8f));
			roboAttack.FirePosition1 = fire1;
			roboAttack.FirePosition2 = fire2;
			roboAttack.BulletsFire1 = fire1.transform;
			roboAttack.BulletsFire2 = fire2.transform;
			roboAttack.RoboCarPos = Object ("RoboCarPos", r, null, new Vector3 (0, 2.5f, 1.5f)).transform;
			roboAttack.EmptyBody = emptyBody;
			roboAttack.BodyParent = r;
			roboAttack.RootParent = t;
			var rightPrint = Object ("RightFootPrint", r, null, new Vector3 (0.4f, 0, 0)).AddComponent<ParticleSystem> ();
			var leftPrint = Object ("LeftFootPrint", r, null, new Vector3 (-0.4f, 0, 0)).AddComponent<ParticleSystem> ();
			Set (roboAttack, "RightFootPrint", rightPrint);
			Set (roboAttack, "LeftFootPrint", leftPrint);
			Set (player, "RightFootPrint", rightPrint);
			Set (player, "LeftFootPrint", leftPrint);
			var jets = Object ("Jets", r, null, new Vector3 (0, 2, -0.5f));
			Set (player, "JetAnimator", jets.AddComponent<Animator> ());
			player.jetEffectParticle1 = Inactive (Object ("JetParticle1", jets.transform));
			player.jetEffectParticle2 = Inactive (Object ("JetParticle2", jets.transform));

			var shark = Inactive (Object ("Shark", t));
			player.Shark = shark;
			shark.AddComponent<Animator> ();
			var bite = shark.AddComponent<SharkAttackController> ();
			var s = shark.transform;
			bite.headOfCroc = Object ("SharkHead", s, null, new Vector3 (0, 1, 3)).transform;
			var jaw = Object ("Jaw", bite.headOfCroc, null, new Vector3 (0, -0.3f, 0.5f)).transform;
			var mouth = Object ("SharkMouth", s, null, new Vector3 (0, 1, 3.5f));
			mouth.AddComponent<SphereCollider> ().isTrigger = true;
			mouth.AddComponent<NpcDetection> ().Jaw = jaw;
			bite.FirePosition1 = Object ("SharkFirePosition", s, null, new Vector3 (0, 1, 3.6f));
			bite.ShoulderPosition1 = Object ("Shoulder1", s, null, new Vector3 (-0.8f, 1.5f, 1));
			bite.ShoulderPosition2 = Object ("Shoulder2", s, null, new Vector3 (0.8f, 1.5f, 1));
			bite.CrawlPosition1 = Object ("Crawl1", s, null, new Vector3 (-0.8f, 1, 2));
			bite.CrawlPosition2 = Object ("Crawl2", s, null, new Vector3 (0.8f, 1, 2));
			bite.attackPoint = Object ("SharkAttackPoint", s, null, new Vector3 (0, 1, 10));
			bite.tailtrail = Inactive (Object ("TailTrail", s, null, new Vector3 (0, 1, -2)));
			bite.SplashEffect = Inactive (Object ("Splash", s));
			bite.stompAttackTransform = Object ("SharkStompPoint", s, null, new Vector3 (0, 0, 2)).transform;
			bite.stompAttackTransform2 = Object ("SharkStompPoint2", s, null, new Vector3 (0, 0, -2)).transform;
			bite.stompEffect = Effect ("StompEffect");
			bite.stompEffect2 = Effect ("BloodExplosion");
			bite.EmptyBody = emptyBody;
			bite.BodyParent = s;
			bite.RootParent = t;
			Set (bite, "RightFootPrint", Object ("SharkRightPrint", s).AddComponent<ParticleSystem> ());
			Set (bite, "LeftFootPrint", Object ("SharkLeftPrint", s).AddComponent<ParticleSystem> ());

			var shift = Inactive (Object ("Shift", t));
			player.shift = shift;
			shift.AddComponent<Animator> ();
			shift.AddComponent<AnimatorShiftCall> ().PC = player;
			return root;
		}

		/// <summary>A projectile that the robot or the shark fires: it flies on its own forward axis and hits what its trigger enters.</summary>
		static GameObject PlayerBullet (string name, bool missile)
		{
			var go = new GameObject (name);
			go.AddComponent<SphereCollider> ().isTrigger = true;
			go.AddComponent<Rigidbody> ().useGravity = false;
			go.AddComponent<MoverBullet> ().missile = missile;
			return go;
		}

		/// <summary>The effect of the robot's second spell, given the target it flies at.</summary>
		static GameObject Spell2Effect ()
		{
			var go = new GameObject ("Spell2Effect");
			go.AddComponent<EffectSettings> ();
			return go;
		}

		/// <summary>The robot's fireball: pushed on every physics step, it kills the person it strikes.</summary>
		static GameObject Fireball ()
		{
			var go = new GameObject ("Fireball1");
			go.AddComponent<SphereCollider> ();
			go.AddComponent<Rigidbody> ().useGravity = false;
			go.AddComponent<Bullet_Player> ();
			return go;
		}

		/// <summary>The robot's clone in the twin attack; the follow camera watches its EmptyBody.</summary>
		static GameObject LionClone ()
		{
			var go = new GameObject ("LionClone");
			go.AddComponent<TwinLionAttack> ();
			Object ("EmptyBody", go.transform, null, new Vector3 (0, 2, 0));
			return go;
		}

		/// <summary>The joystick that a touch puts where it begins, found by its tag when the touch ends.</summary>
		static GameObject SingleJoystick ()
		{
			var go = new GameObject ("Single Joystick") { tag = "Single Joystick" };
			go.AddComponent<EasyMobileJoystick> ();
			return go;
		}

		/// <summary>A UI widget under parent.</summary>
		static T Widget<T> (string name, Transform parent) where T : Component
		{
			var go = Ui (name, parent);
			if (typeof (T) == typeof (Button)) go.AddComponent<Image> ();
			return go.AddComponent<T> ();
		}

		static GameObject Inactive (GameObject go)
		{
			go.SetActive (false);
			return go;
		}

		/// <summary>An effect prefab: blank, as missing art is.</summary>
		static GameObject Effect (string name) { return (GameObject)Resources.Load ("Effects/" + name); }

		static Material Skin (int player) { return new Material { name = "Player" + player }; }
	}
}
