/*
 * Runs the pause menu and its exit confirmation; the same script sits on several objects and
 * branches on the object's name. On Start it freezes and pauses play through the PauseResume
 * component of the "Manager"-tagged object and mutes music, sound and car sound. For the pause
 * menu clone it also hides the HUD, the tutorial panel and the joystick. Resume and Cancel undo
 * this and return to gameplay, while Restart reloads the level and Home goes to a menu scene, each
 * after unfreezing, restoring the time scale and showing an end-of-level ad. OnEnable and
 * OnDisable mute the audio and then restore it while the pause menu is present.
 */
using UnityEngine;
using DarkArtsStudios.ScreenshotCreator;

public class LevelExitListener : MonoBehaviour {
	private GameObject manager;

	void Start () 
	{
		// Only the instantiated pause menu prefab hides the HUD. Its CanvasGroup is made
		// transparent and non-interactive, so touches no longer reach it.
		if(gameObject.name == "PauseMenu(Clone)")
		{
			References.Instance._eventHandlerHUD.GetComponent<CanvasGroup>().alpha = 0;
			References.Instance._eventHandlerHUD.GetComponent<CanvasGroup>().interactable = false;

			// Expects a TutorialManager in the scene; its panel is hidden while paused.
			FindObjectOfType<TutorialManager>().GetComponent<CanvasGroup>().alpha = 0;
			
			References.Instance._eventHandlerHUD.ShowHideJoystick(false);
		}
		manager = GameObject.FindWithTag ("Manager");
		if(gameObject.name.Equals("btnCancel"))
			SubMenuManager.Instance.EnableBackground();
		// The restart button mutes music here, and every button mutes music and sound again below.
		if (gameObject.name.Equals ("btn_Restart"))
			SoundManager.Instance.MuteMusic ();
		// Play is both frozen and paused on entry. Every handler calls UnFreeze, and only the ones
		// returning to play also call resumeGame.
		manager.GetComponent<PauseResume>().Freeze();
		manager.GetComponent<PauseResume>().pauseGame();
		SoundManager.Instance.MuteMusic ();
		SoundManager.Instance.MuteSound();
		SoundManager.Instance.CarSoundHandling(false);
	}
	/// <summary>
	/// Reverses Start: it restores car sound, time scale and audio, returns to GAMEPLAY and
	/// unfreezes. It then destroys this object and shows the HUD, tutorial panel and joystick
	/// again. Unity defers Destroy to the end of the frame, so the lines after it still run.
	/// </summary>
	public void OnResumeClick()
	{
		SoundManager.Instance.CarSoundHandling(true);	
		Time.timeScale = 1;
		if (UserPrefs.isSound)
			SoundManager.Instance.UnMuteSound ();
		if (UserPrefs.isMusic)
			SoundManager.Instance.UnMuteMusic ();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
		manager.GetComponent<PauseResume>().UnFreeze();
		manager.GetComponent<PauseResume>().resumeGame();
		Destroy(gameObject);
		References.Instance._eventHandlerHUD.GetComponent<CanvasGroup>().alpha = 1;
		References.Instance._eventHandlerHUD.GetComponent<CanvasGroup>().interactable = true;
		FindObjectOfType<TutorialManager>().GetComponent<CanvasGroup>().alpha = 1;
		
		References.Instance._eventHandlerHUD.ShowHideJoystick(true);
	}
	/// <summary>
	/// Switches to GAMEPLAY without a click sound.
	/// </summary>
	private void SetGameplayState()
	{
        GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
	}
	/// <summary>
	/// Unlike OnResumeClick, this destroys the object tagged LevelExit rather than itself, and does
	/// not restore the HUD.
	/// </summary>
	public void OnCancelClick()
	{
		Time.timeScale = 1;
		if (UserPrefs.isSound)
			SoundManager.Instance.UnMuteSound ();
		if (UserPrefs.isMusic)
			SoundManager.Instance.UnMuteMusic ();
		Destroy(GameObject.FindWithTag("LevelExit"));
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
		manager.GetComponent<PauseResume>().UnFreeze();
		manager.GetComponent<PauseResume>().resumeGame();
	}
	/// <summary>
	/// Reloads through MenuManager's LoadScene coroutine after 1 second, with the Loading overlay
	/// shown.
	/// </summary>
	public void OnRestartClick()
	{
		Time.timeScale = 1;
		if (UserPrefs.isSound)
			SoundManager.Instance.UnMuteSound ();
		if (UserPrefs.isMusic)
			SoundManager.Instance.UnMuteMusic ();
		AdsManager.Instance.ShowAdOnLevelEnd ();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		manager.GetComponent<PauseResume>().UnFreeze();
		Destroy(GameObject.FindWithTag("LevelExit"));
		Instantiate(Resources.Load("uGUIMenus/Loading"));

		// The coroutine is started on MenuManager, so destroying the LevelExit object does not
		// stop it.
		MenuManager.Instance.StartCoroutine(MenuManager.Instance.LoadScene(1f));
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
		setMissionType();
	}
	/// <summary>
	/// Silences game sounds with SoundState.NONE and stops the HUD through StopEverything. It then
	/// loads the "Plugins" scene and sets MAINMENU.
	/// </summary>
	public void OnHomeClick()	
	{
		Time.timeScale = 1;
		if (UserPrefs.isSound)
			SoundManager.Instance.UnMuteSound ();
		if (UserPrefs.isMusic)
			SoundManager.Instance.UnMuteMusic ();
		if(GameObject.Find("MenuManager")){
			GameObject.Find("MenuManager").GetComponent<MenuManager>().isCameraShifted = false;
			GameObject.Find("MenuManager").GetComponent<MenuManager>().currentMenu = 0;
		}
		AdsManager.Instance.ShowAdOnLevelEnd ();
		manager.GetComponent<PauseResume>().UnFreeze();
		GameManager.Instance.ChangeState(GameManager.SoundState.NONE);
		References.Instance._eventHandlerHUD.StopEverything ();
		Application.LoadLevel("Plugins");
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
	}
	/// <summary>
	/// Shared click handler: btn_Resume and btn_Cancel resume play, btn_Restart reloads the
	/// gameplay scene by name, and btn_Home goes to MenuScene. Sound and music are unmuted before
	/// the branch as the user's settings allow, whatever the button.
	/// </summary>
	public void BtnOnClick()
	{
	
		Time.timeScale = 1;
		if (UserPrefs.isSound)
			SoundManager.Instance.UnMuteSound ();
		if (UserPrefs.isMusic)
			SoundManager.Instance.UnMuteMusic ();
		if (gameObject.name.Equals ("btn_Resume") || gameObject.name.Equals ("btn_Cancel")) 
		{
			SoundManager.Instance.CarSoundHandling(true);
			// Resume and Cancel both remove the LevelExit-tagged object and restore the HUD that
			// Start hid.
			Destroy(GameObject.FindWithTag("LevelExit")); 
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
			manager.GetComponent<PauseResume>().UnFreeze(); 
			manager.GetComponent<PauseResume>().resumeGame(); 
			References.Instance._eventHandlerHUD.GetComponent<CanvasGroup>().alpha = 1;
			References.Instance._eventHandlerHUD.GetComponent<CanvasGroup>().interactable = true;

			FindObjectOfType<TutorialManager>().GetComponent<CanvasGroup>().alpha = 1;
			
			References.Instance._eventHandlerHUD.ShowHideJoystick(true);
		}
		else if (gameObject.name.Equals ("btn_Restart")) 
		{
			AdsManager.Instance.ShowAdOnLevelEnd ();			
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			manager.GetComponent<PauseResume>().UnFreeze();		
			manager.GetComponent<PauseResume>().resumeGame();
			Destroy(GameObject.FindWithTag("LevelExit")); 
            // This branch loads the gameplay scene directly by name, with no loading overlay or
            // delay, unlike OnRestartClick.
            Application.LoadLevel ("Ultimate Shark Attack 2017");
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
			setMissionType();
		}
		else if (gameObject.name.Equals ("btn_Home")) 
		{
			AdsManager.Instance.ShowAdOnLevelEnd ();			
			manager.GetComponent<PauseResume>().UnFreeze();		
            GameManager.Instance.ChangeState(GameManager.SoundState.NONE);			
			// Home also mutes whatever the user has turned off, so the menu starts with exactly
			// the saved audio settings.
			if (UserPrefs.isSound)
				SoundManager.Instance.UnMuteSound ();
			else
				SoundManager.Instance.MuteSound ();
			if (UserPrefs.isMusic)
				SoundManager.Instance.UnMuteMusic ();
			else
				SoundManager.Instance.MuteMusic ();
			References.Instance._eventHandlerHUD.StopEverything ();
			Destroy(GameObject.FindWithTag("LevelExit")); 
            Application.LoadLevel("MenuScene");
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
		}
	}
	void setMissionType()
	{
	}
	/// <summary>
	/// The pause menu clone mutes audio each time it becomes active, and OnDisable restores it
	/// according to the user's settings.
	/// </summary>
	void OnEnable()
	{
		if(gameObject.name == "PauseMenu(Clone)")
		{
			SoundManager.Instance.MuteMusic();
			SoundManager.Instance.MuteSound();
		}
	}
	void OnDisable()
	{
		if(gameObject.name == "PauseMenu(Clone)")
		{
			if (UserPrefs.isMusic)
				SoundManager.Instance.UnMuteMusic ();
			if (UserPrefs.isSound)
				SoundManager.Instance.UnMuteSound ();
		}
	}
}
