/*
 * Damages and pushes back a Player-tagged collider touching this trigger. It takes 0.2 health from
 * the SharkController on entry, then repeats 0.2 hits at most every 0.2 seconds while the collider
 * stays, and gives a stronger shove when it leaves.
 */
using UnityEngine;

public class JellyfishSting : MonoBehaviour
{
    /// <summary>
    /// Once allows one entry hit per visit and is cleared on exit.
    /// </summary>
    private bool once;
    private bool stinging;

    void AttackAgain ()
    {
        stinging = false;
    }

    void OnTriggerEnter (Collider other)
    {
        if (other.tag == "Player" && !once) 
        {
            once = true;
            FindObjectOfType<SharkController>().DescreaseHealth(0.2f);
            // The velocity points against the player's own forward, so the push is backward
            // relative to the player at 10 units per second, whichever side the jellyfish is on.
            other.GetComponent<Rigidbody> ().velocity = other.transform.forward * -10;
        }
    }

    void OnTriggerStay (Collider other)
    {
        if (other.tag == "Player" && !stinging)
        {
            other.GetComponent<Rigidbody> ().velocity = other.transform.forward * -7;
            // Stinging blocks further stay hits until AttackAgain clears it 0.2 seconds later.
            stinging = true;
            FindObjectOfType<SharkController>().DescreaseHealth(0.2f);
            Invoke("AttackAgain", 0.2f);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player" && once)
        {
            once = false;
            other.GetComponent<Rigidbody> ().velocity = other.transform.forward * -14;
        }
    }
}
