// The menu side: the "Plugins" scene with the persistent managers, the "MenuScene" with the menu
// manager and the main-menu show, and the uGUIMenus prefabs that the menus and the game's screens
// load (menus, level-end screens, popups), each carrying the tag the code finds or destroys it by.
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
	public static partial class Scenes
	{
		const string Menus = "uGUIMenus/";

		static void RegisterMenus ()
		{
			Engine.RegisterScene ("Plugins", BuildPlugins);
			Engine.RegisterScene ("MenuScene", BuildMenuScene);

			Engine.RegisterPrefab (Menus + "MainMenu", BuildMainMenu);
			Engine.RegisterPrefab (Menus + "PlayerSelectionMenu", BuildPlayerSelectionMenu);
			Engine.RegisterPrefab (Menus + "LevelSelectionMenu", BuildLevelSelectionMenu);
			Engine.RegisterPrefab (Menus + "LockedLevelScriptCoinVideo", BuildLockedLevelPopup);
			Engine.RegisterPrefab (Menus + "Loading", BuildLoading);
			Engine.RegisterPrefab (Menus + "PauseMenu", BuildPauseMenu);
			Engine.RegisterPrefab (Menus + "LevelComplete", BuildLevelComplete);
			Engine.RegisterPrefab (Menus + "LevelFail", BuildLevelFail);

			// Screens and popups without scripts of the game: only their tags matter, for the back
			// button and the scripts that close them.
			RegisterTagged ("StoreMenu", "StoreMenu");
			RegisterTagged ("LevelThankyou", "LevelThankyou");
			RegisterTagged ("NoMoreAds", "NoMoreAds");
			RegisterTagged ("LevelOutOfCoins", "LevelOutOfCoins");
			RegisterTagged ("LevelSettings", "LevelSettings");
			RegisterTagged ("LevelUnlockEpisode", "LevelUnlockEpisode");
			RegisterTagged ("RewardMenu", "RewardMenu");
			// The plain notices, closed by the back button's "Popup" branch.
			RegisterTagged ("Sucessfully Unlocked", "Popup");
			RegisterTagged ("CoinAddedPopup", "Popup");
			RegisterTagged ("RateUs", "Popup");
		}

		/// <summary>The prefab registered under uGUIMenus/NAME, as Resources.Load hands it out.</summary>
		static GameObject Menu (string name) { return (GameObject)Resources.Load (Menus + name); }

		/// <summary>A UI element (RectTransform) under parent.</summary>
		static GameObject Ui (string name, Transform parent = null, string tag = null)
		{
			var go = Object (name, parent, tag);
			go.AddComponent<RectTransform> ();
			return go;
		}
		static T Ui<T> (string name, Transform parent) where T : Component { return Ui (name, parent).AddComponent<T> (); }

		/// <summary>A button with its image, as LevelCompleteListener moves and hides them.</summary>
		static Button ImageButton (string name, Transform parent)
		{
			var go = Ui (name, parent);
			go.AddComponent<Image> ();
			return go.AddComponent<Button> ();
		}

		/// <summary>A screen that is only its tagged root.</summary>
		static void RegisterTagged (string name, string tag) { Engine.RegisterPrefab (Menus + name, () => Ui (name, null, tag)); }

		/// <summary>A blank sound (the clips are missing art), named so that the transcript shows which one plays.</summary>
		static AudioClip Clip (string name) { return new AudioClip { name = name }; }
		static AudioClip[] Clips (string prefix, int count)
		{
			var clips = new AudioClip[count];
			for (int i = 0; i < count; i++) clips [i] = Clip (prefix + i);
			return clips;
		}

		// ---- scenes ----

		/// <summary>
		/// Plugins: the first scene. The managers that persist through every scene (game flow, sound,
		/// ads with the rewards they hand out, analytics, the sub-menu background) and the device
		/// check, then on to the menu.
		/// </summary>
		static void BuildPlugins ()
		{
			Object ("GameManager").AddComponent<GameManager> ();
			BuildSoundManager ();
			var ads = Object ("AdsManager");
			ads.AddComponent<AdsManager> ();
			ads.AddComponent<RewardManager> ();
			Object ("GAManager").AddComponent<GAManager> ();
			Object ("SubMenuManager").AddComponent<SubMenuManager> ();
			Object ("DeviceSpecificationCheck").AddComponent<DeviceSpecificationCheck> ();
			// The game's start goes on from Plugins to the menu (the level-end Home buttons load
			// "Plugins" to get back to it); the script that loads it is not in the repo, so the
			// scene asks for it here.
			Application.LoadLevel ("MenuScene");
		}

		/// <summary>
		/// The sound manager with its clips. Its Awake makes and wires its own AudioSources
		/// (BackgroundSoundSource, runSoundSource, ...), so the scene sets only the clips.
		/// </summary>
		static void BuildSoundManager ()
		{
			var sound = Object ("SoundManager").AddComponent<SoundManager> ();
			sound.menuMusic = Clip ("MenuMusic");
			sound.gamePlayMusic = Clip ("GamePlayMusic");
			sound.runSound = Clip ("RunSound");
			sound.carSound = Clip ("CarSound");
			sound.maleDeathSound = Clip ("MaleDeath");
			sound.femaleDeathSound = Clip ("FemaleDeath");
			var states = System.Enum.GetNames (typeof (GameManager.SoundState));
			for (int i = 1; i < states.Length; i++) sound.stateSounds [i] = Clip (states [i]);
			sound.playerSounds = new[] { Clip ("Footstep"), Clip ("PlayerAttack") };
			sound.npcSounds = new[] { Clip ("NpcDeath"), Clip ("NpcScream") };
			sound.humanSounds = Clips ("Human", 2);
			sound.otherSounds = Clips ("Other", 14);
		}

		/// <summary>
		/// MenuScene: the menu manager (persistent) stepping through the menu prefabs, the main menu, the sprite
		/// holder it finds by the "Referrer" tag, the fade used between menus, the camera and the
		/// main-menu show.
		/// </summary>
		static void BuildMenuScene ()
		{
			var menu = Object ("MenuManager").AddComponent<MenuManager> ();
			menu.MenusArray = new[] { Menu ("MainMenu"), Menu ("PlayerSelectionMenu"), Menu ("LevelSelectionMenu"), Menu ("Loading") };
			// The scene holds its main menu (MenuManager's StartMenu guards against a second one), so
			// it shows again when the kept MenuManager is back from a level.
			UnityEngine.Object.Instantiate (Menu ("MainMenu"));
			Object ("Referrer", tag: "Referrer").AddComponent<ReferenceScript> ().sprites = new Sprite[0];
			var fade = Ui ("FaddingMenu").AddComponent<FaddingMenu> ();
			fade.FadingImage = Ui<Image> ("FadingImage", fade.transform).gameObject;
			var camera = Object ("Main Camera", tag: "MainCamera", position: new Vector3 (0, 5, -10));
			camera.AddComponent<Camera> ();
			camera.AddComponent<ObjectShake> ();
			BuildMenuShow ();
		}

		/// <summary>
		/// The main-menu show: the player walks as the shark, stops and shifts to the robot, whose
		/// stomp (RoboAttackController) hits one enemy (EnemyHit); on reaching Point it shifts to the
		/// shark, whose clips attack the other enemy (MenuDinoAttack), and shifts back. The shift
		/// object's animation events (AnimatorShiftCall) show the new body. PlayerController shows the
		/// joystick through References even in the menu, so the scene holds one whose HUD is switched off.
		/// </summary>
		static void BuildMenuShow ()
		{
			var robot = Object ("MenuRobot");
			robot.AddComponent<CharacterController> ();
			robot.AddComponent<Rigidbody> ().isKinematic = true;
			robot.AddComponent<NavMeshAgent> ().speed = 2;
			robot.AddComponent<AudioSource> ();
			robot.AddComponent<SoundPlay> ();
			var player = robot.AddComponent<PlayerController> ();
			player.IsMainMenu = true;
			player.mainMenuSpeed = 2;
			player.Robo = Object ("Robo", robot.transform);
			player.Robo.AddComponent<Animator> ();
			player.Robo.AddComponent<RoboAttackController> ().RootParent = robot.transform;
			player.Shark = Object ("Shark", robot.transform);
			player.Shark.AddComponent<Animator> ();
			player.shift = Object ("shift", robot.transform);
			player.shift.AddComponent<Animator> ();
			player.shift.AddComponent<AnimatorShiftCall> ().PC = player;
			player.shift.SetActive (false);
			player.roboCamPos = Object ("RoboCamPos", robot.transform, position: new Vector3 (0, 4, -6)).transform;
			player.sharkCamPos = Object ("SharkCamPos", robot.transform, position: new Vector3 (0, 3, -8)).transform;
			player.menuEnemy = MenuEnemy ("MenuEnemy", new Vector3 (2, 0, 26));

			robot.AddComponent<RoboMenu> ().Point = Object ("Point", position: new Vector3 (0, 0, 33)).transform;
			var attack = player.Shark.AddComponent<MenuDinoAttack> ();
			attack.robo = MenuEnemy ("MenuRobo", new Vector3 (0, 0, 37));
			attack.FirePosition1 = Object ("FirePosition1", player.Shark.transform, position: new Vector3 (0, 1, 3));

			var references = Object ("References").AddComponent<References> ();
			var hud = Object ("Hud", references.transform);
			hud.SetActive (false);
			references._eventHandlerHUD = hud.AddComponent<EventHandlerHUD> ();
		}

		/// <summary>An enemy of the show that swaps itself for its ragdoll when hit.</summary>
		static GameObject MenuEnemy (string name, Vector3 position)
		{
			var enemy = Object (name, position: position);
			var ragdoll = Object ("Ragdoll", enemy.transform);
			ragdoll.AddComponent<Rigidbody> ();
			ragdoll.SetActive (false);
			var swap = enemy.AddComponent<RagdollObjectRefrence> ();
			swap.ragdollRefrence = ragdoll;
			swap.isMenu = true;
			return enemy;
		}

		// ---- menus ----

		/// <summary>The main menu, with the more-games popup over it.</summary>
		static GameObject BuildMainMenu ()
		{
			var menu = Ui ("MainMenu", null, "MainMenu");
			Ui ("MoreGames", menu.transform, "Popup").AddComponent<MoreGamesListener> ();
			return menu;
		}

		/// <summary>
		/// Player selection: one button per player with its lock image (the buttons call
		/// PlayerChoiceHandler.onPlayerBtnClick with the player's index), the play button, the coin
		/// total and the unlock popup prefab that the menu opens for a locked player.
		/// </summary>
		static GameObject BuildPlayerSelectionMenu ()
		{
			var menu = Ui ("PlayerSelectionMenu", null, "PlayerSelectionMenu");
			var choice = menu.AddComponent<PlayerChoiceHandler> ();
			var buy = menu.AddComponent<PlayerBuyController> ();
			buy.lockImages = new GameObject[4];
			for (int i = 0; i < 4; i++)
				buy.lockImages [i] = Ui<Image> ("img_Lock" + i, Ui<Button> ("btn_Player" + i, menu.transform).transform).gameObject;
			choice.playBtn = Ui<Button> ("btn_Play", menu.transform).gameObject;
			buy.totalCoinsText = Ui<Text> ("txt_Coins", menu.transform);
			buy.buyPanel = BuyPopup ();
			return menu;
		}

		/// <summary>The unlock popup of the player shown: its text, the coin image, Yes and No.</summary>
		static GameObject BuyPopup ()
		{
			var popup = Ui ("BuyPopup", null, "BuyPopup");
			var controller = popup.AddComponent<BuyPopUpController> ();
			controller.buyText = Ui<Text> ("txt_Buy", popup.transform);
			controller.coinsSprite = Ui<Image> ("img_Coins", popup.transform);
			Ui<Button> ("btn_Yes", popup.transform);
			Ui<Button> ("btn_No", popup.transform);
			return popup;
		}

		/// <summary>
		/// Level selection: one button per level of the episode, each calling
		/// LevelSelectionListener.onLevelBtnClick with the level's 0-based index.
		/// </summary>
		static GameObject BuildLevelSelectionMenu ()
		{
			var menu = Ui ("LevelSelectionMenu", null, "LevelSelectionMenu");
			menu.AddComponent<LevelSelectionListener> ();
			for (int i = 0; i < 24; i++)
				Ui<Button> ("btn_Level" + i, menu.transform);
			return menu;
		}

		/// <summary>The coin or video unlock of a locked or skipped level; its coin button calls RewardManager.CurrencyBasedUnlockLevel.</summary>
		static GameObject BuildLockedLevelPopup ()
		{
			var popup = Ui ("LockedLevelScriptCoinVideo", null, "LockedLevelScriptCoinVideo");
			Ui<Button> ("btn_Coins", popup.transform).gameObject.AddComponent<RewardManager> ();
			return popup;
		}

		/// <summary>The loading screen: the progress bar and its percentage, and the ad note.</summary>
		static GameObject BuildLoading ()
		{
			var loading = Ui ("Loading", null, "Loading");
			var controller = loading.AddComponent<LoadingController> ();
			controller.foregroundImage = Ui<Image> ("img_LoadingBar", loading.transform);
			controller.foregroundImage.type = Image.Type.Filled;
			controller.loadingText = Ui<Text> ("txt_Loading", loading.transform);
			var label = loading.AddComponent<LoadingMenuAdLabel> ();
			label.labelBG = Ui<Image> ("img_AdLabel", loading.transform).gameObject;
			label.AdText = Ui<Text> ("txt_Ad", label.labelBG.transform);
			return loading;
		}

		// ---- level-end screens ----

		/// <summary>
		/// The pause menu (tag LevelExit): its listener pauses play and serves Resume, Restart and
		/// Home, and Resume restarts time; the Cancel button's own listener raises the sub-menu
		/// background and closes the menu.
		/// </summary>
		static GameObject BuildPauseMenu ()
		{
			var menu = Ui ("PauseMenu", null, "LevelExit");
			menu.AddComponent<LevelExitListener> ();
			menu.AddComponent<Resume> ();
			var cancel = Ui ("btnCancel", menu.transform);
			cancel.AddComponent<Button> ();
			cancel.AddComponent<LevelExitListener> ();
			return menu;
		}

		/// <summary>
		/// The level-complete screen (tag LevelComplete) with its Next, Home and Retry buttons. It
		/// shows fully while play waits; once play runs again, which Close does, its fade overlay
		/// (LevelCompleteFade) fades in over it and then removes it.
		/// </summary>
		static GameObject BuildLevelComplete ()
		{
			var screen = Ui ("LevelComplete", null, "LevelComplete");
			screen.AddComponent<CanvasGroup> ();
			Ui<CanvasGroup> ("img_Fade", screen.transform).gameObject.AddComponent<LevelCompleteFade> ();
			var listener = screen.AddComponent<LevelCompleteListener> ();
			listener.btnNext = ImageButton ("btn_Next", screen.transform);
			listener.btn_Home = ImageButton ("btn_Home", screen.transform);
			listener.btn_retry = ImageButton ("btn_Retry", screen.transform);
			return screen;
		}

		/// <summary>The level-fail screen (tag LevelFail); its buttons call the listener.</summary>
		static GameObject BuildLevelFail ()
		{
			var screen = Ui ("LevelFail", null, "LevelFail");
			screen.AddComponent<LevelFailListener> ();
			return screen;
		}
	}
}
