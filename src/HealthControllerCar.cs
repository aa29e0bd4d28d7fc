/*
 * Keeps a health value for an object that may be the player or an enemy. Bullets by collision take
 * 1.8, bullets by trigger take 1, and ReduceHealth or ReducePlayerHealth take level-based amounts.
 * Only an object tagged Player reacts to bullets or reaches the level-fail flow through Death.
 * Both Reduce methods report to the enemy health bar. FillHealth restores the maximum captured in
 * Start.
 */
using UnityEngine;

public class HealthControllerCar : MonoBehaviour {

	public float health ;
	public float maxHealth;
	Animator animator;


	void Start ()
	{
		// Inspector health is taken as the maximum for FillHealth and the HUD ratio.
		maxHealth = health;
		getHud();
	}


	private void getHud() {
	}




    void OnCollisionEnter(Collision collision)
    {
		if (collision.gameObject.tag == "Bullet"&& gameObject.tag == "Player")
        {  
            if (GameManager.Instance.GetCurrentGameState().Equals(GameManager.GameState.GAMEPLAY))
            {
                GameManager.Instance.ChangeState(GameManager.SoundState.PLAYERHITSOUND);
            }
                
			if (health > 0) {
				if (transform.CompareTag ("Player")) {
					
				}
                    health -= 1.8f;
				} else
					Death ();
            References.Instance._eventHandlerHUD.UpdateHealth(health,maxHealth);
			if (collision.gameObject.name.Contains ("Laser")) {
				GameObject spark = (GameObject)Instantiate (Resources.Load ("Effects/Sparks"), collision.transform.position, Quaternion.identity);
				Destroy (spark, 2.0f);
			}
			if (collision.gameObject.name.Contains ("Alien-Bullet")) {
				// The hit effects are child particle systems looked up by name and played only if
				// the child exists.
				if (transform.Find ("ElectricBallHitEffect")) {
					transform.Find ("ElectricBallHitEffect").GetComponent<ParticleSystem> ().Play ();
				}
			}
			if (collision.gameObject.name.Contains ("FireBall")) {
				if (transform.Find ("FireBallAfterEffect")) {
					transform.Find ("FireBallAfterEffect").GetComponent<ParticleSystem> ().Play ();
				}
			}
        }
		
    }
    public void ReduceHealth()
    {
		animator = transform.gameObject.GetComponent<Animator> ();
			
				
		float amount = 0;

		// Example: level 5 takes 8, level 15 takes 10 and level 45 takes 20. Health is reduced
		// only while above zero, so Death comes on the first call after it reaches zero or below.
		if (UserPrefs.currentLevel < 9) {
			amount = 8f;
		} else if (UserPrefs.currentLevel < 19) {
			amount = 10;
		} else if (UserPrefs.currentLevel < 29) {
			amount = 13f;
		} else if (UserPrefs.currentLevel < 39){
			amount = 18f;
		} else {
			amount = 20f;
		}
			if (health > 0) {
				
					health -= amount;
				} else
					Death ();
			

       
        References.Instance._eventHandlerHUD.UpdateHealthEnemy(health,maxHealth);
    }
    public void Death()

	{
			if (transform.gameObject.tag == "Player") {
			Debug.Log("Dead");
				Camera.main.GetComponent<GameOverManager> ().LevelFail ();
		}
	}

    public void FillHealth()
    {
        // Restores health to the value captured in Start, without updating the HUD.
        health = maxHealth;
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
						
						// Trigger hits take 1, spawn sparks at this object for 2 s and destroy the
						// bullet.
						health--;
					} else
						Death ();
					GameObject spark = (GameObject)Instantiate (Resources.Load ("Effects/Sparks"), transform.position, Quaternion.identity);
					Destroy (spark, 2.0f);
					References.Instance._eventHandlerHUD.UpdateHealth(health,maxHealth);
					Destroy (collide.gameObject);
			
		}
    }
    /// <summary>
    /// Damage grows with level: 3 below level 4, then 6, 3, 5, 6 and 8 by bands of ten levels.
    /// </summary>
    public void ReducePlayerHealth()
    {
		float amount = 0;

		if (UserPrefs.currentLevel < 4) {
			amount = 3;
		}
       
			else if (UserPrefs.currentLevel < 9) {
				amount = 6;
			} else if (UserPrefs.currentLevel < 19) {
				amount = 3;
			} else if (UserPrefs.currentLevel < 29) {
				amount = 5;
			} else if (UserPrefs.currentLevel < 39) {
				amount = 6;
			} else {
				amount = 8;
			}

		if (health > 0) {

			health -= amount;
		} else
			Death ();
        // Reports to the enemy health bar, like ReduceHealth.
        References.Instance._eventHandlerHUD.UpdateHealthEnemy(health, maxHealth);
    }
}
