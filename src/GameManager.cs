using UnityEngine;

/// <summary>
/// Persistent game flow: keeps the current and previous game state, opens the screen that belongs
/// to a new state, plays state sounds and changes the coin total.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
	/// <summary>
	/// MenuManager parses upper-cased menu prefab names into these, so each menu prefab name must
	/// match one of them.
	/// </summary>
	public enum GameState
	{
		MAINMENU,
		PLAYERSELECTIONMENU,
		VEHICLESELECTIONMENU,
		EPISODEMENU,
		LEVELSELECTIONMENU,
		LEVELSETTINGS,
		STORE,
		EVOLVEMENU,
		FAMILYMENU,
		REWARDMENU,
		LOADING,
		GAMEPLAY,
		PAUSEMENU,
		CAMERAROTATION,
		LEVELCOMPLETE,
		LEVELFAIL,
		LEVELSKIP,
		OUTOFCOINS,
		THANKYOU,
		EPISODEUNLOCK,
		RATEUS,
		LOCKEDLEVELUNLOCK
	}

	public enum SoundState
	{
		NONE,
		BUTTONCLICKSOUND,
		GAMEPLAYSOUND,
		LEVELCOMPLETIONSOUND,
		LEVELFAIL,
		LEVELUPSOUND,
		APPLAUSE,
		HITSOUND,
		PUNCHSOUND,
		STOMPSOUND,
		LASERSOUND,
		PLAYERATTACKSOUND,
		PLAYEREATSOUND,
		PLAYERHITSOUND,
		ROARSOUND,
		WINROARKONG,
		LAUGH_SOUND,
		TRANSFORMATION,
		ROBOTDIE,
		ALIENDEATH1,
		ALIENDEATH2,
		BREAKINGGLASS,
		THUNDERSOUND
	}

	public GameState currentGameState;
	private GameState previousGameState;

	public GameState GetCurrentGameState ()
	{
		return currentGameState;
	}

	public GameState GetPreviousGameState ()
	{
		return previousGameState;
	}

	/// <summary>
	/// Menus that MenuManager builds itself (main, selection, store, loading) are not opened here;
	/// only the screens and popups that nothing else opens.
	/// </summary>
	public void ChangeState (GameState state)
	{
		previousGameState = currentGameState;
		currentGameState = state;

		switch (state) {

		case GameState.MAINMENU:
			SoundManager.Instance.PlayMenuMusic ();
			break;

		case GameState.PAUSEMENU:
			Instantiate (Resources.Load ("uGUIMenus/PauseMenu"));
			break;

		case GameState.LEVELCOMPLETE:
			Instantiate (Resources.Load ("uGUIMenus/LevelComplete"));
			break;

		case GameState.LEVELFAIL:
			Instantiate (Resources.Load ("uGUIMenus/LevelFail"));
			break;

		// GameOverManager asks for a rating instead of showing the level-complete screen, so the
		// screen opens here under the rating popup and the level still ends.
		case GameState.RATEUS:
			Instantiate (Resources.Load ("uGUIMenus/LevelComplete"));
			Instantiate (Resources.Load ("uGUIMenus/RateUs"));
			break;

		case GameState.OUTOFCOINS:
			Instantiate (Resources.Load ("uGUIMenus/LevelOutOfCoins"));
			break;

		// Skipping a failed level and opening a locked one both offer the coin or video unlock.
		case GameState.LEVELSKIP:
		case GameState.LOCKEDLEVELUNLOCK:
			Instantiate (Resources.Load ("uGUIMenus/LockedLevelScriptCoinVideo"));
			break;

		case GameState.LEVELSETTINGS:
			Instantiate (Resources.Load ("uGUIMenus/LevelSettings"));
			break;

		case GameState.EPISODEUNLOCK:
			Instantiate (Resources.Load ("uGUIMenus/LevelUnlockEpisode"));
			break;

		case GameState.REWARDMENU:
			Instantiate (Resources.Load ("uGUIMenus/RewardMenu"));
			break;
		}
	}

	public void ChangeState (SoundState state)
	{
		SoundManager.Instance.PlaySound (state);
	}

	public void ChangeState (SoundState soundState, GameState gameState)
	{
		ChangeState (gameState);
		ChangeState (soundState);
	}

	public void AddCoins (int coins)
	{
		UserPrefs.totalCoins += coins;
		UserPrefs.Save ();
	}

	public void SubtractCoins (int coins)
	{
		UserPrefs.totalCoins -= coins;
		UserPrefs.Save ();
	}
}
