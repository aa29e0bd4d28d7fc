/*
 * Drives a boss NPC each frame unless the game is in camera-rotation state. Between AttackEyeRange
 * and movementEyeRange it runs toward the player on its NavMeshAgent. Inside AttackEyeRange it
 * damages the player every three seconds and shows its health on the HUD's shared enemy bar.
 * ReduceHeath takes the player's damage; on the first drop to zero it hides the bar, awards score
 * by tag and switches to ragdoll.
 */
using UnityEngine;

public class NPCSuperVillian : MonoBehaviour {

	private float totalHealth;
	private NavMeshAgent navmeshAgent;
	private Animator animator;
	private Rigidbody rigidbody;
	private HealthController player_health_controller;
	private RagdollObjectRefrence ragdoll_object_reference;
	[HideInInspector] public Transform target;
	private Transform hit_effect_transform;
	private Vector3 difference;
	private Quaternion lookAt;
	private float attack_time;

	private int random_number;

	public GameObject[] hit_effects;

	public float movementEyeRange = 100f;
	public float AttackEyeRange = 4f;

	public float health = 100f;	
	private bool disableHealthBarOnce;

	void Start () {
		totalHealth = health;
		disableHealthBarOnce = false;
		navmeshAgent = GetComponent<NavMeshAgent>();
		animator = GetComponent<Animator>();
		ragdoll_object_reference = GetComponent<RagdollObjectRefrence> ();
		// Start needs a child with exactly this name; without it the .transform access fails.
		hit_effect_transform = transform.FindChild ("hit_effect_transform").transform;
	}

	void Update () {
		if (GameManager.Instance.currentGameState != GameManager.GameState.CAMERAROTATION) {
			MovingEye ();
			AttackEye ();
		}
	}

	void MovingEye(){
		// With ranges 100 and 4, a player 50 away is chased and one 3 away is attacked. At exactly
		// 4 the boss neither runs nor attacks.
		if (Vector3.Distance(transform.position, References.Instance.player.position) < movementEyeRange && Vector3.Distance (transform.position, References.Instance.player.position) > AttackEyeRange)
		{
			// Filled only when empty, so a target assigned from outside is kept.
			if (!target)
			{
				target = References.Instance.player;
			}
			Movement();
		}
		else
		{
			this.animator.SetBool ("isRun", false);
		}
	}

	void Movement(){
		this.animator.SetBool ("isRun", true);
		// The run flag is set even when the agent is disabled; only the path request is skipped.
		if (!this.navmeshAgent.isActiveAndEnabled) {
			return;
		}
		this.navmeshAgent.SetDestination(target.position);
	}

	bool DestinationReached(){
		if (Vector3.Distance(this.navmeshAgent.destination, transform.position) < 1.0f){
			return true;
		}
		return false;
	}
	void AttackEye(){
		if (Vector3.Distance (transform.position, References.Instance.player.position) < AttackEyeRange) {
			Attack();

			if(References.Instance._eventHandlerHUD)
			{
				// The bar is shown and refreshed every frame in range. Clearing the flag lets
				// leaving range hide it once, not every frame.
				this.disableHealthBarOnce = false;
				References.Instance._eventHandlerHUD.enemy_health_bar.SetActive(true);
				References.Instance._eventHandlerHUD.UpdateHealthEnemy (health, totalHealth);
			}
		} else {
			if (References.Instance._eventHandlerHUD && !disableHealthBarOnce) {
				References.Instance._eventHandlerHUD.enemy_health_bar.SetActive (false);
				disableHealthBarOnce = true;
			}
		}
	}
	void Attack(){
		// attack_time starts at 0, so the first frame in range hits at once. After that, it hits
		// every 3 seconds, and the timer only counts while in range.
		attack_time -= Time.deltaTime;
		if (attack_time < 0)
		{
			transform.LookAt(References.Instance.player.position);
			References.Instance.smooth_follow.isFightSequence = true;

			if(!player_health_controller){
				player_health_controller = References.Instance.player.GetComponent<HealthController>();
			}
			player_health_controller.ReducePlayerHealth();
			
			attack_time = 3f;
			animator.SetBool("isAttack",true);	

			// The int overload of Random.Range excludes its maximum, so AttackFactor gets 0, 1 or
			// 2.
			random_number = Random.Range (0, 3);
			animator.SetFloat ("AttackFactor", random_number);
		}
		
		

	}

	public void PlayerGotHitAnimAndDecreaseHealth()
	{
		if (!Variables.isAttack) {
			SoundManager.Instance.playHumanSound(1);
			// hit_effects must hold at least one prefab. Each spawned effect is destroyed after
			// 0.3 seconds.
			random_number = Random.Range (0, hit_effects.Length);
			Destroy(Instantiate(hit_effects [random_number], References.Instance.player.transform.position, Quaternion.identity), 0.3f);
		}

		GameManager.Instance.ChangeState (GameManager.SoundState.PUNCHSOUND);

		if(References.Instance.player.GetComponent<HealthController>())
		{
			if(!player_health_controller){
				player_health_controller = References.Instance.player.GetComponent<HealthController>();
			}
			player_health_controller.ReducePlayerHealth();
		}

		// A player with both health components takes damage from each, and the car path spawns its
		// own effect.
		if (References.Instance.player.GetComponent<HealthControllerCar>()) {
			References.Instance.player.GetComponent<HealthControllerCar>().ReducePlayerHealth();
			random_number = Random.Range (0, hit_effects.Length);
			Destroy(Instantiate(hit_effects [random_number], References.Instance.player.transform.position, Quaternion.identity), 0.3f);
		}


	}

	public void ReduceHeath(float decrementFactor)
	{
		// A dead boss takes no more hits, so it scores and ragdolls once.
		if(health<=0)
			return;
		// Starting at 100 with hits of 30, health goes 70, 40, 10 and then -20; only that fourth
		// hit scores and ragdolls.
		health -= decrementFactor;
		if(health<=0)
		{
			References.Instance._eventHandlerHUD.enemy_health_bar.SetActive(false);
			References.Instance._pointsmanager.updateScoreTagBased(transform.tag);
			ragdoll_object_reference.ActivateRagdoll();	
		}
	}


}
