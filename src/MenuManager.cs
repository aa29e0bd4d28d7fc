/*
 * Runs the menu scene. On start it sets the main-menu state and instantiates the prefab for
 * whatever state GameManager reports. It then moves between menus by stepping currentMenu through
 * MenusArray, or by loading named prefabs from Resources/uGUIMenus. Menu instances are found again
 * by a tag equal to their prefab's name, so each MenusArray entry must be tagged and named after a
 * GameManager.GameState value. Escape goes to BackButtonHandling, which closes an open popup first
 * and otherwise acts on the current state. Reaching the LOADING entry starts an asynchronous scene
 * load, and the static loadingCalled flag then blocks Escape.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;
public class MenuManager : SingeltonBase<MenuManager>
{
	/// <summary>
	/// Ordered menu prefabs. Each name, upper-cased, must parse as a GameState and must equal the
	/// tag of its spawned instance.
	/// </summary>
	public GameObject[] MenusArray;
	/// <summary>
	/// Index into MenusArray of the menu on screen. StartMenu sets it to 0, 1 or 2 for some states
	/// and leaves it unchanged for others.
	/// </summary>
	public int currentMenu;
	public bool isVehicleMenuPresent;
	public AsyncOperation async;

	/// <summary>
	/// Static, so it is shared by every instance. LoadScene sets it and only Start clears it; while
	/// it is set, Update ignores Escape.
	/// </summary>
	public static bool loadingCalled = false;
	public bool isCameraShifted;

	private ReferenceScript refObj;

	void Start ()
	{  
		// The scene needs an object tagged Referrer with a ReferenceScript, or FindWithTag returns
		// null and this line throws.
		refObj=GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();

		// MAINMENU is set before StartMenu reads the state.
		GameManager.Instance.ChangeState(GameManager.GameState.MAINMENU);
		StartMenu ();
		// Cleared after StartMenu, so Escape is handled again once a new menu scene starts.
		loadingCalled = false;
	}

	void GoToGamePlay ()
	{
		async = Application.LoadLevelAsync ("Ultimate Shark Attack 2017"); 
	}

	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && !loadingCalled)
		{
			BackButtonHandling ();
		}
	}

	public void StartMenu ()
	{ 
		// Each branch loads the prefab for the current state. Only the MAINMENU branch first
		// checks whether such an object already exists.
		if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.MAINMENU) {

			if(GameObject.FindWithTag("MainMenu")==null)
			Instantiate (Resources.Load ("uGUIMenus/MainMenu"));

			currentMenu = 0;
		} 

		else if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.LEVELSELECTIONMENU) {
			Instantiate (Resources.Load ("uGUIMenus/LevelSelectionMenu"));
			// Level selection and vehicle selection both use index 2, so stepping back from either
			// shows MenusArray[1].
			currentMenu = 2;
		} 

		else if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.VEHICLESELECTIONMENU) {
			Instantiate (Resources.Load ("uGUIMenus/PlayerSelectionMenu"));
			currentMenu = 2;
		}

		else if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.STORE) {
			Instantiate (Resources.Load ("uGUIMenus/StoreMenu"));

			GAManager.Instance.LogDesignEvent ("Store:Open");
		}

		else if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.EVOLVEMENU) {
			Instantiate (Resources.Load ("uGUIMenus/EvolveMenu"));
		}

		else if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.FAMILYMENU) {
			Instantiate (Resources.Load ("uGUIMenus/FamilyMenu"));
		}

		else if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.PLAYERSELECTIONMENU) {
			currentMenu = 1;
			Instantiate (Resources.Load ("uGUIMenus/PlayerSelectionMenu"));
			GameManager.Instance.ChangeState(GameManager.GameState.PLAYERSELECTIONMENU);
			
		}
		 
		else {
			// Unlisted states fall back to the main menu, reset both the index and the state.
			currentMenu = 0;

			Instantiate (Resources.Load ("uGUIMenus/MainMenu"));
			GameManager.Instance.ChangeState(GameManager.GameState.MAINMENU);
		}

	}
		
	public void SwitchNextMenu ()
	{
		// Example: at index 1 the index becomes 2, ChangeState reads MenusArray[2], that prefab is
		// spawned, and the instance tagged with MenusArray[1]'s name is destroyed. The increment
		// has no bound, so callers must not call this at the last index.
		currentMenu++;
		// ChangeState runs before the new menu spawns, so a LOADING entry starts the scene load as
		// soon as it is reached.
		ChangeState ();
		Instantiate (MenusArray [currentMenu]);
		Destroy (GameObject.FindWithTag (MenusArray [currentMenu-1 ].name));

	}

	public void SwitchPreviousMenu ()
	{
		// At index 0 the index stays 0 and MenusArray[0] is spawned again, but the destroy step
		// still reads MenusArray[1]. MenusArray therefore needs at least two entries.
		if (currentMenu > 0) {
			currentMenu--;
		} 

		ChangeState ();
		Instantiate (MenusArray [currentMenu]);
		Destroy (GameObject.FindWithTag (MenusArray [currentMenu +1 ].name));
	}


	public void ReloadCurrentMenu()
	{
		// Destroy takes effect at the end of the frame, so the old and new instances coexist
		// briefly.
		Destroy (GameObject.FindWithTag (MenusArray [currentMenu].name));
		Instantiate (MenusArray [currentMenu]);
	}


	public void ChangeState()
	{
		
		// Enum.Parse throws ArgumentException when the upper-cased prefab name is not a GameState
		// member. For example, a prefab named MainMenu parses to MAINMENU.
		GameManager.GameState myState =(GameManager.GameState) Enum.Parse(typeof(GameManager.GameState),MenusArray[currentMenu].name.ToUpper());

		// States without a case below pass through with no state change.
		switch (myState) {

		case GameManager.GameState.MAINMENU:
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);

			break;

		case GameManager.GameState.PLAYERSELECTIONMENU:
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PLAYERSELECTIONMENU);
			break;	

		case GameManager.GameState.EPISODEMENU:
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.EPISODEMENU);
			break;


		case GameManager.GameState.VEHICLESELECTIONMENU:
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
			break;

		case GameManager.GameState.LEVELSELECTIONMENU:
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSELECTIONMENU);

			break;

		case GameManager.GameState.LOADING:
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
			// LOADING also starts the coroutine that loads the gameplay scene.
			StartCoroutine (LoadScene (0.2f));
			break;
		}
	}

	/// <summary>
	/// Sets the state without a sound, unlike the parameterless overload.
	/// </summary>
	public void ChangeState(GameManager.GameState state)
	{
		GameManager.Instance.ChangeState (state);
	}


	public void OpenStore()
	{
		// Unlike the STORE branch of StartMenu, this sets the state itself with a click sound
		// before spawning the store.
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.STORE);
		Instantiate (Resources.Load ("uGUIMenus/StoreMenu"));
		GAManager.Instance.LogDesignEvent ("Store:Open");

	}


	public void PurchaseProductResult(string package,bool result)
	{
		// A false result does nothing. A true result refreshes state-specific UI, then shows the
		// thank-you popup.
		if(result)
		{
			switch(GameManager.Instance.GetCurrentGameState())
			{
			case GameManager.GameState.STORE:
				break;

			case GameManager.GameState.VEHICLESELECTIONMENU:
				Debug.Log ("enter in purchase vehic");
				break;

			case GameManager.GameState.EPISODEMENU:
				Debug.Log ("enter in purchase episdoe");
				break;

			case GameManager.GameState.GAMEPLAY:
				break;

			case GameManager.GameState.PLAYERSELECTIONMENU:
				 // Needs a PlayerSelectionMenu-tagged object with a PlayerChoiceHandler. Its buy
				 // controller refreshes the panel, buttons and coin total after the purchase.
				 PlayerChoiceHandler playerChoiceHandler=GameObject.FindGameObjectWithTag("PlayerSelectionMenu").GetComponent<PlayerChoiceHandler>();
				 playerChoiceHandler.buyController.setBuyPanel();
				 playerChoiceHandler.buyController.setButtonsStatus();
				 playerChoiceHandler.buyController.setTotalCoins();
				break;
			}

			// At most one thank-you popup exists, because a new one is skipped when one is already
			// present.
			if(GameObject.FindGameObjectWithTag("LevelThankyou")==null)
			Instantiate (Resources.Load ("uGUIMenus/LevelThankyou"));

			Debug.Log ("enter in purchase thank you called.");
		}

	} 

	public IEnumerator LoadScene(float waitTime )
	{
		// Set first, so Escape is ignored for the whole load.
		loadingCalled = true;
		// Episodes 1 to 3 all load the same scene.
		switch (UserPrefs.currentEpisode)
		{
			case 1:
				async = Application.LoadLevelAsync ("Ultimate Shark Attack 2017");
				break;

			case 2:
				async = Application.LoadLevelAsync("Ultimate Shark Attack 2017");
				break;

			case 3:
				async = Application.LoadLevelAsync("Ultimate Shark Attack 2017");
				break;

		}
		// Yielding the AsyncOperation resumes after the load completes, and only then is GAMEPLAY
		// set. The coroutine outlives the scene change because the SingeltonBase Awake marks this
		// object DontDestroyOnLoad.
		yield return async;	
		GameManager.Instance.ChangeState(GameManager.SoundState.NONE,GameManager.GameState.GAMEPLAY);
	}

	public void DisplayAdFailPanel()
	{
		Instantiate (Resources.Load ("uGUIMenus/NoMoreAds"));
	}

	public void DisplaySuccessfullyPurchased()
	{
		Instantiate (Resources.Load ("uGUIMenus/Sucessfully Unlocked"));
	}

	public void DisplayCoinAdded()
	{
		Instantiate (Resources.Load ("uGUIMenus/CoinAddedPopup"));
	}

	public void BackButtonHandling ()
	{
		// The thank-you popup always closes. After that at most one of the three popups below is
		// destroyed, and only when none of them is open does the current state decide what Back
		// does.
		var popup = GameObject.FindWithTag ("LevelThankyou");

		if (popup != null) 
		{
			Destroy (popup);
		}

		if(GameObject.FindWithTag("LockedLevelScriptCoinVideo")!=null)
		{
			Destroy(GameObject.FindWithTag("LockedLevelScriptCoinVideo"));
		}

		else if(GameObject.FindWithTag("NoMoreAds") != null)
		{
			Destroy (GameObject.FindWithTag ("NoMoreAds"));
		}

		else if(GameObject.FindWithTag("Popup") != null)
		{
			Destroy(GameObject.FindWithTag("Popup"));
		}

		else
		{
			switch (GameManager.Instance.GetCurrentGameState ()) {

				case GameManager.GameState.LOADING:
				// Back does nothing while a scene is loading.
				return;
			
				
				case GameManager.GameState.LEVELSETTINGS:
				popup = GameObject.FindWithTag ("LevelSettings");

				if (popup != null) 
				{
					Destroy (popup);
				}
				break;
				
				case GameManager.GameState.OUTOFCOINS:
				
					popup = GameObject.FindWithTag ("LevelOutOfCoins");

					// MAINMENU is restored only if the out-of-coins popup was found. Sound and
					// state are set by two separate calls.
					if (popup != null) {
							Destroy (popup);
							GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
							GameManager.Instance.ChangeState (GameManager.GameState.MAINMENU);
					 }
				
				break;  


				case GameManager.GameState.PLAYERSELECTIONMENU:
					if(GameObject.FindWithTag("NoMoreAds") != null)
					{
						Destroy (GameObject.FindWithTag ("NoMoreAds"));
					}
				
					else 
					{
						// The menu switch is delayed by Variables.fadding_time so it happens
						// during the fade started next.
						Invoke ("SwitchPreviousMenuInvoke", Variables.fadding_time);
						FaddingMenu.Instance.FadeInOutEffect ();
					}
				break;
				
				case GameManager.GameState.EPISODEMENU:
					// The switch is immediate, with no fade.
					MenuManager.Instance.SwitchPreviousMenu ();
				break;
				
				case GameManager.GameState.LEVELSELECTIONMENU:
					Invoke ("SwitchPreviousMenuInvoke", Variables.fadding_time);
					FaddingMenu.Instance.FadeInOutEffect ();
				break;

				
				case GameManager.GameState.MAINMENU:
				// Back on the main menu quits the application.
				Application.Quit ();

				break;

				case GameManager.GameState.REWARDMENU:
				Destroy (GameObject.FindWithTag ("RewardMenu"));
				Application.Quit ();

				break;

				
				case GameManager.GameState.STORE:
				Destroy (GameObject.FindWithTag ("StoreMenu"));
				// Returns to the state held before the store, then StartMenu spawns that state's
				// menu again.
				GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.Instance.GetPreviousGameState ());
				MenuManager.Instance.StartMenu ();
			break;
				
				case GameManager.GameState.GAMEPLAY:
					GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSEMENU);
				break;
				
				case GameManager.GameState.PAUSEMENU:
					if(GameObject.FindWithTag("LevelExit")!=null)
					{
						// When the exit panel is present, Back acts as its resume button.
						GameObject.FindWithTag("LevelExit").GetComponentInChildren<LevelExitListener>().OnResumeClick();
					}
				break;

				
				case GameManager.GameState.THANKYOU:
					Destroy(GameObject.FindWithTag("LevelThankyou"));      
					GameManager.Instance.ChangeState(GameManager.Instance.GetPreviousGameState());
				break;

				
				case GameManager.GameState.EPISODEUNLOCK:
					Destroy (GameObject.FindWithTag ("LevelUnlockEpisode"));
					GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
				break;
				
				case GameManager.GameState.RATEUS:
					GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
				break;
				
				case GameManager.GameState.LOCKEDLEVELUNLOCK:
					
					Destroy (GameObject.FindWithTag ("LockedLevelScriptCoinVideo"));
					// Frees assets left unreferenced by the destroyed panel.
					Resources.UnloadUnusedAssets ();

					GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
				break;
				
				default:
				break;
			}
		}
	}
	
	/// <summary>
	/// Parameterless wrapper, so that Invoke can call the switch by name after the fade delay.
	/// </summary>
	void SwitchPreviousMenuInvoke()
	{
			MenuManager.Instance.SwitchPreviousMenu ();
	}
}
