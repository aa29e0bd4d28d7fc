/*
 * Runs the shark form's attacks, effects and per-frame feedback. AttackFire and BiteAttack search
 * a sphere ahead of the parent for the first collider tagged Enemy, Robot, TrafficCar or
 * SuperVillian, hold it, switch off its AI components and set an animator parameter; LateUpdate
 * then turns the parent once to face the held target, and KillEnemy applies damage by tag and
 * releases it. Most other methods spawn Resources prefabs at assigned transforms, and AutoFire
 * aims at the first suitable sphere-cast hit. LateUpdate also toggles a splash effect and the run
 * sound from water state, height and animator motion.
 */
using System.Collections;
using UnityEngine;
using BehaviorDesigner.Runtime;

public class SharkAttackController : MonoBehaviour
{
    [SerializeField] private ParticleSystem RightFootPrint;
    [SerializeField] private ParticleSystem LeftFootPrint;
    public GameObject stompEffect;
    public GameObject stompEffect2;
    public GameObject tailtrail;
    public Transform stompAttackTransform;
    public Transform stompAttackTransform2;
    public Transform EmptyBody;
    public Transform BodyParent;
    public Transform RootParent;
    public GameObject FirePosition1;
    public Transform headOfCroc;
    /// <summary>
    /// Local pose of EmptyBody captured in Start and restored by RemoveEmptyBodyParent.
    /// </summary>
    Vector3 emptybodylastPosition;
    Vector3 emptybodylastRotation;

    public GameObject ShoulderPosition1;
    public GameObject CrawlPosition1;
    public GameObject ShoulderPosition2;
    public GameObject CrawlPosition2;


    /// <summary>
    /// Target held from an attack search until KillEnemy clears it; while it is set, AttackFire and
    /// BiteAttack skip their search and only set the animator parameter.
    /// </summary>
    private Collider CurrrentCollider;
    private Collider[] allColliders;
    public GameObject attackPoint;

    /// <summary>
    /// Set when a target is chosen and cleared once LateUpdate has turned toward it, so the turn
    /// happens a single time per target.
    /// </summary>
    bool turn;
    /// <summary>
    /// Shown and hidden by LateUpdate from water state and the parent's height.
    /// </summary>
    public GameObject SplashEffect;

    /// <summary>
    /// Runs before any reparenting through SetEmptyBodyParent, so restoring later returns EmptyBody
    /// to the local pose it had at Start.
    /// </summary>
    void Start()
    {
        if (EmptyBody != null)
        {
            emptybodylastPosition = EmptyBody.transform.localPosition;
            emptybodylastRotation = EmptyBody.transform.localEulerAngles;
        }
    }

    #region Attck Functions
    /// <summary>
    /// Searches within 20 units of a point two units ahead of the parent, so this component needs a
    /// parent transform. The first matching collider in the returned array wins and the method
    /// returns at once. The Idle parameter is set to 1 whether a target is found, none is found or
    /// one is already held.
    /// </summary>
    public void AttackFire()
    {
        if (CurrrentCollider == null)
        {
            allColliders = null;
            allColliders = Physics.OverlapSphere(transform.parent.position + (transform.parent.forward * 2), 20f);
            foreach (Collider col in allColliders)
            {
                if (col.CompareTag("Enemy") || col.CompareTag("Robot") || col.CompareTag("TrafficCar") || col.CompareTag("SuperVillian"))
                {
                    CurrrentCollider = col;
                    turn = true;
                    // Each AI component is switched off only if present, so a target with any of
                    // the four tags is frozen; TrafficAI is stopped through its active field
                    // instead of enabled.
                    if (CurrrentCollider.GetComponent<NPCSuperVillian>())
                        CurrrentCollider.GetComponent<NPCSuperVillian>().enabled = false;
                    if (CurrrentCollider.GetComponent<BehaviorTree>())
                        CurrrentCollider.GetComponent<BehaviorTree>().enabled = false;
                    if (CurrrentCollider.GetComponent<NPCRobotMovement>())
                        CurrrentCollider.GetComponent<NPCRobotMovement>().enabled = false;
                    if (CurrrentCollider.GetComponent<NavMeshAgent>())
                        CurrrentCollider.GetComponent<NavMeshAgent>().enabled = false;
                    if (CurrrentCollider.GetComponent<WanderingAI>())
                        CurrrentCollider.GetComponent<WanderingAI>().enabled = false;
                    if (CurrrentCollider.GetComponent<TrafficAI>())
                        CurrrentCollider.GetComponent<TrafficAI>().active = false;
                    References.Instance.SharkAnimator.SetInteger("Idle", 1);
                    return;
                }
            }
        }
        References.Instance.SharkAnimator.SetInteger("Idle", 1);
        return;
    }

