/*
 * Once ParentNull is set to true, counts down 2.5 seconds and then destroys this object if
 * Variables.points is zero or more. The flag is cleared either way. The timer is not reset, so
 * setting the flag again acts on the next frame.
 */
using UnityEngine;

public class DeAttachParent : MonoBehaviour
{
    [HideInInspector]
    public bool ParentNull;
    float timer;

    // Use this for initialization
    void Awake()
    {
        ParentNull = false;
        timer = 2.5f;
    }

    // Update is called once per frame
    void Update()
    {
        if (ParentNull)
        {
            timer = timer - Time.deltaTime;

            if (timer < 0)
            {
                ParentNull = false;

                if (Variables.points >= 0)
                {
                    Destroy(gameObject);
                }
            }
        }
    }
}
