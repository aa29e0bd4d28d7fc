/*
 * Enemy tank that locks onto the player once the player comes within movementEyeRange. It then
 * drives toward the player on the navigation mesh while spinning its wheels. Inside the shorter
 * firingEyeRange, and only during gameplay, it also turns its turret and fires from every firing
 * point every three seconds. Everything runs from Update through MovingEye, so outside the outer
 * range the tank does not move or aim, and its firing timer does not count down. Collisions with
 * tagged street props knock them over by giving them a Rigidbody and an impulse, then retag them
 * so that each prop reacts once.
 */
using UnityEngine;
public class NPCTank : MonoBehaviour {
    public GameObject bulletEffect;
    public Transform tankTurret;
    public Transform[] firingTransform;
    public Transform[] wheels;
    /// <summary>
    /// Degrees added about each wheel's local x axis per frame; the value is not scaled by frame
    /// time.
    /// </summary>
    public float wheelsRotationSpeed = 10;
    public float tankTurretRotationSpeed = 7;
    /// <summary>
    /// Distance at which chasing starts. firingEyeRange is only checked inside this range, so a
    /// firing range larger than this one has no effect beyond it.
    /// </summary>
    public float movementEyeRange = 20;
    public float firingEyeRange = 15;
    NavMeshAgent navmeshAgent;
    Rigidbody rigidbody;
    [HideInInspector]
    public Transform target;
    Vector3 difference;
    Quaternion lookAt;
    /// <summary>
    /// Seconds left until the next volley; because it starts at zero, the first volley fires on the
    /// first frame the tank can shoot.
    /// </summary>
    float firingTime = 0;
    private void Start()
    {
        navmeshAgent = GetComponent<NavMeshAgent>();
    }
    void Update()
    {
        MovingEye();
    }
    void MovingEye()
    {
        // References.Instance.player must be assigned, because its distance is read every frame.
        if(Vector3.Distance(transform.position,References.Instance.player.position)< movementEyeRange)
        { 
            if (target == null)
            {
                target = References.Instance.player;
            }
            Movement();
            FiringEye();            
        }
    }
   
    void Movement()
    {
        // Compares against the destination set on the previous frame, before it is refreshed
        // below; the wheels stop turning once the tank is within one unit of it.
        if (!DestinationReached())
        {
            WheelsRotation();
        }
        // The destination is reset every frame so that the path follows a moving player.
        navmeshAgent.SetDestination(target.position);
    }
    bool DestinationReached()
    {
        if (Vector3.Distance(navmeshAgent.destination, transform.position) < 1)
            return true;
        else
            return false;
    }
    void WheelsRotation()
    {
        if (wheels.Length < 1)
            return;
        for (int count = 0; count < wheels.Length; count++)
        {
            wheels[count].Rotate(wheelsRotationSpeed, 0, 0);
        }

    }

    void FiringEye()
    {
        if(Vector3.Distance(transform.position,References.Instance.player.position)< firingEyeRange)
        {
            // Firing and turret turning both stop outside the gameplay state, and the firing timer
            // freezes with them.
            if(GameManager.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
            {
                Fire();
                TurretRotation();
            }
            else
            {
                Debug.Log("Tanks stopped firing");
            }
        }
    }


    void TurretRotation()
    {
        difference =References.Instance.player.position - tankTurret.position;
        lookAt = Quaternion.LookRotation(difference);
        // Dropping the x and z quaternion parts leaves a rotation about the vertical axis only, so
        // the turret yaws toward the player without tilting.
        lookAt.x = lookAt.z = 0;
        // The interpolation factor is frame time times speed, for example 0.016 × 7 ≈ 0.11. Each
        // frame therefore closes about a ninth of the remaining angle, so the turret eases in
        // instead of snapping.
        tankTurret.rotation = Quaternion.Slerp(tankTurret.rotation, lookAt, Time.deltaTime * tankTurretRotationSpeed);
    }

    void Fire()
    {
        // Counts down only while Fire is being called; after each volley it restarts at 3, giving
        // one volley per three seconds of in-range gameplay.
        firingTime -= Time.deltaTime;
        if (firingTime < 0)
        {
            firingTime = 3;
            for(int count = 0; count < firingTransform.Length; count++)
            {
                // One bulletEffect per firing point, spawned at that point's position and
                // rotation.
                Instantiate(bulletEffect, firingTransform[count].position, firingTransform[count].rotation);
            }
            
        }
    }



    private void OnCollisionEnter(Collision collide)
    {
        // Only the listed tags react. Once a prop is retagged Untagged no case matches, so later
        // contacts with it do nothing here.
        switch (collide.gameObject.tag)
        {
            case "Bench": AttachRigidbody(collide);
                // Impulse of 10 along the tank's forward; AttachRigidbody above guarantees a body
                // exists for this call.
                collide.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 10, ForceMode.Impulse);
                collide.gameObject.tag = "Untagged";
                break;
            case "Fences": AttachRigidbody(collide);
                collide.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 10, ForceMode.Impulse);
                collide.gameObject.tag = "Untagged";
                break;
            // The Sparks prefab is loaded by path from a Resources folder, spawned at the tank's
            // position and destroyed after two seconds.
            case "Lights": Destroy(Instantiate(Resources.Load("Effects/Sparks"),transform.position, Quaternion.identity), 2);
                AttachRigidbody(collide,0.5f);
                collide.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 10, ForceMode.Impulse);
                collide.gameObject.tag = "Untagged";
                break;
            case "TrashCans":                
                // No Rigidbody is attached for trash cans, so they must already have one or this
                // GetComponent call returns null.
                collide.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 4, ForceMode.Impulse);
                collide.gameObject.tag = "Untagged";
                break;
            // The mailbox only gets a default Rigidbody and no push, so from then on only gravity
            // and later contacts move it.
            case "MailBox": AttachRigidbody(collide);
                collide.gameObject.tag = "Untagged";
                break;
            case "StreetPhone":
                collide.gameObject.tag = "Untagged";
                break;
            // The water effect spawns at the tank's position and is removed after ten seconds.
            case "Hydrant": Destroy(Instantiate(Resources.Load("Effects/HydrantWaterEffect"), transform.position, Quaternion.identity), 10);
                collide.gameObject.tag = "Untagged";
                break;
            case "Tree": AttachRigidbody(collide, 0.5f);
                collide.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 8, ForceMode.Impulse);
                collide.gameObject.tag = "Untagged";
                break;            
        }
    }

    void AttachRigidbody(Collision collide)
    {
        // Adds a default Rigidbody only when none exists; an existing body is left untouched.
        if (!collide.gameObject.GetComponent<Rigidbody>())
        {
            collide.gameObject.AddComponent<Rigidbody>();
        }
    }

    void AttachRigidbody(Collision collide, float mass)
    {
        // Mass is set only on a newly added body, so a prop that already had a Rigidbody keeps its
        // own mass.
        if (!collide.gameObject.GetComponent<Rigidbody>())
        {
            collide.gameObject.AddComponent<Rigidbody>();
            Rigidbody tempRigidbody = collide.gameObject.GetComponent<Rigidbody>();
            tempRigidbody.mass = mass;
        }
    }

    void AttachRigidbody(Collision collide , float mass ,float drag)
    {
        if (!collide.gameObject.GetComponent<Rigidbody>())
        {
            // Mass and drag are likewise applied only to a body added here.
            collide.gameObject.AddComponent<Rigidbody>();
            Rigidbody tempRigidbody = collide.gameObject.GetComponent<Rigidbody>();
            tempRigidbody.mass = mass;
            tempRigidbody.drag = drag;
        }
    }

}
