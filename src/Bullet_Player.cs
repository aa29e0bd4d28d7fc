/*
 * Player projectile that, on spawn, looks up the scene's points manager, takes its own forward as
 * its travel direction and schedules its own removal. Each physics step pushes it along that
 * direction. On contact with an object tagged Enemy, it hides that enemy's effects, kills it
 * through whichever of two death paths its components support, adds score and removes both
 * objects.
 */
using UnityEngine;

public class Bullet_Player : MonoBehaviour {

	public float speed;
    
	/// <summary>
	/// Direction used for the force added each step; Awake sets it from the spawn orientation and
	/// setAngle can replace it later.
	/// </summary>
	Vector3 forwardPos;
	public float damageAmount = 5.0f;
	public float selfDestructTime = 5.0f;

    PointsManager pointsManager;
    GameObject manager;

    Rigidbody m_Rigidbody;
    Transform m_Transform;

	void Awake() 
	{
        // Store the position parameters and RIgidbody reference
		m_Rigidbody = GetComponent<Rigidbody> ();
		m_Transform = transform;

        //Get point manager component
        manager= GameObject.FindWithTag("Manager");
        // Requires an object tagged Manager that carries a PointsManager; FindWithTag returns null
        // when none exists, and this line then throws.
        pointsManager =manager.GetComponent<PointsManager>();

            setAngle(this.transform.forward);

        // Make the bullet destroys itself after the desired time in seconds has passed
        selfDestructTime = 5f;
        Invoke("SelfDestruct", selfDestructTime);

    }
    
    /// <summary>
    /// Changes only the pushing direction. The bullet's rotation and current velocity stay as they
    /// are, so an existing velocity turns toward the new direction over several steps.
    /// </summary>
    public void setAngle (Vector3 point ) {
		
		forwardPos = point;
	}

	void FixedUpdate () 
	{
        // Pushes the bullet along its stored direction
		m_Rigidbody.AddForce(forwardPos*100);
	}

    void OnCollisionEnter(Collision collision)
    {
        destroyObject(collision);
    }

    public void destroyObject(Collision collision)
    {
        // Anything not tagged Enemy is ignored and the bullet stays alive, so it can bounce off
        // scenery until its timer ends.
        if (collision.gameObject.CompareTag("Enemy"))
        {
            // Retagging before anything else makes a second bullet that hits the same body fail
            // the tag check above, so each enemy scores and dies only once.
            collision.gameObject.tag = "Untagged";
            // Ragdoll enemies are checked first, so an object with both components takes only this
            // branch.
            if (collision.gameObject.GetComponent<RagdollSetter>())
            {
                GameManager.Instance.ChangeState(GameManager.SoundState.ALIENDEATH2);
                if (collision.transform.Find("Floating_Alien_Effect"))
                {
                    collision.transform.Find("Floating_Alien_Effect").gameObject.SetActive(false);

                }
                if (collision.transform.Find("Fire_Alien_Effect"))
                {
                    collision.transform.Find("Fire_Alien_Effect").gameObject.SetActive(false);
                }
                collision.gameObject.GetComponent<RagdollSetter>().Kill();
                
            }
            else if (collision.gameObject.GetComponent<NPCAnimationController>())
            {
                GameManager.Instance.ChangeState(GameManager.SoundState.ALIENDEATH1);
                if (collision.gameObject.GetComponent<Rigidbody>())
                {
                    collision.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                    // Impulse of 30 against the bullet's forward direction, applied only after the
                    // body is made non-kinematic so that physics can move it.
                    collision.gameObject.GetComponent<Rigidbody>().AddForce(-transform.forward * 30.0f, ForceMode.Impulse);
                }
                if (collision.transform.Find("Floating_Alien_Effect"))
                {
                    collision.transform.Find("Floating_Alien_Effect").gameObject.SetActive(false);

                }
                if (collision.transform.Find("Fire_Alien_Effect"))
                {
                    collision.transform.Find("Fire_Alien_Effect").gameObject.SetActive(false);
                }
                collision.gameObject.GetComponent<NPCAnimationController>().disableAI();
                collision.gameObject.GetComponent<NPCAnimationController>().playDeathAnimation();
            }
            //update score
            pointsManager.updateScore("human");
            // destroy object 6 second after 
            Destroy(collision.gameObject, 6);
            // Destroy the bullet
            Destroy(this.gameObject);
            
        }
    }

    /// <summary>
    /// Destroys the bullet once its self-destruct time has passed
    /// </summary>
    void SelfDestruct()
    {
        Destroy(this.gameObject);
    }
		
}
