/*
 * Drives a bird that wakes when the player enters its trigger: it turns away and walks off while
 * the player is 5 to 10 units away, and once the player is closer than 5 it flies up and forward,
 * then is destroyed two seconds after passing its height limit. Each Set method switches the
 * animator bools only when its own flag is not already on. SetDeath ends all movement and hands
 * the body to physics.
 */
using UnityEngine;

public class BirdsController : MonoBehaviour
{
    Animator anim;
    bool startCal = false;

    bool isFly = false;
    private float flyRange = 3.5f;
    private bool changeRot = false;
    private bool isDead = false;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        startCal = false;
        isFly = false;
        changeRot = false;
        isDead = false;
    }

    // Update is called once per frame
    void Update()
    {
        // startCal is set only when a Player collider enters the trigger; SetDeath sets isDead and
        // clears startCal.
        if (startCal && !isDead)
        {
            if (!changeRot)
            {
                // OnTriggerEnter has just faced the bird at the player, so a 180° yaw points it
                // away and the forward Translate moves it off; changeRot limits this to once per
                // entry.
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + 180, transform.eulerAngles.z);
                changeRot = true;
            }
            // The walk band is strictly between 5 and 10 units, so a distance of exactly 5, or 10
            // and beyond, falls through to idle. Steps are 0.05 per frame, not scaled by
            // deltaTime.
            if (Vector3.Distance(transform.position, GameObject.FindGameObjectWithTag("Player").transform.position) > 5 && Vector3.Distance(transform.position, GameObject.FindGameObjectWithTag("Player").transform.position) < 10 && !isFly)
            {
                SetWalk();
                gameObject.transform.Translate(Vector3.forward * 0.05f);
            }
            else if (Vector3.Distance(transform.position, GameObject.FindGameObjectWithTag("Player").transform.position) < 5 || isFly)
            {
                if (!isFly)
                {
                    // isFly is never cleared, so once started the bird keeps flying even if the
                    // player moves away.
                    isFly = true;
                }
                gameObject.GetComponent<Rigidbody>().isKinematic = true;
                SetFly();
                gameObject.transform.Translate(Vector3.forward * 0.05f);
                gameObject.transform.Translate(Vector3.up * 0.005f);
                // Rising 0.005 per frame from a local height of 0 passes 3.5 after 700 frames.
                if (gameObject.transform.localPosition.y > flyRange)
                {
                    Destroy(gameObject, 2);
                }
            }
            else
            {
                SetIdle();
            }
        }

    }

    /* *
     * changes animator state to respective state 
     * */
    void SetWalk()
    {
        // The guard stops calls made every frame from rewriting all four parameters each time.
        if (!(anim.GetBool("IsWalk")))
        {
            anim.SetBool("IsWalk", true);
            anim.SetBool("IsIdle", false);
            anim.SetBool("IsFly", false);
            anim.SetBool("IsDeath", false);
        }
    }

    /* *
     * changes animator state to respective state 
     * */
    void SetFly()
    {
        if (!(anim.GetBool("IsFly")))
        {
            anim.SetBool("IsFly", true);
            anim.SetBool("IsIdle", false);
            anim.SetBool("IsWalk", false);
            anim.SetBool("IsDeath", false);
        }
    }

    /* *
     * changes animator state to respective state 
     * */
    public void SetDeath()
    {
        // Turning kinematic off lets the body fall under physics, and clearing startCal stops
        // Update from moving it.
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        isDead = true;
        startCal = false;
        if (!(anim.GetBool("IsDeath")))
        {
            anim.SetBool("IsDeath", true);
            anim.SetBool("IsIdle", false);
            anim.SetBool("IsWalk", false);
            anim.SetBool("IsFly", false);
        }
    }

    /* *
     * OntriggerEnter method for bird for cheching enter 
     * */
    void OnTriggerEnter(Collider obj)
    {
        // The animator is switched on by any collider entering, not only the player.
        anim.enabled = true;
        if (obj.gameObject.CompareTag("Player"))
        {
            startCal = true;
            anim.enabled = true;
            gameObject.transform.LookAt(obj.transform);
            // Clearing changeRot makes Update apply the 180° turn again after this new LookAt.
            changeRot = false;
        }
    }

    /* *
     * changes animator state to respective state 
     * */
    void SetIdle()
    {
        if (!(anim.GetBool("IsIdle")))
        {
            anim.SetBool("IsIdle", true);
            anim.SetBool("IsFly", false);
            anim.SetBool("IsWalk", false);
            anim.SetBool("IsDeath", false);
        }
    }

    /* *
     * OntriggerExit method for bird for cheching exit 
     * */
    void OnTriggerExit(Collider obj)
    {
        // Only a bird that is walking goes back to idle on exit; a flying bird keeps flying.
        if (obj.gameObject.CompareTag("Player") && anim.GetBool("IsWalk"))
        {
            startCal = false;
            SetIdle();
        }
    }

    void OnCollisionEnter(Collision obj)
    {
    }
}
