/*
 * Controls a player that switches between a robot form and a shark form on land and in water, and
 * also runs a scripted main menu sequence. In the menu, the shark walks forward until
 * mainMenuMovementTime, then StopMove, ShiftDelay and ShootDelay chain through Invoke into a
 * transform and a super attack. In play, Update steers through NavigatePlayer unless the player is
 * busy, hit, attacking or the level is over, widens the follow camera while transforming and caps
 * height in water. ShowRobo, ShowShark and ShowShift swap the visible models, save the chosen form
 * and tell References whether the player is in water. setHealth and regenerateHealth drive the
 * health bar fill.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityStandardAssets.Utility;

public class PlayerController : Player
    {
        public GameObject jetEffectParticle1;
        public GameObject jetEffectParticle2;

        /// <summary>
        /// Read-only access to the animator held in JetAnimator.
        /// </summary>
        public Animator jetEffectAnim
        {
            get { return JetAnimator; }
        }

        /// <summary>
        /// Seconds the menu shark walks before StopMove halts it and the transform sequence begins.
        /// </summary>
        public float mainMenuMovementTime = 5f;

        #region Properties

        public enum PlayerSettingsMode { SharkLand, SharkWater, RoboLand, RoboWater };

        public enum RoboShapes { Shark, Robot };

        [SerializeField]
        private ParticleSystem RightFootPrint;
        [SerializeField]
        private ParticleSystem LeftFootPrint;

        private float leftPrintRotationOffset;
        private float rightPrintRotationOffset;

        /// <summary>
        /// Set by ShowShift to the form the shift animation leads to: Shark when leaving the robot,
        /// Robot when leaving the shark.
        /// </summary>
        public RoboShapes targetShape;
        public bool IsMainMenu;
        public float mainMenuSpeed;
        public GameObject menuEnemy; // Enemy killed in the main menu scene

        /// <summary>
        /// While true, Update skips NavigatePlayer; set during a shift and for 0.3 seconds after a
        /// car hit.
        /// </summary>
        public bool isBusy;
        bool isjumpLanding;
        public bool isAttack;
        public bool isJump;
        bool isHit;
        /// <summary>
        /// Counts damaging hits; every fifth one starts a hit reaction and resets the count to
        /// zero.
        /// </summary>
        public int noOfHits;

        GameObject Joystick;
        GameObject collided;
        public GameObject Robo;
        public GameObject shift;
        public GameObject Shark;

        ParticleSystem jumpLandingCrack;

        /// <summary>
        /// Local camera-target position for the current form, copied from roboCamPos or sharkCamPos
        /// by ShowRobo and ShowShark.
        /// </summary>
        Vector3 camOriginalPos;
        public float camLerpSmoothing = 1;

        public Transform camTarget;
        GameObject healthBar;

        public Transform camTransformeTarget;

        public Transform roboCamPos;
        public Transform sharkCamPos;

        bool transforming;

        /// <summary>
        /// Seconds after ShowShift before transforming is cleared; meanwhile the follow distance is
        /// 10 instead of 8.
        /// </summary>
        public float transformingTime = 4f;

        /// <summary>
        /// Cleared by StopMove, which ends the menu walk in Update.
        /// </summary>
        private bool allowMove = true;

        /// <summary>
        /// Height cap while in water and off the ground; at or above it the player counts as on the
        /// water surface.
        /// </summary>
        public float YMaxInWater = 45.6f;
        #endregion

        // Use this for initialization
        void Start()
        {
            
            if (IsMainMenu)
            {
                // Menu branch: shows the walking shark, schedules StopMove and skips all gameplay
                // setup such as the rigidbody and joystick lookups.
                MainMenuAnimation();
                Invoke("StopMove", mainMenuMovementTime);
                MenuManager.Instance.currentMenu = 0;
            }
            else
            {
                // playerRigidbody has to be assigned before ShowRobo runs below, because ShowRobo
                // sets gravity on it.
                playerRigidbody = GetComponent<Rigidbody>();
                Joystick = GameObject.FindWithTag("Joystick");

                // Set defaults of varibles
                isJump = false;
                noOfHits = 0;
                isHit = false;
                healthBar = GameObject.Find("bar_PlayerHealthFill");
                isBusy = false;
                isjumpLanding = false;
                isAttack = false;

                InitializeComponents();

                if (UserPrefs.isRobo)
                {
                    ShowRobo();
                }
                else if (!UserPrefs.isRobo)
                {
                    ShowShark();
                }

                // Runs after ShowRobo or ShowShark, so camOriginalPos already holds the chosen
                // form's camera position.
                camTarget.localPosition = camOriginalPos;
                if (!UserPrefs.isTutorialFinished)
                    References.Instance.TutorialsButtonSettings();
            }
        }

        public void ResetUpdate()
        {
            // Makes the HUD fully visible, brings back the follow camera after 2 seconds and
            // re-enables the joystick, finding it again by tag if the cached reference is gone.
            GameObject.FindWithTag("Hud").GetComponent<CanvasGroup>().alpha = 1;
            Invoke("DisableJumpCamera", 2);

            //Reinitialize varialble
            if (!Joystick)
            {
                Joystick = GameObject.FindWithTag("Joystick");
            }
            Joystick.SetActive(true);
            InitializeJoystick();

        }

    void DisableJumpCamera()
    {
        References.Instance.smooth_follow.enabled = true;
        if (isjumpLanding)
        {
            References.Instance.smooth_follow.distance = 5.5f;
        }
    }

    public void TargetButtonPressed(Transform target)
    {
        if (UserPrefs.isRobo)
        {

        }
        else
        {
            // In shark form the target is handed to the shark attack controller to fire at.
            References.Instance._SharkAttackController.TargetFire(target);
        }
    }

    #region Unity Methods
    // Update is called once per frame
    void Update()
    {

        // In the menu only the scripted forward walk runs, until StopMove clears allowMove; none
        // of the gameplay logic below applies.
        if (IsMainMenu)
        {
            if(allowMove)
            MainMenuUpdate();
            return;
        }

        // During a hit reaction, which lasts 1 second, the player gets no movement, camera or
        // water handling.
        if (isHit)
        {
            return;
        }

        // Movement needs the player not busy, no attack in progress and the level neither won nor
        // lost.
        if (!isBusy && !Variables.isAttack && !Variables.isLevelComplete && !Variables.isLevelFail ) // and not attacking
        {
            NavigatePlayer();
        }

        else if (Variables.isLevelComplete || Variables.isLevelFail)
        {
            // Once the level is won or lost the run animation is switched off.
            References.Instance.RoboAnimator.SetBool("isRun", false);
            References.Instance.RoboAnimator.SetFloat("RunSpeed", 0f);
        }

        if (transforming)
        {
            FindObjectOfType<SmoothFollowNew>().distance = 10;
        }
        else
        {
            FindObjectOfType<SmoothFollowNew>().distance = 8;
        }

        // While swimming off the ground, height is capped: with the default cap, y 47 becomes
        // 45.6.
        if(Variables.isInWater && !GroundDetect.isGrounded)
        {
            Vector3 pos = transform.position;
            if(pos.y > YMaxInWater){
                pos.y = YMaxInWater;
                transform.position = pos;
            }
        }
        // True only when in water and at the cap height or above.
        Variables.isOnWaterSurface = Variables.isInWater && transform.position.y >= YMaxInWater;

        if(Variables.isInWater && GroundDetect.isGrounded)
        {
            // Standing grounded in water above height 46 while the shark is active triggers a
            // transform through the HUD handler.
            if(transform.position.y > 46 && References.Instance.SharkAnimator.gameObject.activeInHierarchy)
            {
                FindObjectOfType<EventHandlerHUD>().Transform();
            }
        }

    }

    public void RunningEffect(){
        
    }

    public void ResetGrab()
    {
        Variables.isAttack = false;
    }
    public void playAttackSound()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.PLAYERATTACKSOUND);
    }

    public void CarHit()
    {
        isBusy = true;

        // Movement is blocked for 0.3 seconds after a car hit, until ResetIdle clears isBusy.
        Invoke("ResetIdle", 0.3f);
    }

    void ResetIdle()
    {
        isBusy = false;
    }

    void ResetAllStates()
    {
        // Clears the robot animator's state bools and the jump and ground triggers; setHealth
        // calls this before the hit reaction.
        References.Instance.RoboAnimator.SetBool("getHit", false);
        References.Instance.RoboAnimator.SetBool("isWalkBack", false);
        References.Instance.RoboAnimator.SetBool("isRun", false);
        References.Instance.RoboAnimator.SetBool("isDie", false);
        References.Instance.RoboAnimator.SetBool("isAttack", false);
        References.Instance.RoboAnimator.SetBool("isIdle", false);
        References.Instance.RoboAnimator.ResetTrigger("isJumpAndLand");
        References.Instance.RoboAnimator.ResetTrigger("onGround");
    }

    void ResetHit()
    {
        References.Instance.RoboAnimator.ResetTrigger("hit");
    }

    public void setHealth(float damage)
    {
        // Damage is ignored when there is no health bar, as in the menu scene, or when the level
        // is already won or lost.
        if (healthBar == null || Variables.isLevelComplete || Variables.isLevelFail)
        {
            return;
        }

        // Damage applies only while the fill is above 0.2; at 0.2 or below the next call empties
        // the bar, plays death and fails the level whatever the damage. Example: fill 0.25 with
        // damage 0.1 drops to 0.15, and the following hit is fatal.
        if (healthBar.GetComponent<Image>().fillAmount > 0.2f)
        {

            healthBar.GetComponent<Image>().fillAmount = healthBar.GetComponent<Image>().fillAmount - damage;
            noOfHits++;
            // On every fifth damaging hit the hit trigger fires only when not attacking and the
            // animator's motion is 0, and isHit freezes Update for 1 second until ResetHitState.
            if (noOfHits == 5)
            {

                ResetAllStates();
                if (!Variables.isAttack)
                {
                    if (References.Instance.RoboAnimator.GetFloat("motion") == 0)
                    {
                        References.Instance.RoboAnimator.SetTrigger("hit");
                    }

                }
                isHit = true;

                Invoke("ResetHitState", 1f);
                noOfHits = 0;
            }
        }
        else
        {
            healthBar.GetComponent<Image>().fillAmount = 0;
            References.Instance.RoboAnimator.SetTrigger("death");

            Camera.main.GetComponent<GameOverManager>().LevelFail();
        }

    }

    void ResetHitState()
    {
        ResetHit();
        isHit = false;
    }

    public void playHitAnimation()
    {
        HitAnimation();
    }


    public void regenerateHealth(float regenHealth)
    {
        if (healthBar == null)
        {
            return;
        }

        // Healing is added only while the fill is below 1; the Image clamps the stored fill to the
        // 0 to 1 range.
        if (healthBar.GetComponent<Image>().fillAmount < 1)
        {
            healthBar.GetComponent<Image>().fillAmount = healthBar.GetComponent<Image>().fillAmount + regenHealth;

        }
    }

    private void PlayAttackSound()
    {
        if (UserPrefs.isSound)
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.PLAYERATTACKSOUND);
        }
    }
    private void PlayEatSound()
    {
        if (UserPrefs.isSound)
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.PLAYEREATSOUND);
        }
    }

    public void LeaveRightFootPrint()
    {
        // Footprints and the step sound are skipped while in water.
        if (Variables.isInWater) // No desert on water
        {
            return;
        }
        if (UserPrefs.isSound)
        {
            SoundManager.Instance.playPlayerSound(0);
        }

        // The particle start rotation uses the player's yaw converted to radians, so each print
        // lines up with the heading; Stop then Play restarts the emission for every step.
        RightFootPrint.startRotation = playerTransform.eulerAngles.y * Mathf.Deg2Rad;
        RightFootPrint.Stop();
        RightFootPrint.Play();
    }



    public void LeaveLeftFootPrint()
    {
        if (Variables.isInWater) // No desert on water
        {
            return;
        }
        if (UserPrefs.isSound)
        {
            SoundManager.Instance.playPlayerSound(0);
        }
        LeftFootPrint.startRotation = playerTransform.eulerAngles.y * Mathf.Deg2Rad;
        LeftFootPrint.Stop();
        LeftFootPrint.Play();
    }

    public void LeaveHandPrint()
    {
    }


    public void RoarSound()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.LAUGH_SOUND);
    }

    void OnCollisionEnter(Collision other)
    {
        // Landing on road, ground or sidewalk ends a jump: the HUD and joystick return through
        // ResetUpdate, the animator gets onGround and idle, and the character controller is
        // re-enabled.
        if (other.gameObject.CompareTag("Road") || other.gameObject.CompareTag("Ground") || other.gameObject.CompareTag("SideWalk"))
        {
            ResetUpdate();
            isJump = false;
            References.Instance.RoboAnimator.SetTrigger("onGround");
            References.Instance.RoboAnimator.SetBool("isIdle", true);
            controller.enabled = true;
            print("hi");
            SoundManager.Instance.playOtherSound(8);
        }
    }

    public void RunImmediatelyAfterHit(){
        // Clears isBusy when y is outside -0.1 to 0.1, so movement can resume before ResetIdle
        // runs.
        if(y > 0.1f || y < -0.1f)
            isBusy = false;
   }

   void OnTriggerEnter(Collider other)
   {

       // Tutorial triggers count only on level 0, and each is deactivated so it fires once.
       if (other.CompareTag("Tutorial") && UserPrefs.currentLevel.Equals(0))
       {
               other.gameObject.SetActive(false);
               References.Instance._tutorialManager.ManageTutorials(TutorialManager.TutorialState.SIMPLE_ATTACK_TUTORIAL);
       }
       if (other.CompareTag("Water"))
       {
               // The water flag set here and cleared in OnTriggerExit is shared through Variables
               // with Update's height cap and with ShowRobo and ShowShark.
               Variables.isInWater = true;
               References.Instance.PlayerInWater();
       }
   }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Water"))
        {
            Variables.isInWater = false;
            References.Instance.PlayerOnLand();
        }
    }
    public void MonsterRoarSound()
    {
    }

    public void ShowRobo()
    {
        References.Instance._eventHandlerHUD.ShowHideJoystick(true);
        SoundManager.Instance.runSoundSource.loop = false;
        SoundManager.Instance.StopLoopingSound();
        Variables.isAttack = false;
        isBusy = false;

        Robo.SetActive(true);
        Shark.SetActive(false);
        shift.SetActive(false);

        // The robot's camera position, applied to camTarget in Start.
        camOriginalPos = roboCamPos.localPosition;

        // The robot's capsule is centred one unit up; ShowShark also moves it 1.8 forward to fit
        // the shark body.
        GetComponent<CharacterController>().center = new Vector3(0, 1, 0);

        playerRigidbody.useGravity = true;

        // Outside the menu the chosen form is saved, and References is told whether the player is
        // in water or on land.
        if (!IsMainMenu)
        {
            UserPrefs.isRobo = true;
            UserPrefs.Save();
            if(Variables.isInWater)
            {
                References.Instance.PlayerInWater();
            }
            else
            {
                References.Instance.PlayerOnLand();
            }
        }
    }

    public void ShowShift()
    {
        SoundManager.Instance.runSoundSource.loop = false;
        SoundManager.Instance.stopRunSound();
        SoundManager.Instance.PlaySound(GameManager.SoundState.TRANSFORMATION);
        // Marks the player as attacking and busy so Update stops navigation during the shift;
        // ShowRobo and ShowShark clear both.
        Variables.isAttack = true;
        isBusy = true;
        transforming = true;
        Invoke("SetTransformingFalse", transformingTime);
        shift.SetActive(true);
        // The target form is the opposite of whichever model is active now; both models are then
        // hidden, leaving only the shift model visible.
        if (Robo.activeInHierarchy)
        {
            targetShape = RoboShapes.Shark;
            shift.GetComponent<Animator>().SetTrigger("dino");
        }
        else if (Shark.activeInHierarchy)
        {
            targetShape = RoboShapes.Robot;
            shift.GetComponent<Animator>().SetTrigger("robo");

        }


        Robo.SetActive(false);
        Shark.SetActive(false);

        if (!IsMainMenu)
        {
            // Outside the menu the controls are disabled while the shift plays.
            References.Instance.Disablecontrols();
        }
    }

    void SetTransformingFalse()
    {
        transforming = false;
    }

    public void ShowShark()
    {
        SoundManager.Instance.runSoundSource.loop = true;
        SoundManager.Instance.StopLoopingSound(); // Because looping sound is for running Robot
        References.Instance._eventHandlerHUD.ShowHideJoystick(true);

        Variables.isAttack = false;
        isBusy = false;
        Robo.SetActive(false);
        Shark.SetActive(true);
        shift.SetActive(false);

        camOriginalPos = sharkCamPos.localPosition;

        GetComponent<CharacterController>().center = new Vector3(0, 1, 1.8f);


        if (!IsMainMenu)
        {
            UserPrefs.isRobo = false;
            UserPrefs.Save();
            if (Variables.isInWater)
            {
                References.Instance.PlayerInWater();
            }
            else
            {
                References.Instance.PlayerOnLand();
            }
        }
    }
    #endregion


    #region MainMenu
    void MainMenuAnimation()
    {
        ShowShark();
        Shark.GetComponent<Animator>().SetFloat("motion", 1f);
    }

    void MainMenuUpdate()
    {
        // Moves forward at mainMenuSpeed units per second through the CharacterController.
        GetComponent<CharacterController>().Move(transform.forward * mainMenuSpeed * Time.deltaTime);
    }

    void StopMove()
    {
        // Menu sequence: the walk stops here, 0.5 seconds later ShiftDelay starts the shift, and 3
        // seconds after that ShootDelay sets the robot's superattack.
        allowMove = false;
        Shark.GetComponent<Animator>().SetFloat("motion", 0f);
        Invoke("ShiftDelay", 0.5f);
    }

    void ShiftDelay()
    {
        ShowShift();
        Invoke("ShootDelay", 3f);
    }

    void ShootDelay()
    {
        Robo.GetComponent<Animator>().SetInteger("superattack", 1);
    }

    public void EnemyHit()
    {
        menuEnemy.GetComponent<RagdollObjectRefrence>().ActivateRagdoll();
    }

    #endregion

    #region Settings
    /// <summary>
    /// Sets movement physics per form and medium: on land the character controller drives a
    /// kinematic body, in water the controller is off and the rigidbody is simulated, with gravity
    /// off only for the shark in water. For the robot, runToggle 1 picks the slower speed, e.g. 4
    /// instead of 10 on land.
    /// </summary>
    public void SetPlayersSettings(PlayerSettingsMode mode)
    {
        switch (mode)
        {
            case PlayerSettingsMode.RoboLand:
                controller.enabled = true;
                playerRigidbody.useGravity = true;
                playerRigidbody.isKinematic = true;

                if (Variables.runToggle == 1)
                {
                    moveSpeed = 4;
                }else
                {
                    moveSpeed = 10;
                }

                turnSpeed = 65;
                break;
            case PlayerSettingsMode.RoboWater:
                controller.enabled = false;
                playerRigidbody.isKinematic = false;
                playerRigidbody.useGravity = true;

                if (Variables.runToggle == 1)
                {
                    moveSpeed = 2;
                }else
                {
                    moveSpeed = 4;
                }

                turnSpeed = 40;
                break;
            case PlayerSettingsMode.SharkLand:
                controller.enabled = true;
                playerRigidbody.useGravity = true;
                playerRigidbody.isKinematic = true;
                moveSpeed = 1;
                turnSpeed = 20;
                break;
            case PlayerSettingsMode.SharkWater:
                controller.enabled = false;
                playerRigidbody.isKinematic = false;
                playerRigidbody.useGravity = false;
                moveSpeed = 8;
                turnSpeed = 40;
                break;
        }
    }
    #endregion
}
