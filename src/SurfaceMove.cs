/*
 * Moves an NPC by steering toward random points inside the bounds of its NavCube, the child
 * renderer of NavAreaParent that contains the NPC at Start. Each active frame, Update picks a new
 * target on arrival, dodges obstacles with two forward raycasts, moves forward and turns toward
 * the target. A Player entering the trigger sends the NPC back to LastPoint at triple speed, and
 * Reset undoes this after ten seconds. DescreaseHealth counts damage down to death, which halts
 * movement and destroys the object. Awake runs before Start and fixes effectiveHeight, the height
 * used for every target.
 */
using UnityEngine;
using System.Collections;

public class SurfaceMove : MonoBehaviour
{

    //Unset this bool in editor, if you don't want the NPC to run away after the player
    public bool DoRun = false;
    bool Death = false;
    //Current NPC target position
    public Vector3 target;
   
    /// <summary>
    /// Holds the target from just before the latest SetRandomTarget call and serves as the flee
    /// destination.
    /// </summary>
    public Vector3 LastPoint;

    public float Health = 50;
    /// <summary>
    /// This is the radius of the Eye trigger; the Eat trigger uses two thirds of it.
    /// </summary>
    public float Radius = 6;
    /// <summary>
    /// This is the slerp factor per second: at 0.5 and 60 frames per second, each frame closes
    /// about 0.8% of the remaining angle.
    /// </summary>
    public float rotationalDamp = 0.5f;
    public float movementSpeed = 4f;
    public float rayCastOffset = 2.5f;
    public float detectionDistance = 5f;
    public float effectiveHeight = 20;
    /// <summary>
    /// When false, Update only runs the underwater push and then returns.
    /// </summary>
    public bool isActive = true;
    SphereCollider sc;

    public bool isJetski = false;



    public GameObject NavAreaParent;
    public GameObject NavCube;

    public bool isOnBeach = false;

    public bool isPlayer;
    /// <summary>
    /// Lets Eye schedule Reset only once per flee.
    /// </summary>
    public bool inInvoke;
    /// <summary>
    /// When set, effectiveHeight is pinned to 48 and the NPC is pushed upward whenever it sinks
    /// more than 10 units below it.
    /// </summary>
    public bool isdeathUnderWater;

    public Animator animator;



    // Use this for initialization



    void Awake()
    {
        // The target starts at the current position, so if it is never replaced the arrival check
        // passes at once and a random target is chosen.
        target = transform.position;
        if (!isdeathUnderWater)
        {
            effectiveHeight = transform.position.y;
        }
        else
        {
            effectiveHeight = 48;
        }
    }
    /// <summary>
    /// Start is public so other scripts can re-run it after activating the NPC. Each call with
    /// DoRun or isOnBeach adds another trigger child.
    /// </summary>
    public void Start()
    {
        if (GetComponent<Animator>())
        {
            animator = GetComponent<Animator>();
        }
        if (DoRun)
        {
            AddTriggerCollider();
        }
        if (isOnBeach)
        {
            AddEatTriggerCollider();
        }

        // Without NavAreaParent no target is chosen, and Update also returns early every frame.
        if (NavAreaParent == null)
        {
            return;
        }
        foreach (MeshRenderer mr in NavAreaParent.GetComponentsInChildren<MeshRenderer>())
        {
            // If several cubes contain the position, the last one found wins. If none does,
            // NavCube keeps its earlier value, so values copied in by BridgeBreak or JetSki
            // survive.
            if (mr.bounds.Contains(transform.position))
            {
                NavCube = mr.gameObject;
            }
        }

        if (!isActive)
        {
            return;
        }
        if (NavCube != null)
        {
            target = SetRandomTarget();
            setAnimation(_anim.Walk);
        }

        // A name containing Jetski exempts the NPC from the height clamp in Update; this check is
        // only reached for active NPCs that have a NavAreaParent.
        if (gameObject.name.Contains("Jetski"))
        {
            isJetski = true;
        }
    }

