/*
 * Wears down the buildings the player's trigger touches, using each building's ObjectShake for
 * health, shaking, bursts and destruction.
 */
using UnityEngine;

public class PlayerCollisionController : MonoBehaviour {

	private ParticleSystem leavesEffect;

    Collider[] allColliders;

	/// <summary>
	/// Runs on every physics step of contact, so health drops each step. Below 8 the building
	/// bursts each step, and below 0 OnDeath is called.
	/// </summary>
	void OnTriggerStay(Collider collide){
		if (!this.enabled)
			return;
		
		if (collide.gameObject.CompareTag ("Building")) {
			collide.gameObject.GetComponent<ObjectShake>().descreseHealth();
			collide.gameObject.GetComponent<ObjectShake> ().shakeDuration = 0.1f;
			if(collide.gameObject.GetComponent<ObjectShake>().buildingsHealth < 8.0f){
				collide.gameObject.GetComponent<ObjectShake> ().ParticleExplosion ();
			}
			if(collide.gameObject.GetComponent<ObjectShake>().buildingsHealth < 0.0f){
				collide.gameObject.GetComponent<ObjectShake> ().OnDeath ();
			}
		}
    }

	void OnTriggerExit(Collider collide){
		
		if (collide.gameObject.CompareTag ("Building")) {
		}
	}
}
