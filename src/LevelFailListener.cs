/*
 * Runs the level-failed panel. Start marks the level failed, logs the event, mutes music, plays
 * the fail sound and caches the "Manager"-tagged object whose PauseResume component the buttons
 * use. Home goes to the "Plugins" scene, Retry reloads the level behind the loading overlay, and
 * Close only removes the panel. Skip either moves on to a level already unlocked or opens the skip
 * or out-of-coins screen. Progress lives in static UserPrefs fields. currentEpisode is used
 * 1-based to index unlockLevelsArrays and as the next episode's index in episodeUnlockArray.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailListener : MonoBehaviour {
	private GameObject manager;

	void Start () 
	{
		SoundManager.Instance.CarSoundHandling(false);
		manager = GameObject.FindWithTag ("Manager");
		Variables.isLevelFail=true;
		// The logged level is 1-based, so index 0 logs LevelFail:1.
		GAManager.Instance.LogDesignEvent("Gameplay:LevelFail:"+(UserPrefs.currentLevel+1));
		SoundManager.Instance.MuteMusic ();
		GameManager.Instance.ChangeState(GameManager.SoundState.LEVELFAIL);
		if(UserPrefs.isSound)
			SoundManager.Instance.muteMusicExceptEffectSource();
	}
	public void onHomeBtnClick()
	{
		if (UserPrefs.isSound)
			SoundManager.Instance.UnMuteSound ();
		if (UserPrefs.isMusic)
			SoundManager.Instance.UnMuteMusic ();

		if(GameObject.Find("MenuManager")){
			GameObject.Find("MenuManager").GetComponent<MenuManager>().isCameraShifted = false;
			GameObject.Find("MenuManager").GetComponent<MenuManager>().currentMenu = 0;
		}
		manager.GetComponent<PauseResume>().UnFreeze();
		manager.GetComponent<PauseResume>().resumeGame();
		Time.timeScale = 1;
		AdsManager.Instance.ShowAdOnLevelEnd();
		Destroy(GameObject.FindWithTag("LevelFail"));
		// The load is asynchronous, so the MAINMENU state change below runs while loading is still
		// under way.
		Application.LoadLevelAsync("Plugins");
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
	}
	public void onRetryBtnClick(){
		if (UserPrefs.isSound)
			SoundManager.Instance.UnMuteSound ();
		if (UserPrefs.isMusic)
			SoundManager.Instance.UnMuteMusic ();
		AdsManager.Instance.ShowAdOnLevelEnd ();
		Destroy (GameObject.FindWithTag ("LevelFail"));
		Instantiate(Resources.Load("uGUIMenus/Loading"));
		setMissionType();
		float loadDelay=1.0f;
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LOADING);
		// Started on MenuManager, so destroying the LevelFail object just above does not stop the
		// reload.
		MenuManager.Instance.StartCoroutine(MenuManager.Instance.LoadScene(loadDelay));
	}
	public void onSkipBtnClick()
	{
		if (UserPrefs.isSound)
			SoundManager.Instance.UnMuteSound ();
		if (UserPrefs.isMusic)
			SoundManager.Instance.UnMuteMusic ();
		manager.GetComponent<PauseResume>().UnFreeze(); 
		manager.GetComponent<PauseResume>().resumeGame();
		Time.timeScale = 1;
		ShowSkipMenu();
	}
	public void onCloseBtnClick(){
		if (UserPrefs.isSound)
			SoundManager.Instance.UnMuteSound ();
		if (UserPrefs.isMusic)
			SoundManager.Instance.UnMuteMusic ();
		Time.timeScale = 1;
		// Close only restores time and audio and removes the panel; it changes no state.
		Destroy (GameObject.FindWithTag ("LevelFail"));
	}
	/// <summary>
	/// Skip has three outcomes. On index 23, the last level, the game opens LEVELSKIP only while a
	/// next episode exists and is still locked, and otherwise returns to the menu. A next level
	/// already unlocked in this episode moves straight on. In any other case it needs at least 200
	/// coins for LEVELSKIP and falls back to OUTOFCOINS.
	/// </summary>
	private void ShowSkipMenu(){
		if(UserPrefs.currentLevel+1>23)
		{
            // A next episode that is already unlocked needs no skip screen, so this goes to the
            // menu instead.
            if (UserPrefs.currentEpisode < UserPrefs.unlockLevelsArrays.Length && !UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode])
			{
                GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELSKIP);
			}
			else
			{
                GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
                Application.LoadLevel("MenuScene");
			}
		}
		else if(UserPrefs.currentLevel+1<UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1])
		{
			// For example, episode 1 at level index 4 with unlockLevelsArrays[0] at 8 gives 5 < 8.
			// Level 5 is already unlocked, so the player moves on at no cost.
			NextLevel();
		}
		else
		{
			// The fail panel is removed before the paid skip screen or the coin prompt appears.
			Destroy (GameObject.FindGameObjectWithTag("LevelFail"));
			// Exactly 200 coins is enough to qualify.
			if (UserPrefs.totalCoins >= 200) {
                GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELSKIP);
			} else {
                GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.OUTOFCOINS);
			}
		}
	}
	/// <summary>
	/// From index 23 with a next episode in range, it marks that episode unlocked, moves
	/// currentEpisode on, resets the level to 0, saves and hands off to LevelOfNextEp. With no
	/// further episode it goes to MenuScene. Otherwise it moves on one level and loads it without
	/// delay.
	/// </summary>
	private void NextLevel(){

		if (UserPrefs.currentLevel+1 > 23) 
		{
            if (UserPrefs.currentEpisode < UserPrefs.unlockLevelsArrays.Length)
			{
                UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode] = true;
				UserPrefs.currentEpisode++;
				UserPrefs.currentLevel = 0;
				UserPrefs.Save ();
				LevelOfNextEp();
			}
			else
			{
				GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
                Application.LoadLevel("MenuScene");
			}
		}
		else 
		{
			UserPrefs.currentLevel++;
			setMissionType();
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
			StartCoroutine(MenuManager.Instance.LoadScene(0));
		}
	}

	/// <summary>
	/// Moves on one level, then opens vehicle selection in MenuScene if MenuManager reports that
	/// menu; otherwise it loads gameplay directly.
	/// </summary>
	private void LevelOfNextEp()
	{
			UserPrefs.currentLevel++;
		
		if(MenuManager.Instance.isVehicleMenuPresent)
		{
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.VEHICLESELECTIONMENU);
			Application.LoadLevel("MenuScene");
		}
		else
		{
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
			StartCoroutine(MenuManager.Instance.LoadScene(0));
		}
	}

	/// <summary>
	/// Once currentLevel reaches 24 with a next episode in range, it marks that episode unlocked,
	/// sets this episode's unlock count to 6 and the next one's to 1, and saves.
	/// </summary>
	private void UnlockNextEpisode()
	{
		if (UserPrefs.currentLevel >= 24) 
		{
			
			Debug.Log ("Next Episode Unlocked");
            if (UserPrefs.currentEpisode < UserPrefs.unlockLevelsArrays.Length)
			{
                UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode] = true;
				UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode-1] = 6;
				UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode] = 1;
				UserPrefs.Save ();
			}
		}
	}
	private void setMissionType()
	{
	}
	/// <summary>
	/// Removing the panel by any route restores audio according to the user's settings.
	/// </summary>
	void OnDisable()
	{
		if (UserPrefs.isMusic)
			SoundManager.Instance.UnMuteMusic ();
		if (UserPrefs.isSound)
			SoundManager.Instance.UnMuteSound ();
	}
}
