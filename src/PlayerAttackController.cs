/*
 * Runs the player's melee, grab, stomp, fireball, twin and laser attacks and spawns their effects,
 * mostly from public methods that other components or animation events call by name. CheckAttack
 * or TwinAttackStart picks a target with overlap queries, stores it in CurrrentCollider and
 * switches off its AI. CheckAttack also sets the animator's "attack" integer, and KillEnemy,
 * GrabAttack and LateUpdate later act on the stored target. Most damage goes through the shared
 * detection manager's AttackTarget with an attack type and 15. Variables.isAttack is raised when a
 * target is found and cleared by methods such as endEffect, TwinAttackEnd and TrailEffectEnd.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class PlayerAttackController : MonoBehaviour {

	public GameObject Mouth;
	public GameObject GrabPosition;
	public GameObject Hand;
	public Transform Head;
	public GameObject WinEffectObj;

	/////////////////EFFECTS REFERENCES/////////////////
	[Header("Effects References")]
	public GameObject AtEffect;
	public GameObject cracks;
	public GameObject meteorRainMobileEffectTarget;
	public GameObject effectForSpell2Attack;
	public GameObject Spell2AttackTarget;
	public GameObject punchJumpStompEffect;
	public GameObject punchJumpStompEffect2;
	public GameObject[] squashEffects;
	public GameObject TrailEffect;
	public Transform playerPlevis;
	/// <summary>
	/// Holds the results of the most recent overlap query made by CheckAttack or TwinAttackStart.
	/// </summary>
	Collider[] allColliders;
	/// <summary>
	/// The target chosen by CheckAttack or TwinAttackStart, later read by KillEnemy, GrabAttack and
	/// LateUpdate; CheckAttack resets it to null before each search.
	/// </summary>
	Collider CurrrentCollider;
	public GameObject FireEffect;
	public GameObject[] hit_effects;
	public Transform player_hit_Effect_position;
    public GameObject attackPoint;

    public GameObject FirePoint;
    /// <summary>
    /// While true, LateUpdate aims Head and FirePoint at CurrrentCollider; the box searches set it
    /// and ThrowBall clears it.
    /// </summary>
    bool turn;

    /// <summary>
    /// The enemy held from GrabAttack through GrabAttackAnimationEvent until
    /// ChangeGrabPositionHuman sets it back to null.
    /// </summary>
    GameObject grabObject;

    // Player Attack Effect 
    public GameObject groundBeatEffectSmall;
    public GameObject groundBeatEffectBig;
    public Transform groundBeatEffectRightHandTransform;
    public Transform groundBeatEffectleftHandTransform;

    public GameObject laserAttack;
    public Transform laserAttackTransform;
    /// <summary>
    /// While true, LateUpdate spins this object around its Y axis; LaserAttack sets it and
    /// DisableLaserAttack clears it.
    /// </summary>
    bool isRotate;

    public GameObject stompEffect;
    public Transform stompAttackTransform;

    void Start()
    {
        // Keeps the laser hidden until LaserAttack shows it.
        laserAttack.SetActive(false);
    }

    /// <summary>
    /// Applies the blow for the "attack" value CheckAttack chose. At 2 it damages CurrrentCollider
    /// according to its tag, and each tagged branch returns early, so AttackEffect runs only for
    /// other values or for an untagged target at 2, which also clears isAttack. At 3 it hits
    /// through the detection manager and plays the punch sound.
    /// </summary>
    public void KillEnemy(){
		if (References.Instance.RoboAnimator.GetInteger("attack") == 2) {
			if (CurrrentCollider.gameObject.CompareTag("SuperVillian")) // For Supervillian
			{
				CurrrentCollider.gameObject.GetComponent<NPCSuperVillian>().ReduceHeath(50.0f);
				CurrrentCollider.gameObject.GetComponent<Animator>().SetBool("GotHit", true);
				// Integer Random.Range excludes its upper bound, so with three hit effects the
				// index is 0, 1 or 2.
				var effectIndex = Random.Range (0, References.Instance._playerAttackController.hit_effects.Length);
				// The spawned hit effect is removed after 0.3 seconds.
				Destroy (Instantiate (References.Instance._playerAttackController.hit_effects [effectIndex], References.Instance._playerAttackController.player_hit_Effect_position.position, Quaternion.identity),0.3f);
				return;
			} else if (CurrrentCollider.gameObject.CompareTag ("Robot")) {
				CurrrentCollider.gameObject.GetComponent<EnemyHealthController> ().ReduceHealthEnemy (50);
				return;
			} else if (CurrrentCollider.CompareTag ("TrafficCar")) {
				AttackTarget ();
				Instantiate(Resources.Load ("Effects/Effect7"), References.Instance.player.position, Quaternion.identity );
				return;
			} else if (CurrrentCollider.CompareTag ("Enemy")) {
				AttackTarget ();
				Instantiate(Resources.Load ("Effects/Effect7"), References.Instance.player.position, Quaternion.identity );
				return;
			} 
			else {
				Variables.isAttack = false;
			}
		} else if (References.Instance.RoboAnimator.GetInteger("attack") == 3) {
			References.Instance._npcDetectionManager.AttackTarget(Constants.AttackType.KILL, 15);
			GameManager.Instance.ChangeState(GameManager.SoundState.PUNCHSOUND);
		
		}
        AttackEffect();
	}

	public void ThrowBall(){
		// Spawns at Mouth with FirePoint's rotation, which LateUpdate has aimed at the target
		// while turn was set.
		GameObject fireBall = (GameObject)Instantiate(Resources.Load("Effects/Fireball1"),Mouth.transform.position,FirePoint.transform.rotation);
		Instantiate(Resources.Load("Effects/FireBallLayser"),Mouth.transform.position, FirePoint.transform.rotation);
		Destroy (fireBall, 4.0f);
		// Stops LateUpdate from aiming the head and fire point any further.
		turn = false;
	}

	/// <summary>
	/// Runs after animation each frame, so the head rotation set here replaces the animated pose
	/// for that frame.
	/// </summary>
	void LateUpdate(){
		if (turn) {
			if(CurrrentCollider != null){
				if (CurrrentCollider.CompareTag ("Enemy") || CurrrentCollider.CompareTag ("TrafficCar")  || CurrrentCollider.CompareTag("SuperVillian")) {
					var _target = CurrrentCollider.gameObject.transform.position - Head.transform.position;
					var _rotation = Quaternion.LookRotation (_target);
					// The look rotation's Euler angles are rearranged into Head's local axes
					// rather than applied as world rotation.
					Head.transform.localEulerAngles = new Vector3 (-_rotation.eulerAngles.z, _rotation.eulerAngles.y, _rotation.eulerAngles.x);
					FirePoint.transform.LookAt (CurrrentCollider.gameObject.transform);
				}
			}
		}
        if(isRotate)
        {
            // One degree per frame, so the spin speed follows the frame rate: 60 frames per second
            // give 60 degrees per second.
            transform.Rotate(0, 1, 0);
        }
    }

	public void HitEnemy(){
		References.Instance._npcDetectionManager.AttackTarget (Constants.AttackType.HIT, 15);
		GameManager.Instance.ChangeState (GameManager.SoundState.PUNCHSOUND);
	}

	public void GrabEnemy(){
		References.Instance._npcDetectionManager.AttackTarget (Constants.AttackType.Grab, 15);
		GameManager.Instance.ChangeState (GameManager.SoundState.PUNCHSOUND);
	}

	/// <summary>
	/// Clears the attack flag as soon as the effect spawns and points the effect's EffectSettings
	/// at Spell2AttackTarget.
	/// </summary>
	public void Spell2AttackEffect(){
		Vector3 pos = this.transform.position;
		GameObject ObjFire = (GameObject)Instantiate(effectForSpell2Attack, pos,effectForSpell2Attack.transform.rotation);
		ObjFire.GetComponent<EffectSettings> ().Target = Spell2AttackTarget;
		Variables.isAttack = false;
	}

	public void AttackEffect(){
		GameObject effect = (GameObject)Instantiate(AtEffect, Hand.transform.position, AtEffect.transform.rotation);
		// Parenting to Hand with a zero local position makes the effect follow the hand until it
		// is destroyed 1.5 seconds later.
		effect.transform.SetParent (Hand.transform);
		effect.transform.localPosition = Vector3.zero;
		Destroy (effect, 1.5f);
	}

	void CrackEffect()
	{
		GameManager.Instance.ChangeState (GameManager.SoundState.STOMPSOUND);
		// Places the crack 1.5 units along this object's up axis.
		Vector3 pos = this.transform.position + this.transform.up*1.5f;
		Instantiate(cracks, pos, cracks.transform.rotation);
	}

	void ThunderStormEffect()
	{
		GameManager.Instance.ChangeState (GameManager.SoundState.THUNDERSOUND);
		Vector3 pos = new Vector3(References.Instance.player.position.x, References.Instance.player.position.y, References.Instance.player.transform.position.z);
		Instantiate(References.Instance.lightningEffect, pos, References.Instance.lightningEffect.transform.rotation);
	}
	void FireRainEffect(){
	}
	public void playFightIdleEffect(){
	}
	/// <summary>
	/// With no target it cancels the attack. A traffic car with TrafficAI gets superattack 3 and
	/// its AI stopped. An Enemy is stored in grabObject with its box collider, wandering and
	/// navigation disabled, and gets superattack 2. Any other tag leaves isAttack set.
	/// </summary>
	public void GrabAttack(){
		if (CurrrentCollider == null) {
			Variables.isAttack = false;
			return;
		}
		if (CurrrentCollider.CompareTag("TrafficCar") && CurrrentCollider.GetComponent<TrafficAI> ()) {
			References.Instance.RoboAnimator.SetInteger ("superattack", 3);
			CurrrentCollider.GetComponent<TrafficAI> ().active = false;
		}
		if (CurrrentCollider.CompareTag("Enemy")) {
			grabObject = CurrrentCollider.gameObject;
			if (grabObject.GetComponent<BoxCollider> ()) {
				grabObject.GetComponent<BoxCollider> ().enabled = false;
			}
			if (grabObject.GetComponent<WanderingAI> ()) {
				grabObject.GetComponent<WanderingAI> ().enabled = false;
			}
			if (grabObject.GetComponent<NavMeshAgent>()) {
				grabObject.GetComponent<NavMeshAgent>().enabled = false;
			}
			References.Instance.RoboAnimator.SetInteger ("superattack", 2);
		}
	}
		
	void SelectAttack(){
		References.Instance.RoboAnimator.SetInteger ("superattack", 2);
	}
    void playLaughSound()
    {
        SoundManager.Instance.playOtherSound(13);
    }
    public void playHornSound()
    {
        SoundManager.Instance.playOtherSound(12);
    }
    /// <summary>
    /// Attaches the grabbed object at Mouth through ApplyGrabEffect, then untags it so the
    /// tag-based overlap searches no longer pick it.
    /// </summary>
    public void GrabAttackAnimationEvent(){
		if (grabObject) {
			References.Instance.ApplyGrabEffect (grabObject.GetComponent<Collider> (), Mouth, true);
            grabObject.tag = "Untagged";
		}
	}

	/// <summary>
	/// Reads grabObject, which only GrabAttack on an Enemy sets, then parents it under GrabPosition
	/// at its origin and drops the reference.
	/// </summary>
	public void ChangeGrabPositionHuman(){
		grabObject.transform.SetParent (GrabPosition.transform);
		grabObject.transform.localPosition = Vector3.zero;
		grabObject = null;
	}

	void grabCalloutInvoke(){
		References.Instance._eventHandlerHUD.GrabCallOut.SetActive (false);
	}

	public void CameraShakeOnStompAttack(){
		// Sets the camera shake length before enabling the ObjectShake component.
		Camera.main.GetComponent<ObjectShake>().shakeDuration = 0.2f;
		Camera.main.GetComponent<ObjectShake> ().enabled = true;
	}

	public void SimpleStomp(){
		AttackTarget ();
		CameraShakeOnStompAttack ();
	}

	void ApplyEffect(){
		AttackTarget ();
	}
	/// <summary>
	/// Plays the sound now and applies stomp damage one second later through ApplyEffect. Invoke
	/// finds methods by their string names, so renaming ApplyEffect or HideFaceStomp silently stops
	/// these calls.
	/// </summary>
	public void FaceStomp(){
		SoundManager.Instance.playPlayerSound (1);
		Invoke ("HideFaceStomp",2f);
		Invoke ("ApplyEffect",1f);
	}

	void HideFaceStomp(){

	}

	public void JumpStompAnimationEvent1(){
		FireRainEffect ();
	}
	public void JumpStompAnimationEvent2(){
		CrackEffect ();
		AttackTarget ();
		CameraShakeOnStompAttack ();
	}

	public void PunchJumpStompAttackEffect(){
		punchJumpStompEffect.SetActive (true);
	}
	/// <summary>
	/// Swaps the first stomp effect for the second and restores the normal time scale that
	/// TimeScaleAnimationEvent halved. It also hides the second effect five seconds later and
	/// clears the HUD's jump-punch flag.
	/// </summary>
	public void PunchJumpStompAttack(){
		AttackTarget ();
		punchJumpStompEffect.SetActive (false);
		punchJumpStompEffect2.SetActive (true);
		Time.timeScale = 1f;
		Invoke ("DisableJumpPunchEffect",5f);
		References.Instance._eventHandlerHUD.jumpPunchStompAttack = false;
	}

	void DisableJumpPunchEffect(){
		punchJumpStompEffect2.SetActive (false);
	}

	public void TimeScaleAnimationEvent(){
		// Slows the whole game to half speed until PunchJumpStompAttack sets the time scale back
		// to 1.
		Time.timeScale = 0.5f;
	}

	/// <summary>
	/// Shared stomp damage, used by the stomps, WinEffect and KillEnemy's car and enemy branches.
	/// </summary>
	void AttackTarget(){
		References.Instance._npcDetectionManager.AttackTarget (Constants.AttackType.STOMP, 15);
	}

	public void AdvancedStomp(){
		GameManager.Instance.ChangeState (GameManager.SoundState.STOMPSOUND);
		// Places the electric crack 4 units ahead of this object and removes it after 10 seconds.
		GameObject Crack = (GameObject)Instantiate(Resources.Load("Effects/Electric-Crack"),this.transform.position + this.transform.forward*4f, Quaternion.identity);
		Destroy (Crack, 10f);
	}



	public void OnFireEffect()
	{
	}
	public void OffFireEffect()
	{
	}

	public void startEffect()
	{

	}

	public void WinEffect()
	{
		AttackTarget ();
		CrackEffect ();
		WinEffectObj.SetActive (true);
	}

	public void endEffect(){
		Variables.isAttack = false;
	}

	/// <summary>
	/// Searches a box around attackPoint with half extents 15, 1, 15, so 30 by 2 by 30 units. The
	/// first Enemy, TrafficCar or SuperVillian in the results becomes the target and has its AI
	/// switched off. A LionClone is then spawned and aimed at the target, and the camera follow
	/// moves to the clone's EmptyBody child. With no match, the HUD resets the button instead.
	/// </summary>
	public void TwinAttackStart(){
		allColliders = Physics.OverlapBox (attackPoint.transform.position, new Vector3 (15, 1, 15));
		foreach (Collider r in allColliders) {
			if (r.CompareTag("Enemy") || r.CompareTag("TrafficCar")  || r.CompareTag("SuperVillian")) {
				CurrrentCollider = r;
				Variables.isAttack = true;
				turn = true;
				if (CurrrentCollider.GetComponent<NPCSuperVillian> ()) {
					CurrrentCollider.GetComponent<NPCSuperVillian> ().enabled = false;
				}
				if (CurrrentCollider.GetComponent<BehaviorTree> ()) {
					CurrrentCollider.GetComponent<BehaviorTree> ().enabled = false;;
				}
				if (CurrrentCollider.GetComponent<NPCRobotMovement> ()) {
					CurrrentCollider.GetComponent<NPCRobotMovement> ().enabled = false;
				}
				if (CurrrentCollider.GetComponent<NavMeshAgent> ()) {
					CurrrentCollider.GetComponent<NavMeshAgent> ().enabled = false;
				}
				if (CurrrentCollider.GetComponent<WanderingAI> ()) {
					CurrrentCollider.GetComponent<WanderingAI> ().enabled = false;
				}
				if (CurrrentCollider.GetComponent<TrafficAI> ()) {
					CurrrentCollider.GetComponent<TrafficAI> ().active = false;
				}
					
				GameObject effectForAttack = (GameObject)Instantiate (Resources.Load ("Effects/LionClone"), transform.position, transform.rotation);
				effectForAttack.GetComponent<TwinLionAttack> ().target = r.transform;
				FindObjectOfType<UnityStandardAssets.Utility.SmoothFollowNew> ().target = effectForAttack.transform.FindChild ("EmptyBody").transform;
				;
				return;
			}
		}

		FindObjectOfType<EventHandlerHUD> ().ResetButtonNotinRange ();
		return;
	}

	public void TwinAttackEnd(){
		Variables.isAttack = false;
	}

	/// <summary>
	/// Searches for a target in two stages. First a 2-unit sphere around this object, where the
	/// first tagged collider found fixes the "attack" value. If nothing is that close, a box in
	/// front at attackPoint is searched, and a match there freezes the target's AI, turns on head
	/// aiming and sets attack 1. With no target at all, attack becomes 3 and isAttack is left as it
	/// was.
	/// </summary>
	public void CheckAttack(){
		allColliders =null;
		allColliders = Physics.OverlapSphere (this.transform.position, 2.0f);
		CurrrentCollider = null;

		foreach (Collider r in allColliders) {
			if (r.gameObject.CompareTag ("SuperVillian")) {
				Variables.isAttack = true;
				CurrrentCollider = r;
				References.Instance.RoboAnimator.SetInteger ("attack", 3);
				break;
			} 
			else if(r.gameObject.CompareTag("Robot")) {
				Variables.isAttack = true;
				CurrrentCollider = r;
				References.Instance.RoboAnimator.SetInteger ("attack", 3);
				break;
			}
			else if(r.CompareTag ("TrafficCar")){
				Variables.isAttack = true;
				CurrrentCollider = r;
				if (CurrrentCollider.GetComponent<TrafficAI> ()) {
					CurrrentCollider.GetComponent<TrafficAI> ().active = false;
				}
				// Range(0, 2) gives 0 or 1, an even chance of state 2 or 3.
				var attackRoll = Random.Range (0, 2);
				if (attackRoll == 0) {
					References.Instance.RoboAnimator.SetInteger ("attack", 2);
				} else {
					References.Instance.RoboAnimator.SetInteger ("attack", 3);
				}
				break;
			}
			else if(r.CompareTag("Enemy")) {
				Variables.isAttack = true;
				// Range(0, 3): 0 gives state 3, while 1 or 2 give state 2, so two in three enemy
				// attacks use state 2. Every branch also stops wandering and navigation.
				var attackRoll = Random.Range (0, 3);
				if (attackRoll == 0) {
					CurrrentCollider = r;
					if (CurrrentCollider.GetComponent<WanderingAI> ()) {
						CurrrentCollider.GetComponent<WanderingAI> ().enabled = false;
					}
					if (CurrrentCollider.GetComponent<NavMeshAgent>()) {
						CurrrentCollider.GetComponent<NavMeshAgent>().enabled = false;
					}
					References.Instance.RoboAnimator.SetInteger ("attack", 3);
				} else if (attackRoll == 1) {
					CurrrentCollider = r;
					if (CurrrentCollider.GetComponent<WanderingAI> ()) {
						CurrrentCollider.GetComponent<WanderingAI> ().enabled = false;
					}
					if (CurrrentCollider.GetComponent<NavMeshAgent>()) {
						CurrrentCollider.GetComponent<NavMeshAgent>().enabled = false;
					}
					References.Instance.RoboAnimator.SetInteger ("attack", 2);
				}
				else {
					CurrrentCollider = r;
					if (CurrrentCollider.GetComponent<WanderingAI> ()) {
						CurrrentCollider.GetComponent<WanderingAI> ().enabled = false;
					}
					if (CurrrentCollider.GetComponent<NavMeshAgent>()) {
						CurrrentCollider.GetComponent<NavMeshAgent>().enabled = false;
					}
					References.Instance.RoboAnimator.SetInteger ("attack", 2);
				}
				break;
			} 

		}


		if(CurrrentCollider == null) {
			// Uses half extents 8, 1, 15, and Robot is not among the matched tags here.
			allColliders = Physics.OverlapBox (attackPoint.transform.position, new Vector3 (8, 1, 15));

			foreach (Collider r in allColliders) {
				if (r.CompareTag("Enemy") || r.CompareTag("TrafficCar")  || r.CompareTag("SuperVillian")) {
					CurrrentCollider = r;
					Variables.isAttack = true;
					turn = true;
					if (CurrrentCollider.GetComponent<NPCSuperVillian> ()) {
						CurrrentCollider.GetComponent<NPCSuperVillian> ().enabled = false;
					}
					if (CurrrentCollider.GetComponent<BehaviorTree> ()) {
						CurrrentCollider.GetComponent<BehaviorTree> ().enabled = false;;
					}
					if (CurrrentCollider.GetComponent<NPCRobotMovement> ()) {
						CurrrentCollider.GetComponent<NPCRobotMovement> ().enabled = false;
					}
					if (CurrrentCollider.GetComponent<NavMeshAgent> ()) {
						CurrrentCollider.GetComponent<NavMeshAgent> ().enabled = false;
					}
					if (CurrrentCollider.GetComponent<WanderingAI> ()) {
						CurrrentCollider.GetComponent<WanderingAI> ().enabled = false;
					}
					if (CurrrentCollider.GetComponent<TrafficAI> ()) {
						CurrrentCollider.GetComponent<TrafficAI> ().active = false;
					}

					References.Instance.RoboAnimator.SetInteger ("attack", 1);
					return;
				}
			}
			// Even with no target the animator gets state 3, and KillEnemy then sends a KILL hit
			// through the detection manager.
			References.Instance.RoboAnimator.SetInteger ("attack", 3);
		}
		return;
	}

	public void TrailEffectStart(){
		TrailEffect.SetActive (true);
	}
	/// <summary>
	/// Ends the trail attack and frees the player by clearing isBusy on the parent's
	/// PlayerController, so this object must sit under one.
	/// </summary>
	public void TrailEffectEnd(){
		TrailEffect.SetActive (false);
		Variables.isAttack = false;
		transform.parent.GetComponent<PlayerController> ().isBusy = false;

	}

	public void PlayWinSound(){
		SoundManager.Instance.playPlayerSound (1);
	}


    public void GroundBeatEffectLeftHand()
    {
        var tempEffect = Instantiate(groundBeatEffectSmall);
        tempEffect.transform.position = groundBeatEffectleftHandTransform.position;
    }
    public void GroundBeatEffectRightHand()
    {
        var tempEffect = Instantiate(groundBeatEffectSmall);
        tempEffect.transform.position = groundBeatEffectRightHandTransform.position;
    }
    public void GroundBeatEffectBigPunch()
    {
        var tempEffect = Instantiate(groundBeatEffectBig);
        // The big punch uses the left-hand position. None of these ground effects is destroyed
        // here.
        tempEffect.transform.position = groundBeatEffectleftHandTransform.position;
    }


    /// <summary>
    /// Plays the laser sound and starts the spin and the laser together; DisableLaserAttack undoes
    /// the spin and the laser.
    /// </summary>
    public void LaserAttack()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.LASERSOUND);
        isRotate = true;
        laserAttack.SetActive(true);

    }

    public void DisableLaserAttack()
    {
        isRotate = false;
        laserAttack.SetActive(false);
    }

    public void StompEffect()
    {
      GameObject Crack = (GameObject)Instantiate(stompEffect, stompAttackTransform.position, Quaternion.identity);
   
    }

    public void RoarSound()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.WINROARKONG);
    }

}
