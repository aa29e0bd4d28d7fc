/*
 * Starting at once and then every TimeDelayToReactivate seconds (the value read in Start),
 * switches this object and each descendant off and on again to restart them.
 */
using UnityEngine;

public class ExplosionDemoReactivator : MonoBehaviour
{
    public float TimeDelayToReactivate = 3f;

    void Start ()
    {
        InvokeRepeating( "Reactivate", 0f, TimeDelayToReactivate );
    }

    void Reactivate()
    {
        Transform[] ts = GetComponentsInChildren<Transform>();
        foreach( Transform t in ts )
        {
            t.gameObject.SetActive( false );
            t.gameObject.SetActive( true );
        }
    }
}
