/*
 * Tracks the player's health. Bullets hitting by collision take 1.8, bullets entering a trigger
 * take 1 and are destroyed, and ReducePlayerHealth lets other code take a level-based or given
 * amount. Each hit pushes the new value to the HUD. A hit that arrives when health is already zero
 * or below calls Death, which starts the level-fail flow on the main camera's GameOverManager.
 */
using UnityEngine;

public class HealthController : MonoBehaviour {

	public float health;
    public float maxHealth; 
    Animator animator;
	bool hit;
    // Use this for initialization
    void Start ()
    {
        // The health set in the inspector becomes the maximum used for the HUD ratio.
        maxHealth = health;

		if (UserPrefs.isRobo) {
			animator = References.Instance.RoboAnimator;
		}
		else {
			animator = References.Instance.SharkAnimator;
		}
    }

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Bullet"&& gameObject.tag == "Player")
        { 
            if (GameManager.Instance.GetCurrentGameState().Equals(GameManager.GameState.GAMEPLAY))
            {
                GameManager.Instance.ChangeState(GameManager.SoundState.PLAYERHITSOUND);
                Instantiate(Resources.Load("Effects/BulletEffect"), transform.position + new Vector3(0.0f, 1.5f, 0.0f),Quaternion.identity);
            }
				
				// Damage is applied only while health is above zero, and Death comes on a later
				// hit. With 1.0 left, this hit leaves -0.8 and the next one calls Death.
				if (health > 0) {
                health -= 1.8f;
				} else
					Death ();
			References.Instance._eventHandlerHUD.UpdateHealth (health,maxHealth);
			// Laser, Alien-Bullet and FireBall hits each spawn a spark effect at the bullet,
			// removed after 2 s.
			if (collision.gameObject.name.Contains ("Laser")) {
				GameObject spark = (GameObject)Instantiate (Resources.Load ("Effects/Sparks"), collision.transform.position, Quaternion.identity);
				Destroy (spark, 2.0f);
			}
			if (collision.gameObject.name.Contains ("Alien-Bullet")) {
				GameObject spark = (GameObject)Instantiate (Resources.Load ("Effects/Sparks"), collision.transform.position, Quaternion.identity);
				Destroy (spark, 2.0f);
			}
			if (collision.gameObject.name.Contains ("FireBall")) {
				GameObject spark = (GameObject)Instantiate (Resources.Load ("Effects/Sparks"), collision.transform.position, Quaternion.identity);
				Destroy (spark, 2.0f);
			}
		}
	}
   

	public void Death()

	{
		
			if (transform.gameObject.tag == "Player") {
				GetComponentInChildren<Animator> ().SetTrigger ("death");
				// On repeated calls, LevelFail2 does nothing once the state has left GAMEPLAY.
				Camera.main.GetComponent<GameOverManager> ().LevelFail ();
			}
	}
	void OnTriggerEnter(Collider collide)
	{//Make Every thing in Scene as trigger to recieive this event
		
		if (collide.CompareTag("Bullet") && gameObject.tag == "Player")
		{

			if (GameManager.Instance.GetCurrentGameState().Equals(GameManager.GameState.GAMEPLAY))
			{
				GameManager.Instance.ChangeState(GameManager.SoundState.PLAYERHITSOUND);
			}
					if (health > 0) {
							health -= 1;
							if (!animator.GetBool ("isAttack")) {
							}

					} else
						Death ();
					GameObject spark = (GameObject)Instantiate (Resources.Load ("Effects/Sparks"), transform.position, Quaternion.identity);
					Destroy (spark, 2.0f);
					References.Instance._eventHandlerHUD.UpdateHealth(health,maxHealth);
					Destroy (collide.gameObject);
			
		}
	}

    public void ReducePlayerHealth()
    {
		float amount = 1.0f;
		// Example: level 12 takes 4, levels 4 to 9 take 2, and levels below 4 take 1.
		if (UserPrefs.currentLevel > 9) {
			amount = 4.0f;
		} else if (UserPrefs.currentLevel >= 4) {
			amount = 2.0f;
		}else {
			amount = 1.0f;
		}
        if (health > 0)
        {

            health -= amount;
        }
        else
            Death();

        References.Instance._eventHandlerHUD.UpdateHealth(health, maxHealth);
    }
    public void ReducePlayerHealth(float decrement)
    {
        if (health > 0)
        {
			
            health -= decrement;
			// The hit flag is raised at most once per 2 s, and only while the robot is active,
			// standing still (motion 0) and not attacking. ResetHit clears it.
			if (!Variables.isAttack && References.Instance.RoboAnimator.gameObject.activeInHierarchy && (References.Instance.RoboAnimator.GetFloat("motion") == 0.0f) && !hit) {
				hit = true;
				Invoke ("ResetHit",2.0f);
			}
        }
        else
            Death();

        References.Instance._eventHandlerHUD.UpdateHealth(health, maxHealth);
    }

	void ResetHit (){
		hit = false;
	}
}
