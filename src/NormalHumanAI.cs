/*
 * Fires one animator trigger for each pose flag set in the inspector, at Start and whenever
 * SetAnimation is called.
 */
using UnityEngine;

public class NormalHumanAI : MonoBehaviour
{
    public RuntimeAnimatorController NormalAnimator;
    // Use this for initialization

    public bool idle;
    public bool wave;
    public bool sit;
    public bool die;
    public bool shout;
    void Start()
    {
        SetAnimation();
    }

    public void SetAnimation()
    {




        // The flags are not exclusive: every true flag fires its trigger in the order idle, wave,
        // sit, shout, die, and the Animator's transitions decide the result.
        if (idle)
        {
            GetComponent<Animator>().SetTrigger("idle");
        }
        if (wave)
        {
            GetComponent<Animator>().SetTrigger("wave");
        }

        if (sit)
        {
            GetComponent<Animator>().SetTrigger("sit");
        }

        if (shout)
        {
            GetComponent<Animator>().SetTrigger("shout");
        }
        if (die)
        {
            GetComponent<Animator>().SetTrigger("die");
        }
    }
}
