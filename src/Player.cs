/*
 * Moves and steers the player each time NavigatePlayer runs. It reads forward and turn input from
 * keyboard axes, falling back to the cross-platform joystick. It blocks that input once the
 * level's target points are reached or while certain tutorial steps are active. It also smooths
 * forward input into a motion value that feeds whichever of RoboAnimator or SharkAnimator is
 * active. Movement goes through the CharacterController when that is enabled and otherwise sets
 * the Rigidbody velocity directly, with extra vertical control from the shared Variables.Y_Input.
 * Drag axes then add yaw, and pitch in water, which TurnClamp limits; InitializeComponents must
 * run before HitAnimation, which uses the PlayerAnimation it creates.
 */
using UnityEngine;
using System;

public class Player : MonoBehaviour {

	public float turnSpeed = 65.0f;
	/// <summary>
	/// Recomputed each call rather than accumulated. With the CharacterController at 0.02 s per
	/// frame, the drop is 200 × 0.02 × 0.02 = 0.08 units per frame.
	/// </summary>
	float Gravity = 200f;
	public float moveSpeed=6.0f;
	private bool isRotationStart = false;

    /// <summary>
    /// Turn and forward input for the current call; they are public so that InitializeJoystick and
    /// outside code can reset them.
    /// </summary>
    public float x, y;
    [SerializeField]
    protected Animator JetAnimator;

    protected CharacterController controller;
    protected GameObject playerObject;
    protected Transform playerTransform;
    protected Rigidbody playerRigidbody;
    protected PlayerAnimation playerAnimation;
    protected PlayerHealth playerHealth;
    private Vector3 restrictedRotationY;
    private Vector3 eulerAngles;
    private Vector3 lastValidPosition;
    private int randomIdle;
    /// <summary>
    /// Smoothed forward value kept between calls and sent to the animators as motion; it stays
    /// within -1 to 1.
    /// </summary>
    private float motion;
    void Awake()
    {
        playerRigidbody = GetComponent<Rigidbody>();
        controller = GetComponent<CharacterController>();
    }

   
    public void InitializeJoystick()
    {
        x = y = 0.0f;
    }

    public void InitializeComponents()
    {
        playerObject = gameObject;
        playerTransform = transform;
        playerAnimation = new PlayerAnimation(GetComponent<Animator>());
   
        playerHealth = new PlayerHealth(20);
    }

    public void IntializeParamters(float speed)
    {
        moveSpeed = speed;
        // Turn speed is reset to 65 along with the new move speed.
        turnSpeed = 65.0f;
    }

	private Vector3 moveDirection = Vector3.zero;
	
