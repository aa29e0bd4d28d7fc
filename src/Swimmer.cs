/*
 * Steers a free-swimming creature inside the bounds of one nav cube. It moves forward at
 * movementSpeed, turns toward a random target point in the cube, and swerves away from obstacles
 * found by four forward raycasts. Start finds the child of NavAreaParent whose bounds contain the
 * object and stores it as NavCube; without one, Update does nothing. Child trigger spheres
 * carrying RunAwayAI or AttackerAI can be added, and an AttackerAI child stops movement while it
 * attacks. Losing all health plays death, spawns blood and destroys the object.
 */
using UnityEngine;

public class Swimmer : MonoBehaviour
{

	private float TotalHealth;
	public float Health = 50;
	/// <summary>
	/// This is the radius of each trigger sphere added by AddTriggerCollider.
	/// </summary>
	private float Radius = 12f;

	public bool DoRun;
	public bool DoAttack;

	public float rotationalDamp = 0.5f;
	public float movementSpeed = 4.0f;         //move speed
	public float rayCastOffset = 2.5f;          //distance between raycasts
	public float detectionDistance = 5.0f;      //distance to look for obstacles

	public bool isActive = true;
	private bool Death = false;

	private SphereCollider sc;

	public Vector3 target;

	public Vector3 LastPoint;

	public GameObject NavAreaParent;
	public GameObject NavCube;

	public bool isPlayer;
	public bool isTarget;
	public bool inInvoke = false;

	public Animator animator;

