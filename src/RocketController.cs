using UnityEngine;

/// <summary>
/// Homing rocket that chases the player, turns sharply for the first 0.5 s and then barely turns,
/// speeds up over time, and explodes on touching the player or after 10 seconds.
/// </summary>
public class RocketController : MonoBehaviour {

	// Rocket missile explosion effect
	[SerializeField]
	private GameObject	rocketExplosionEffect;

	// Reference parameters (player, rocket)
	private GameObject 	playerObject;
	private Transform	playerTransform;
	private Transform	rocketTransform;
	
	
	// Rocket missile-related variables
	private float translateSpeed;
	private float accelerationRate;
	private float turnSpeed;
	
	// If true, rocket is exploded
	private bool isExploded;
	#region MonoBehaviour Callbacks
	

	private void Awake()
	{
		rocketTransform 	= transform;

		// Speed grows by accelerationRate per second with no cap, e.g. after 2 s it is 20 + 2 × 5
		// = 30 units/s.
		translateSpeed 		= 20f;
		accelerationRate 	= 5f;
		turnSpeed 			= 2.0f;

		isExploded 			= false;
		// Stop rocket seeking after some small time
		Invoke("StopSeeking", 0.5f);

		// Explode rocket when not hitting anything (pretty useful to prevent rockets from flying away)
		Destroy(gameObject, 10);
		
	}

	void Start () 
	{		
		playerObject 		= GameObject.FindWithTag("Player");
		// Aims at the player's first child rather than its root, so the Player object must have at
		// least one child.
		playerTransform 	= playerObject.transform.GetChild(0);	

		if(GameManager.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        { 
		    if(UserPrefs.isSound)
            {
                SoundManager.Instance.playOtherSound(7);
            }         
        }
	}


	void Update () 
	{
		// Once exploded it stops moving, though Destroy follows in the same trigger call.
		if(!isExploded)
		{
			translateSpeed 	+= Time.deltaTime * accelerationRate;

			UtilityFunctions.lookAtTarget(rocketTransform, playerTransform, turnSpeed);

			rocketTransform.Translate(0, 0, Time.deltaTime * translateSpeed);	
		}
	}
	#endregion

	#region User Defined Mthods
	
	private void StopSeeking()
	{
		// Reduce the turnSpeed to 0.1
		turnSpeed = 0.1f;
	}

	private void OnTriggerEnter(Collider obj)
	{
		// Check if the object receiving the collision is the player
		if(obj.gameObject.Equals(playerObject))
		{
			// Change rocket state to exploded (obviously)
			isExploded = true;		 		

			// Spawn our rocket explsion prefab at the rocket's current location, with no rotation
			Instantiate(rocketExplosionEffect, transform.transform.position, Quaternion.identity);            

            //Play Sound on the basis of Current Game state
            if (GameManager.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
            {
                if (UserPrefs.isSound)
                {
                    SoundManager.Instance.playOtherSound(6);
                }
            }
            //Play the player's hit animation
            obj.GetComponent<PlayerController>().playHitAnimation();
                      
			// rocket Destroy.			
			Destroy(gameObject);
            		
		}
	}
	#endregion
	
}