    void Update()
    {
        // flag for death if npc under water

        if (isdeathUnderWater)
        {

            // With effectiveHeight 48, a body below Y 38 gets an upward impulse of 2 every frame
            // until it rises, even while inactive.
            if (transform.position.y < effectiveHeight - 10)
            {
                if (GetComponent<Rigidbody>())
                {
                    if (GetComponent<Rigidbody>().isKinematic)
                    {
                        GetComponent<Rigidbody>().isKinematic = false;
                    }
                    GetComponent<Rigidbody>().AddForce(Vector3.up * 2f, ForceMode.Impulse);
                }
            }
        }
        if (!isActive)
        {
            return;
        }

        if (NavCube == null || NavAreaParent == null)
        {
            return;
        }
        // Heights above 47 are clamped to 47 except for jet skis and beach NPCs.
        if (transform.position.y > 47 && !isJetski && !isOnBeach)
        {
            transform.position = new Vector3(transform.position.x, 47, transform.position.z);
        }



        if (!Death)
        {
            // Within 1 unit of the target, a roaming NPC picks a new target. A beach NPC idles and
            // deactivates, and nothing in this class turns it back on.
            if (Vector3.Distance(transform.position, target) < 1f)
            {
                if (!isOnBeach)
                {
                    target = SetRandomTarget();
                }
                else
                {
                    setAnimation(_anim.idle);
                    isActive = false;
                }
            }

            // Pathfinding may yaw away from an obstacle, Move steps along the current heading, and
            // Turn steers back. On clear frames Turn runs twice, because Pathfinding also calls
            // it.
            Pathfinding();
            Move();
            Turn();
        }
    }



