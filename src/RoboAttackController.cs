/*
 * Spawns the robot form's attack and footstep effects and runs its stomp, firing and car-throw
 * actions. Most public methods are one-shot triggers that instantiate prefabs loaded by path from
 * Resources at assigned transforms; StartBulletsFire and StopFire instead toggle a flag that
 * Update reads to fire paired bullets on a timer. A stomp damages nearby targets through the
 * shared detection manager, or calls the PlayerController's EnemyHit on the main menu, and shakes
 * the camera. A car is grabbed by parenting it to RoboCarPos and thrown by unparenting it under
 * physics, then exploded and destroyed after a delay.
 */
using UnityEngine;

public class RoboAttackController : MonoBehaviour
{
    [SerializeField] private ParticleSystem RightFootPrint;
    [SerializeField] private ParticleSystem LeftFootPrint;
    public GameObject stompEffect;
    public Transform stompAttackTransform;
    public GameObject FirePosition1;
    public GameObject FirePosition2;
    public Transform BulletsFire1;
    public Transform BulletsFire2;
    public Transform EmptyBody;
    public Transform BodyParent;
    public Transform RootParent;
    Vector3 emptybodylastPosition;
    Vector3 emptybodylastRotation;


    #region Car Region
    [Header("Throw Car Region")]
    public GameObject car;
    public Transform RoboCarPos;
    #endregion

    public void Start()
    {
        if (EmptyBody != null)
        {
            emptybodylastPosition = EmptyBody.transform.localPosition;
            emptybodylastRotation = EmptyBody.transform.localEulerAngles;
        }
    }

    /// <summary>
    /// Spawns a bullet effect and a missile effect at each of the two fire positions, each using
    /// that position's own rotation; the prefabs are loaded from Resources on every call.
    /// </summary>
    public void Fire()
    {
        Instantiate(Resources.Load("Effects/BulletEffect"), FirePosition1.transform.position, FirePosition1.transform.rotation);
        Instantiate(Resources.Load("Effects/MissleFire"), FirePosition1.transform.position, FirePosition1.transform.rotation);
        Instantiate(Resources.Load("Effects/BulletEffect"), FirePosition2.transform.position, FirePosition2.transform.rotation);
        Instantiate(Resources.Load("Effects/MissleFire"), FirePosition2.transform.position, FirePosition2.transform.rotation);
    }
    /// <summary>
    /// Seconds between bullet pairs while firing; Update reads it every frame, so a change takes
    /// effect at once.
    /// </summary>
    public float Dealy = 1f;

    public void StartBulletsFire()
    {
        isFiring = true;
    }
    bool isFiring;
    float currentTime;
    public void StopFire()
    {
        isFiring = false;
    }
    /// <summary>
    /// The timer advances only while firing and StopFire does not reset it, so after a restart the
    /// first pair can come sooner than a full Dealy. With Dealy 1 and 0.4 s frames the time reaches
    /// 0.4, 0.8 and then 1.2, so the pair fires on the third frame and the time resets to 0,
    /// dropping the extra 0.2.
    /// </summary>
    void Update()
    {
        if (isFiring)
        {
            if (currentTime < Dealy)
            {
                currentTime += Time.deltaTime;
            }
            if (currentTime >= Dealy)
            {
                Instantiate(Resources.Load("Effects/BulletFire"), BulletsFire1.position, BulletsFire1.rotation);
                Instantiate(Resources.Load("Effects/BulletFire"), BulletsFire2.position, BulletsFire2.rotation);
                currentTime = 0;
            }
        }
    }
    public void StompEffect()
    {
        // The effect spawns at stompAttackTransform with a fixed -90 degree X rotation, whichever
        // way the robot faces.
        GameObject stompEffectInstance = (GameObject)Instantiate(stompEffect, stompAttackTransform.position, Quaternion.Euler(-90, 0, 0));
    }

