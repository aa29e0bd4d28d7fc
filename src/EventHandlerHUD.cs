/*
 * Turns HUD button presses into changes on the static Variables, animator parameters on whichever
 * of the robot or shark models is active, and calls to attack, tutorial and level controllers
 * reached through References.Instance. Awake switches the game to gameplay state, clears the
 * shared attack, fail and complete flags and applies the saved sound settings. Start shows the
 * prey counter and hides the loading image three seconds later. Vertical input is eased by a
 * coroutine, and each press or release replaces it with a new target. Once points reach the level
 * target, the HUD fades out, enemies freeze and the level-complete screen follows a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class EventHandlerHUD : MonoBehaviour {
	public Text preyCountLabel;
	private bool insidegrab;
	public float fireRate = 1f;
	public bool jumpPunchStompAttack;
	public Image playerHealthBar;
	public Image enemyHealthBar;
	private float healthBarIncreaseFactor;
	public GameObject LoadingImage;
	public GameObject GrabCallOut;
	public GameObject enemy_health_bar;
	/// <summary>
	/// BulletFire clears this and ResetCamRot sets it again one second later, so robot fire starts
	/// at most once per second.
	/// </summary>
	private bool allowFire = true;
	private float disableJetAfter = 3f;

	[Header ("Attack Timer References")]
	public Image stomp_attack_timer;
	public Image simple_attack_timer;
	public Image special_attack_timmer;

	public GameObject TailAttack;
	public GameObject FireAttack;
	public GameObject MissleFire;
	public GameObject GunFire;
	public GameObject StompAttackBtn; 
	public GameObject SimpleAttackBtn;
	public GameObject biteAttackBtn;
	public GameObject spinAttackBtn;


	private ReferenceScript spriteReferences;
	/// <summary>
	/// When set, the stomp countdown in FillAttackBar ends at its next check and clears the flag
	/// again.
	/// </summary>
	private bool endTimer;

	[Header ("Joystick")]
	public GameObject Joystick;

	[Header ("Robot Buttons Land")]
	public GameObject stompLandButton;
	public GameObject rightAttackButton;
	public GameObject leftAttackButton;

	[Header ("Robot Buttons Water")]
	public GameObject stompWaterButton;
	public GameObject lazerAttack;
	public GameObject jetsButton;

	[Header ("Run Button reference")]
	public GameObject runButton;
	public Sprite runSprite;
	public Sprite walkSprite;
	/// <summary>
	/// Starts false, so the first press of the run button selects the fast speed of 10.
	/// </summary>
	private bool isRun;
	/// <summary>
	/// Static, so it can be read without a reference to this component; in this class only
	/// EnableJet and DisableJet write it.
	/// </summary>
	public static bool isJetEnabled = false;

	private float animSpeed;
	/// <summary>
	/// Makes level completion in setPreyCount happen once, even if points keep arriving.
	/// </summary>
	private bool levelComplete;

	private GameObject[] npc_super_villian;
	private GameObject[] enemy;


	private void Awake ()
	{
		// Resetting these static flags before any Update runs keeps values left in Variables from
		// carrying into this level.
		GameManager.Instance.ChangeState (GameManager.GameState.GAMEPLAY);
		insidegrab = false;
		Variables.isAttack = false;
		Variables.isLevelFail = false;
		Variables.isLevelComplete = false;
		LoadingImage.SetActive (true);
		AudioHandler ();
		enemy_health_bar.SetActive (false);
	}

	// Use this for initialization
	void Start ()
	{
		healthBarIncreaseFactor = 0.3f;
		setPreyCount ();
		ReferrerHandler ();
		// Invoke finds the method by its name string, so renaming DisbaleAfter2Sec silently stops
		// the loading image from hiding.
		Invoke ("DisbaleAfter2Sec", 3f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// While an up or down button is held, pitch outside a five-degree band around level is
		// eased back toward level at 8 degrees per second. For example, 30 degrees moves down
		// toward 5, and 300 moves up toward 355. Pitch from 355 through 5 is left alone, and so is
		// pitch from 60 through 270.
		Vector3 eulerAngles = References.Instance.player.eulerAngles;
		if (Variables.isUpDownButtonPressed) {
			if ((eulerAngles.x < 355 && eulerAngles.x > 270) || (eulerAngles.x > 5f && eulerAngles.x < 60)) {
				if (eulerAngles.x < 60) {
					eulerAngles.x -= Time.deltaTime * 8f;
				} else if (eulerAngles.x > 270) {
					eulerAngles.x += Time.deltaTime * 8f;
				}
				References.Instance.player.eulerAngles = eulerAngles;
			}
		}
	}

	/// <summary>
	/// Manage move Up and down button pressed history.
	/// </summary>
	public void UpDownButtonPressed (bool up)
	{
		Variables.isUpDownButtonPressed = true;
		// Stops the previous SetYInput so that two coroutines never pull Y_Input toward different
		// targets.
		StopAllCoroutines ();

		if (up) {
			if (UserPrefs.isRobo) {
				// Gravity stays off while the jet lifts the robot, and UpDownReleased turns it
				// back on.
				if (References.Instance.player.GetComponent<Rigidbody> ().useGravity) {
					References.Instance.player.GetComponent<Rigidbody> ().useGravity = false;
				}
				Variables.isUpButtonPressed = true;
				EnableJet ();
			}
			StartCoroutine (SetYInput (1));
		} else if (!UserPrefs.isRobo) {
			StartCoroutine (SetYInput (-1));
		}
	}

	IEnumerator SetYInput (int targetValue)
	{
		// MoveTowards at 2 units per second never overshoots, so the loop ends exactly on the
		// target: from 0 to 1 takes about half a second, and from -1 to 1 about one second. The
		// first step happens on the frame after the call.
		while (Variables.Y_Input != targetValue) {
			yield return 0;
			Variables.Y_Input = Mathf.MoveTowards (Variables.Y_Input, targetValue, Time.deltaTime * 2);
		}
	}

	void EnableJet ()
	{
		// The jet shows on two animators, the player's jet effect and the robot body, and both get
		// the same OpenJet flag.
		if (!(References.Instance.player.GetComponent<PlayerController> ().jetEffectAnim.GetBool ("OpenJet"))) {
			References.Instance.player.GetComponent<PlayerController> ().jetEffectAnim.SetBool ("OpenJet", true);
		}
		if (!References.Instance.RoboAnimator.GetBool ("OpenJet")) {
			References.Instance.RoboAnimator.SetBool ("OpenJet", true);
		}
		isJetEnabled = true;
	}

	void DisableJet ()
	{
		if (References.Instance.player.GetComponent<PlayerController> ().jetEffectAnim.GetBool ("OpenJet")) {
			References.Instance.player.GetComponent<PlayerController> ().jetEffectAnim.SetBool ("OpenJet", false);
		}
		if (References.Instance.RoboAnimator.GetBool ("OpenJet")) {
			References.Instance.RoboAnimator.SetBool ("OpenJet", false);
		}
		isJetEnabled = false;
	}

	/// <summary>
	/// Manage move Up and down button released history.
	/// </summary>
	public void UpDownReleased (bool up)
	{
		Variables.isUpDownButtonPressed = false;
		if (up && UserPrefs.isRobo) {
			// Releasing the jet during the JETS tutorial step moves the tutorial to TRANSFORM and
			// reveals the transform button, the joystick and the water attack buttons.
			if (References.Instance._tutorialManager.currentTutorialState == TutorialManager.TutorialState.JETS) {
				References.Instance._tutorialManager.ManageTutorials (TutorialManager.TutorialState.TRANSFORM);
				References.Instance.sharkTransformButton.SetActive (true);
				References.Instance._eventHandlerHUD.ShowHideJoystick(true);
				References.Instance._eventHandlerHUD.stompWaterButton.SetActive (true);
				References.Instance._eventHandlerHUD.lazerAttack.SetActive (true);
			}
			// Undoes the physics changes made for the jet, including a kinematic body, so the
			// robot falls normally again.
			if (!References.Instance.player.GetComponent<Rigidbody> ().useGravity) {
				References.Instance.player.GetComponent<Rigidbody> ().useGravity = true;
			}

			if (References.Instance.player.GetComponent<Rigidbody> ().isKinematic) {
				References.Instance.player.GetComponent<Rigidbody> ().isKinematic = false;
			}
			DisableJet ();

			Variables.isUpButtonPressed = false;
			References.Instance.player.GetComponent<PlayerController> ().jetEffectParticle1.SetActive (false);
			References.Instance.player.GetComponent<PlayerController> ().jetEffectParticle2.SetActive (false);
		}
		StopAllCoroutines ();
		StartCoroutine (SetYInput (0));
	}

	/// <summary>
	/// Manage run and idle animation.
	/// </summary>
	public void RunButtonPressed ()
	{
		// The tutorial is cleared before the robot check, so a press in shark mode still clears
		// it.
		if (References.Instance._tutorialManager.currentTutorialState.Equals (TutorialManager.TutorialState.KILLINGTUTORIAL)) {
			References.Instance._tutorialManager.ManageTutorials (TutorialManager.TutorialState.NONE);
		}
		if (!UserPrefs.isRobo) {
			return;
		}
		// Toggle trace: the first press (isRun false) shows the walk sprite, sets speed 10 and
		// runToggle 2. The next press shows the run sprite, sets speed 4 and runToggle 1. The
		// sprite always shows the mode the next press will select.
		if (isRun) {
			runButton.GetComponent<Image> ().sprite = runSprite;
			FindObjectOfType<PlayerController> ().moveSpeed = 4f;
			Variables.runToggle = 1.0f;
		} else {
			runButton.GetComponent<Image> ().sprite = walkSprite;
			FindObjectOfType<PlayerController> ().moveSpeed = 10f;
			Variables.runToggle = 2.0f;
		}
		isRun = !isRun;
	}

	/// <summary>
	/// Transform from bot to shark and vice versa.
	/// </summary>
	public void Transform ()
	{
		// Transforming is blocked while Variables.isAttack is set, for example after GrabButton.
		if (!Variables.isAttack) {
			if (UserPrefs.currentLevel.Equals (3) && !UserPrefs.isTutorialFinished) {
				References.Instance._tutorialManager.ManageTutorials (TutorialManager.TutorialState.SWIP);
				ShowHideJoystick (true);
			}
			References.Instance.RoboAnimator.SetFloat ("motion", 0f);
			References.Instance._playerController.ShowShift ();
		}
	}

	/// <summary>
	/// Bullet fire for robo mode.
	/// </summary>
	public void BulletFire ()
	{
		if (!Variables.isAttack) {
			if (UserPrefs.currentLevel.Equals (2)) {
				References.Instance._tutorialManager.ManageTutorials (TutorialManager.TutorialState.NONE);
			}
			if (References.Instance.RoboAnimator.gameObject.activeInHierarchy) {
				if (allowFire) {
					allowFire = false;
					// The robot fires through its animator; ResetCamRot reopens the gate one
					// second later by name.
					References.Instance.RoboAnimator.SetInteger ("superattack", 7);
					Invoke ("ResetCamRot", 1);
				}
			} else {
				// The shark path has no one-second gate, and each call fires through the shark
				// attack controller.
				References.Instance.SharkAnimator.SetFloat ("motion", 0f);
				References.Instance._SharkAttackController.Fire ();
			}
		}
	}

	void ResetCamRot ()
	{
		allowFire = true;
	}

	void FireBullets ()
	{		
		References.Instance._RoboAttackController.Fire ();

		References.Instance.RoboAnimator.speed = animSpeed;
		animSpeed = 1;
	}

	void DelayInFire ()
	{
		allowFire = true;
	}

	/// <summary>
	/// Simple attack for robo mode.
	/// </summary>
	public void SimpleAttack ()
	{
		if (!Variables.isAttack) {
			References.Instance.RoboAnimator.SetFloat ("motion", 0f);
			// During the level 0 tutorial the attack animation plays directly instead of going
			// through CheckAttack.
			if (UserPrefs.currentLevel.Equals (0) && !UserPrefs.isTutorialFinished) {
				References.Instance._tutorialManager.ManageTutorials (TutorialManager.TutorialState.NONE);
				References.Instance.RoboAnimator.SetInteger ("attack", 3);
			} else {
				References.Instance._playerAttackController.CheckAttack ();
			}
		}
	}

	/// <summary>
	/// Stomp attack for robo and shark mode both.
	/// </summary>
	public void StompAttack ()
	{
		// Unlike the other attacks, stomp has no isAttack check. Its button stays disabled until
		// the countdown coroutine finishes.
		References.Instance._tutorialManager.StompAttackButton.GetComponent<Button> ().enabled = false;
		// The countdown takes 0.005 of fill every 0.03 seconds, which is about 200 steps or
		// roughly six seconds from full to empty.
		stomp_attack_timer.fillAmount = 1;
		StartCoroutine (FillAttackBar (stomp_attack_timer, References.Instance._tutorialManager.StompAttackButton));
		if (UserPrefs.currentLevel.Equals (1) && !UserPrefs.isTutorialFinished) {
			References.Instance._tutorialManager.ManageTutorials (TutorialManager.TutorialState.NONE);
		}
		// If both models are active, the robot takes the stomp.
		if (References.Instance.RoboAnimator.gameObject.activeInHierarchy) {
			References.Instance.RoboAnimator.SetInteger ("superattack", 1);

		} else if (References.Instance.SharkAnimator.gameObject.activeInHierarchy) {
			References.Instance.SharkAnimator.SetInteger ("superattack", 1);				
		}
	}
	
	void ResetAnimatorSpeed ()
	{
		References.Instance.SharkAnimator.speed = animSpeed;
		animSpeed = 1;
	}

	// Robo invoke
	public void StartBulletFire ()
	{
		if (References.Instance.RoboAnimator.gameObject.activeInHierarchy) {
			References.Instance._RoboAttackController.StartBulletsFire ();
			// Continuous robot fire runs for one second and is then stopped by name through
			// Invoke.
			Invoke ("StopBulletFire", 1f);
		}
	}

	public void StopBulletFire ()
	{
		if (References.Instance.RoboAnimator.gameObject.activeInHierarchy) {
			References.Instance._RoboAttackController.StopFire ();
		} else {
			// When the robot is not active, this ends shark fire through FireCrawl instead.
			References.Instance._SharkAttackController.FireCrawl ();
		}
		if (UserPrefs.currentLevel.Equals (0) && !UserPrefs.isTutorialFinished) {
			References.Instance._tutorialManager.ManageTutorials (TutorialManager.TutorialState.NONE);
		}
	}

	/// <summary>
	/// Simple attack for shark mode.
	/// </summary>
	public void SimpleCrocAttack ()
	{
		References.Instance._SharkAttackController.SimpleAttack ();
		

		if (UserPrefs.currentLevel.Equals (0) && !UserPrefs.isTutorialFinished) {
			References.Instance._tutorialManager.ManageTutorials (TutorialManager.TutorialState.NONE);
		}
	}

	public void CrocBiteAttack ()
	{
		if (!Variables.isAttack) {
			if (UserPrefs.currentLevel.Equals (2)) {
				References.Instance._tutorialManager.ManageTutorials (TutorialManager.TutorialState.NONE);
			}
			References.Instance.SharkAnimator.SetFloat ("motion", 0f);
			References.Instance._SharkAttackController.BiteAttack ();
		}
	}

	IEnumerator FillAttackBar (Image image, GameObject button)
	{
		while (image.fillAmount > 0 && !endTimer) {
			yield return new WaitForSeconds (0.03f);
			image.fillAmount -= 0.005f;
		}
		// The button is enabled whether the countdown ran out or was cut short by endTimer.
		button.GetComponent<Button> ().enabled = true;
		// An early end also empties the bar and clears endTimer so the next countdown runs in
		// full.
		if (endTimer) {
			image.fillAmount = 0;
			button.GetComponent<Button> ().enabled = true;
			endTimer = false;
		}
	}

	public void ResetButtonNotinRange ()
	{
		// If no countdown is running, the flag stays set. The next stomp countdown then skips its
		// loop entirely, and its button comes back at once.
		endTimer = true;
		References.Instance._tutorialManager.EnablePopupNotInRange ();
	}

	/// <summary>
	/// Grab attack for robo mode.
	/// </summary>
	public void GrabButton ()
	{
		// While isAttack is true, Transform, BulletFire, SimpleAttack and CrocBiteAttack do
		// nothing until something clears it, such as ResetAttack.
		Variables.isAttack = true;
		References.Instance._playerAttackController.GrabAttack ();

		if (UserPrefs.currentLevel.Equals (2) && !UserPrefs.isTutorialFinished) {
			References.Instance._tutorialManager.ManageTutorials (TutorialManager.TutorialState.NONE);
			References.Instance._tutorialManager.EnableAllButtons (true);
			// Finishing the level 2 tutorial re-enables every button and saves the preferences.
			UserPrefs.Save ();
		}
	}

	void ResetAttack ()
	{
		Variables.isAttack = false;
	}

	public void RefillHealth ()
	{
		playerHealthBar.fillAmount = 1;
	}

	void DisbaleAfter2Sec ()
	{
		MenuManager.loadingCalled = false;
		LoadingImage.SetActive (false);
	}
	

	public void setEnemyHealth (int currentHealth, int totalHealth)
	{
		// The casts keep this from becoming integer division: 30 of 100 gives 0.3, not 0.
		enemyHealthBar.fillAmount = (float)currentHealth / (float)totalHealth;
	}
	public void setEnemyHealth (float currentHealth, float totalHealth)
	{
		enemyHealthBar.fillAmount = currentHealth / totalHealth;
	}

	/// <summary>
	/// Toggle Pause Button Clicked()
	/// </summary>
	public void OnPauseClick ()
	{
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSEMENU);

	}

	public void updateHealthBar ()
	{
		// Adds 0.3 of a full bar per call. Image.fillAmount clamps to the range 0 to 1, so a bar
		// at 0.8 ends at 1.
		playerHealthBar.fillAmount += healthBarIncreaseFactor;
	}

	public void UpdateHealth (float currentHealth, float maxHealth)
	{
		float healthFactorOFMax = currentHealth / maxHealth;
		
		// A ratio of zero or below is not written, so at death the bar keeps its last positive
		// fill.
		if (healthFactorOFMax > 0) {
			playerHealthBar.fillAmount = healthFactorOFMax;
		}
		
	}
	public void StopEverything ()
	{
		// Cancels every pending Invoke on this component, including the loading-image hide,
		// ResetCamRot and StopBulletFire.
		CancelInvoke ();
	}

	public void UpdateHealthEnemy (float currentHealth, float maxHealth)
	{
		float healthFactorOFMax = currentHealth / maxHealth;
		enemyHealthBar.fillAmount = healthFactorOFMax;
	}

	void AudioHandler ()
	{
		if (UserPrefs.isSound) {
			SoundManager.Instance.UnMuteSound ();
		} else {
			SoundManager.Instance.MuteSound ();
		}
		if (UserPrefs.isMusic) {
			SoundManager.Instance.UnMuteMusic ();
		} else {
			SoundManager.Instance.MuteMusic ();
		}
		SoundManager.Instance.setGameLevelSounds (GameManager.SoundState.GAMEPLAYSOUND);
		
	}
	void ReferrerHandler ()
	{
		if(GameObject.FindWithTag ("Referrer")!=null)
		{
		}
	}

	public void setPreyCount ()
	{
		if (levelComplete) {
			return;
		}
		// Points are clamped to the level target before display: with a target of 10 and 12
		// points, the label reads "10/10" and completion starts.
		if (Variables.points > Constants.LevelTargetPoints [UserPrefs.currentLevel]) {
			Variables.points = Constants.LevelTargetPoints [UserPrefs.currentLevel];
		}
		preyCountLabel.text = Variables.points.ToString () + "/" + Constants.LevelTargetPoints[UserPrefs.currentLevel];
		if (Variables.points >= Constants.LevelTargetPoints [UserPrefs.currentLevel]) {
			References.Instance.isLevelEnded = true;
			levelComplete = true;
			DisableEnemy ();
			// Needs a CanvasGroup on this object; hiding and disabling it takes the whole HUD out
			// of play.
			GetComponent<CanvasGroup> ().alpha = 0;
			GetComponent<CanvasGroup> ().interactable = false;
			References.Instance._tutorialManager.GetComponent<CanvasGroup> ().alpha = 0;
			ShowHideJoystick (false);
			StartCoroutine (InvokeLevelComplete());
		}		
	}

	IEnumerator InvokeLevelComplete ()
	{
		// The one-second wait lets the HUD fade before GameOverManager shows completion.
		yield return new WaitForSeconds (1f);
		References.Instance.RoboAnimator.SetFloat ("motion", 0f);
		FindObjectOfType<GameOverManager> ().LevelComplete ();
	}

	public void DisableEnemy ()
	{
		// Bosses are frozen by turning off their animator, navigation and NPCSuperVillian script,
		// which stops its Update loop.
		npc_super_villian = GameObject.FindGameObjectsWithTag ("SuperVillian");
		foreach (GameObject item in npc_super_villian) {
			item.GetComponent<Animator>().enabled = false;
			if (item.GetComponent<NavMeshAgent>()) {
				item.GetComponent<NavMeshAgent>().enabled = false;
			}
			if (item.GetComponent<NPCSuperVillian>()) {
				item.GetComponent<NPCSuperVillian>().enabled = false;
			}
		}

		enemy = GameObject.FindGameObjectsWithTag ("Enemy");
		foreach (GameObject item in enemy) {
			// Only enemies whose name contains this text get their attack flag cleared, but every
			// tagged enemy has its behaviour tree disabled.
			if (item.GetComponent<Animator>() && item.name.Contains("RockMan-SuperVillian")) {
				item.GetComponent<Animator>().SetBool("isAttack", false);
			}
			if (item.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>()) {
				item.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
			}
		}
	}

	/// <summary>
	/// Show so hide joystick for the player
	/// </summary>
	/// <param name="value">If set to <c>true</c> value.</param>
	public void ShowHideJoystick (bool value)
	{
		// Without a joystick assigned, this does nothing.
		if (Joystick) {
			Joystick.gameObject.SetActive (value);
		}
	}

	public void ShowSharkControls ()
	{
		// Shark and robot sets are exact opposites: each button shown by one is hidden by the
		// other. Before the tutorial ends, neither method changes anything.
		if (UserPrefs.isTutorialFinished) {
			TailAttack.SetActive (true);
			FireAttack.SetActive (true);

			MissleFire.SetActive (false);
			GunFire.SetActive (false);
			StompAttackBtn.SetActive (false); 
			SimpleAttackBtn.SetActive (true);

			biteAttackBtn.SetActive (true);
			spinAttackBtn.SetActive (true);
		}
	}

	public void ShowRoboControls ()
	{
		if (UserPrefs.isTutorialFinished) {
			TailAttack.SetActive (false);
			FireAttack.SetActive (false);

			MissleFire.SetActive (true);
			GunFire.SetActive (true);
			StompAttackBtn.SetActive (true); 
			SimpleAttackBtn.SetActive (false);

			biteAttackBtn.SetActive (false);
			spinAttackBtn.SetActive (false);
		}
	}

	public void Alloff ()
	{
		// Unlike the two methods above, this hides all eight buttons even during the tutorial.
		TailAttack.SetActive (false);
		FireAttack.SetActive (false);
		
		MissleFire.SetActive (false);
		GunFire.SetActive (false);
		StompAttackBtn.SetActive (false); 
		SimpleAttackBtn.SetActive (false);
		
		biteAttackBtn.SetActive (false);
		spinAttackBtn.SetActive (false);
	}
}