    /// <summary>
    /// Rotate NPC to target
    /// </summary>
    void Turn()
    {
        var pos = target - transform.position;
        var rotation = Quaternion.LookRotation(pos);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, rotationalDamp * Time.deltaTime);
    }

    /// <summary>
    /// Add rotational directive to the NPC
    /// </summary>
    void Move()
    {
        transform.position += transform.forward * movementSpeed * Time.deltaTime;

    }

    /// <summary>
    /// Simple Pathfinding to avoid obstacles
    /// </summary>
    void Pathfinding()
    {
        var avoidenceVector = Vector3.zero;
        Vector3 rightRayPosition = transform.position - transform.right * rayCastOffset;
        Vector3 leftRayPosition = transform.position + transform.right * rayCastOffset;

        Debug.DrawRay(rightRayPosition, transform.forward * detectionDistance, Color.blue);
        Debug.DrawRay(leftRayPosition, transform.forward * detectionDistance, Color.blue);

        RaycastHit hit;
        // rightRayPosition lies on the NPC's left, so a hit there turns it right, and a hit on
        // leftRayPosition turns it left.
        if (Physics.Raycast(rightRayPosition, transform.forward, out hit, detectionDistance))
        {
            // A yaw of 180 degrees per second, e.g. 3.6 degrees at deltaTime 0.02. The first ray
            // is tested first, so when both rays hit, the NPC turns right.
            avoidenceVector += Vector3.up;
        }
        else if (Physics.Raycast(leftRayPosition, transform.forward, out hit, detectionDistance))
        {
            avoidenceVector += Vector3.down;
        }
        if (avoidenceVector != Vector3.zero)
        {
            transform.Rotate(avoidenceVector * 180 * Time.deltaTime);
        }
        else
        {
            Turn();
        }
    }

    /// <summary>
    /// Retuns a new target within NavAreaParent
    /// </summary>
    /// <returns></returns>
    public Vector3 SetRandomTarget()
    {
        if (NavCube == null)
        {
            // With no NavCube this returns the origin and leaves LastPoint unchanged.
            return Vector3.zero;
        }
        var newTarget = Vector3.zero;
        LastPoint = target;
        // A random point inside the nav area's bounds.
        Bounds bounds = NavCube.GetComponent<MeshRenderer>().bounds;
        newTarget = new Vector3(Random.Range(bounds.min.x, bounds.max.x), Random.Range(bounds.min.y, bounds.max.y), Random.Range(bounds.min.z, bounds.max.z));
        // The random Y is replaced by effectiveHeight, so every target lies on one horizontal
        // plane: with effectiveHeight 20 a pick of (7.3, 2, 4) becomes (7.3, 20, 4).
        newTarget = new Vector3(newTarget.x, effectiveHeight, newTarget.z);
        return newTarget;
    }

    public void setAnimation(_anim ani)
    {

        // Without an enabled Animator this does nothing, for example after Animate has disabled
        // it.
        if (!animator || !animator.enabled)
        {
            return;
        }

        // Only idle and swim are reset here. Walk and Run both fire fastswim.
        animator.ResetTrigger("idle");

        animator.ResetTrigger("swim");

        switch (ani)
        {
            case _anim.idle:
                animator.SetTrigger("idle");
                break;
            case _anim.Walk:
                animator.SetTrigger("fastswim");
                break;
            case _anim.Run:
                animator.SetTrigger("fastswim");
                break;
            case _anim.death:
                animator.SetTrigger("death");
                break;
        }
    }


    void Eye()
    {
        Collider[] cols = Physics.OverlapSphere(transform.position, 10f);

        foreach (Collider col in cols)
        {

            if (col.gameObject.CompareTag("Player") && !isPlayer)
            {
                target = LastPoint;
                transform.Rotate(Vector3.up * 180f);
                movementSpeed = movementSpeed * 3f;
                setAnimation(_anim.Run);
                isPlayer = true;
                break;
            }
        }
        // inInvoke stops Reset from being scheduled again on each call while the NPC is fleeing.
        if (isPlayer && !inInvoke)
        {
            inInvoke = true;
            Invoke("Reset", 10f);

        }
    }

    void OnTriggerEnter(Collider c)
    {
        // This flee has no animation change. It shares the isPlayer guard with RunAwayAI, so
        // whichever handler runs first blocks the other.
        if (c.gameObject.CompareTag("Player") && !isPlayer)
        {
            target = LastPoint;
            transform.Rotate(Vector3.up * 180f);
            movementSpeed = movementSpeed * 3f;
            isPlayer = true;
            Invoke("Reset", 10f);
        }
    }

    void Reset()
    {
        isPlayer = false;
        setAnimation(_anim.Walk);
        // Dividing by 3 undoes the tripling from the flee, and clearing inInvoke lets Eye schedule
        // again.
        movementSpeed = movementSpeed / 3f;
        inInvoke = false;
        target = SetRandomTarget();
    }

    void AddTriggerCollider()
    {
        // Creates the Eye child at the NPC's center with a trigger of size Radius. The RunAwayAI
        // on it finds this component through GetComponentInParent.
        GameObject eye = new GameObject();
        eye.transform.SetParent(transform);
        eye.name = "Eye";
        eye.transform.localPosition = Vector3.zero;
        sc = eye.AddComponent<SphereCollider>();
        sc.isTrigger = true;
        sc.radius = Radius;
        eye.gameObject.AddComponent<RunAwayAI>();
    }



    void AddEatTriggerCollider()
    {

        GameObject eat = new GameObject();
        eat.transform.SetParent(transform);
        eat.name = "Eat";
        eat.transform.localPosition = Vector3.zero;
        sc = eat.AddComponent<SphereCollider>();
        sc.isTrigger = true;
        // With Radius 6 the Eat trigger gets radius 4. Its eat tag must exist in the project's tag
        // list.
        sc.radius = Radius / 1.5f;
        eat.transform.tag = "eat";
    }



    public void isDeadUnderWaterFun()
    {
        StartCoroutine(Animate());
    }

    IEnumerator Animate()
    {

        // After eight seconds the animation freezes and this component is removed, so the NPC
        // stops moving for good.
        yield return new WaitForSeconds(8);
        animator.enabled = false;
        Destroy(GetComponent<SurfaceMove>());
    }

    public void DescreaseHealth(float amount)
    {
        // The Death latch makes any damage after death do nothing.
        if (!Death)
        {
            if (Health > 0)
            {
                Health -= amount;
            }
            // This is checked separately, so with Health 50 two hits of 30 give 20 and then -10,
            // which kills; a Health that starts at 0 dies on the first call.
            if (Health <= 0)
            {
                // The effect is spawned at the origin, then parented and zeroed locally so it sits
                // on the NPC.
                GameObject blood = GameObject.Instantiate(Resources.Load("Effects/BloodExplosionLoop"), Vector3.zero, Quaternion.identity) as GameObject;
                blood.transform.SetParent(gameObject.transform);
                blood.transform.localPosition = Vector3.zero;
                Death = true;
                setAnimation(_anim.death);
                if (gameObject.transform.GetComponentInChildren<AttackerAI>())
                {
                    // The AttackerAI's object is destroyed so a dying attacker stops chasing.
                    Destroy(gameObject.transform.GetComponentInChildren<AttackerAI>().gameObject);
                }
                // Until the object is destroyed ten seconds later, Update skips movement because
                // Death is true.
                Destroy(gameObject, 10f);
            }
        }
    }
}
