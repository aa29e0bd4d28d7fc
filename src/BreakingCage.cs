/*
 * Breaks a cage after enough fast hits from the player, a TailHitCheck object or anything holding
 * a MoverBullet. When broken it scores, scatters the child rigidbodies and releases the Swimmers
 * inside. After each matching contact, isHit locks out further hits for two seconds until Reset
 * clears it.
 */
using UnityEngine;

public class BreakingCage : MonoBehaviour
{
    public int HitCount;
    public int MaxHit = 3;
    bool isHit;


    // Use this for initialization
    void Start()
    {

    }

    void OnCollisionEnter(Collision c)
    {
        if (c.gameObject.CompareTag("Player") || c.gameObject.name.Contains("TailHitCheck") || c.gameObject.GetComponentInChildren<MoverBullet>())
        {
            if (!isHit)
            {
                isHit = true;
                // Only contacts with a speed above 3 add to HitCount, but slower matching contacts
                // still start the two-second lockout.
                if (c.rigidbody.velocity.magnitude > 3)
                {

                    HitCount++;
                }
                if (HitCount >= MaxHit)
                {
                    this.Break();
                }
                else
                {
                    // Reset is only scheduled when the cage does not break, so after Break isHit
                    // stays true and later contacts are ignored.
                    Invoke("Reset", 2);
                }
            }
        }
    }

    void Reset()
    {
        isHit = false;
    }

    public void Break()
    {
        FindObjectOfType<PointsManager>().updateScoreTagBased(gameObject.tag);
        GetComponent<Collider>().enabled = false;
        Destroy(GetComponent<Rigidbody>());
        foreach (Rigidbody body in gameObject.GetComponentsInChildren<Rigidbody>())
        {
            body.isKinematic = false;
            body.useGravity = true;
            // The pieces become simulated and get impulses along their own right and down axes so
            // they fly apart.
            body.AddForce(body.transform.right * 40, ForceMode.Impulse);
            body.AddForce(-body.transform.up * 40, ForceMode.Impulse);
        }

        foreach (Swimmer s in gameObject.transform.GetComponentsInChildren<Swimmer>())
        {
            s.isActive = true;
            // Start is called again by hand after isActive is set, so the swimmer's setup runs
            // with the new state.
            s.Start();
            s.name = "human";
        }
    }





}
