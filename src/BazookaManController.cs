using UnityEngine;

/// <summary>
/// Enemy that faces the player within 40 units and walks toward them. Within 20 units it crouches
/// and fires a rocket every shootInterval seconds.
/// </summary>
public class BazookaManController : MonoBehaviour
{
    [SerializeField] private GameObject rocketLauncher;
    [SerializeField] private GameObject rocket;
    [SerializeField] private Transform launchPosition;
    [SerializeField] private ParticleSystem rocketFireEffect;
    private Animator shooterAnimator;
    private Transform shooterTransform;
    private Rigidbody shooterRigidbody;
    private float shootInterval;
    private float shootTimeStamp;
    private float chaseMove = 2f;
    private bool isFire = false;
    private bool isDead = false;

    /// <summary>
    /// The awake functions calls while it load the scene for first time always calls befor start
    /// </summary>
    void Awake()
    {
        shooterTransform = this.transform;
        shooterAnimator = this.GetComponent<Animator>();
        shooterRigidbody = this.GetComponentInChildren<Rigidbody>();
        shootInterval = 4;
    }

    /// <summary>
    /// The start functions calls while it load the scene for first time always calls after awake
    /// </summary>
    void Start()
    {
        shooterAnimator.SetBool("IsIdle", true);
    }

    void FixedUpdate()
    {
        
        // Inside 40 units the shooter chases the player. Once the level has ended it only faces
        // the player and falls back to idle.
        if (Vector3.Distance(References.Instance.player.position, shooterTransform.position) < 40f)
        {
            transform.LookAt(References.Instance.player);

            if (!Variables.isLevelEnd) {
                chasePlayer();
            } else {
                // Checking IsIdle first means the four flags are written once rather than on every
                // physics step.
                if (!(shooterAnimator.GetBool("IsIdle"))) {
                    shooterAnimator.SetBool("IsIdle", true);
                    shooterAnimator.SetBool("IsSitIdle", false);
                    shooterAnimator.SetBool("IsDetect", false);
                    shooterAnimator.SetBool("IsSit", false);
                }
            }

            // isFire is cleared on every step inside 40 units and set again below only inside 20
            // units. So the next step's chasePlayer fires when within 20 units and walks when
            // between 20 and 40.
            if (isFire)
            {
                isFire = false;
            }
        }
        else {
            if (!(shooterAnimator.GetBool("IsIdle")))
            {
                shooterAnimator.SetBool("IsIdle", true);
                shooterAnimator.SetBool("IsSitIdle", false);
                shooterAnimator.SetBool("IsDetect", false);
                shooterAnimator.SetBool("IsSit", false);
            }
        }

        // Under 20 units the shooter switches to the crouched firing pose, and chasePlayer then
        // counts toward the shot.
        if (Vector3.Distance(References.Instance.player.position, shooterTransform.position) < 20f)
        {
            transform.LookAt(References.Instance.player);
            if (!isFire && !isDead)
            {
                
                shooterAnimator.SetBool("IsDetect", false);
                shooterAnimator.SetBool("IsSitIdle", true);
                isFire = true;
                
            }
        }
    }

    /// <summary>
    /// Rockets spawn only in the GAMEPLAY state. Stop before Play restarts the muzzle effect even
    /// if the last burst is still playing.
    /// </summary>
    private void Fire()
    {
        if (isFire && GameManager.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
            if (!shooterAnimator.GetBool("IsSit"))
            {
                shooterAnimator.SetBool("IsSit", true);
                shooterAnimator.SetBool("IsIdle", false);
            }
            rocketFireEffect.Stop();
            rocketFireEffect.Play();
            Object.Instantiate(rocket, launchPosition.position, launchPosition.rotation);
        }
    }

    /*
     * This function is use to kill this instance of npc
     * This function is called while shooter gets killed by player's bullet
     */
    public void ShooterDead()
    {
        if (UserPrefs.isSound == true)
          SoundManager.Instance.playNPCSound(0);
        // Disabling the component stops FixedUpdate, so the shooter never moves or counts toward
        // another shot.
        isDead = true;
        this.enabled = false;
        shooterAnimator.SetBool("IsSitIdle", false);
        shooterAnimator.SetBool("IsDetect", false);
        shooterAnimator.SetBool("IsSit", false);
        shooterAnimator.SetBool("Death", true);
        // Death is cleared 0.1 s later so the flag acts as a one-off pulse rather than a held
        // state.
        Invoke("ResetDeathState", 0.1f);
        References.Instance._eventHandlerHUD.setPreyCount();

    }

    /*
     * This function resets the death animation flag after the death animation has started
     */
    private void ResetDeathState()
    {
        shooterAnimator.SetBool("Death", false);
    }

    /*
     * This function detaches the rocket launcher from the shooter and lets it fall freely
     */
    public void ReleaseGun()
    {
        // The collider is enabled but ignored against the player and the shooter, so the falling
        // launcher pushes neither. Unparenting and turning off kinematic hand it to physics.
        rocketLauncher.GetComponent<BoxCollider>().enabled = true;
        Physics.IgnoreCollision(rocketLauncher.GetComponent<BoxCollider>(), References.Instance.player.GetComponent<BoxCollider>());
        Physics.IgnoreCollision(rocketLauncher.GetComponent<BoxCollider>(), transform.GetComponent<BoxCollider>());
        rocketLauncher.transform.parent = null;
        rocketLauncher.GetComponent<Rigidbody>().isKinematic = false;
    }

    /*
     * This function moves the shooter towards the player and fires at the set interval once in range
     */
    private void chasePlayer()
    {
        if (!isFire && !isDead) {
            shooterAnimator.SetBool("IsDetect", true);
            shooterAnimator.SetBool("IsSit", false);
            shooterAnimator.SetBool("IsSitIdle", false);
            shooterAnimator.SetBool("IsIdle", false);
            // In FixedUpdate, Time.deltaTime is the fixed step, so at chaseMove 2 a 0.02 s step
            // moves 0.04 units.
            shooterRigidbody.MovePosition(shooterTransform.position + (shooterTransform.forward * Time.deltaTime * chaseMove));
        }
        if (isFire && !isDead)
        {
            shooterAnimator.SetBool("IsDetect", false);
            shootTimeStamp += Time.deltaTime;
            // With shootInterval 4, the first rocket comes about 4 s after reaching the firing
            // pose. The timer is not reset on leaving range, so partial time carries over.
            if (shootTimeStamp > shootInterval)
            {
                // IsSit, set in Fire, is cleared half a second after the shot.
                Invoke("ResetAttackAnimation", 0.5f);
                shootTimeStamp = 0;
                Fire();
            }

        }
    }

    /*
     * This function is reset the attack animation to restless after attack Fire (ref: Fire() ) function is called
     */
    private void ResetAttackAnimation()
    {
        shooterAnimator.SetBool("IsSit", false);
    }

    /// <summary>
    /// Leaving an "EnableDisable" trigger returns the animator to idle.
    /// </summary>
    void OnTriggerExit(Collider obj) {
        if (obj.CompareTag("EnableDisable")) {
            shooterAnimator.SetBool("IsIdle", true);
            shooterAnimator.SetBool("IsSitIdle", false);
            shooterAnimator.SetBool("IsDetect", false);
            shooterAnimator.SetBool("IsSit", false);

        }
    }
}