	public void NavigatePlayer()
	{
       

        // The target table is indexed by the current level, so currentLevel must be a valid index
        // into LevelTargetPoints.
        if (Variables.points>=Constants.LevelTargetPoints[UserPrefs.currentLevel])
        {
            SoundManager.Instance.stopRunSound();
        }

        // Input is read only while the target is unmet; otherwise x and y are zeroed below, and
        // motion keeps its last value.
        if (Variables.points < Constants.LevelTargetPoints[UserPrefs.currentLevel])
        {
            x = Input.GetAxis("Horizontal");
            y = Input.GetAxis("Vertical");

            // The joystick is consulted only when the keyboard axis is exactly zero, so any key
            // input wins.
            if (x == 0)
            {
                x = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
            }
            if (y == 0)
            {
                y = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");

            }

            if (y != 0)
            {
                // Forward input ramps motion rather than setting it: full input at 0.02 s per
                // frame adds 0.05, so going from 0 to 1 takes about 20 frames.
                motion += y * Time.deltaTime * 2.5f;
                motion = Mathf.Clamp(motion, -1f, 1f);
            }
            else
            {
                // With no forward input, motion decays at 1.5 per second, so from 1 it reaches 0
                // in about two thirds of a second.
                motion = Mathf.MoveTowards(motion, 0f, Time.deltaTime * 1.5f);
            }
            
        }

        if (Variables.points >= Constants.LevelTargetPoints[UserPrefs.currentLevel])
        {
            x=y = 0;
        }

        if(!UserPrefs.isTutorialFinished)
        {
            // During the joystick step, turning is blocked and any forward or backward input moves
            // the tutorial on to the killing step.
            if (References.Instance._tutorialManager.currentTutorialState.Equals(TutorialManager.TutorialState.JOYSTICK_TUTORIAL))
            {
                x = 0;
                if(y!=0)
                {
                    References.Instance._tutorialManager.ManageTutorials(TutorialManager.TutorialState.KILLINGTUTORIAL);
                }
            }

            if (References.Instance._tutorialManager.currentTutorialState.Equals(TutorialManager.TutorialState.SIMPLE_ATTACK_TUTORIAL))
            {
                // Zeroes axis movement and turning; drag turning, added to x further down, still
                // applies.
                x = y = 0;     
            }
        }
       

        // Player Motion-Related Logic
        if (y != 0.0f)
        {
            // Any forward or backward input ends the camera's fight sequence mode.
            References.Instance.smooth_follow.isFightSequence = false;
        }

        // Input strictly between -0.2 and 0.2, other than exactly zero, falls through every
        // branch, so that frame updates neither the animation nor the sound.
        if (y > 0.2f)
        {
            // Since y > 0.2 already holds here, this band covers 0.2 to 0.4.
            if (y > 0.1f && y < 0.4f)
            {
                SoundManager.Instance.stopRunSound();
                SoundManager.Instance.BackgroundSoundSource.volume = 0.71f;
                UpdateMotionAnimation(motion);
            }
            else if (y >= 0.4f && y < 0.8f)
            {
                // Volume is lowered only while layer 0 of RoboAnimator is in MovementBlendTree.
                if (References.Instance.RoboAnimator.GetCurrentAnimatorStateInfo(0).IsName("MovementBlendTree"))
                {
                    SoundManager.Instance.BackgroundSoundSource.volume = 0.45f;
                }
                UpdateMotionAnimation(motion);
            }
            else
            {
                if (References.Instance.RoboAnimator.GetCurrentAnimatorStateInfo(0).IsName("MovementBlendTree"))
                {
                    SoundManager.Instance.BackgroundSoundSource.volume = 0.45f;
                }
                UpdateMotionAnimation(motion);
            }
        }
        else if (y < -0.2f)
        {
            UpdateMotionAnimation(motion);
            SoundManager.Instance.BackgroundSoundSource.volume = 0.45f;
        }
        else if(y == 0)
        {
            UpdateMotionAnimation(motion);
            SoundManager.Instance.stopRunSound();
        }

        // Only local forward is used: x never strafes and only turns the player at the rotate
        // step.
        moveDirection = new Vector3 (0.0f,0.0f, y);
		moveDirection = transform.TransformDirection(moveDirection);
        // Moving backward in robot mode uses a fixed speed of 4 instead of moveSpeed.
        if (y < 0 && UserPrefs.isRobo)
        {
            moveDirection *= 4f;
        }
        else
        {
		    moveDirection *= moveSpeed  ;
        }
		moveDirection.y -= Gravity * Time.deltaTime;
      
        if (controller.enabled)
        {
            controller.Move(moveDirection * Time.deltaTime);
        }
        else
        {
            // Because this starts from the current velocity, the body keeps its existing velocity
            // when there is no forward input.
            Vector3 vel = playerRigidbody.velocity;
            if (y != 0)
            {
                Vector3 fwd = transform.forward;
                // Speed is input times twice moveSpeed, for example 1 × 2 × 6 = 12 units per
                // second. Outside robot mode, the vertical part of forward is kept, so a pitched
                // body climbs or dives.
                vel = fwd.normalized * y * 2 * moveSpeed;
                if(UserPrefs.isRobo)
                    vel.y = playerRigidbody.velocity.y;
            }


            if (Variables.Y_Input != 0)
            {
                // Moving down is always allowed. Moving up is allowed only when not grounded or at
                // a height of 45 or below. The vertical speed is three times the input.
                if ((Variables.Y_Input < 0) || (Variables.Y_Input > 0 && (!GroundDetect.isGrounded || transform.position.y <= 45)))
                {
                    vel.y = Variables.Y_Input * 3;
                }
            }
            playerRigidbody.velocity = vel;
        }

        float mouseHorizontal = ETCInput.GetAxis("Mouse X");
        // Drag input is scaled by half the frame time before it joins x, and x is scaled again by
        // turnSpeed and frame time at the rotate step.
        mouseHorizontal *= Time.deltaTime / 2;

        // On level 3 during the swipe step, any drag ends the tutorial.
        if (UserPrefs.currentLevel.Equals(3))
        {
            if (References.Instance._tutorialManager.currentTutorialState == TutorialManager.TutorialState.SWIP)
            {
                if (ETCInput.GetAxis("Mouse X") != 0 || ETCInput.GetAxis("Mouse Y") != 0)
                {                    
                    References.Instance._tutorialManager.ManageTutorials(TutorialManager.TutorialState.NONE);                    
                }
            }
        }

        x += mouseHorizontal;

        float mouseVertical = 0;
        // Pitch from drag applies only outside robot mode and only while in water.
        if (!UserPrefs.isRobo && Variables.isInWater)
        {
            mouseVertical = ETCInput.GetAxis("Mouse Y");
            mouseVertical *= Time.deltaTime * 2f;
        }

        // Rotation is skipped when both turn and pitch are within 0.01 of zero.
        if (x>0.01 || x<-0.01 || Mathf.Abs(mouseVertical)>0.01)
        {
            // At the water surface upward pitch is blocked, and all pitch is blocked while the
            // up/down button is pressed.
            if ((Variables.isOnWaterSurface && mouseVertical > 0) || Variables.isUpDownButtonPressed)
            {
                mouseVertical = 0;
            }
            // Negative x rotation tilts the nose up, so positive vertical drag raises it.
            transform.Rotate (-mouseVertical,x * turnSpeed * Time.deltaTime , 0);
        }

        // Restrict tilting the player as it can cause issues while aiming at target
        TurnClamp();
        // An euler x between 320 and 360 is a nose-up tilt of up to 40 degrees; at the surface it
        // is eased back toward level by 20 degrees per second.
        if (Variables.isOnWaterSurface && transform.eulerAngles.x > 320 && transform.eulerAngles.x < 360)
        {
            Vector3 currentAngle = transform.eulerAngles;
            currentAngle.x += Time.deltaTime * 20;
            transform.eulerAngles = currentAngle;
        }
    }

