/*
 * Runs the end of a level from the camera object. LevelComplete or LevelFail take effect only
 * while the game is in GAMEPLAY: they move it to CAMERAROTATION, stop the player controller, mute
 * the looping sounds and record the outcome in state. Update waits for CAMERAROTATION together
 * with reviveFailed and schedules setIsLevelCompletion 1.5 s later. On the next frame after that
 * fires, it opens the rate prompt or the level-complete screen, or plays the death animation and
 * opens the fail screen. The isCompleteRotation and isLevelCompletion flags make each of these
 * steps run once per component lifetime.
 */
using UnityEngine;
using System.Collections;
public class GameOverManager : MonoBehaviour
{
	float rotate;
	bool isRotateCamera;
	bool isCompleteRotation;
	bool isLevelCompletion;
	/// <summary>
	/// Defaults to LEVELCOMPLETE (0) until LevelComplete2 or LevelFail2 sets it, and Update
	/// branches on it.
	/// </summary>
	private LevelState state;
	/// <summary>
	/// Set true by both LevelComplete2 and LevelFail2. Update's end sequence starts only once it is
	/// true, so the CAMERAROTATION state alone does not start it.
	/// </summary>
	public bool reviveFailed;
	public bool crossPromotionLevelCompleteCheck;
	bool showAdOnce;
	/// <summary>
	/// Never read.
	/// </summary>
	int rotationAngle = 250;

	private enum LevelState
	{
		LEVELCOMPLETE = 0,
		LEVELFAIL = 1,
	}

	#region SceneController

	// Use this for initialization
	void Start ()
	{
		// Clears the static level-outcome flags in Variables so a new scene does not inherit the
		// previous level's result.
		showAdOnce = false;
		crossPromotionLevelCompleteCheck = false;
		isRotateCamera = false;
		Variables.isLevelComplete = false;
		Variables.isLevelFail = false;
		reviveFailed = false;
		
	}

