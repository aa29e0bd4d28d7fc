/*
 * Plays levels through the command runner and checks what ends them: the score target, spent
 * health, and the buttons on the complete and fail screens. At seeds the static UserPrefs and
 * Variables state and then loads a level. Press opens an end screen by changing state and then
 * clicks one of its buttons. The checks read scene objects and that same static state after each
 * batch of frames or seconds. Because the statics outlive a single test, each test sets the values
 * it depends on before loading.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.GameplayTests;
using static GameManager;

namespace Game.Tests
{
	/// <summary>What ends a level: score (J12) and health (J13); then the level complete (J19) and failed (J20) screens.</summary>
	public class LevelEndTests
	{

		/// <summary>The level with this many levels open, these coins and this rating count.</summary>
		static GameRun At (int level, int open, int coins = 0, int rateCount = 0, bool rated = false)
		{
			// Index 0 holds how many levels of the first episode are open: 1 means only level 0,
			// and completing level 0 raises it to 2.
			UserPrefs.unlockLevelsArrays [0] = open;
			UserPrefs.episodeUnlockArray [1] = false;
			UserPrefs.totalCoins = coins;
			UserPrefs.isRatesUS = rated;
			// rateCount decides when the rating prompt appears, so it is reset here to keep one
			// test's wins from moving another's prompt.
			Variables.rateCount = rateCount;
			return Level (level);
		}

		/// <summary>Opens the screen of the state, then presses the button.</summary>
		static string Press (GameRun run, string state, string button, string then = "frames 1")
		{
			// Only LEVELFAIL maps to the LevelFail object; any other state sends the button call
			// to LevelComplete.
			string screen = state == "LEVELFAIL" ? "LevelFail" : "LevelComplete";
			// The frame after ChangeState lets the screen appear before its button method is
			// called. Callers pass "seconds 1" as then when the press starts a level load that
			// needs time to finish.
			return run.Run ("call GameManager ChangeState " + state, "frames 1", "call " + screen + " " + button, then);
		}

		/// <summary>
		/// Formats the fill to two decimals so float results compare as text; 19 health out of 20
		/// gives "0.95".
		/// </summary>
		static string Bar () { return Get<Image> ("bar_PlayerHealthFill").fillAmount.ToString ("0.00"); }

		// ---- J12 ----

		[Fact]
		public void AScoreShowsItsPopupThenThePreyCount ()
		{
			var run = Level (0);
			run.Run ("call Manager UpdateScore 20", "frames 1");
			Assert.Equal (("+20", "0/50"), (Get<Text> ("txt_Points").text, PreyCount ()));
			// The "+20" popup holds for 1.8 seconds while the count stays 0/50, then clears and
			// the count catches up to 20/50.
			run.Run ("seconds 1.8");
			Assert.Equal (("", "20/50"), (Get<Text> ("txt_Points").text, PreyCount ()));
		}

		[Fact]
		public void TheScoreStopsAtTheTargetWhichEndsTheLevelOnce ()
		{
			var run = Level (0);
			// With a target of 50, a score of 20 and then 45 shows "+30", because only 30 more
			// fits under the target.
			run.Run ("call Manager UpdateScore 20", "frames 1", "call Manager UpdateScore 45", "frames 1");
			Assert.Equal ("+30", Get<Text> ("txt_Points").text);
			run.Run ("seconds 1.8");
			// Points are clamped at the target, and reaching it hides the HUD and turns the
			// joystick off.
			Assert.Equal ((50, "50/50"), (Variables.points, PreyCount ()));
			Assert.Equal (0, Get<CanvasGroup> ("Hud").alpha);
			Assert.False (Get<CanvasGroup> ("Hud").interactable || On ("Joystick"));
			run.Run ("seconds 1");
			Assert.Equal (GameState.CAMERAROTATION, State ());
			// A score after the level has ended leaves the count at 50/50, so the end is triggered
			// only once.
			run.Run ("call Manager UpdateScore 10", "seconds 1.8");
			Assert.Equal ("50/50", PreyCount ());
		}

		[Fact]
		public void KillsScoreByTheTierOfTheLevel ()
		{
			// Each tuple is a level, the points for a human kill and the points for a Robot-tagged
			// kill. "nothing" adds no points, so the total is human plus robot; level 6 gives 10 +
			// 20 = 30.
			foreach (var (level, human, robot) in new[] { (5, 8, 15), (6, 10, 20), (23, 30, 50) }) {
				var run = Level (level);
				run.Run ("call Manager updateScore human", "call Manager updateScoreTagBased Robot", "call Manager updateScore nothing", "frames 1");
				Assert.Equal (human + robot, Variables.points);
			}
		}

		// ---- J13 ----

		[Fact]
		public void AnEnemyBulletTakesHealthShownOnTheBar ()
		{
			var run = Level (0);
			// The Soldier is moved to z 7 and fires; within a second the hit sound plays and the
			// bullet is gone.
			Assert.Contains ("plays PLAYERHITSOUND", run.Run ("move Soldier 0 0 7", "frames 1", "call Soldier FireAnimationEvent", "seconds 1"));
			float health = Get<HealthController> ("Player").health;
			Assert.Equal (19, health);
			// The bar is health over 20; one bullet at level 0 leaves 19, which shows as 0.95.
			Assert.Equal ((health / 20).ToString ("0.00"), Bar ());
			Assert.Equal (0, Count ("Bullet"));
		}

		[Fact]
		public void DamageGrowsWithTheLevel ()
		{
			// Damage per hit is 1 at level 3, 2 at levels 4 and 9, and 4 at levels 10 and 19.
			// Level 10 therefore leaves 16 health and a bar of 0.80.
			foreach (var (level, damage) in new[] { (3, 1), (4, 2), (9, 2), (10, 4), (19, 4) }) {
				var run = Level (level);
				run.Run ("call Player ReducePlayerHealth", "frames 1");
				Assert.Equal (20 - damage, Get<HealthController> ("Player").health);
				Assert.Equal (((20f - damage) / 20).ToString ("0.00"), Bar ());
			}
		}

		[Fact]
		public void TheBossBlowsFailTheLevelOnlyOnceTheBarIsSpent ()
		{
			var run = Level (2);
			// Eight boss blows take 0.40 off a full bar and leave it at 0.60 with play still
			// going; thirteen more are enough to end the level.
			for (int i = 0; i < 8; i++) run.Run ("call SuperVillianRobot PlayerGotHitAnimAndDecreaseHealth", "frames 1");
			Assert.Equal (("0.60", GameState.GAMEPLAY), (Bar (), State ()));
			for (int i = 0; i < 13; i++) run.Run ("call SuperVillianRobot PlayerGotHitAnimAndDecreaseHealth", "frames 1");
			Assert.Equal (GameState.CAMERAROTATION, State ());
		}

		[Fact]
		public void AHitAtAFifthOfTheBarOrBelowKillsThePlayer ()
		{
			var run = Level (0);
			// setHealth subtracts its argument from the bar: 1.00 − 0.75 = 0.25, then − 0.10 =
			// 0.15, and play continues.
			run.Run ("call Player setHealth 0.75", "frames 1", "call Player setHealth 0.1", "frames 1");
			Assert.Equal (("0.15", GameState.GAMEPLAY), (Bar (), State ()));
			// At 0.15, which is at or below a fifth, the next hit empties the bar, plays the death
			// sound and disables the player.
			Assert.Contains ("plays ROBOTDIE", run.Run ("call Player setHealth 0.1", "frames 1"));
			Assert.Equal (("0.00", GameState.CAMERAROTATION), (Bar (), State ()));
			Assert.False (Get<PlayerController> ("Player").enabled);
		}

		[Fact]
		public void RefillAddsToTheBarOrFillsIt ()
		{
			var run = Level (0);
			// After losing 0.5 the bar reads 0.50. updateHealthBar adds 0.30 to reach 0.80, while
			// RefillHealth fills it to 1.00.
			run.Run ("call Player setHealth 0.5", "frames 1", "call Hud updateHealthBar", "frames 1");
			Assert.Equal ("0.80", Bar ());
			run.Run ("call Hud RefillHealth", "frames 1");
			Assert.Equal ("1.00", Bar ());
		}

		// ---- J19 ----

		[Fact]
		public void ReachingTheTargetTurnsTheCameraPaysAndOpensTheLevelCompleteScreen ()
		{
			var run = At (0, 1);
			// Within three seconds of reaching 50 at level 0, the applause plays, 50 coins are
			// paid from 0, and the camera-turn state starts.
			Assert.Contains ("plays APPLAUSE", run.Run ("call Manager UpdateScore 50", "seconds 3"));
			Assert.Equal ((GameState.CAMERAROTATION, 50), (State (), UserPrefs.totalCoins));
			Assert.True (Get<UnityStandardAssets.Utility.SmoothFollowNew> ("Main Camera").LevelComp);
			Assert.False (Get<PlayerController> ("Player").enabled);

			// After 5.5 more seconds the complete screen is up and the game is paused with a
			// timeScale of 0. The event logs the level one-based, so level 0 logs as 1. The open
			// count becomes 2 both in memory and under the PlayerPrefs key unlockLevels0.
			string log = run.Run ("seconds 5.5");
			Assert.Equal (GameState.LEVELCOMPLETE, State ());
			Assert.NotNull (GameObject.FindWithTag ("LevelComplete"));
			Assert.Contains ("Gameplay:LevelComplete:1", log);
			Assert.Contains ("plays LEVELCOMPLETIONSOUND", log);
			Assert.Equal (0, Time.timeScale);
			Assert.Equal ((2, 2), (UserPrefs.unlockLevelsArrays [0], PlayerPrefs.GetInt ("unlockLevels0")));

			// Next moves to level 1, whose target is 70, and sets timeScale back to 1.
			run.Run ("call LevelComplete onNextBtnClick", "seconds 1");
			Assert.Equal ((1, GameState.GAMEPLAY, 1f), (UserPrefs.currentLevel, State (), Time.timeScale));
			Assert.Equal ("0/70", PreyCount ());
		}

		[Fact]
		public void TheLevelCompleteScreenShowsFullyWhileItWaits ()
		{
			var run = At (2, 5);
			// Entering LEVELCOMPLETE directly and waiting two seconds leaves its CanvasGroup fully
			// opaque.
			run.Run ("call GameManager ChangeState LEVELCOMPLETE", "seconds 2");
			Assert.Equal (1, Get<CanvasGroup> ("LevelComplete").alpha);
		}

		[Fact]
		public void EveryThirdWinAsksForARatingUntilThePlayerHasRated ()
		{
			// A rateCount of 2 makes this the third win, so the state becomes RATEUS and the count
			// resets to 0. The rating popup appears on top of the complete screen.
			var run = At (4, 9, rateCount: 2);
			run.Run ("call MainCamera LevelComplete", "seconds 2");
			Assert.Equal ((GameState.RATEUS, 0), (State (), Variables.rateCount));
			Assert.NotNull (GameObject.FindWithTag ("LevelComplete"));
			Assert.NotNull (GameObject.FindWithTag ("Popup"));

			// Once the player has rated, the count goes on to 3 and no popup appears.
			run = At (4, 9, rateCount: 2, rated: true);
			run.Run ("call MainCamera LevelComplete", "seconds 5.5");
			Assert.Equal ((GameState.LEVELCOMPLETE, 3), (State (), Variables.rateCount));
			Assert.Null (GameObject.FindWithTag ("Popup"));
		}

		[Fact]
		public void OnlyTheNewestLevelBelowTheLastOpensTheNext ()
		{
			// Each tuple is the level played, the open count before and the open count after.
			// Level 1 with 5 open is not the newest, so the count stays 5. Level 22 with 23 open
			// is the newest, so it opens a 24th. Level 23 is the last level, so the count stays 24
			// and its Next button is disabled.
			foreach (var (level, open, after) in new[] { (1, 5, 5), (22, 23, 24), (23, 24, 24) }) {
				var run = At (level, open);
				run.Run ("call GameManager ChangeState LEVELCOMPLETE", "frames 1");
				Assert.Equal (after, UserPrefs.unlockLevelsArrays [0]);
				Assert.Equal (level != 23, Get<Button> ("btn_Next").interactable);
			}
		}

		[Fact]
		public void NextAfterTheLastTutorialLevelEndsTheTutorial ()
		{
			var run = At (3, 4);
			UserPrefs.isTutorialFinished = false;
			// Next from level 3 with the tutorial unfinished marks the tutorial finished, saves 1
			// to PlayerPrefs, moves to level 4 and activates Humans.
			Press (run, "LEVELCOMPLETE", "onNextBtnClick", "seconds 1");
			Assert.True (UserPrefs.isTutorialFinished);
			Assert.Equal ((1, 4), (PlayerPrefs.GetInt ("isTutorialFinished"), UserPrefs.currentLevel));
			Assert.True (On ("Humans"));
		}

		[Fact]
		public void RetryPlaysTheLevelAgainCloseResumesAndHomeLeaves ()
		{
			var run = At (2, 5);
			// The HUD is captured before the retry. After the reload it tests false because a
			// destroyed Unity object converts to false.
			var hud = GameRun.Find ("Hud");
			Press (run, "LEVELCOMPLETE", "onRetryBtnClick");
			Assert.NotNull (GameObject.FindWithTag ("Loading"));
			run.Run ("seconds 1");
			Assert.False (hud);
			Assert.Equal ((2, GameState.GAMEPLAY, 1f), (UserPrefs.currentLevel, State (), Time.timeScale));

			// Music is off only while Close is pressed and is turned back on before the check. The
			// background source stays muted, so the mute setting is applied when the button is
			// pressed.
			UserPrefs.isMusic = false;
			Press (run, "LEVELCOMPLETE", "onCloseBtnClick");
			UserPrefs.isMusic = true;
			var sound = SoundManager.Instance;
			Assert.True (sound.BackgroundSoundSource.mute && !sound.runSoundSource.mute);
			Assert.Equal (1, Time.timeScale);
			run.Run ("seconds 2");
			Assert.Null (GameObject.FindWithTag ("LevelComplete"));

			Press (run, "LEVELCOMPLETE", "onHomeBtnClick", "seconds 1");
			Assert.Equal ((GameState.MAINMENU, 1f), (State (), Time.timeScale));
			Assert.False (On ("Hud"));
			Assert.True (On ("MenuRobot"));
		}

		// ---- J20 ----

		[Fact]
		public void DeathEndsTheLevelWithTheFailScreen ()
		{
			var run = At (0, 1);
			// Twenty-two one-point hits at level 0 are more than the 20 health, so the level ends
			// with the camera turn.
			for (int i = 0; i < 22; i++) run.Run ("call Player ReducePlayerHealth", "frames 1");
			Assert.Equal (GameState.CAMERAROTATION, State ());
			// Within 2.2 seconds an ad is requested and the HUD is hidden; two more seconds bring
			// up the fail screen.
			Assert.Contains ("ad asked for on fail", run.Run ("seconds 2.2"));
			Assert.False (On ("Hud"));
			string log = run.Run ("seconds 2");
			Assert.Equal (GameState.LEVELFAIL, State ());
			Assert.NotNull (GameObject.FindWithTag ("LevelFail"));
			Assert.Contains ("plays LEVELFAIL", log);
			Assert.Contains ("Gameplay:LevelFail:1", log);
			// A failure pays no coins and opens no level, so coins stay 0 and the open count stays
			// 1.
			Assert.Equal ((0, 1), (UserPrefs.totalCoins, UserPrefs.unlockLevelsArrays [0]));
		}

		[Fact]
		public void RetryPlaysTheFailedLevelAgainCloseAndHomeLeaveTheScreen ()
		{
			var run = At (2, 5);
			Press (run, "LEVELFAIL", "onCloseBtnClick");
			Assert.Null (GameObject.FindWithTag ("LevelFail"));
			Assert.Equal (1, Time.timeScale);

			var hud = GameRun.Find ("Hud");
			Press (run, "LEVELFAIL", "onRetryBtnClick");
			Assert.Null (GameObject.FindWithTag ("LevelFail"));
			Assert.NotNull (GameObject.FindWithTag ("Loading"));
			run.Run ("seconds 1");
			Assert.False (hud);
			Assert.Equal ((2, GameState.GAMEPLAY), (UserPrefs.currentLevel, State ()));

			Press (run, "LEVELFAIL", "onHomeBtnClick", "seconds 1");
			Assert.Equal (GameState.MAINMENU, State ());
			Assert.False (On ("Hud"));
			Assert.True (On ("MenuRobot"));
			Assert.NotNull (GameObject.FindWithTag ("MainMenu"));
		}

		[Fact]
		public void SkipMovesToAnOpenLevelElseOffersTheCoinUnlockOrOutOfCoins ()
		{
			// Level 1 is already open when 3 levels are open, so Skip moves to it for free and
			// shows its target of 70.
			var run = At (0, 3);
			Press (run, "LEVELFAIL", "onSkipBtnClick", "seconds 1");
			Assert.Equal ((1, GameState.GAMEPLAY, "0/70"), (UserPrefs.currentLevel, State (), PreyCount ()));

			// With only level 0 open, 200 coins is enough to be offered the coin unlock. Skip
			// closes the fail screen and opens the unlock popup.
			run = At (1, 1, coins: 200);
			Press (run, "LEVELFAIL", "onSkipBtnClick");
			Assert.Equal (GameState.LEVELSKIP, State ());
			Assert.NotNull (GameObject.FindWithTag ("LockedLevelScriptCoinVideo"));
			Assert.Null (GameObject.FindWithTag ("LevelFail"));

			// One coin short of that, at 199, Skip leads to OUTOFCOINS and the current level stays
			// 1.
			run = At (1, 1, coins: 199);
			Press (run, "LEVELFAIL", "onSkipBtnClick");
			Assert.Equal ((GameState.OUTOFCOINS, 1), (State (), UserPrefs.currentLevel));
			Assert.NotNull (GameObject.FindWithTag ("LevelOutOfCoins"));
		}

		[Fact]
		public void SkipNeverOpensALockedOrMissingLevelForFree ()
		{
			// With no coins and level 1 locked, Skip from level 0 goes to OUTOFCOINS and the level
			// stays 0.
			var run = At (0, 1);
			Press (run, "LEVELFAIL", "onSkipBtnClick");
			Assert.Equal ((GameState.OUTOFCOINS, 0), (State (), UserPrefs.currentLevel));
			// Level 23 is the last level, so even with 500 coins Skip offers only the unlock state
			// and stays on 23 without logging an exception.
			run = At (23, 24, coins: 500);
			Assert.DoesNotContain ("Exception", Press (run, "LEVELFAIL", "onSkipBtnClick", "seconds 1"));
			Assert.Equal ((GameState.LEVELSKIP, 23), (State (), UserPrefs.currentLevel));
		}

		[Fact]
		public void TheUnlockAndSettingsStatesOpenTheirPopups ()
		{
			var run = GameRun.AtMainMenu ();
			run.Run ("call GameManager ChangeState LEVELSKIP", "call GameManager ChangeState LOCKEDLEVELUNLOCK", "call GameManager ChangeState LEVELSETTINGS",
				"call GameManager ChangeState EPISODEUNLOCK", "call GameManager ChangeState REWARDMENU", "frames 1");
			// LEVELSKIP and LOCKEDLEVELUNLOCK open the same popup tag, which is why that count is
			// 2. The last change leaves the state at REWARDMENU.
			Assert.Equal ((2, 1, 1, 1), (Count ("LockedLevelScriptCoinVideo"), Count ("LevelSettings"), Count ("LevelUnlockEpisode"), Count ("RewardMenu")));
			Assert.Equal (GameState.REWARDMENU, State ());
		}
	}
}
