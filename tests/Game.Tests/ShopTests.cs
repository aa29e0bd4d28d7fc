/*
 * Drives player selection and the purchase popups through the command runner, then checks coins,
 * unlock flags and the values saved to PlayerPrefs. AtPlayerSelection sets the coin total, steps
 * from the main menu to player selection and clicks one player. Other paths go straight to
 * AdsManager or MenuManager calls for rewards, level unlocks and purchase results.
 */
using UnityEngine;
using Xunit;
using static GameManager;

namespace Game.Tests
{
	/// <summary>Player selection and unlock (J5), rewards and purchases (J6).</summary>
	public class ShopTests
	{
		/// <summary>
		/// Two frames after each menu step let the new menu and its popup settle before the next
		/// command.
		/// </summary>
		static GameRun AtPlayerSelection (int player, int coins)
		{
			var run = GameRun.AtMainMenu ();
			run.Run ("set UserPrefs.totalCoins " + coins, "call MenuManager SwitchNextMenu", "frames 2",
				"call PlayerSelectionMenu onPlayerBtnClick " + player, "frames 2");
			return run;
		}

		[Fact]
		public void PlayerThreeIsBoughtWithCoins ()
		{
			UserPrefs.playerUnlockArray [3] = false;
			// Player 3 is locked, so its lock image shows and the play button is hidden.
			var run = AtPlayerSelection (3, 200);
			Assert.True (GameRun.Find ("img_Lock3").activeSelf);
			Assert.False (GameRun.Find ("PlayerSelectionMenu").transform.Find ("btn_Play").gameObject.activeSelf);

			run.Run ("call BuyPopup onBtnClick btn_Yes", "frames 1");
			// Player 3 costs 150, so 200 − 150 leaves 50. It is unlocked, selected, and saved as
			// playerUnlock3 = 1 and playerID = 3.
			Assert.Equal (50, UserPrefs.totalCoins);
			Assert.True (UserPrefs.playerUnlockArray [3]);
			Assert.Equal (3, UserPrefs.playerID);
			Assert.Null (GameObject.FindWithTag ("BuyPopup"));
			Assert.Null (GameRun.Find ("img_Lock3"));
			Assert.Equal ((1, 3), (PlayerPrefs.GetInt ("playerUnlock3"), PlayerPrefs.GetInt ("playerID")));
		}

		[Fact]
		public void APlayerButtonShowsThatPlayerItsPopupOrPlayAndSavesTheChoice ()
		{
			UserPrefs.playerUnlockArray [1] = false;
			UserPrefs.playerUnlockArray [2] = true;
			// Player 1 is locked and its buy text asks for 50 coins. Clicking player 2, which is
			// open, brings back the play button and saves 2 as both currentPlayer and playerID.
			var run = AtPlayerSelection (1, 0);
			Assert.Null (GameRun.Find ("btn_Play"));
			Assert.Contains ("50 coins", GameRun.Find ("txt_Buy").GetComponent<UnityEngine.UI.Text> ().text);
			run.Run ("call PlayerSelectionMenu onPlayerBtnClick 2", "frames 1");
			Assert.NotNull (GameRun.Find ("btn_Play"));
			Assert.Null (GameObject.FindWithTag ("BuyPopup"));
			Assert.Equal ((2, 2), (PlayerPrefs.GetInt ("currentPlayer"), PlayerPrefs.GetInt ("playerID")));
		}

		[Fact]
		public void TooFewCoinsLeadOutOfCoinsAndChangeNothing ()
		{
			UserPrefs.playerUnlockArray [3] = false;
			// At 149 coins, one short of 150, Yes leads to OUTOFCOINS and leaves the coins and the
			// lock unchanged.
			var run = AtPlayerSelection (3, 149);
			run.Run ("call BuyPopup onBtnClick btn_Yes", "frames 1");
			Assert.Equal (GameState.OUTOFCOINS, GameManager.Instance.GetCurrentGameState ());
			Assert.NotNull (GameObject.FindWithTag ("LevelOutOfCoins"));
			Assert.Equal (149, UserPrefs.totalCoins);
			Assert.False (UserPrefs.playerUnlockArray [3]);
		}

		[Fact]
		public void PlayerOneIsUnlockedByARewardedVideo ()
		{
			UserPrefs.playerUnlockArray [1] = false;
			var run = AtPlayerSelection (1, 0);
			// Player 1 is unlocked through a rewarded video instead, so the coin total stays at 0.
			string log = run.Run ("call BuyPopup onBtnClick btn_Yes", "frames 1");
			Assert.Contains ("rewarded video watched", log);
			Assert.Equal ((1, 1), (PlayerPrefs.GetInt ("playerUnlock1"), PlayerPrefs.GetInt ("playerID")));
			Assert.Equal (0, UserPrefs.totalCoins);
			Assert.Null (GameObject.FindWithTag ("BuyPopup"));
		}

		[Fact]
		public void AVideoGivesTwoHundredCoinsAndReopensTheSelection ()
		{
			var run = AtPlayerSelection (0, 10);
			var menu = GameObject.FindWithTag ("PlayerSelectionMenu");
			// The reward adds 200, so 10 becomes 210. The selection menu is rebuilt, which
			// destroys the old instance, and the coin text shows 210.
			string log = run.Run ("call AdsManager CoinsRewardOnAd", "frames 1");
			Assert.Equal (210, UserPrefs.totalCoins);
			Assert.Contains ("gained 200 Coin", log);
			Assert.False (menu);
			Assert.Equal ("210", GameRun.Find ("txt_Coins").GetComponent<UnityEngine.UI.Text> ().text);
		}

		[Fact]
		public void LevelsUnlockByVideoOrForTwoHundredCoins ()
		{
			var run = GameRun.AtMainMenu ();
			UserPrefs.currentEpisode = 1;
			UserPrefs.unlockLevelsArrays [0] = 1;
			UserPrefs.totalCoins = 250;
			// The ad unlock raises the open count from 1 to 2 for free. The coin unlock raises it
			// to 3 for 200 coins, taking 250 down to 50.
			run.Run ("call AdsManager AdBasedUnlockLevel", "frames 1");
			Assert.Equal (2, UserPrefs.unlockLevelsArrays [0]);
			Assert.Equal (250, UserPrefs.totalCoins);
			run.Run ("call AdsManager CurrencyBasedUnlockLevel", "frames 1");
			Assert.Equal (3, UserPrefs.unlockLevelsArrays [0]);
			Assert.Equal (50, UserPrefs.totalCoins);
			Assert.NotNull (GameObject.FindWithTag ("LevelSelectionMenu"));
		}

		[Fact]
		public void PurchaseShowsThanksAndMoreGamesOpensTheStorePage ()
		{
			// A plain run that loads the Plugins scene and waits three frames is used here instead
			// of AtMainMenu.
			var run = new GameRun ();
			run.Run ("scene Plugins", "frames 3");
			string log = run.Run ("call MoreGames Button_Yes", "frames 1");
			Assert.Contains ("[app] OpenURL", log);
			Assert.Null (GameObject.FindWithTag ("Popup"));

			// A failed purchase shows no thanks popup, and two successful ones still leave only a
			// single thanks popup.
			run.Run ("call MenuManager PurchaseProductResult pack false", "frames 1");
			Assert.Null (GameObject.FindWithTag ("LevelThankyou"));
			run.Run ("call MenuManager PurchaseProductResult pack true", "call MenuManager PurchaseProductResult pack true", "frames 1");
			Assert.Single (GameObject.FindGameObjectsWithTag ("LevelThankyou"));
		}
	}
}
