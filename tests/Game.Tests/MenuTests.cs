/*
 * Drives the menus through the command runner and checks game state and tagged menu objects after
 * each step. The checks cover stepping forward with SwitchNextMenu and back with the Escape key,
 * the store, stacked popups, and level buttons that either play a level or offer its unlock. The
 * main-menu show is also checked, using the robot's movement and object swaps.
 */
using UnityEngine;
using Xunit;
using static GameManager;

namespace Game.Tests
{
	/// <summary>The menus: navigation, the back key per state, the store and popups (J1), and the main-menu show (J25).</summary>
	public class MenuTests
	{
		static GameState State () { return GameManager.Instance.GetCurrentGameState (); }

		[Fact]
		public void MainMenuOpensAndMenusStepForwardAndBackUnderTheFade ()
		{
			var run = GameRun.AtMainMenu ();
			Assert.NotNull (GameObject.FindWithTag ("MainMenu"));
			Assert.Equal (GameState.MAINMENU, State ());

			// Two frames let the player selection menu replace the main menu.
			run.Run ("call MenuManager SwitchNextMenu", "frames 2");
			Assert.Equal (GameState.PLAYERSELECTIONMENU, State ());
			Assert.NotNull (GameObject.FindWithTag ("PlayerSelectionMenu"));
			Assert.Null (GameObject.FindWithTag ("MainMenu"));

			// Escape first starts the fade, and the state changes back only after it ends, so the
			// check waits 0.6 seconds.
			run.Run ("key Escape");
			Assert.True (GameRun.Find ("FadingImage").activeSelf);
			run.Run ("seconds 0.6");
			Assert.Equal (GameState.MAINMENU, State ());
			Assert.NotNull (GameObject.FindWithTag ("MainMenu"));
			Assert.Null (GameObject.FindWithTag ("PlayerSelectionMenu"));
		}

		[Fact]
		public void StoreOpensAndTheBackKeyReturnsToThePreviousState ()
		{
			var run = GameRun.AtMainMenu ();
			string log = run.Run ("call MenuManager OpenStore", "frames 1");
			Assert.Equal (GameState.STORE, State ());
			Assert.NotNull (GameObject.FindWithTag ("StoreMenu"));
			Assert.Contains ("Store:Open", log);

			run.Run ("key Escape", "frames 1");
			Assert.Null (GameObject.FindWithTag ("StoreMenu"));
			Assert.Equal (GameState.MAINMENU, State ());
		}

		[Fact]
		public void BackKeyClosesPopupsFirstThenQuitsFromTheMainMenu ()
		{
			var run = GameRun.AtMainMenu ();
			// Two popups are open at once, and one Escape closes both without quitting. Only a
			// second Escape at the bare main menu logs the quit.
			run.Run ("call MenuManager DisplayAdFailPanel", "call MenuManager PurchaseProductResult pack true", "frames 1");
			Assert.NotNull (GameObject.FindWithTag ("NoMoreAds"));
			Assert.NotNull (GameObject.FindWithTag ("LevelThankyou"));

			string log = run.Run ("key Escape", "frames 1");
			Assert.Null (GameObject.FindWithTag ("LevelThankyou"));
			Assert.Null (GameObject.FindWithTag ("NoMoreAds"));
			Assert.DoesNotContain ("[app] Quit", log);
			Assert.Contains ("[app] Quit", run.Run ("key Escape"));
		}

		[Fact]
		public void BackKeyFromOutOfCoinsClosesThePopupAndGoesToTheMainMenu ()
		{
			var run = GameRun.AtMainMenu ();
			run.Run ("call GameManager ChangeState OUTOFCOINS", "frames 1");
			Assert.NotNull (GameObject.FindWithTag ("LevelOutOfCoins"));
			run.Run ("key Escape", "frames 1");
			Assert.Null (GameObject.FindWithTag ("LevelOutOfCoins"));
			Assert.Equal (GameState.MAINMENU, State ());
		}

		[Fact]
		public void ALevelButtonPlaysAnOpenLevelAndOffersTheUnlockOfALockedOne ()
		{
			UserPrefs.currentEpisode = 1;
			UserPrefs.unlockLevelsArrays [0] = 2;
			UserPrefs.totalCoins = 100;
			var run = GameRun.AtMainMenu ();
			// Level index 2 is locked with 2 open. At 100 coins, below the 200 price, the button
			// leads to OUTOFCOINS; at 250 it offers the unlock.
			run.Run ("call MenuManager SwitchNextMenu", "call MenuManager SwitchNextMenu", "frames 2", "call LevelSelectionMenu onLevelBtnClick 2", "frames 1");
			Assert.Equal (GameState.OUTOFCOINS, State ());
			UserPrefs.totalCoins = 250;
			run.Run ("call LevelSelectionMenu onLevelBtnClick 2", "frames 1");
			Assert.Equal (GameState.LOCKEDLEVELUNLOCK, State ());
			// Buying with coins closes the unlock popup, after which the same button plays level 2
			// with its target of 90.
			run.Run ("call btn_Coins CurrencyBasedUnlockLevel", "frames 1");
			Assert.Null (GameObject.FindWithTag ("LockedLevelScriptCoinVideo"));
			run.Run ("call LevelSelectionMenu onLevelBtnClick 2", "seconds 1");
			Assert.Equal ((2, GameState.GAMEPLAY, "0/90"), (UserPrefs.currentLevel, State (), GameplayTests.PreyCount ()));
		}

		[Fact]
		public void ReloadingTheCurrentMenuReplacesIt ()
		{
			var run = GameRun.AtMainMenu ();
			var menu = GameObject.FindWithTag ("MainMenu");
			run.Run ("call MenuManager ReloadCurrentMenu", "frames 1");
			// The old menu object is destroyed and exactly one new main menu takes its place.
			Assert.False (menu);
			Assert.Single (GameObject.FindGameObjectsWithTag ("MainMenu"));
		}

		[Fact]
		public void MainMenuShowWalksShiftsAndAttacks ()
		{
			var run = GameRun.AtMainMenu ();
			float start = GameRun.Find ("MenuRobot").transform.position.z;
			string log = run.Run ("seconds 6");
			// Over six seconds the menu robot moves more than 10 units along z, and a
			// TRANSFORMATION is logged.
			Assert.True (GameRun.Find ("MenuRobot").transform.position.z > start + 10);
			Assert.Contains ("TRANSFORMATION", log);

			// Shifting to Robo and stomping activates Robo, removes MenuEnemy and leaves a Ragdoll
			// behind.
			run.Run ("call shift shiftToRobo", "call Robo SimpleStomp", "frames 1");
			Assert.True (GameRun.Find ("Robo").activeSelf);
			Assert.Null (GameRun.Find ("MenuEnemy"));
			Assert.NotNull (GameRun.Find ("Ragdoll"));
			run.Run ("seconds 6", "call shift shiftToDino", "call Shark SimpleStomp", "frames 1");
			Assert.Null (GameRun.Find ("MenuRobo"));
		}
	}
}