	// Update is called once per frame
	void Update () {

		if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.CAMERAROTATION && reviveFailed) {
			// Set for both outcomes, not only on completion.
			Variables.isLevelComplete = true;
			// isCompleteRotation is never cleared, so the 1.5 s timer is scheduled only once. Both
			// branches schedule the same call.
			if (!isCompleteRotation) { 
				isCompleteRotation = true;
				if (state == LevelState.LEVELCOMPLETE) {
					Invoke ("setIsLevelCompletion", 1.5f);
				} else if (state == LevelState.LEVELFAIL) {
					Invoke ("setIsLevelCompletion", 1.5f);
				}
			}
			
			// True only after setIsLevelCompletion has run. It is cleared at once so the screen
			// change below happens on a single frame.
			if (isLevelCompletion) {//screen will apear
				isLevelCompletion = false;
				if (state == LevelState.LEVELCOMPLETE) {
					
					Variables.rateCount++;
					// Example: with isRatesUS false, the third completion (rateCount reaching 3)
					// shows the rate prompt instead of the complete screen and resets the count to
					// 0. The first two completions wait 3.5 s and then open the complete screen.
					if (Variables.rateCount >= 3 && !(UserPrefs.isRatesUS)) {
						GameManager.Instance.ChangeState (GameManager.GameState.RATEUS);
						Variables.rateCount = 0;
					} else {
						Invoke ("ChangeStateOnLevelComplete", 3.5f);
					}

				} else if (state == LevelState.LEVELFAIL) {
				
					if (References.Instance.player.GetComponent<Animator> ()) {
						References.Instance.player.GetComponent<Animator> ().SetFloat ("motion", 0.0f);
						References.Instance.player.GetComponent<Animator> ().SetTrigger ("death");
					}
					// Removes the HUD object before the fail screen, which ChangeLevelEnd opens
					// 2.5 s later.
					Destroy (GameObject.FindWithTag ("Hud"));
					Invoke ("ChangeLevelEnd", 2.5f);
				}
			}
		}
	}


	void ChangeLevelEnd(){
		GameManager.Instance.ChangeState (GameManager.SoundState.LEVELFAIL,GameManager.GameState.LEVELFAIL);
	}

	void ChangeStateOnLevelComplete ()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.LEVELCOMPLETIONSOUND,GameManager.GameState.LEVELCOMPLETE);
	}

	#endregion

	#region ReviveController
	public void LevelComplete ()
	{
		References.Instance._eventHandlerHUD.DisableEnemy();
		LevelComplete2();
	}

	public void LevelComplete2 ()
	{//when Level is complete first time
		// Only the first call acts: once the state has moved to CAMERAROTATION, later calls do
		// nothing.
		if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.GAMEPLAY) {
			reviveFailed = true;
		
			//Camera Anim OnLevelComp
			GameManager.Instance.ChangeState (GameManager.SoundState.NONE, GameManager.GameState.CAMERAROTATION);
			state = LevelState.LEVELCOMPLETE;
			GameManager.Instance.AddCoins (Constants.CHALLENGE_REWARD);
			// These settings reposition the follow camera for the win view. SmoothFollowNew must
			// sit on this same GameObject for GetComponent to find it.
			GetComponent<UnityStandardAssets.Utility.SmoothFollowNew> ().LevelComp = true;
			GetComponent<UnityStandardAssets.Utility.SmoothFollowNew> ().RotationY = 170.0f;
			Camera.main.fieldOfView = 60.0f;
			GetComponent<UnityStandardAssets.Utility.SmoothFollowNew> ().height = 1.5f;
			GetComponent<UnityStandardAssets.Utility.SmoothFollowNew> ().distance = 10.0f;

			// Robo and Shark are checked separately. Whichever form is active plays its win
			// animation and gets the effect spawned at the player's position.
			if (FindObjectOfType<PlayerController>().Robo.activeInHierarchy) {
				FindObjectOfType<PlayerController>().Robo.GetComponent<Animator>().SetTrigger("win");
				Instantiate(Resources.Load("Effects/Effect21"),References.Instance.player.position,Quaternion.identity);
			}
			if (FindObjectOfType<PlayerController>().Shark.activeInHierarchy) {
				FindObjectOfType<PlayerController>().Shark.GetComponent<Animator>().SetInteger("attack",1);
				Instantiate(Resources.Load("Effects/Effect21"),References.Instance.player.position,Quaternion.identity);
			}

			// Stops the player controller and mutes the main and running sources, so the applause
			// played next is heard alone.
			References.Instance._playerController.enabled = false;
			SoundManager.Instance.StopLoopingSound();
			SoundManager.Instance.GetComponent<AudioSource>().mute = true;
			SoundManager.Instance.runSoundSource.mute = true;
			SoundManager.Instance.PlaySound(GameManager.SoundState.APPLAUSE);
		
		}
	}

	/// <summary>
	/// Fires the robot five times, 0.5 s apart; nothing starts it.
	/// </summary>
	IEnumerator delay(){

		yield return new WaitForSeconds(0.5f);
		FindObjectOfType<PlayerController>().Robo.GetComponent<RoboAttackController>().Fire();
		yield return new WaitForSeconds(0.5f);
		FindObjectOfType<PlayerController>().Robo.GetComponent<RoboAttackController>().Fire();
		yield return new WaitForSeconds(0.5f);
		FindObjectOfType<PlayerController>().Robo.GetComponent<RoboAttackController>().Fire();
		yield return new WaitForSeconds(0.5f);
		FindObjectOfType<PlayerController>().Robo.GetComponent<RoboAttackController>().Fire();
		yield return new WaitForSeconds(0.5f);
		FindObjectOfType<PlayerController>().Robo.GetComponent<RoboAttackController>().Fire();
		
	}
	#endregion

	#region LevelFailPopUp

	public void LevelFail ()
	{//when level is failed
		// These hiding steps run on every call, even when LevelFail2 then does nothing because the
		// state has already left GAMEPLAY.
		References.Instance.isLevelEnded = true;
		References.Instance._eventHandlerHUD.DisableEnemy();
		References.Instance._eventHandlerHUD.GetComponent<CanvasGroup>().alpha = 0;
		References.Instance._eventHandlerHUD.GetComponent<CanvasGroup>().interactable = false;
		References.Instance._tutorialManager.GetComponent<CanvasGroup>().alpha = 0;
		if (GameObject.FindWithTag("Joystick")) {
			GameObject.FindWithTag("Joystick").SetActive(false);
		}
		LevelFail2 ();
	}

	

	public void LevelFail2 ()
	{//when level is failed
		
		if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.GAMEPLAY) {
			if (References.Instance.player.GetComponent<Animator> () && References.Instance.player.GetComponent<Animator> ()) {
				// Skips setting the die flags when the animator is already in the creature1Die
				// state.
				if (!References.Instance.player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("creature1Die")) {
					References.Instance.player.GetComponent<Animator> ().SetBool ("isIdle", false);
					References.Instance.player.GetComponent<Animator> ().SetBool ("isDie", true);
				}
			}
			GameManager.Instance.ChangeState (GameManager.SoundState.NONE, GameManager.GameState.CAMERAROTATION);
			if (References.Instance._playerController) {
				
				References.Instance._playerController.enabled = false;
			}
	
			reviveFailed = true;
			state = LevelState.LEVELFAIL;
			StartCoroutine (cameraFail ());

			// LevelFailPopup runs 2 s later to show the fail ad and hide the HUD. The fail screen
			// itself comes from Update via ChangeLevelEnd.
			Invoke ("LevelFailPopup", 2.0f);

			SoundManager.Instance.StopLoopingSound ();
			SoundManager.Instance.GetComponent<AudioSource> ().mute = true;
			SoundManager.Instance.runSoundSource.mute = true;
			SoundManager.Instance.PlaySound (GameManager.SoundState.ROBOTDIE);
		}
	}


	void LevelFailPopup ()
	{
		AdsManager.Instance.ShowLevelEndOrCategoryAdOnFail();
		References.Instance._eventHandlerHUD.gameObject.SetActive (false);
	}

	void Death ()
	{
		if (References.Instance.player.GetComponent<Animator> ()) {
			References.Instance.player.GetComponent<Animator> ().SetBool ("isIdle", false);
			References.Instance.player.GetComponent<Animator> ().SetBool ("isDie", false);
		}
	}


	IEnumerator cameraFail ()
	{
		yield return new WaitForSeconds (1.5f);
		yield return new WaitForSeconds (1.0f);

	}
	#endregion

	/// <summary>
	/// Invoked 1.5 s after the end sequence starts. Setting timeScale to 1 restores normal time
	/// before the follow-up Invokes, which count scaled time.
	/// </summary>
	void setIsLevelCompletion(){
		isLevelCompletion = true;
		Time.timeScale = 1;
	}
}
