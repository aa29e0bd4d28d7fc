/*
 * Attack actions for a menu creature. SimpleStomp ragdolls robo and shakes the main camera, Fire
 * plays a player sound and spawns flame and bullet effects, and TailEffect switches the game's
 * sound state.
 */
using UnityEngine;

public class MenuDinoAttack : MonoBehaviour
{
    public GameObject robo;
	public GameObject FirePosition1;

	public void SimpleStomp ()
	{
		AttackTarget ();

		CameraShakeOnStompAttack ();
	}


	void AttackTarget ()
	{
		// Forwards to the public overload as a stomp; that overload ragdolls robo.
		AttackTarget (Constants.AttackType.STOMP);
	}

	public void Fire ()
	{
        SoundManager.Instance.playPlayerSound(1);
        // Both effects spawn at FirePosition1's position and rotation and are parented to it so
        // they follow it; the as-cast yields null if the loaded asset is not a GameObject.
        var effect = Instantiate(Resources.Load("Effects/Flame"), FirePosition1.transform.position, FirePosition1.transform.rotation) as GameObject;
        effect.transform.SetParent(FirePosition1.transform);
        effect = Instantiate(Resources.Load("Effects/BulletEffect"), FirePosition1.transform.position, FirePosition1.transform.rotation) as GameObject;
        effect.transform.SetParent(FirePosition1.transform);
	}
	public void TailEffect(){
		GameManager.Instance.ChangeState (GameManager.SoundState.WINROARKONG);

	}

	public void CameraShakeOnStompAttack(){
		// Camera shake
		Camera.main.GetComponent<ObjectShake>().shakeDuration = 0.1f;
		// shakeDuration is set before the ObjectShake component is enabled.
		Camera.main.GetComponent<ObjectShake>().enabled = true;
	}

	public void AttackTarget(Constants.AttackType attackType){
        robo.GetComponent<RagdollObjectRefrence>().ActivateRagdoll();
    }
}
