/*
 * Spawns the Sparks prefab from Resources at the hurdle's position whenever an object tagged
 * Player collides with it.
 */
using UnityEngine;

public class HurdleEffectController : MonoBehaviour {

    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
			
				Instantiate(Resources.Load("Sparks"), transform.position,Quaternion.identity);
        }
    }
}
