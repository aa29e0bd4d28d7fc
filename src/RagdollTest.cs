/*
 * A simpler ragdoll: Awake makes all child rigidbodies kinematic. Kill makes the bones ignore the
 * player's collider, disables the animator, makes the bones dynamic and throws rb upward with a
 * random sideways push.
 */
using UnityEngine;

public class RagdollTest : MonoBehaviour
{
    private Animator anim;
    private Rigidbody rb;

    [SerializeField]
    private Transform gun;

    private Collider playerCollider;


	private void Awake()
	{
        anim = GetComponent<Animator>();
        // GetComponentInChildren checks this object first, so rb is the root's Rigidbody if there
        // is one, otherwise the first one found below it.
        rb = GetComponentInChildren<Rigidbody>();
        ToggleRagdoll(true);
    }

    public void Kill()
    {
        ActivateRagdoll();
    }
    void ActivateRagdoll()
    {
        playerCollider = GameObject.FindWithTag("Player").GetComponent<Collider>();
        
        IgnoreCollisionsWithPlayer(playerCollider);        
        anim.enabled = false;
        ToggleRagdoll(false);
        // Impulse of 400 upward plus the random sideways vector from RandomizeThrow.
        rb.AddForce(Vector3.up * 400 + RandomizeThrow(), ForceMode.Impulse);
    }

    private Vector3 RandomizeThrow()
    {
        int side = Random.Range(0, 2);
        Vector3 direction = Vector3.zero;
        if (side.Equals(0))
        {
            direction = Vector3.left;
        }
        else
        {
            direction = Vector3.right ;            
        }
        // Example: side 1 with a draw of 200 gives (200, 0, 0).
        direction *= Random.Range(50f, 400f);

        return direction;
    }

    void ToggleRagdoll(bool toggle)
    {
        Rigidbody[] boneRigidbodies = GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < boneRigidbodies.Length; i++)
        {
            boneRigidbodies[i].GetComponent<Rigidbody>().isKinematic = toggle;
        }

    }

    void IgnoreCollisionsWithPlayer(Collider playerCollider)
    {
        Rigidbody[] boneRigidbodies = GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < boneRigidbodies.Length; i++)
        {
            // Each bone's collider on the same object is set to ignore the player's collider.
            Physics.IgnoreCollision(boneRigidbodies[i].GetComponent<Collider>(), playerCollider);
        }
    }
}