    //Clamping of player turn so that player wont flip upside down
    void TurnClamp()
    {
        // Local euler angles read from 0 to 360, so 270 to 320 is a nose-up tilt beyond 40
        // degrees; it is clamped to 320, which is 40 degrees up.
        if (transform.localEulerAngles.x < 320 && transform.localEulerAngles.x > 270)
        {
            transform.localEulerAngles = new Vector3(320, transform.localEulerAngles.y, transform.localEulerAngles.z);
        }
        // A nose-down tilt between 20 and 60 degrees is clamped to 20.
        if (transform.localEulerAngles.x > 20 && transform.localEulerAngles.x < 60)
        {
            transform.localEulerAngles = new Vector3(20, transform.localEulerAngles.y, transform.localEulerAngles.z);
        }
        // Any roll beyond 0.2 degrees is zeroed outright.
        if (Mathf.Abs(transform.localEulerAngles.z) > 0.2f)
        {
            Vector3 currentAngle = transform.localEulerAngles;
            currentAngle.z = 0;
            transform.localEulerAngles = currentAngle;
        }
    }

    void UpdateMotionAnimation(float value)
    {
        // RoboAnimator takes priority; SharkAnimator is driven only when RoboAnimator is inactive,
        // and nothing is set when neither is active.
        if (References.Instance.RoboAnimator.gameObject.activeInHierarchy)
        {
            // runToggle scales motion for the robot and jet animators only; the shark gets the raw
            // value.
            value *= Variables.runToggle;
            References.Instance.RoboAnimator.SetFloat("motion", value);
            if(EventHandlerHUD.isJetEnabled)
                JetAnimator.SetFloat("motion", value);
        }
        else if (References.Instance.SharkAnimator.gameObject.activeInHierarchy)
        {
            References.Instance.SharkAnimator.SetFloat("motion", value);
            // The shark's direction comes from the shared vertical input rather than from forward
            // input.
            References.Instance.SharkAnimator.SetFloat("direction", Variables.Y_Input);
        }
    }

    public void GetHit(int damage , int hitTrigger)
	{
		// Only switches this object's Animator to root motion, so animation clips then move the
		// transform.
		GetComponent<Animator>().applyRootMotion=true;
	}

    public void HitAnimation()
    {
        // Requires InitializeComponents to have run, since that is where playerAnimation is
        // created.
        playerAnimation.GetHitAnimation();
    }

	void restartGamePlay()
	{
		Application.LoadLevel("Ultimate Shark Attack 2017");
	}

	protected void startRotaion()
	{
		isRotationStart = true;
	}


    void SetRandomIdle()
    {
        // Integer Range excludes its upper bound, so the pick is 0, 1 or 2. That number is written
        // to the Idle parameter of the active animator, RoboAnimator first.
        randomIdle = UnityEngine.Random.Range(0, 3);
        if (randomIdle == 0)
        {
            if (References.Instance.RoboAnimator.gameObject.activeInHierarchy)
            {
                References.Instance.RoboAnimator.SetInteger("Idle", 0);
            }
            else if (References.Instance.SharkAnimator.gameObject.activeInHierarchy)
            {
                References.Instance.SharkAnimator.SetInteger("Idle", 0);
            }
        }
        if (randomIdle == 1)
        {
            if (References.Instance.RoboAnimator.gameObject.activeInHierarchy)
            {
                References.Instance.RoboAnimator.SetInteger("Idle", 1);
            }
            else if (References.Instance.SharkAnimator.gameObject.activeInHierarchy)
            {
                References.Instance.SharkAnimator.SetInteger("Idle", 1);
            }
        }
        if (randomIdle == 2)
        {
            if (References.Instance.RoboAnimator.gameObject.activeInHierarchy)
            {
                References.Instance.RoboAnimator.SetInteger("Idle", 2);
            }
            else if (References.Instance.SharkAnimator.gameObject.activeInHierarchy)
            {
                References.Instance.SharkAnimator.SetInteger("Idle", 2);
            }
        }
    }
}