    /// <summary>
    /// Same search as AttackFire but with a 3-unit radius and attack parameter 5. On a hit the
    /// victim is carried on headOfCroc, an effect spawns at its position and ChewAndSpit begins.
    /// </summary>
    public void BiteAttack()
    {
        if (CurrrentCollider == null)
        {
            allColliders = null;
            allColliders = Physics.OverlapSphere(transform.parent.position + (transform.parent.forward * 2), 3f);
            foreach (Collider col in allColliders)
            {
                if (col.CompareTag("Enemy") || col.CompareTag("Robot") || col.CompareTag("TrafficCar") || col.CompareTag("SuperVillian"))
                {
                    CurrrentCollider = col;
                    turn = true;
                    if (CurrrentCollider.GetComponent<NPCSuperVillian>())
                        CurrrentCollider.GetComponent<NPCSuperVillian>().enabled = false;
                    if (CurrrentCollider.GetComponent<BehaviorTree>())
                        CurrrentCollider.GetComponent<BehaviorTree>().enabled = false;
                    if (CurrrentCollider.GetComponent<NPCRobotMovement>())
                        CurrrentCollider.GetComponent<NPCRobotMovement>().enabled = false;
                    if (CurrrentCollider.GetComponent<NavMeshAgent>())
                        CurrrentCollider.GetComponent<NavMeshAgent>().enabled = false;
                    if (CurrrentCollider.GetComponent<WanderingAI>())
                        CurrrentCollider.GetComponent<WanderingAI>().enabled = false;
                    if (CurrrentCollider.GetComponent<TrafficAI>())
                        CurrrentCollider.GetComponent<TrafficAI>().active = false;
                    References.Instance.SharkAnimator.SetInteger("attack", 5);

                    // Assigning parent directly keeps the victim's world position, so it stays
                    // where it was grabbed and then moves with the head.
                    col.transform.parent = headOfCroc;
                    GameObject g = (GameObject)Instantiate(stompEffect2, col.transform.position, Quaternion.identity);
                    StartCoroutine(ChewAndSpit(col.transform));
                    return;
                }
            }
        }
        References.Instance.SharkAnimator.SetInteger("attack", 5);
        return;
    }

    /// <summary>
    /// After 1.5 seconds the victim is unparented if it still exists; the range-3 stomp damage runs
    /// even if the victim is gone. The held target stays set until KillEnemy.
    /// </summary>
    IEnumerator ChewAndSpit(Transform victum)
    {
        yield return new WaitForSeconds(1.5f);
        if (victum)
        {
            victum.parent = null;
        }
        AttackTarget(3);
    }
    #endregion

    /// <summary>
    /// Tail and simple attacks only set the attack parameter, to 3 and 2; no search or damage
    /// happens in these methods.
    /// </summary>
    public void tailAttack()
    {
        References.Instance.SharkAnimator.SetInteger("attack", 3);
    }
    public void SimpleAttack()
    {
        References.Instance.SharkAnimator.SetInteger("attack", 2);
    }

    /// <summary>
    /// ContextMenu lets this be run from the Inspector. Plays player sound 1, spawns a bullet
    /// effect and a mouth blast at FirePosition1, and schedules a second blast 0.5 seconds later by
    /// name, at FirePosition1's position at that later time.
    /// </summary>
    [ContextMenu("Fire")]
    public void Fire()
    {
        SoundManager.Instance.playPlayerSound(1);
        Instantiate(Resources.Load("Effects/BulletEffect"), FirePosition1.transform.position, FirePosition1.transform.rotation);
        Instantiate(Resources.Load("Effects/MouthBlast"), FirePosition1.transform.position, FirePosition1.transform.rotation);
        Invoke("SecondFireBall", 0.5f);
    }

