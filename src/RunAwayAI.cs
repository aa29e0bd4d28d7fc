/*
 * Makes a parent Swimmer or SurfaceMove flee when a Player-tagged object enters this trigger;
 * SurfaceMove adds it as its Eye child. Fleeing sends the NPC back to its LastPoint at triple
 * speed and sets isPlayer. Ten seconds later SReset or SMReset divides the speed by 3 and picks a
 * new random target. If both components are found, both react to the same contact.
 */
using UnityEngine;

public class RunAwayAI : MonoBehaviour
{
    Swimmer s;
    SurfaceMove sm;

    // Use this for initialization
    void Start()
    {
        if (gameObject.GetComponentInParent<Swimmer>())
        {
            s = gameObject.GetComponentInParent<Swimmer>();
        }

        if (gameObject.GetComponentInParent<SurfaceMove>())
        {
            sm = gameObject.GetComponentInParent<SurfaceMove>();
        }
    }



    void OnTriggerEnter(Collider c)
    {
        // The isPlayer guard keeps the speed from being tripled twice before the reset, so 4 goes
        // to 12 and back to 4.
        if (s && c.gameObject.CompareTag("Player") && !s.isPlayer)
        {
            // This needs a parent; the roar plays only when the parent is tagged Enemy.
            if (gameObject.transform.parent.CompareTag("Enemy"))
            {
                SoundManager.Instance.PlaySound(GameManager.SoundState.ROARSOUND);
            }
            s.target = s.LastPoint;
            transform.Rotate(Vector3.up * 180f);
            s.movementSpeed = s.movementSpeed * 3f;
            s.setAnimation(_ani.fastswim);
            s.isPlayer = true;
            Invoke("SReset", 10);
        }

        if (sm && c.gameObject.CompareTag("Player") && !sm.isPlayer)
        {
            if (gameObject.transform.parent.CompareTag("Enemy"))
            {
                SoundManager.Instance.PlaySound(GameManager.SoundState.ROARSOUND);
            }
            sm.target = sm.LastPoint;
            // Here the NPC itself turns around, whereas the Swimmer branch turns only this trigger
            // object.
            transform.parent.Rotate(Vector3.up * 180f);
            sm.movementSpeed = sm.movementSpeed * 3f;
            sm.isPlayer = true;

            // An idle NPC also gets the walk animation. Setting isActive afterwards lets its
            // Update start moving it, and SMReset does not clear isActive, so it keeps roaming
            // after the flee ends.
            if (!sm.isActive)
            {
                sm.setAnimation(_anim.Walk);
                transform.Rotate(Vector3.up * 180f);
                Invoke("SMReset", 10);
            }
            else
            {
                Invoke("SMReset", 10);
            }

            sm.isActive = true;
        }
    }

    void SReset()
    {
        s.isPlayer = false;
        s.setAnimation(_ani.swim);
        s.movementSpeed = s.movementSpeed / 3f;
        s.target = s.SetRandomTarget();
    }

    void SMReset()
    {
        sm.isPlayer = false;
        sm.movementSpeed = sm.movementSpeed / 3f;
        sm.target = sm.SetRandomTarget();
    }
}
