/*
 * Makes a parent Swimmer chase a Player-tagged object that enters this trigger, then play its
 * attack animation at intervals. On enter it triples the swimmer's speed, sets isPlayer and stores
 * the target. Update then pulls the parent toward the target each frame until the swimmer is
 * within 6 units, and after that it counts a three-second delay between attacks. On exit, SReset
 * divides the speed back and gives the swimmer a new random target.
 */
using UnityEngine;

public class AttackerAI : MonoBehaviour
{

    Swimmer swimmer;
    SurfaceMove sm;

    public bool isAttack;
    bool isClose;
    /// <summary>
    /// Seconds counted since the last attack; Start sets it to 3 so the first attack fires on the
    /// first frame that isClose is true.
    /// </summary>
    float attackTimeDealy = 0;

    public GameObject target;

    int maxHit;
    int hit = 0;
    // Use this for initialization
    void Start()
    {
        maxHit = 3;

        // If no Swimmer is found, swimmer stays null and the enter handler ignores every contact,
        // so isAttack never becomes true and Update does nothing.
        if (gameObject.GetComponentInParent<Swimmer>())
        {
            swimmer = gameObject.GetComponentInParent<Swimmer>();
        }

        attackTimeDealy = 3;
    }



    void OnTriggerEnter(Collider c)
    {
        // The isPlayer check stops a second enter from tripling the speed again while the swimmer
        // is already engaged.
        if (swimmer && c.gameObject.CompareTag("Player") && !swimmer.isPlayer)
        {
            swimmer.target = c.gameObject.transform.position;
            transform.Rotate(Vector3.up * 180f);
            // Tripled here and divided by 3 in SReset, on the exit that matches this enter.
            swimmer.movementSpeed = swimmer.movementSpeed * 3;
            swimmer.setAnimation(_ani.fastswim);
            swimmer.isPlayer = true;
            target = c.gameObject;
            isAttack = true;
        }
    }

    void OnTriggerExit(Collider c)
    {
        // Only an exit during an attack resets, so each division in SReset pairs with one earlier
        // multiply: a speed of 4 goes to 12 and back to 4.
        if (isAttack && c.gameObject.CompareTag("Player"))
        {
            isAttack = false;
            SReset();
            target = null;
            isClose = false;
        }
    }


    void SReset()
    {
        swimmer.isPlayer = false;
        swimmer.setAnimation(_ani.swim);
        swimmer.movementSpeed = swimmer.movementSpeed / 3f;
        swimmer.target = swimmer.SetRandomTarget();
    }


    void Update()
    {
        if (isAttack)
        {
            if (isClose)
            {
                // At 60 frames per second the counter climbs from 0 to 3 in about 180 frames, so
                // attacks repeat roughly every three seconds.
                if (attackTimeDealy < 3)
                {
                    attackTimeDealy += Time.deltaTime;
                }
                else
                {
                    if (target)
                    {
                        // The first Player-tagged object is turned to face this trigger and the
                        // swimmer is turned to face the target, so the two face each other when
                        // the attack plays.
                        GameObject.FindGameObjectWithTag("Player").transform.LookAt(gameObject.transform);
                        swimmer.gameObject.transform.LookAt(target.transform);
                        attackTimeDealy = 0;
                        swimmer.setAnimation(_ani.Attack);
                    }
                }
            }
            else
            {
                MoveToPlayer();
            }
        }

    }


    void MoveToPlayer()
    {
        transform.parent.transform.LookAt(target.transform);
        // A lerp factor of deltaTime covers that fraction of the remaining gap each frame. At
        // deltaTime 0.02 and 30 units away the parent moves 0.6 units, so the approach slows as it
        // closes in.
        transform.parent.position = Vector3.Lerp(transform.parent.position, target.transform.position, 1f * Time.deltaTime);

        // The distance is measured from the swimmer's object. isClose stays true until the exit
        // handler clears it, so the chase is not resumed while the target remains inside the
        // trigger.
        if (Vector3.Distance(swimmer.gameObject.transform.position, target.transform.position) < 6)
        {
            isClose = true;
        }
    }
}