    /// <summary>
    /// RootParent must carry a PlayerController, because its IsMainMenu flag selects the path:
    /// outside the main menu, targets within range 15 are damaged; on the main menu, EnemyHit is
    /// called instead. The camera shakes in both cases.
    /// </summary>
    public void SimpleStomp()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.LEVELUPSOUND);
        if (!RootParent.GetComponent<PlayerController>().IsMainMenu)
        {
            AttackTarget();
        }
        else
        {
            RootParent.GetComponent<PlayerController>().EnemyHit();
        }
        CameraShakeOnStompAttack();
    }

    void AttackTarget()
    {
        References.Instance._npcDetectionManager.AttackTarget(Constants.AttackType.STOMP, 15);
    }

    public void CameraShakeOnStompAttack()
    {
        // The shake is skipped when no camera is tagged main, but a main camera without an
        // ObjectShake would throw; the duration is set before the component is enabled.
        if (Camera.main)
        {
            Camera.main.GetComponent<ObjectShake>().shakeDuration = 0.1f;
            Camera.main.GetComponent<ObjectShake>().enabled = true;
        }
    }

    /// <summary>
    /// The step sound plays only when the sound preference is on. Stop then Play restarts the
    /// footprint burst even if the last one is still emitting, and no footprint is left while in
    /// water.
    /// </summary>
    public void LeaveRightFootPrint()
    {
        if (UserPrefs.isSound)
        {
            SoundManager.Instance.playPlayerSound(0);
        }
        if (!Variables.isInWater)
        {
            RightFootPrint.Stop();
            RightFootPrint.Play();
        }
    }
    public void LeaveLeftFootPrint()
    {
        if (UserPrefs.isSound)
        {
            SoundManager.Instance.playPlayerSound(0);
        }
        if (!Variables.isInWater)
        {
            LeftFootPrint.Stop();
            LeftFootPrint.Play();
        }
    }

    public void SetEmptyBodyParent()
    {
    }

    public void RemoveEmptyBodyParent()
    {
    }

    public void KillEnemy()
    {

    }

    /// <summary>
    /// Does nothing unless a car is assigned; parenting to RoboCarPos makes the car move with it,
    /// at local offset (0.2, 0, 2) with no local rotation.
    /// </summary>
    public void GrabbedCar()
    {
        if (car)
        {
            car.transform.SetParent(RoboCarPos);
            car.transform.localPosition = new Vector3(0.2f, 0, 2);
            car.transform.localRotation = Quaternion.identity;
        }
    }
    /// <summary>
    /// The car must have a Rigidbody and a BoxCollider: unparenting it and clearing isKinematic
    /// hands it to physics. The collision setup and the busy reset happen at once, and FireEffect
    /// runs three seconds later by name, so renaming that method breaks the call.
    /// </summary>
    public void ThrowCar()
    {
        if (car)
        {
            car.transform.SetParent(null);
            car.GetComponent<Rigidbody>().isKinematic = false;
            References.Instance.ApplyCollisionEffectProps(car.GetComponent<BoxCollider>(), "TrafficCar", 8, 15, transform, "Effects/Sparks", true);
            Invoke("FireEffect", 3);
            References.Instance._playerController.isBusy = false;
        }
    }

    private void FireEffect()
    {
        // The null check covers a car cleared before the delayed call runs; clearing the field
        // afterwards makes any later call do nothing.
        if (car != null)
        {
            Instantiate(Resources.Load("Effects/FireExplosion"), car.transform.position, Quaternion.identity);
            Destroy(car, 2);
            car = null;
            SoundManager.Instance.playOtherSound(5);
        }
    }

    /// <summary>
    /// Shared with shot: firedBullet holds the latest bullet, and angle first holds a rotation,
    /// then the saved spawn position.
    /// </summary>
    GameObject firedBullet;
    Vector3 angle;
    /// <summary>
    /// The bullet is aimed along the robot's forward and then set to -5 degrees on X. The angle
    /// field then stores RoboCarPos's position, so shot, invoked 0.5 seconds later, spawns the
    /// second bullet where the first one started even if the robot has moved.
    /// </summary>
    public void LeftAttack()
    {
        firedBullet = Instantiate(Resources.Load("Effects/BulletFire"), RoboCarPos.position, Quaternion.identity) as GameObject;
        firedBullet.transform.forward = transform.forward;
        angle = firedBullet.transform.eulerAngles;
        angle.x = -5;
        firedBullet.transform.eulerAngles = angle;
        angle = RoboCarPos.position;
        Invoke("shot", 0.5f);
    }

    void shot()
    {
        // Spawns at the saved position, then angle is overwritten with this bullet's rotation; the
        // forward used here is the robot's facing at this later moment.
        firedBullet = Instantiate(Resources.Load("Effects/BulletFire"), angle, Quaternion.identity) as GameObject;
        firedBullet.transform.forward = transform.forward;
        angle = firedBullet.transform.eulerAngles;
        angle.x = -5;
        firedBullet.transform.eulerAngles = angle;
    }
}