    [ContextMenu("SecondFireBall")]
    void SecondFireBall()
    {
        Instantiate(Resources.Load("Effects/MouthBlast"), FirePosition1.transform.position, FirePosition1.transform.rotation);
    }

    [ContextMenu("FireNew")]
    public void FireNew()
    {
        SoundManager.Instance.playPlayerSound(1);
        Instantiate(Resources.Load("Effects/BulletEffect"), ShoulderPosition1.transform.position, ShoulderPosition1.transform.rotation);
        Instantiate(Resources.Load("Effects/ShoulderBlast"), ShoulderPosition1.transform.position, ShoulderPosition1.transform.rotation);
        Instantiate(Resources.Load("Effects/BulletEffect"), ShoulderPosition2.transform.position, ShoulderPosition2.transform.rotation);
        Instantiate(Resources.Load("Effects/ShoulderBlast"), ShoulderPosition2.transform.position, ShoulderPosition2.transform.rotation);
    }

    [ContextMenu("FireCrawl")]
    public void FireCrawl()
    {
        Instantiate(Resources.Load("Effects/BulletEffect"), CrawlPosition1.transform.position, CrawlPosition1.transform.rotation);
        Instantiate(Resources.Load("Effects/ShoulderFire"), CrawlPosition1.transform.position, CrawlPosition1.transform.rotation);
        Instantiate(Resources.Load("Effects/BulletEffect"), CrawlPosition2.transform.position, CrawlPosition2.transform.rotation);
        Instantiate(Resources.Load("Effects/ShoulderFire"), CrawlPosition2.transform.position, CrawlPosition2.transform.rotation);
        SoundManager.Instance.playPlayerSound(1);
    }


    /// <summary>
    /// Sweeps a 20-unit sphere from a point 10 units ahead along the forward direction, with no
    /// distance limit. The first hit in the returned array that carries any listed tag receives
    /// aimed shots from TargetFire, and the loop stops. With no match, unaimed AutoFire effects
    /// spawn from the crawl points with their own rotation. The sound plays in either case.
    /// </summary>
    [ContextMenu("AutoFire")]
    public void AutoFire()
    {
        bool firedAtTarget = false;
        Vector3 FirePoint = transform.position + transform.forward * 10;
        RaycastHit[] hits = Physics.SphereCastAll(FirePoint, 20f, transform.forward);
        if (hits.Length > 0)
        {
            foreach (RaycastHit hit in hits)
            {
                if (hit.transform.CompareTag("Enemy")
                || hit.transform.CompareTag("fish")
                || hit.transform.CompareTag("SuperVillian") || hit.transform.CompareTag("superEnemy")
                || hit.transform.CompareTag("Robot")
                || hit.transform.CompareTag("TrafficCar")
                || hit.transform.CompareTag("JetSki")
                || hit.transform.CompareTag("boat")
                || hit.transform.CompareTag("Breakable"))
                {
                    Debug.Log("Fire on: " + hit.transform.tag);
                    TargetFire(hit.transform);
                    firedAtTarget = true;
                    break;
                }
            }
        }
        if (!firedAtTarget)
        {
            Debug.Log("No object to Fire on! ");
            Instantiate(Resources.Load("Effects/BulletEffect"), CrawlPosition1.transform.position, CrawlPosition1.transform.rotation);
            Instantiate(Resources.Load("Effects/AutoFire"), CrawlPosition1.transform.position, CrawlPosition1.transform.rotation);
            Instantiate(Resources.Load("Effects/BulletEffect"), CrawlPosition2.transform.position, CrawlPosition2.transform.rotation);
            Instantiate(Resources.Load("Effects/AutoFire"), CrawlPosition2.transform.position, CrawlPosition2.transform.rotation);
        }
        SoundManager.Instance.playPlayerSound(1);
    }

    /// <summary>
    /// Each ShoulderFire instance spawns unrotated and is then pointed by setting forward to the
    /// vector from its crawl point to the target: a crawl point at (0,0,0) and a target at (0,0,10)
    /// give forward along +Z. The BulletEffect flashes keep identity rotation.
    /// </summary>
    public void TargetFire(Transform target)
    {
        Instantiate(Resources.Load("Effects/BulletEffect"), CrawlPosition1.transform.position, Quaternion.identity);
        GameObject blast1 = Instantiate(Resources.Load("Effects/ShoulderFire"), CrawlPosition1.transform.position, Quaternion.identity) as GameObject;
        blast1.transform.forward = target.transform.position - CrawlPosition1.transform.position;
        Instantiate(Resources.Load("Effects/BulletEffect"), CrawlPosition2.transform.position, Quaternion.identity);
        GameObject blast2 = Instantiate(Resources.Load("Effects/ShoulderFire"), CrawlPosition2.transform.position, Quaternion.identity) as GameObject;
        blast2.transform.forward = target.transform.position - CrawlPosition2.transform.position;
    }

