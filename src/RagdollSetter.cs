/*
 * Turns an animated character into a physics ragdoll when it is killed. Start makes every active
 * child rigidbody kinematic so the animator drives the body. Kill disables the child colliders,
 * updates the HUD prey count and removes the root Rigidbody. ActivateRagdoll then turns off the
 * animator, swaps nonRagdollObjects for ragdollObject, makes the bones dynamic and throws the
 * pelvis along the player's facing. The isRagdollActivated flag makes every Kill after the first
 * do nothing.
 */
using UnityEngine;

public class RagdollSetter : MonoBehaviour
{
    
    private Animator anim;
    private bool isRagdollActivated;

    [SerializeField]
    private GameObject[] nonRagdollObjects;

    [SerializeField]
    private GameObject ragdollObject;

    [SerializeField]
    private Rigidbody pelvisRagdoll;

    private void Start()
    {
        anim = GetComponent<Animator>();
        ToggleRagdoll(true);
    }

    public void Kill()
    {
        if (isRagdollActivated)
            return;
        // GetComponentsInChildren skips inactive objects, so colliders under ragdollObject are
        // left enabled if it is still inactive at this point.
        Collider[] c = GetComponentsInChildren<Collider>();
        for (int i = 0; i < c.Length; i++)
        {
            c[i].enabled = false;
        }
        References.Instance._eventHandlerHUD.setPreyCount();
        if (GetComponent<Rigidbody>())
        {
            // Destroy is deferred to the end of the frame, so the GetComponent check in
            // ActivateRagdoll still finds this Rigidbody and frees its constraints.
            Destroy(GetComponent<Rigidbody>());
        }
        isRagdollActivated = true;
        ActivateRagdoll();
    }

    void ActivateRagdoll()
    {

        Transform playerTransform = GameObject.FindWithTag("Player").transform;
        Rigidbody rigi = pelvisRagdoll.GetComponent<Rigidbody>();

       
        anim.enabled = false;

        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        ragdollObject.SetActive(true);
        for (int i = 0; i < nonRagdollObjects.Length; i++)
        {
            nonRagdollObjects[i].SetActive(false);
        }

        ToggleRagdoll(false); 
        // Integer Random.Range excludes its upper bound, so the impulse is 40 to 49 upward plus
        // 200 to 299 along the player's facing.
        pelvisRagdoll.AddForce( Vector3.up * Random.Range(40,50) + playerTransform.transform.forward * Random.Range(200,300), ForceMode.Impulse);
    }

    private Vector3 RandomizeThrow()
    {
        // Picks left or right with equal chance, then scales the vector by 50 to 400.
        int side = Random.Range(0, 2);
        Vector3 direction = Vector3.zero;
        if (side.Equals(0))
        {
            direction = Vector3.left;
        }
        else
        {
            direction = Vector3.right;
        }
        direction *= Random.Range(50f, 400f);

        return direction;
    }

    /// <summary>
    /// True makes the child rigidbodies kinematic so animation moves them; false hands them to
    /// physics. Only rigidbodies on active objects are reached.
    /// </summary>
    void ToggleRagdoll(bool toggle)
    {
        Rigidbody[] boneRigidbodies = GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < boneRigidbodies.Length; i++)
        {
            boneRigidbodies[i].GetComponent<Rigidbody>().isKinematic = toggle;
        }

    }

    /// <summary>
    /// Makes each ragdoll collider ignore the player's collider and the last non-trigger collider
    /// on this object.
    /// </summary>
    void IgnoreCollisions()
    {
        Collider[] ragdollColliders = ragdollObject.GetComponentsInChildren<Collider>();
        Collider player = GameObject.FindWithTag("Player").GetComponent<Collider>();
        Collider[] ownColliders = GetComponents<Collider>();
        Collider mainColl = null;
        for (int i = 0; i < ownColliders.Length; i++)
        {
            if (ownColliders[i].isTrigger == false)
            {
                mainColl = ownColliders[i];
            }
        }

        for (int i = 0; i < ragdollColliders.Length; i++)
        {
            Physics.IgnoreCollision(ragdollColliders[i].GetComponent<Collider>(), player);
            Physics.IgnoreCollision(ragdollColliders[i].GetComponent<Collider>(), mainColl);
        }
    }
}