	// Use this for initialization
	public void Start ()
	{
        // Start records the starting health and the Animator before the isActive check, so
        // inactive swimmers have them as well.
        TotalHealth = Health;

        animator = GetComponent<Animator>();

        // Inactive swimmers add no trigger spheres and never move, because Update also returns
        // when isActive is false.
        if (!isActive)
		{
			return;
		}

		// The target starts at the current position, and SetRandomTarget later stores it as
		// LastPoint.
		target = transform.position;
		AddTriggerCollider ();

		if (NavAreaParent == null)
		{
			return;
		} 

		MeshRenderer[] navCubes = NavAreaParent.GetComponentsInChildren<MeshRenderer> ();

		// If the position lies inside several cubes, the last one in GetComponentsInChildren order
		// wins. If it lies in none, NavCube stays null and the swimmer stays put.
		foreach (MeshRenderer mesh in navCubes)
		{
			if (mesh.bounds.Contains (transform.position))
			{
				NavCube = mesh.gameObject;
			}
		}

		if (NavCube != null)
		{
			target = SetRandomTarget ();
			setAnimation (_ani.swim);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (!isActive)
		{
			return;
		}

		if (NavCube == null || NavAreaParent == null)
		{
			return;
		}

		if (!Death)
		{
			// With an AttackerAI child, steering and moving pause while isAttack is true.
			// Otherwise both branches do the same work.
			if (gameObject.transform.GetComponentInChildren<AttackerAI> ())
			{
				if (gameObject.transform.GetComponentInChildren<AttackerAI> ().isAttack == false)
				{
					// A new target is drawn once the swimmer is within 10 units. If a draw lands
					// within 10 units, it is replaced again on the next frame.
					if (Vector3.Distance (transform.position, target) < 10.0f)
					{
						target = SetRandomTarget ();
					}
					Pathfinding ();
					Move ();
				}
			} 
			else
			{
				if (Vector3.Distance (transform.position, target) < 10.0f)
				{
					target = SetRandomTarget ();
				}
				Pathfinding ();
				Move ();
			}
		}
	}

	void FixedUpdate ()
	{
		if (NavCube == null || NavAreaParent == null)
		{
			return;
		}
	}

	/// <summary>
	/// Health drops only while it is above zero. Death is set on the first reading at or below
	/// zero, so the death steps run once. For example, 50 health hit by 7 gives 1 after seven hits
	/// and -6 on the eighth, which triggers death.
	/// </summary>
	public void DescreaseHealth (float amount)
	{
        if (!Death)
        {
            if (Health > 0)
            {
                Health = Health - amount;
            }

            if (Health <= 0)
            {
                // The effect is loaded by path from a Resources folder, then parented and centred
                // on the swimmer so it follows the body.
                GameObject blood = Instantiate(Resources.Load("Effects/BloodExplosionLoop"), Vector3.zero, Quaternion.identity) as GameObject;
                blood.transform.SetParent(gameObject.transform);
                blood.transform.localPosition = Vector3.zero;

                Death = true;
                setAnimation(_ani.death);
                if (gameObject.transform.GetComponentInChildren<AttackerAI>())
                {
                    Destroy(gameObject.transform.GetComponentInChildren<AttackerAI>().gameObject);
                }
                // The 10-second delay leaves time for the death animation, and Death keeps Update
                // from moving the body meanwhile.
                Destroy(gameObject, 10);
            }
        }
	}

	void Turn ()
	{
		var direction = target - transform.position;
		var rotation = Quaternion.LookRotation (direction);

		// Get a rotation that Rotate towards the target.
		transform.rotation = Quaternion.Slerp (transform.rotation, rotation, rotationalDamp * Time.deltaTime);
	}

	void Move ()
	{
		//move forward 
		transform.position += transform.forward * movementSpeed * Time.deltaTime;
	}

	void Pathfinding ()
	{
		RaycastHit hit;
		Vector3 targetRotation = Vector3.zero;

		// The four ray origins sit rayCastOffset to the left, right, above and below, and all rays
		// are cast along forward for detectionDistance.
		Vector3 originLeft = transform.position - transform.right * rayCastOffset;
		Vector3 originRight = transform.position + transform.right * rayCastOffset;
		Vector3 originTop = transform.position + transform.up * rayCastOffset;
		Vector3 originBottom = transform.position - transform.up * rayCastOffset;

		//show raycasts
		Debug.DrawRay (originLeft, transform.forward * detectionDistance, Color.blue);
		Debug.DrawRay (originRight, transform.forward * detectionDistance, Color.blue);
		Debug.DrawRay (originTop, transform.forward * detectionDistance, Color.blue);
		Debug.DrawRay (originBottom, transform.forward * detectionDistance, Color.blue);

		//detect obstacle and rotate object
		if (Physics.Raycast (originLeft, transform.forward, out hit, detectionDistance))
		{
			targetRotation += Vector3.right;
		} 
		else if (Physics.Raycast(originRight, transform.forward, out hit, detectionDistance))
		{
			targetRotation -= Vector3.right;
		}      

		if (Physics.Raycast (originTop, transform.forward, out hit, detectionDistance))
		{
			targetRotation -= Vector3.up;
		} 
		else if (Physics.Raycast(originBottom, transform.forward, out hit, detectionDistance))
		{
			targetRotation += Vector3.up;
		}

		if (targetRotation != Vector3.zero)
		{
			// A blocked ray turns the swimmer at 180 degrees per second per axis, or 3.6 degrees
			// in a 0.02-second frame. Turning toward the target happens only when no ray hits.
			transform.Rotate (targetRotation * 180 * Time.deltaTime);
		} 
		else
		{
			Turn ();
		}
	}
	/// <summary>
	/// Picks a random point inside the nav cube's bounds.
	/// </summary>
	public Vector3 SetRandomTarget ()
	{
		Vector3 newTarget = Vector3.zero;

		// LastPoint keeps the previous target, which Eye uses to send the swimmer back.
		LastPoint = target;

		Bounds bounds = NavCube.GetComponent<MeshRenderer> ().bounds;
		newTarget = new Vector3 (Random.Range (bounds.min.x, bounds.max.x), Random.Range (bounds.min.y, bounds.max.y), Random.Range (bounds.min.z, bounds.max.z));

		// The 2-unit lift is added after sampling inside the bounds, so the returned point can sit
		// just above the cube.
		newTarget = new Vector3 (newTarget.x, newTarget.y + 2, newTarget.z);

		return newTarget;
	}

	public void setAnimation (_ani ani)
	{
        // A missing or disabled Animator sets no trigger, so a death that happens while the
        // Animator is disabled leaves no death trigger.
        if (!animator)
        {
            return;
        }

        if (!animator.enabled)
        {
            return;
        }

        // Only the idle, swim and attack triggers are cleared, so earlier fastswim or death
        // triggers can remain set.
        animator.ResetTrigger("idle");
        animator.ResetTrigger("swim");
        animator.ResetTrigger("attack");

        switch (ani)
        {
            case _ani.idle:
                animator.SetTrigger("idle");
                break;
            case _ani.swim:
                animator.SetTrigger("swim");
                break;
            case _ani.fastswim:
                animator.SetTrigger("fastswim");
                break;
            case _ani.death:
                animator.SetTrigger("death");
                break;
            case _ani.Attack:
                animator.SetTrigger("attack");
                break;
        }
	}

	void Eye ()
	{
		// On the first Player-tagged collider within 10 units, the swimmer flips 180 degrees about
		// up, heads back to LastPoint, triples its speed and plays fastswim. isPlayer stops this
		// from repeating, and inInvoke makes the 10-second Reset scheduling happen only once.
		Collider[] cols = Physics.OverlapSphere (transform.position, 10);

		foreach (Collider col in cols)
		{
			if (col.gameObject.CompareTag ("Player") && !isPlayer) // Back again!
			{
				target = LastPoint;
				transform.Rotate (Vector3.up * 180);
				movementSpeed = movementSpeed * 3;
				setAnimation (_ani.fastswim);
				isPlayer = true;
				break;
			}
		}

		if (isPlayer && inInvoke == false)
		{
			inInvoke = true;
			Invoke ("Reset", 10);
		}
	}

	void AddTriggerCollider ()
	{
		if (DoRun)
		{
			// The new object is parented and given a zero local position, so each sphere is
			// centred on the swimmer. With both flags set, two spheres exist and sc refers to the
			// second one.
			GameObject EYE = new GameObject ();
			EYE.transform.SetParent (transform);
			EYE.name = "Eye";
			EYE.transform.localPosition = Vector3.zero;
			sc = EYE.AddComponent<SphereCollider> ();
			sc.isTrigger = true;
			sc.radius = Radius;
			sc.gameObject.AddComponent<RunAwayAI> ();
		}
		if (DoAttack)
		{
			GameObject Attack = new GameObject ();
			Attack.transform.SetParent (transform);
			Attack.name = "AttackEye";
			Attack.transform.localPosition = Vector3.zero;
			sc = Attack.AddComponent<SphereCollider> ();
			sc.isTrigger = true;
			sc.radius = Radius;
			sc.gameObject.AddComponent<AttackerAI> ();
		}
	}

	/// <summary>
	/// Takes 7 health from the AttackerAI child's target, but only while the first SharkController
	/// found still has health above zero.
	/// </summary>
	public void AttackOnPlayer ()
	{
		GameObject target = null;

		if (gameObject.GetComponentInChildren<AttackerAI> ())
		{
			target = gameObject.GetComponentInChildren<AttackerAI> ().target;
		}

		if (target != null && FindObjectOfType<SharkController>().Health > 0)
		{
            target.GetComponent<SharkController>().DescreaseHealth(7f);
        }
	}
}