    #region Footprints
    /// <summary>
    /// For the right foot, the step sound plays only when the sound preference is on.
    /// </summary>
    public void LeaveRightFootPrint()
    {
        if (UserPrefs.isSound)
        {
            SoundManager.Instance.playPlayerSound(0);
        }
    }
    /// <summary>
    /// Plays the step sound when sound is on, then restarts the left footprint particles with Stop
    /// then Play so each step starts a new burst; there is no water check here.
    /// </summary>
    public void LeaveLeftFootPrint()
    {
        if (UserPrefs.isSound)
        {
            SoundManager.Instance.playPlayerSound(0);
        }
        LeftFootPrint.Stop();
        LeftFootPrint.Play();
    }
    #endregion

    public void StompEffect()
    {
        // Spawns at stompAttackTransform with identity rotation.
        GameObject EA = (GameObject)Instantiate(stompEffect, stompAttackTransform.position, Quaternion.identity);
    }

    /// <summary>
    /// Shows the trail for one second through a hide invoked by name. Calls at t=0 and t=0.5
    /// schedule hides at 1 and 1.5, so the first hide ends the second display at t=1.
    /// </summary>
    public void TailEffect()
    {
        tailtrail.SetActive(true);
        Invoke("HideTailTrail", 1f);
    }

    void HideTailTrail()
    {
        tailtrail.SetActive(false);
    }

