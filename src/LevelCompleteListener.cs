/*
 * Runs when the level-complete panel starts. It stops the player's run animation, marks the level
 * complete, raises the saved unlock count, logs the event and pauses play through the PauseResume
 * component on the object tagged "Manager". The button handlers all use that cached manager
 * reference, so Start must run before any click. Each handler unmutes sound and music as the
 * user's settings allow and unfreezes play. It then restores Time.timeScale to 1 and shows an
 * end-of-level ad before it leaves for the menu, reloads the level, or loads the next one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelCompleteListener : MonoBehaviour {
	/// <summary>
	/// Object tagged "Manager", found in Start; its PauseResume component pauses and unfreezes
	/// play.
	/// </summary>
	private GameObject manager;
	public Button btnNext,btn_Home,btn_retry;

	void Start () 
	{
		// The Animator is optional; without one the player is left as it is.
		if(References.Instance.player.GetComponent<Animator>())
		References.Instance.player.GetComponent<Animator>().SetFloat("RunSpeed",0);
		manager = GameObject.FindWithTag ("Manager");
        Variables.isLevelComplete=true;
		SoundManager.Instance.CarSoundHandling(false);
		// The unlock count rises only when the finished level is the highest one unlocked. For
		// example, currentLevel 4 with unlockLevelsArrays[0] at 5 raises it to 6, while replaying
		// an earlier level leaves it unchanged. Index 23 is the last level, so the count never
		// passes 24. Only slot 0 is read, whatever the episode.
		if(UserPrefs.unlockLevelsArrays[0] == UserPrefs.currentLevel+1 && UserPrefs.currentLevel < 23)
			UserPrefs.unlockLevelsArrays[0] = UserPrefs.unlockLevelsArrays[0] + 1;
		SoundManager.Instance.CarSoundHandling(false);
		// Saves the unlock at once, before any button is pressed.
		UserPrefs.Save();
		// The logged level number is 1-based, so index 4 logs LevelComplete:5.
		GAManager.Instance.LogDesignEvent("Gameplay:LevelComplete:"+(UserPrefs.currentLevel+1));
		manager.GetComponent<PauseResume>().pauseGame();
		// The last level has no next level, so Next is hidden and disabled and Home and Retry are
		// moved to fill its row.
		if(UserPrefs.currentLevel==23){
			btnNext.GetComponent<Image>().enabled=false;
			btnNext.interactable=false;
			btn_Home.GetComponent<RectTransform>().anchoredPosition=new Vector2(-163,-154);
			btn_retry.GetComponent<RectTransform>().anchoredPosition=new Vector2(159,-154);
		}
		GameManager.Instance.ChangeState(GameManager.SoundState.LEVELCOMPLETIONSOUND);
		if(UserPrefs.isSound)
			SoundManager.Instance.muteMusicExceptEffectSource();
	}

	public void onHomeBtnClick(){
		if (UserPrefs.isSound)
			SoundManager.Instance.UnMuteSound ();
		if (UserPrefs.isMusic)
			SoundManager.Instance.UnMuteMusic ();
		if(GameObject.Find("MenuManager")){
			// When a MenuManager object exists, it is reset so the menu opens at menu 0 with the
			// camera unshifted.
			GameObject.Find("MenuManager").GetComponent<MenuManager>().isCameraShifted = false;
			GameObject.Find("MenuManager").GetComponent<MenuManager>().currentMenu = 0;
		}
		manager.GetComponent<PauseResume>().UnFreeze();
		Time.timeScale = 1;
		AdsManager.Instance.ShowAdOnLevelEnd();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
		Application.LoadLevel ("Plugins");
	}
	public void onRetryBtnClick(){
		if (UserPrefs.isSound)
			SoundManager.Instance.UnMuteSound ();
		if (UserPrefs.isMusic)
			SoundManager.Instance.UnMuteMusic ();
		manager.GetComponent<PauseResume>().UnFreeze();
		Time.timeScale = 1;
		AdsManager.Instance.ShowAdOnLevelEnd();
		// The Loading overlay from Resources stays up while MenuManager's LoadScene coroutine
		// waits 1 second and reloads.
		Instantiate(Resources.Load("uGUIMenus/Loading"));

		setMissionType();
		float loadDelay=1.0f;
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LOADING);
		StartCoroutine(MenuManager.Instance.LoadScene(loadDelay));
	}
	public void onNextBtnClick(){
		// Finishing level index 3 or 4 marks the tutorial as done, and saves only the first time.
		if(UserPrefs.currentLevel==4 || UserPrefs.currentLevel==3)
		{
			if(!UserPrefs.isTutorialFinished)
			{
				UserPrefs.isTutorialFinished=true;
				UserPrefs.Save();
			}
		}
		if (UserPrefs.isSound)
			SoundManager.Instance.UnMuteSound ();
		if (UserPrefs.isMusic)
			SoundManager.Instance.UnMuteMusic ();
		manager.GetComponent<PauseResume>().UnFreeze();
		Time.timeScale = 1;
		AdsManager.Instance.ShowAdOnLevelEnd();
		Instantiate(Resources.Load("uGUIMenus/Loading"));
		NextLevel ();
	}
	public void onCloseBtnClick(){
		if (UserPrefs.isSound)
			SoundManager.Instance.UnMuteSound ();
		manager.GetComponent<PauseResume>().UnFreeze();
		manager.GetComponent<PauseResume>().resumeGame();
		if (UserPrefs.isMusic)
		SoundManager.Instance.UnMuteMusic ();
		Time.timeScale = 1;
	}
	/// <summary>
	/// From the last level (index 23), it marks the next episode unlocked in episodeUnlockArray
	/// while that index is in range, resets currentLevel to 0, saves and loads gameplay. With no
	/// further episode it goes to MenuScene. Otherwise it moves on one level and loads it with no
	/// delay.
	/// </summary>
	private void NextLevel(){

		if (UserPrefs.currentLevel+1> 23) 
		{
            if(UserPrefs.currentEpisode < UserPrefs.unlockLevelsArrays.Length)
			{
                UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode] = true;

				UserPrefs.currentLevel = 0;
				UserPrefs.Save ();
				setMissionType();
                GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
				StartCoroutine(MenuManager.Instance.LoadScene(0));
			}
			else
			{
				GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
				Application.LoadLevel("MenuScene");
			}
		}
		else 
		{
			if(UserPrefs.currentLevel < 23)
				UserPrefs.currentLevel++;
			setMissionType();
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
			StartCoroutine(MenuManager.Instance.LoadScene(0));
		}
	}

	/// <summary>
	/// Moves on one level unless already at index 23. It then opens vehicle selection in MenuScene
	/// if MenuManager has that menu, and otherwise loads gameplay directly.
	/// </summary>
	private void LevelOfNextEp()
	{
		if (UserPrefs.currentLevel < 23) 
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
	/// Once currentLevel reaches 24 and a next episode index exists, it marks that episode
	/// unlocked, sets this episode's unlock count to 6 and the next one's to 1, and saves. Here
	/// currentEpisode is read as 1-based for unlockLevelsArrays.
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
	/// Leaving the panel by any route restores sound and music according to the user's settings.
	/// </summary>
	void OnDisable()
	{
		if (UserPrefs.isMusic)
			SoundManager.Instance.UnMuteMusic ();
		if (UserPrefs.isSound)
			SoundManager.Instance.UnMuteSound ();
	}
}
