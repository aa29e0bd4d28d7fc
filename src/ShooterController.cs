/*
 * Drives an enemy shooter. While isFire is set (TriggerEnter does this) and it is alive, Update
 * turns it toward the player on the horizontal plane and sets the animator to shoot within 5
 * units, idle otherwise. Bullets spawn only from FireAnimationEvent, so shots follow the shoot
 * animation. ShooterDead stops the aiming, and ReleaseGun drops the weapon as a physics object.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tactical;

public class ShooterController : MonoBehaviour
{

    public GameObject bullet;
    public Transform bulletPosition;
    [SerializeField]
    GameObject Gun;
    [SerializeField]
    ParticleSystem gunShotEffect;
    Transform player;
    Transform shooterTransform;
    public Animator shooterAnimator;
    float shootInterval;
    float shootTimeStamp;
    public bool isFire;
    bool isDead;
    bool isRagdoll;
    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
    }
   

    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    void Start()
    {
        shooterTransform = transform;
        shooterAnimator = GetComponent<Animator>();
        shootTimeStamp = 0;
        shootInterval = 0.5f;
        player = GameObject.FindWithTag("Player").transform;
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        if (isFire && !isDead)
        {
            transform.LookAt(player);
            // Keeping only the yaw stops the shooter tilting up or down when the player stands
            // higher or lower.
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
            // At level end it goes idle even at close range.
            if (!Variables.isLevelEnd && Vector3.Distance(transform.position, player.position) < 5)
            {
                shooterAnimator.SetBool("IsIdle", false);
                shooterAnimator.SetBool("IsShoot", true);
            }
            else
            {
                shooterAnimator.SetBool("IsIdle", true);
                shooterAnimator.SetBool("IsShoot", false);
            }
        }
    }

    public void FireAnimationEvent()
    {
        GunShot();
    }

    void GunShot()
    {
        GameObject tempBullet = (GameObject)Instantiate(bullet, bulletPosition.position, bulletPosition.transform.rotation);
        // The bullet's direction comes from the shooter's forward vector, not from the muzzle's
        // rotation.
        tempBullet.GetComponent<Bullet>().setAngle(transform.forward);
        // Sound and muzzle flash play only during gameplay, but the bullet spawns in any state.
        if (GameManager.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
            if (UserPrefs.isSound)
            {
                SoundManager.Instance.playOtherSound(2);
            }
            // Stopping first restarts the effect even if the last shot's burst is still playing.
            gunShotEffect.Stop();
            gunShotEffect.Play();
        }
    }

    public void ShooterDead()
    {
        isDead = true;
        if (UserPrefs.isSound)
        {
            SoundManager.Instance.playNPCSound(0);
        }
    }

    public void ReleaseGun()
    {
        Gun.GetComponent<BoxCollider>().enabled = true;
        // Ignoring collision with the player's box keeps the dropped gun from hitting the player;
        // the gun and the player both need BoxColliders.
        Physics.IgnoreCollision(Gun.GetComponent<BoxCollider>(), player.GetComponent<BoxCollider>());
        Gun.transform.parent = null;
        Gun.GetComponent<Rigidbody>().isKinematic = false;
    }
}