    /// <summary>
    /// Changes the sound state, damages targets within range 5 through the detection manager,
    /// shakes the camera and shows the tail trail.
    /// </summary>
    public void SimpleStomp()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.LEVELUPSOUND);
        AttackTarget(5);
        CameraShakeOnStompAttack();
        TailEffect();
    }

    void AttackTarget(int attackRange)
    {
        References.Instance._npcDetectionManager.AttackTarget(Constants.AttackType.STOMP, attackRange);
    }

    /// <summary>
    /// Camera.main is not checked here, so a main camera carrying an ObjectShake must exist when
    /// this runs.
    /// </summary>
    public void CameraShakeOnStompAttack()
    {
        Camera.main.GetComponent<ObjectShake>().shakeDuration = 0.1f;
        Camera.main.GetComponent<ObjectShake>().enabled = true;
    }

    /// <summary>
    /// SetParent keeps EmptyBody's world pose and then moves it with BodyParent; no local pose is
    /// reset on attach.
    /// </summary>
    public void SetEmptyBodyParent()
    {
        EmptyBody.SetParent(BodyParent);
    }

    /// <summary>
    /// Moves EmptyBody back under RootParent and reapplies the local position and rotation recorded
    /// in Start.
    /// </summary>
    public void RemoveEmptyBodyParent()
    {
        EmptyBody.SetParent(RootParent);
        EmptyBody.transform.localPosition = emptybodylastPosition;
        EmptyBody.transform.localEulerAngles = emptybodylastRotation;
    }

    /// <summary>
    /// LateUpdate runs after the frame's animation update, so the turn and the effects below act on
    /// the animated pose.
    /// </summary>
    void LateUpdate()
    {
        if (turn && CurrrentCollider != null)
        {
            if (CurrrentCollider.CompareTag("Enemy")
    || CurrrentCollider.CompareTag("Robot")
    || CurrrentCollider.CompareTag("TrafficCar")
    || CurrrentCollider.CompareTag("SuperVillian"))
            {
                // The net result is a level turn: LookAt points the parent at the target, and the
                // next-but-one line keeps only the local yaw. For a target 10 units along +X and 5
                // up from the parent, with its own parent unrotated, the local rotation ends at
                // (0, 90, 0).
                Vector3 pos = CurrrentCollider.gameObject.transform.position - transform.parent.position;
                Quaternion rot = Quaternion.LookRotation(pos);
                transform.parent.localEulerAngles = new Vector3(-rot.eulerAngles.z, rot.eulerAngles.y, rot.eulerAngles.x);
                transform.parent.transform.LookAt(CurrrentCollider.gameObject.transform);
                transform.parent.localEulerAngles = new Vector3(0, transform.parent.localEulerAngles.y, 0);
                turn = false;
            }
        }

        // In water, the splash shows above height 46.5; it hides out of water or below that
        // height. At exactly 46.5 in water neither branch applies, so the splash keeps its current
        // state.
        if (Variables.isInWater && transform.parent.position.y > 46.5f && !SplashEffect.activeInHierarchy)
        {
            SplashEffect.SetActive(true);
        }
        else if (!Variables.isInWater || transform.parent.position.y < 46.5f)
        {
            if (SplashEffect.activeInHierarchy)
            {
                SplashEffect.SetActive(false);
            }
        }

        // The run sound needs all four: level not complete, not in robo mode, absolute motion
        // above 0.2 (so -0.3 qualifies) and being in water. Mute serves as the playing flag: the
        // source is unmuted and played only when muted, and stopped and muted otherwise, so Play
        // is not restarted each frame. With the sound preference off the source stays as it is;
        // GetComponent needs an Animator on this object.
        if (!Variables.isLevelComplete && !UserPrefs.isRobo && Mathf.Abs(GetComponent<Animator>().GetFloat("motion")) > 0.2f && Variables.isInWater)
        {
            if (UserPrefs.isSound && SoundManager.Instance.runSoundSource.mute)
            {
                SoundManager.Instance.runSoundSource.mute = false;
                SoundManager.Instance.runSoundSource.Play();
            }
        }
        else if (!SoundManager.Instance.runSoundSource.mute)
        {
            SoundManager.Instance.runSoundSource.Stop();
            SoundManager.Instance.runSoundSource.mute = true;
        }
    }

    /// <summary>
    /// Applies damage by tag to the held target; with no target held, like an unknown one, it only
    /// clears the attack flag.
    /// </summary>
    public void KillEnemy()
    {
        if (CurrrentCollider == null)
        {
            Variables.isAttack = false;
        }
        else if (CurrrentCollider.gameObject.CompareTag("SuperVillian"))
        {
            // A SuperVillian loses 50 health and gets GotHit; a random hit effect, with an index
            // from 0 to Length - 1 because the int upper bound is excluded, spawns at the player's
            // hit position and is destroyed after 0.3 seconds.
            CurrrentCollider.gameObject.GetComponent<NPCSuperVillian>().ReduceHeath(50);
            CurrrentCollider.gameObject.GetComponent<Animator>().SetBool("GotHit", true);
            int index = Random.Range(0, References.Instance._playerAttackController.hit_effects.Length);
            Destroy(Instantiate(References.Instance._playerAttackController.hit_effects[index], References.Instance._playerAttackController.player_hit_Effect_position.position, Quaternion.identity), 0.3f);
        }
        else if (CurrrentCollider.gameObject.CompareTag("Robot"))
        {
            // A Robot loses 50 through its EnemyHealthController, with no effect spawned.
            CurrrentCollider.gameObject.GetComponent<EnemyHealthController>().ReduceHealthEnemy(50);
        }
        else if (CurrrentCollider.CompareTag("TrafficCar"))
        {
            // TrafficCar and Enemy targets are damaged through the detection manager at range 15,
            // not directly, and Effect7 spawns at the player's position.
            AttackTarget(15);
            Instantiate(Resources.Load("Effects/Effect7"), References.Instance.player.position, Quaternion.identity);
        }
        else if (CurrrentCollider.CompareTag("Enemy"))
        {
            AttackTarget(15);
            Instantiate(Resources.Load("Effects/Effect7"), References.Instance.player.position, Quaternion.identity);
        }
        else
        {
            Variables.isAttack = false;
        }
        // Cleared once used, so the next attack searches again.
        CurrrentCollider = null;
    }
    /// <summary>
    /// Only mute is changed, and only if the source exists; playback state is left as it is while
    /// LateUpdate no longer runs.
    /// </summary>
    private void OnDisable()
    {
        if (SoundManager.Instance.runSoundSource)
        {
            SoundManager.Instance.runSoundSource.mute = false;
        }
    }
}
