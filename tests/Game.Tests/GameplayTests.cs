/*
 * Drives the gameplay scene through GameRun command scripts ("scene", "frames", "seconds", "call",
 * "axis", "key", "move", "set", "button", "touch"), then reads live objects and static game state
 * to check what the commands caused. Each test gets a fresh run from Level or GameRun.AtMainMenu.
 * Level first resets the static prefs and flags the scene reads on load, so one test's changes
 * cannot carry into the next; the assembly runs tests one at a time, which these shared statics
 * need. Attack tests press the HUD button first and then call the method that carries out the hit,
 * in that order, and they write expected scores as a kill count times 8.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameManager;

namespace Game.Tests
{
	/// <summary>
	/// The gameplay scene: loading it (J2), sound settings (J3), the start of a level (J7), movement
	/// (J8), the two forms (J9) and their attacks (J10, J11), pause (J21) and the tutorial (J22).
	/// </summary>
	public class GameplayTests
	{
		/// <summary>
		/// Kept as a constant so tests can reload the level mid-run with "scene " + Gameplay.
		/// </summary>
		internal const string Gameplay = Play.Scenes.GameplayScene;
		/// <summary>
		/// Three SwitchNextMenu calls move from the main menu into loading: right after them plus
		/// four frames, the first test expects GameState.LOADING.
		/// </summary>
		static readonly string[] ThroughTheMenus = { "call MenuManager SwitchNextMenu", "call MenuManager SwitchNextMenu", "call MenuManager SwitchNextMenu" };


		/// <summary>A new run from the start scene into the level (0-based), the statics it reads reset.</summary>
		internal static GameRun Level (int level, bool tutorialFinished = true, int player = 0)
		{
			// The statics are set before the run starts because the scene reads them while it
			// loads; setting them afterwards would not affect the level that was just built.
			UserPrefs.currentLevel = level;
			UserPrefs.currentEpisode = 1;
			UserPrefs.playerID = player;
			UserPrefs.isTutorialFinished = tutorialFinished;
			// Robot form, sound and music are turned back on because several tests switch them off
			// or change the form.
			UserPrefs.isRobo = UserPrefs.isSound = UserPrefs.isMusic = true;
			Variables.runToggle = 1;
			Variables.Y_Input = 0;
			Variables.isInWater = Variables.isUpDownButtonPressed = Variables.isUpButtonPressed = false;
			// These pause, loading and jet flags are static, so a test that ended paused or with
			// jets on would otherwise start the next level in that state.
			MenuManager.loadingCalled = HornAlert.gamePaused = EventHandlerHUD.isJetEnabled = false;
			var run = new GameRun ();
			// Loads the start scene first and only then the level, giving each scene a few frames
			// to run its start-up.
			run.Run ("scene Plugins", "frames 2", "scene " + Gameplay, "frames 3");
			return run;
		}

		internal static GameState State () { return GameManager.Instance.GetCurrentGameState (); }
		/// <summary>
		/// The object is looked up by name, so this throws a NullReferenceException when no active
		/// object has that name; it does not return null.
		/// </summary>
		internal static T Get<T> (string name) where T : Component { return GameRun.Find (name).GetComponent<T> (); }
		/// <summary>Whether an object of that name is active (GameRun.Find sees only those).</summary>
		internal static bool On (string name) { return GameRun.Find (name) != null; }
		internal static int Count (string tag) { return GameObject.FindGameObjectsWithTag (tag).Length; }
		/// <summary>
		/// Counts by exact name, which lets spawned copies be counted by their "(Clone)" name when
		/// no tag is counted for them.
		/// </summary>
		static int Named (string name) { return UnityEngine.Object.FindObjectsOfType<GameObject> ().Count (g => g.name == name); }
		static Vector3 Player () { return GameRun.Find ("Player").transform.position; }
		static TutorialManager.TutorialState Step () { return Get<TutorialManager> ("TutorialCanvas").currentTutorialState; }
		/// <summary>
		/// Reads the HUD counter as text, for example "0/130" at the start of level index 4.
		/// </summary>
		internal static string PreyCount () { return Get<Text> ("txt_PreyCount").text; }

		// ---- J2, J3 ----

		[Fact]
		public void TheLastMenuLoadsTheLevelUnderTheLoadingBar ()
		{
			UserPrefs.currentLevel = 0;
			// Ads are left on so that the loading screen shows its ad line, which is asserted
			// below.
			UserPrefs.isIgnoreAds = false;
			UserPrefs.isSound = true;
			var run = GameRun.AtMainMenu ();
			// Four frames into loading, the bar must be partly filled (between 0.2 and 0.9), which
			// shows the load is in progress and not yet finished.
			run.Run (ThroughTheMenus.Append ("frames 4").ToArray ());
			Assert.Equal (GameState.LOADING, State ());
			Assert.InRange (Get<Image> ("img_LoadingBar").fillAmount, 0.2f, 0.9f);
			Assert.Equal ("Any Purchase will remove ads", Get<Text> ("txt_Ad").text);

			// One more second completes the load: the music starts, the player appears and the
			// Loading-tagged object is gone.
			Assert.Contains ("plays GamePlayMusic", run.Run ("seconds 1"));
			Assert.Equal (GameState.GAMEPLAY, State ());
			Assert.True (On ("Player"));
			Assert.Null (GameObject.FindWithTag ("Loading"));
		}

		[Fact]
		public void TheHudAppliesTheSoundSettingsAndThePauseMutesOnlyWhatTheyAllow ()
		{
			var run = Level (4);
			var sound = SoundManager.Instance;
			// Waits three seconds so the level is past its loading image, as the other pause tests
			// also do, before pausing.
			run.Run ("seconds 3", "call Hud OnPauseClick", "frames 2");
			Assert.True (sound.BackgroundSoundSource.mute && sound.effectSoundSource.mute);
			run.Run ("call PauseMenu OnResumeClick", "frames 1");
			Assert.False (sound.BackgroundSoundSource.mute || sound.effectSoundSource.mute);

			// Both prefs are switched off before the reload so the new scene reads them; the
			// effects source must stay muted even after a pause and resume.
			UserPrefs.isSound = UserPrefs.isMusic = false;
			Assert.Contains ("plays GamePlayMusic (muted)", run.Run ("scene " + Gameplay, "frames 3"));
			Assert.True (sound.effectSoundSource.mute);
			run.Run ("seconds 3", "call Hud OnPauseClick", "frames 2", "call PauseMenu OnResumeClick", "frames 1");
			Assert.True (sound.BackgroundSoundSource.mute && sound.effectSoundSource.mute);

			// With music back on but sound still off, only the background source may play.
			UserPrefs.isMusic = true;
			run.Run ("scene " + Gameplay, "frames 3");
			Assert.True (!sound.BackgroundSoundSource.mute && sound.effectSoundSource.mute);
			// Restores both prefs so later AtMainMenu-based tests, which skip Level's reset, start
			// with sound.
			UserPrefs.isSound = UserPrefs.isMusic = true;
		}

		// ---- J7 ----

		[Fact]
		public void ALevelStartsWithThePlayerAtItsPointInItsSkinAndTheQualityOfTheDevice ()
		{
			// Clearing onlyOnce lets the quality check run again on this load.
			StaticVariables.onlyOnce = false;
			// 1024 MB is set only for the load and put back to 2048 right after, so later tests
			// see the usual value; at 1024 the level is expected to pick quality 1 with hard
			// shadows.
			SystemInfo.systemMemorySize = 1024;
			var run = Level (4, player: 2);
			SystemInfo.systemMemorySize = 2048;
			// Level index 4 with player 2 places the robot at (240, 0, 0), checked to within 0.1,
			// and gives it the "Player2" material.
			Assert.True (Vector3.Distance (new Vector3 (240, 0, 0), Player ()) < 0.1f);
			Assert.Equal ("Player2", Get<SkinnedMeshRenderer> ("RoboBody").material.name);
			Assert.Equal (1, QualitySettings.GetQualityLevel ());
			Assert.Equal (LightShadows.Hard, Get<Light> ("Directional Light").shadows);
			Assert.True (On ("JumpBase5"));
			Assert.False (On ("JumpBase4"));
			Assert.Equal ("0/130", PreyCount ());
			Assert.True (On ("RoboLandControls") && On ("Humans") && On ("LoadingImage"));
			// The loading image is gone after three seconds.
			run.Run ("seconds 3");
			Assert.False (On ("LoadingImage"));
		}

		[Fact]
		public void EnemiesSpawnByLevel ()
		{
			// Each Level call is a fresh run, so counts come from that level alone; the tuples put
			// every count into one failure message.
			Level (1);
			Assert.Equal (0, Count ("SuperVillian") + Count ("Robot") + Count ("Tanks"));
			Level (2);
			Assert.Equal ((6, 6, 0), (Count ("Robot"), Count ("SuperVillian"), Named ("PoliceCar(Clone)")));
			Level (3);
			Assert.Equal ((4, 4, 4), (Count ("Robot"), Count ("SuperVillian"), Named ("PoliceCar(Clone)")));
			Level (6);
			Assert.Equal ((4, 8, 4, 6), (Count ("Robot"), Count ("SuperVillian"), Count ("Tanks"), Named ("PoliceCar(Clone)")));
		}

		[Fact]
		public void LowMemoryGivesTheLowestQualityWithoutShadowsOncePerSession ()
		{
			// 700 MB is low enough for quality level 0, camera clipping level 2 and no shadows.
			StaticVariables.onlyOnce = false;
			SystemInfo.systemMemorySize = 700;
			Level (4);
			Assert.Equal ((0, 2), (QualitySettings.GetQualityLevel (), ManualCameraClipping.currentQualityLevel));
			Assert.Equal (LightShadows.None, Get<Light> ("Directional Light").shadows);
			// The second load at 4096 MB still reports quality 0, because the first load set
			// onlyOnce and Level does not clear it, so the check is skipped.
			SystemInfo.systemMemorySize = 4096;
			Level (4);
			SystemInfo.systemMemorySize = 2048;
			Assert.Equal (0, QualitySettings.GetQualityLevel ());
		}

		// ---- J8 ----

		[Fact]
		public void TheRobotWalksRunsBacksUpAndTurnsWithTheJoystick ()
		{
			var run = Level (4);
			// One second forward walks about 4 units (z 3.5 to 4.5).
			run.Run ("axis Vertical 1", "seconds 1");
			Assert.InRange (Player ().z, 3.5f, 4.5f);
			// The test bodies: 1 unit a physics step on the HUD joystick, 5 a second on the axes.
			Assert.InRange (GameRun.Find ("JoystickMonster").transform.position.z, -151, -149);
			Assert.InRange (GameRun.Find ("AxisTester").transform.position.z, -196, -194);
			// One second of running adds about another 9 to 10 units, reaching z 13 to 14.5.
			run.Run ("call Hud RunButtonPressed", "seconds 1");
			Assert.InRange (Player ().z, 13, 14.5f);
			// Half a second backing up loses about 1.5 units.
			run.Run ("axis Vertical -1", "seconds 0.5");
			Assert.InRange (Player ().z, 11.5f, 12.5f);
			// One second of full right input turns the robot to a yaw of 55 to 75 degrees.
			run.Run ("axis Vertical 0", "axis Horizontal 1", "seconds 1");
			Assert.InRange (GameRun.Find ("Player").transform.eulerAngles.y, 55, 75);
			// A screen touch has to bring up the on-screen joystick.
			run.Run ("touch 100 200");
			Assert.True (On ("Single Joystick"));
		}

		[Fact]
		public void InWaterTheRobotSwimsByItsBodyAndItsJetsLiftIt ()
		{
			var run = Level (4);
			// Sets the flag and calls PlayerInWater directly so the robot is in water without
			// walking to the sea.
			run.Run ("set Variables.isInWater true", "call Manager PlayerInWater", "frames 1");
			Assert.True (On ("RoboWaterControls"));
			run.Run ("axis Vertical 1", "seconds 1", "axis Vertical 0");
			Assert.InRange (Player ().z, 3, 4.5f);
			// Holding the up button for a second turns the jets on and lifts the robot to a height
			// of 1.5 to 3.
			run.Run ("call Hud UpDownButtonPressed true", "seconds 1");
			Assert.True (EventHandlerHUD.isJetEnabled);
			Assert.InRange (Player ().y, 1.5f, 3);
			// Releasing resets the vertical input, turns the jets off and gives gravity back.
			run.Run ("call Hud UpDownReleased true", "seconds 1");
			Assert.Equal (0, Variables.Y_Input);
			Assert.False (EventHandlerHUD.isJetEnabled);
			Assert.True (Get<Rigidbody> ("Player").useGravity);
		}

		[Fact]
		public void TheRobotWalksIntoTheSeaAndBackOutOntoTheBeach ()
		{
			var run = Level (4);
			// Starts the robot at z 585 so that two seconds of walking reach the water, where its
			// speed drops to 2.
			run.Run ("move Player 0 0 585", "axis Vertical 1", "seconds 2");
			Assert.True (Variables.isInWater && On ("RoboWaterControls"));
			Assert.Equal (2, Get<PlayerController> ("Player").moveSpeed);
			// Two seconds of walking back bring it onto the beach with land controls.
			run.Run ("axis Vertical -1", "seconds 2");
			Assert.False (Variables.isInWater || On ("RoboWaterControls"));
			Assert.True (On ("RoboLandControls"));
		}

		// ---- J9 ----

		[Fact]
		public void TransformShiftsToTheSharkAndBackWithItsControls ()
		{
			var run = Level (4);
			// Transform only opens the Shift chooser and hides the robot and its controls; the
			// form changes when shiftToDino or shiftToRobo is called.
			Assert.Contains ("plays TRANSFORMATION", run.Run ("call Hud Transform", "frames 1"));
			Assert.True (On ("Shift"));
			Assert.False (On ("Robo") || On ("RoboLandControls"));

			run.Run ("call Shift shiftToDino", "frames 1");
			Assert.True (On ("Shark") && On ("SharkLandControls") && On ("btn_TransformRobot"));
			// The chosen form is stored in UserPrefs.isRobo; the shark moves at speed 1 on land.
			Assert.False (UserPrefs.isRobo);
			Assert.Equal (1, Get<PlayerController> ("Player").moveSpeed);

			run.Run ("call Hud Transform", "call Shift shiftToRobo", "frames 1");
			Assert.True (On ("Robo") && On ("RoboLandControls"));
			Assert.False (On ("Shark"));
			Assert.True (UserPrefs.isRobo);
		}

		[Fact]
		public void InWaterEachFormGetsItsControlsTheSharkSinksAndNoShiftComesDuringAnAttack ()
		{
			var run = Level (4);
			// Setting isInWater before the shift makes the shark come up with water controls and
			// speed 8.
			run.Run ("set Variables.isInWater true", "call Hud Transform", "call Shift shiftToDino", "frames 1");
			Assert.True (On ("SharkWaterControls"));
			Assert.Equal (8, Get<PlayerController> ("Player").moveSpeed);
			// Pressing down (false) for a second sinks the shark below y = -1.
			run.Run ("call Hud UpDownButtonPressed false", "seconds 1", "call Hud UpDownReleased false");
			Assert.True (Player ().y < -1);

			// While isAttack is set, Transform must not open the chooser.
			run.Run ("set Variables.isAttack true", "call Hud Transform", "frames 1");
			Assert.False (On ("Shift"));
			// Once the flag is cleared, the shift back gives the robot its water controls.
			run.Run ("set Variables.isAttack false", "call Hud Transform", "call Shift shiftToRobo", "frames 1");
			Assert.True (On ("RoboWaterControls"));
			Assert.False (On ("SharkWaterControls"));
		}

		// ---- J10 ----

		[Fact]
		public void APunchKillsThePeopleInReachAndScoresThem ()
		{
			var run = Level (2, false);
			// Standing at (120, 0, 9) in level index 2, the punch must kill 12 people, giving 12 ×
			// 8 points.
			string log = run.Run ("move Player 120 0 9", "frames 1", "call Hud SimpleAttack", "call Robo KillEnemy", "seconds 1");
			Assert.Equal (12 * 8, Variables.points);
			Assert.Contains ("NPCSound plays FemaleDeath", log);
		}

		[Fact]
		public void APunchOutOfReachAimsAFireballAndTheGunsFireMissiles ()
		{
			var run = Level (0);
			// At z 4 the punch is out of reach, so ThrowBall's fireball kills one person.
			run.Run ("move Player 0 0 4", "frames 1", "call Hud SimpleAttack", "frames 1", "call Robo ThrowBall", "seconds 1");
			Assert.Equal (8, Variables.points);
			// The guns then kill two more, giving 3 × 8 points in all.
			run.Run ("call Hud BulletFire", "call Robo Fire", "seconds 1");
			Assert.Equal (3 * 8, Variables.points);
		}

		[Fact]
		public void TheGrabTakesOnePersonIntoTheHand ()
		{
			var run = Level (0);
			run.Run ("move Player 0 0 9", "frames 1", "call Hud SimpleAttack", "frames 1", "call Hud GrabButton", "call Robo GrabEnemy", "frames 1");
			// The held person is taken from GrabPosition's first child before it is released.
			var held = GameRun.Find ("GrabPosition").transform.GetChild (0).gameObject;
			Assert.Equal (8, Variables.points);
			run.Run ("seconds 3");
			// The implicit bool test of a Unity object is false once the object has been
			// destroyed, so this checks that the held person is gone three seconds later.
			Assert.False (held);
		}

		[Fact]
		public void TheRobotTakesTheCarItWalksIntoAndThrowsIt ()
		{
			var run = Level (4);
			// The car's traffic AI is turned off so it stays where it was moved, in the robot's
			// path.
			run.Run ("set Sedan.TrafficAI.active false", "move Sedan 240 0 5", "axis Vertical 1", "seconds 1", "axis Vertical 0");
			Assert.True (Get<PlayerController> ("Player").isBusy);
			Assert.Equal (6, Get<Animator> ("Robo").GetInteger ("attack"));
			// Grabbing and throwing the car scores 10 and carries it past z 15; four and a half
			// seconds later it plays its sound and is gone.
			run.Run ("call Robo GrabbedCar", "call Robo ThrowCar", "seconds 1");
			Assert.Equal (10, Variables.points);
			Assert.True (GameRun.Find ("Sedan").transform.position.z > 15);
			Assert.Contains ("OtherSound plays Other5", run.Run ("seconds 4.5"));
			Assert.False (On ("Sedan"));
		}

		[Fact]
		public void TheStompHitsAllAroundAndItsButtonWaitsForItsBarToEmpty ()
		{
			var run = Level (0);
			// Right after the stomp its timer bar is full, and its button stays disabled while the
			// bar empties.
			Assert.Contains ("plays LEVELUPSOUND", run.Run ("move Player 0 0 6", "frames 1", "call Hud StompAttack", "call Robo SimpleStomp", "frames 1"));
			Assert.Equal (1, Get<Image> ("img_StompTimer").fillAmount);
			run.Run ("seconds 3");
			Assert.Equal (4 * 8, Variables.points);
			Assert.False (Get<Button> ("btn_Stomp").enabled);
			// Nine seconds after the stomp in all, the button is enabled again.
			run.Run ("seconds 6");
			Assert.True (Get<Button> ("btn_Stomp").enabled);
		}

		[Fact]
		public void TheLaserSweepsWhileItIsOn ()
		{
			var run = Level (4);
			// Ten frames of laser turn the robot by 8 to 12 degrees.
			Assert.Contains ("plays LASERSOUND", run.Run ("call Robo LaserAttack", "frames 10"));
			Assert.True (On ("LaserAttack"));
			float turned = GameRun.Find ("Robo").transform.eulerAngles.y;
			Assert.InRange (turned, 8, 12);
			// After the laser is switched off, another ten frames must leave the yaw exactly where
			// it stopped.
			run.Run ("call Robo DisableLaserAttack", "frames 10");
			Assert.False (On ("LaserAttack"));
			Assert.Equal (turned, GameRun.Find ("Robo").transform.eulerAngles.y);
		}

		[Fact]
		public void TheTwinRunsAtItsTargetAndStrikesIt ()
		{
			var run = Level (1);
			// Within two seconds the twin must reach and kill one target in level index 1.
			run.Run ("call Robo TwinAttackStart", "seconds 2");
			Assert.Equal (8, Variables.points);
		}

		// ---- J11 ----

		static GameRun AsShark (int level)
		{
			var run = Level (level);
			// Shifts to the shark straight after loading; the tests then move it with "move
			// Player".
			run.Run ("call Hud Transform", "call Shift shiftToDino", "frames 1");
			return run;
		}

		[Fact]
		public void TheSharkEatsThePersonItsMouthTouches ()
		{
			var run = AsShark (0);
			// Moving the shark's mouth onto the person at z 6 kills that person within two frames.
			Assert.Contains ("NPCSound plays NpcDeath", run.Run ("move Player 0 0 6", "frames 2"));
			Assert.Equal (8, Variables.points);
			// The eaten body becomes the Jaw's first child, is untagged, and is destroyed three
			// seconds later along with the eating sound.
			var eaten = GameRun.Find ("Jaw").transform.GetChild (0).gameObject;
			Assert.Equal ("Untagged", eaten.tag);
			Assert.Contains ("plays PLAYEREATSOUND", run.Run ("seconds 3"));
			Assert.False (eaten);
		}

		[Fact]
		public void TheSharkBiteChewsThenKillsAndItsFireAndStompHitAhead ()
		{
			var run = AsShark (0);
			// At z 9.3 the bite holds the victim (SharkHead then has two children) and scores
			// nothing until the chewing ends within two seconds.
			run.Run ("move Player 0 0 9.3", "frames 1", "call Hud CrocBiteAttack", "frames 1");
			Assert.Equal (2, GameRun.Find ("SharkHead").transform.childCount);
			Assert.Equal (0, Variables.points);
			run.Run ("seconds 2");
			Assert.True (Variables.points >= 8);

			// A fresh run is started for the fire and stomp checks.
			run = AsShark (0);
			Assert.Contains ("PlayerSound plays PlayerAttack", run.Run ("move Player 0 0 4.5", "frames 1", "call Hud BulletFire", "seconds 1"));
			Assert.Equal (2 * 8, Variables.points);
			Assert.Contains ("plays LEVELUPSOUND", run.Run ("move Player 0 0 10", "frames 1", "call Hud StompAttack", "call Shark SimpleStomp", "seconds 1"));
			Assert.True (Variables.points > 2 * 8);
		}

		[Fact]
		public void TheSharksAttackClipKillsTheTargetItTurnedTo ()
		{
			var run = AsShark (0);
			run.Run ("move Player 0 0 4", "frames 1", "call Hud SimpleCrocAttack", "call Shark AttackFire", "frames 2", "call Shark KillEnemy", "seconds 1");
			Assert.Equal (4 * 8, Variables.points);
			// With no target near (400, 0, -400), the same sequence must print no exception.
			Assert.DoesNotContain ("Exception", run.Run ("move Player 400 0 -400", "frames 1", "call Hud SimpleCrocAttack", "call Shark AttackFire", "frames 2", "call Shark KillEnemy", "frames 1"));
		}

		[Fact]
		public void TheSharkPutsItsBodyBackInItsPose ()
		{
			var run = AsShark (0);
			// Parenting and unparenting the body must leave EmptyBody back at local (0, 2, 0).
			run.Run ("call Shark SetEmptyBodyParent", "frames 1", "call Shark RemoveEmptyBodyParent", "frames 1");
			Assert.Equal (new Vector3 (0, 2, 0), GameRun.Find ("EmptyBody").transform.localPosition);
		}

		[Fact]
		public void TheSpeedButtonDoublesTheSwimmingSpeedForThreeSecondsThenRefills ()
		{
			var run = AsShark (4);
			var player = Get<PlayerController> ("Player");
			// In water the shark swims at 8, and the Speed button doubles that to 16.
			run.Run ("set Variables.isInWater true", "call Manager PlayerInWater", "frames 1", "button Speed");
			Assert.Equal (16, player.moveSpeed);
			// After 3.1 seconds the boost has ended, and a press that soon does not boost again.
			run.Run ("seconds 3.1", "button Speed");
			Assert.Equal (8, player.moveSpeed);
			// 3.5 seconds later the bar has refilled and the button boosts once more.
			run.Run ("seconds 3.5", "button Speed");
			Assert.Equal (16, player.moveSpeed);
		}

		[Fact]
		public void TheJellyfishStingsEveryFifthOfASecondInsideItsBellAndThrowsTheSharkClearOnLeaving ()
		{
			var run = AsShark (4);
			var health = Get<HealthController> ("Player");
			var body = Get<Rigidbody> ("Player");
			// Moving into the bell gives one sting right away: health 19.8, checked to three
			// decimal places, and a push back to z velocity -10.
			run.Run ("move Player -60 35 800", "frames 1");
			Assert.Equal (19.8, health.health, 3);
			Assert.Equal (-10, body.velocity.z);
			// In the sea the pushes carry the shark back: stung twice more while inside, then thrown clear as it leaves.
			run.Run ("seconds 1");
			Assert.Equal (19.4, health.health, 3);
			Assert.Equal (-14, body.velocity.z);
		}

		// ---- J21 ----

		[Fact]
		public void PauseFreezesAndHidesTheHudAndTheBackKeyResumes ()
		{
			var run = Level (4);
			Assert.Contains ("plays BUTTONCLICKSOUND", run.Run ("seconds 3", "call Hud OnPauseClick", "frames 1"));
			Assert.Equal (GameState.PAUSEMENU, State ());
			Assert.NotNull (GameObject.FindWithTag ("LevelExit"));
			// A pause sets time scale and HUD alpha to 0 and sets HornAlert.gamePaused.
			Assert.Equal ((0, 0), (Time.timeScale, Get<CanvasGroup> ("Hud").alpha));
			Assert.True (HornAlert.gamePaused);

			// The back key resumes, clears the exit panel and restores both values to 1.
			run.Run ("key Escape", "frames 1");
			Assert.Equal (GameState.GAMEPLAY, State ());
			Assert.Null (GameObject.FindWithTag ("LevelExit"));
			Assert.Equal ((1, 1), (Time.timeScale, Get<CanvasGroup> ("Hud").alpha));
			Assert.False (HornAlert.gamePaused);

			// LevelExit's own resume button must also bring time back to 1.
			run.Run ("call Hud OnPauseClick", "frames 1", "call LevelExit resumeGame", "frames 1");
			Assert.Equal (1, Time.timeScale);
		}

		[Fact]
		public void TheBackKeyPausesOnlyOnceTheLevelHasLoaded ()
		{
			// Only the level is set because AtMainMenu does not go through Level's resets.
			UserPrefs.currentLevel = 4;
			var run = GameRun.AtMainMenu ();
			// One second into the level the back key does not pause.
			run.Run (ThroughTheMenus.Concat (new[] { "seconds 1", "key Escape", "frames 1" }).ToArray ());
			Assert.Equal (GameState.GAMEPLAY, State ());
			run.Run ("seconds 3", "key Escape", "frames 1");
			Assert.Equal (GameState.PAUSEMENU, State ());
			Assert.NotNull (GameObject.FindWithTag ("LevelExit"));
		}

		[Fact]
		public void RestartReloadsTheLevelAndHomeLeavesIt ()
		{
			var run = Level (4);
			// The HUD is captured before restarting so its destruction can be checked after the
			// reload.
			var hud = GameRun.Find ("Hud");
			// A score of 20 is added first so the reload can be shown to reset the prey count to
			// "0/130".
			run.Run ("call Manager UpdateScore 20", "seconds 3", "call Hud OnPauseClick", "frames 1", "call PauseMenu OnRestartClick", "frames 1");
			Assert.NotNull (GameObject.FindWithTag ("Loading"));
			run.Run ("seconds 1");
			Assert.False (hud);
			Assert.Equal ((GameState.GAMEPLAY, 1f, 4), (State (), Time.timeScale, UserPrefs.currentLevel));
			Assert.Equal ("0/130", PreyCount ());

			// Home leaves the level for the main menu at normal time.
			run.Run ("seconds 3", "call Hud OnPauseClick", "frames 1", "call PauseMenu OnHomeClick", "seconds 1");
			Assert.Equal ((GameState.MAINMENU, 1f), (State (), Time.timeScale));
			Assert.False (On ("Hud"));
			Assert.True (On ("MenuRobot"));
		}

		[Fact]
		public void HomeFromALevelPlaysTheMenuMusicOnceMutedWhileMusicIsOff ()
		{
			var run = Level (4);
			// Music is switched off after Level has turned it on, so only the trip home sees it
			// off.
			UserPrefs.isMusic = false;
			string log = run.Run ("seconds 3", "call Hud OnPauseClick", "frames 1", "call PauseMenu OnHomeClick", "seconds 1");
			// Assert.Single requires exactly one printed line for the muted menu music, so it must
			// start only once.
			Assert.Single (log.Split ('\n'), l => l.Contains ("plays MenuMusic (muted)"));
			Assert.Equal (("MenuMusic", true), (Get<AudioSource> ("SoundManager").clip.name, Get<AudioSource> ("SoundManager").isPlaying));
		}

		// ---- J22 ----

		[Fact]
		public void TheFirstLevelTeachesTheJoystickThenRunningThenThePunch ()
		{
			// Level index 0 with the tutorial unfinished opens on the joystick step, with people
			// and the punch button hidden.
			var run = Level (0, false);
			Assert.Equal (TutorialManager.TutorialState.JOYSTICK_TUTORIAL, Step ());
			Assert.True (On ("JoystickPopup"));
			Assert.False (On ("Humans") || On ("btn_SimpleAttack"));

			// Any forward input moves on to the step that shows the run button.
			run.Run ("axis Vertical 1", "frames 2");
			Assert.Equal (TutorialManager.TutorialState.KILLINGTUTORIAL, Step ());
			Assert.True (On ("WalkRunPopup") && On ("btn_Run"));

			run.Run ("seconds 2");
			Assert.Equal (TutorialManager.TutorialState.SIMPLE_ATTACK_TUTORIAL, Step ());
			Assert.True (On ("SimpleAttackPopup"));
			// In the punch step the robot must stand still for ten frames even though forward
			// input is still held.
			float z = Player ().z;
			run.Run ("frames 10");
			Assert.Equal (z, Player ().z);

			// The punch kills four people and ends the tutorial.
			run.Run ("axis Vertical 0", "call Hud SimpleAttack", "call Robo KillEnemy", "seconds 1");
			Assert.Equal (TutorialManager.TutorialState.NONE, Step ());
			Assert.False (On ("SimpleAttackPopup"));
			Assert.Equal (4 * 8, Variables.points);
		}

		[Fact]
		public void TheSecondLevelTeachesTheStompAndTheChase ()
		{
			var run = Level (1, false);
			Assert.Equal (TutorialManager.TutorialState.STOMP_ATTACK_TUTORIAL, Step ());
			Assert.True (On ("StompAttackPopup"));
			// The object named "Text" shows "Chase To Kill"; the stomp then kills nine and ends
			// the tutorial.
			Assert.Equal ("Chase To Kill", Get<Text> ("Text").text);
			run.Run ("call Hud StompAttack", "call Robo SimpleStomp", "seconds 1");
			Assert.Equal (TutorialManager.TutorialState.NONE, Step ());
			Assert.False (On ("StompAttackPopup"));
			Assert.Equal (9 * 8, Variables.points);
		}

		[Fact]
		public void TheFourthLevelTeachesTheJetsThenTheTransformThenTheSwipe ()
		{
			var run = Level (3, false);
			Assert.Equal (TutorialManager.TutorialState.JETS, Step ());
			Assert.True (On ("JetsPopup"));
			// Five frames of jets and a release move on to the transform step.
			run.Run ("call Hud UpDownButtonPressed true", "frames 5", "call Hud UpDownReleased true", "frames 1");
			Assert.Equal (TutorialManager.TutorialState.TRANSFORM, Step ());
			Assert.True (On ("btn_TransformShark"));
			// 4.5 seconds after shifting to the shark the swipe step appears, and a sideways mouse
			// movement ends it.
			run.Run ("call Hud Transform", "call Shift shiftToDino", "seconds 4.5");
			Assert.Equal (TutorialManager.TutorialState.SWIP, Step ());
			Assert.True (On ("SwipePopup"));
			run.Run ("axis Mouse X 1", "frames 2", "axis Mouse X 0");
			Assert.Equal (TutorialManager.TutorialState.NONE, Step ());
			Assert.False (On ("SwipePopup"));
		}

		[Fact]
		public void TheControlsPanelsOkayResumesPlay ()
		{
			var run = Level (0, false);
			// pauseGame stops time; Okay must print its event line, close the panel and restore
			// time.
			run.Run ("call ControlsPanel pauseGame", "frames 1");
			Assert.Equal (0, Time.timeScale);
			Assert.Contains ("Tutorial:Controls:Okay", run.Run ("call btn_Okay OnClick", "frames 1"));
			Assert.False (On ("ControlsPanel"));
			Assert.Equal (1, Time.timeScale);
		}

		[Fact]
		public void AGrabWithNothingHeldEndsTheGrabStepAndLeavesTheAttacksFree ()
		{
			var run = Level (2, false);
			// At level index 2 a grab with empty hands ends the tutorial and must not leave
			// isAttack set.
			run.Run ("call Hud GrabButton", "frames 1");
			Assert.Equal ((TutorialManager.TutorialState.NONE, false), (Step (), Variables.isAttack));
		}

		[Fact]
		public void ATutorialLevelHidesTheButtonsItsStepsDoNotTeach ()
		{
			// Level index 1's tutorial teaches neither transforming nor running, so both buttons
			// stay hidden.
			Level (1, false);
			Assert.False (On ("btn_TransformShark") || On ("btn_Run"));
		}
	}
}
